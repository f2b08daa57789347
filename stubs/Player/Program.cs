// The start: stands in for the Unity player. Filled in by the engine stand-in's work.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
