using System;
using System.Reflection;
using System.Threading;
using Xunit.Runners;

namespace SolveTra.Tests
{
    static class Program
    {
        /// <summary>
        /// With no arguments, runs every test in this process's own AppDomain, so the tests read the
        /// program's settings from SolveTra.Tests.exe.config as the program reads its own, and ends
        /// with "N passed, N failed". With arguments, or as a restarted instance, it is a child
        /// process of EndTests (Child.cs).
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length > 0 || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SOLVETRA_RESTARTED")))
            {
                return Child.Run(args);
            }
            // Opens the X display for the whole run. Xvfb resets once its last client leaves, and a
            // child process of EndTests that ends first would then leave no display to open.
            _ = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            var done = new ManualResetEvent(false);
            int passed = 0, failed = 0;
            using (AssemblyRunner runner = AssemblyRunner.WithoutAppDomain(Assembly.GetExecutingAssembly().Location))
            {
                runner.OnTestPassed = info => Console.WriteLine("[PASS] " + info.TestDisplayName);
                runner.OnTestFailed = info => Console.WriteLine("[FAIL] " + info.TestDisplayName + Environment.NewLine + info.ExceptionMessage + Environment.NewLine + info.ExceptionStackTrace);
                runner.OnExecutionComplete = info =>
                {
                    failed = info.TestsFailed;
                    passed = info.TotalTests - info.TestsFailed - info.TestsSkipped;
                    done.Set();
                };
                // A dialog left open blocks the run: end it as failed rather than wait.
                var watchdog = new Timer(_ =>
                {
                    Console.WriteLine("stopped after 15 minutes: a test did not end");
                    Environment.Exit(1);
                }, null, TimeSpan.FromMinutes(15), Timeout.InfiniteTimeSpan);
                runner.Start(parallel: false);
                done.WaitOne();
                while (runner.Status != AssemblyRunnerStatus.Idle)
                {
                    Thread.Sleep(100);
                }
                GC.KeepAlive(watchdog);
            }
            Console.WriteLine($"{passed} passed, {failed} failed");
            Console.Out.Flush();
            // Ends the background threads the tests leave (timers, listeners) with the process.
            Environment.Exit(failed == 0 && passed > 0 ? 0 : 1);
            return 0;
        }
    }
}
