/// <summary>
/// Collects layer names as string constants so code uses one shared spelling instead of repeated
/// literals. Each value must match the project's layer name exactly as written, including the space
/// in "Ignore Raycast" and the spelling "Boundry", because a name-based layer lookup matches the
/// exact text.
/// </summary>
public class Layers
{
    public const string Default = "Default";
    public const string TransparentFX = "TransparentFX";
    public const string IgnoreRaycast = "Ignore Raycast";
    public const string Water = "Water";
    public const string UI = "UI";
    public const string Gun = "Gun";
    public const string Player = "Player";
    public const string Enemy = "Enemy";
    public const string EnemyBody = "EnemyBody";
    public const string EnemyEyeSight = "EnemyEyeSight";
    public const string PlayerBullet = "PlayerBullet";
    public const string EnemyBullet = "EnemyBullet";
    public const string PlayerRagdoll = "PlayerRagdoll";
    public const string EnemyRagdoll = "EnemyRagdoll";
    public const string RagdollBodyParts = "RagdollBodyParts";
    public const string Ground = "Ground";
    public const string Environment = "Environment";
    public const string Boundry = "Boundry";
}
