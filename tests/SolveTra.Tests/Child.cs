using SolveTra.Common;
using System;
using System.IO;
using System.Windows.Forms;

namespace SolveTra.Tests
{
    /// <summary>
    /// Jobs that end the process, run by EndTests in a child process:
    /// SolveTra.Tests.exe MODE SERVER_URL TEMP_PATH STUDENT_NUMBER. The child signs the student in,
    /// prints its token, then does the job; it returns 3 when the process was not ended by it.
    /// Started with no arguments (as BL.AppRestart starts it) it writes the file named by
    /// SOLVETRA_RESTARTED and ends.
    /// </summary>
    public static class Child
    {
        public static int Run(string[] args)
        {
            if (args.Length == 0)
            {
                // a restarted instance
                File.WriteAllText(Environment.GetEnvironmentVariable("SOLVETRA_RESTARTED"), "started");
                return 0;
            }
            AppConfig.ServerUrl = args[1];
            AppConfig.TempPath = args[2];
            AppConfig.FirstHBSeconds = 1;
            AppConfig.Seconds3 = 1;
            if (args[0] == "startfails")
            {
                Harness.AnswerDialogs("OK");
                Harness.Find<Button>(Harness.Affirm(args[3]), "buttonConfirm").PerformClick();
                Console.WriteLine("token=" + AppConfig.Token);
                Harness.Wait(20);
                return 3;
            }
            FormMain_2 form = Harness.StartExam(args[3]);
            Console.WriteLine("token=" + AppConfig.Token);
            Console.Out.Flush();
            switch (args[0])
            {
                case "superseded":
                    HttpHelper.PostDataRetrunStr(AppConfig.GetStudentUserApi, $"studentName={AppConfig.User.StudentName}&studentNumber={args[3]}&forcedLogin=1");
                    Harness.AnswerDialogs("OK");
                    break;
                case "hiddenexit":
                    Harness.Raise(Harness.Find<Label>(form, "label1"), "OnDoubleClick");
                    Harness.Raise(Harness.Find<Label>(form, "label5"), "OnDoubleClick");
                    break;
                case "simulatedexit":
                    Harness.AnswerDialogs("OK");
                    Harness.Find<Button>(form, "buttonExit").PerformClick();
                    break;
                case "restart":
                    BL.AppRestart();
                    break;
            }
            Harness.Wait(20);
            return 3;
        }
    }
}
