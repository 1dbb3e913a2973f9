/// <summary>
/// Holds one static login string that any script can read or set.
/// </summary>
public static class GeneralConfig
{
    public static string loginInfo;
}
