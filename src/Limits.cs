/// <summary>
/// Holds three static, writable integer settings that other code reads through the class name.
/// </summary>
internal sealed class Limits
{

    public Limits() { }

    public static int MinimumCount = 3;
    public static int MaximumDepth = 13;
    public static int BatchSize = 2;
}
