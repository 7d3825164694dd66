using System;

namespace SolveTra.Tests
{
    /// <summary>
    /// Jobs that end the process, run in a child process by EndTests.
    /// </summary>
    public static class Child
    {
        public static int Run(string[] args)
        {
            return 0;
        }
    }
}
