/// <summary>
/// Game-wide constants.
/// </summary>
public static class DEFINE
{
    // The number of levels shipped in Resources/Level and Resources/Level2.
    public const int LEVELMAX = 5;
}
