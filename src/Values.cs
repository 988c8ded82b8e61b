/// <summary>
/// Holds fixed coin and score amounts, such as 100 per enemy kill.
/// </summary>
public class Values
{
    public const int CoinBronze = 10;
    public const int CoinSilver = 50;
    public const int CoinGold = 100;

    public const int ScoreEnemyKill = 100;
    public const int ScoreEnemyHeadShot = 50;
}
