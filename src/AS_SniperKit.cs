/// <summary>
/// Holds one static AS_Environment reference shared by all code.
/// </summary>
public static class AS_SniperKit
{
    public static AS_Environment Environment;
}
