// The start: does the Unity player's part (shared/DESIGN.md). Filled in by the start issue.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
