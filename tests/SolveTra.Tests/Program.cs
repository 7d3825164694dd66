namespace SolveTra.Tests
{
    static class Program
    {
        static int Main(string[] args) => Child.Run(args);
    }
}
