/*
 * End-to-end tests of an exam sitting's last stages: heartbeats, hand-in, the test stop, the
 * second store, the questionnaire, the exit paths and restarts. Each test gets a fresh instance,
 * so a new exam server and a reset AppConfig come from the field initializers, and Dispose tears
 * both down. Tests usually stop the answer window's timer1 and step it by invoking its tick
 * handler, so schedules advance one tick per call. Server requests are counted from the captured
 * console output. The sign-in, exit and restart cases run the test executable as a child process
 * under mono and check its output and exit code.
 */
using ExamServer;
using Newtonsoft.Json.Linq;
using SolveTra.Common;
using SolveTra.Usercontrol;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SolveTra.Tests
{
    /// <summary>
    /// Heartbeat, hand-in, time-out, second store, questionnaire, exit and restart.
    /// </summary>
    public class EndTests : IDisposable
    {
        readonly Server server = Harness.StartServer();
        /// <summary>
        /// Requests counts lines in this capture, so it only sees what reaches Console after the
        /// constructor redirects it.
        /// </summary>
        readonly StringWriter serverLines = new StringWriter();
        readonly TextWriter console = Console.Out;

        /// <summary>
        /// Large first-submit and heartbeat delays keep those schedules from firing unless a test
        /// lowers them first.
        /// </summary>
        public EndTests()
        {
            AppConfig.FirstSubmitSeconds = 1000;
            AppConfig.Seconds1 = 30;
            AppConfig.FirstHBSeconds = 1000;
            AppConfig.Seconds3 = 1000;
            // Synchronized because console writes can come from threads other than the test's.
            Console.SetOut(TextWriter.Synchronized(serverLines));
        }

        public void Dispose()
        {
            // The original writer is restored before the forms and server are torn down, so later
            // output goes to the real console.
            Console.SetOut(console);
            Harness.CloseAll(server);
        }

        /// <summary>
        /// Calls the private Timer1_Tick directly, so with timer1 stopped each loop pass is exactly
        /// one tick and the test controls the count.
        /// </summary>
        static void Tick(FormMain_2 form, int times = 1)
        {
            MethodInfo tick = typeof(FormMain_2).GetMethod("Timer1_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < times; i++)
            {
                tick.Invoke(form, new object[] { form, EventArgs.Empty });
            }
        }

        /// <summary>
        /// The trailing space after the name keeps one API from matching another whose name merely
        /// starts with it.
        /// </summary>
        int Requests(string api) => serverLines.ToString().Split('\n').Count(l => l.Contains("/api/" + api + " "));

        static UCSingle Answer(FormMain_2 form, string option)
        {
            // Takes the first single-choice item that is shown and not special. The radio lookup
            // uses Single, so it throws unless exactly one button carries the option text.
            UCSingle single = Harness.Find<Panel>(form, "panelMain").Controls.OfType<UCSingle>().First(s => s.IsShowPDF && !s.IsSpecialZhuguanti);
            Harness.Raise(single.Controls.OfType<RadioButton>().Single(r => r.Text == option), "OnClick");
            return single;
        }

        [Fact]
        public void HeartbeatsFollowTheScheduleMoveOffASubmitAndOnlyCountAThrownError()
        {
            // Heartbeat first at tick 2 and then every 3 ticks, so ticks 1 to 5 send heartbeats at
            // ticks 2 and 5, which gives the count of 2.
            AppConfig.FirstHBSeconds = 2;
            AppConfig.Seconds3 = 3;
            AppConfig.FirstSubmitSeconds = 6;
            AppConfig.Seconds1 = 1;
            FormMain_2 form = Harness.StartExam("20260001");
            Harness.Field<Timer>(form, "timer1").Stop();
            Tick(form, 5);
            Assert.Equal(2, Requests("Heartbeat"));

            Answer(form, "A");
            Tick(form, 2);
            // The submit runs asynchronously, so the test pumps until heartbeatTicks shows the
            // schedule restarted after it. One more tick then sends the third heartbeat.
            Assert.True(Harness.Pump(() => Harness.Field<int>(form, "heartbeatTicks") == 1, 5));
            Tick(form, 1);
            Assert.Equal(3, Requests("Heartbeat"));

            // A free port has no listener, so heartbeats fail to connect. Over three ticks the
            // error counter is still expected to reach only 1, and the window stays up.
            AppConfig.ServerUrl = "http://127.0.0.1:" + Harness.FreePort();
            Tick(form, 3);
            Assert.Equal(1, Harness.Field<int>(form, "heartbeatErrTimes"));
            Assert.True(form.Visible);
        }

        [Fact]
        public void HandInNeedsThreeConfirmationsThenSubmitsExitsAndShowsFormFinish()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            UCSingle single = Answer(form, "B");
            Button handIn = Harness.Find<Button>(form, "buttonOpenQuestionnaire");
            Assert.True(handIn.Visible);

            // The second confirmation is declined, so the second click must leave nothing saved
            // locally or on the server.
            Harness.AnswerDialogs("确定交卷", "返回答题");
            handIn.PerformClick();
            Assert.True(form.Visible);
            Assert.Null(Harness.Open<FormFinish>());
            Assert.Null(Harness.Saved(single.Id));
            Assert.Equal(0, Requests("SaveUserItemAnswer"));

            Harness.Dialogs.Clear();
            Harness.AnswerDialogs("确定交卷", "确定交卷", "确定交卷", "OK");
            handIn.PerformClick();
            // Each recorded dialog is mapped to the first known phrase it contains, which checks
            // both which dialogs appeared and their order. The last one is the browser-open
            // failure, answered with OK.
            Assert.Equal(new[] { "你确认要交卷吗", "再次提醒", "最后提示", "打开浏览器失败" }, Harness.Dialogs.Select(d => new[] { "你确认要交卷吗", "再次提醒", "最后提示", "打开浏览器失败" }.First(d.Contains)));
            Assert.False(form.Visible);
            Assert.NotNull(Harness.Open<FormFinish>());
            Assert.Equal(1, Requests("SaveUserItemAnswer"));
            Assert.Equal(1, Requests("Exit"));
            // A finished hand-in also blocks the same student from signing in again.
            Assert.Equal("该考生已交卷，不能再次登录", BL.Login("张三", "20260001", "", "", "1").FailedReason);
        }

        [Fact]
        public void AtTestStopTheWindowHidesFormFinishShowsAndThePendingSecondStoreSaveRuns()
        {
            AppConfig.EnableOtherStorage = true;
            // The 1000-second offset keeps the scheduled save away, so the file can only come from
            // the save run at the test stop.
            AppConfig.OtherStorage_OffsetSeconds = 1000;
            FormMain_2 form = Harness.StartExam("20260001");
            Answer(form, "C");
            AppConfig.TestStop = AppConfig.GetNowServerTime().AddSeconds(1);
            Assert.True(Harness.Pump(() => Harness.Open<FormFinish>() != null, 5));
            Assert.False(form.Visible);
            Assert.True(Harness.Pump(() => File.Exists(Path.Combine(server.StorageDir, "5-12-20260001")), 5));
            // WaitExit falls back once the pending save has finished.
            Assert.True(Harness.Pump(() => !AppConfig.WaitExit, 5));
        }

        [Fact]
        public void TheSecondStoreSavesChangedAnswersOnItsScheduleAndFormFinishWaitsForIt()
        {
            AppConfig.EnableOtherStorage = true;
            AppConfig.OtherStorage_OffsetSeconds = 1;
            // The first save comes 1 second in, then every 2 seconds. The Pump below allows 10
            // seconds for it.
            AppConfig.OtherStorage_IntervalSeconds = 2;
            FormMain_2 form = Harness.StartExam("20260001");
            UCSingle single = Answer(form, "A");
            string file = Path.Combine(server.StorageDir, "5-12-20260001");
            Assert.True(Harness.Pump(() => File.Exists(file) && !AppConfig.WaitExit, 10));
            JObject saved = JObject.Parse(File.ReadAllText(file));
            Assert.Equal("20260001", (string)saved["StudentInfo"]["StudentNumber"]);
            Assert.Equal(12, (int)saved["TestPaperInfo"]["PaperId"]);
            Assert.Equal("语文", (string)saved["TestPaperInfo"]["PaperName"]);
            // The saved paper info carries no item list.
            Assert.Null(saved["TestPaperInfo"]["PaperItem"]);
            Assert.Equal("A", (string)saved["AnswerList"].Single(a => (int)a["itemId"] == single.Id)["answer"]);

            File.Delete(file);
            // Waiting 3 seconds covers more than one 2-second interval. The file not coming back
            // shows that unchanged answers are not saved again.
            Harness.Wait(3);
            Assert.False(File.Exists(file));

            string url = AppConfig.OtherStorage_Url;
            // With the store unreachable, failures are counted and WaitExit stays true. FormFinish
            // then refuses to exit and shows its saving message.
            AppConfig.OtherStorage_Url = "http://127.0.0.1:" + Harness.FreePort();
            Answer(form, "B");
            Assert.True(Harness.Pump(() => AppConfig.OtherStorageSubmitErrCounts > 0, 10));
            Assert.True(AppConfig.WaitExit);
            var finish = new FormFinish();
            finish.Show();
            Harness.Find<Button>(finish, "buttonExit").PerformClick();
            Assert.True(finish.Visible);
            Assert.Equal("答案正在保存中，请稍后再退出。", Harness.Find<Label>(finish, "lbMessage").Text);

            AppConfig.OtherStorage_Url = url;
            // Once the URL is restored, a later scheduled save succeeds with the changed answer.
            Assert.True(Harness.Pump(() => File.Exists(file) && !AppConfig.WaitExit, 10));
            Assert.Equal("B", (string)JObject.Parse(File.ReadAllText(file))["AnswerList"].Single(a => (int)a["itemId"] == single.Id)["answer"]);
        }

        [Fact]
        public void TheQuestionnaireOpensOnceInsideItsWindowAfterTheRandomTime()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            Harness.Field<Timer>(form, "timer1").Stop();
            DateTime now = AppConfig.GetNowServerTime();
            // The window spans from a minute before now to a minute after. The browser opens only
            // once the random time, first 30 seconds ahead and then now, has been reached.
            AppConfig.TestStart_RandomStartTime = now.AddMinutes(-1);
            AppConfig.TestStop_RandomEndTime = now.AddMinutes(1);
            AppConfig.RandomTimeInTestTime = now.AddSeconds(30);
            Tick(form);
            Assert.False(BL.BrowserIsOpen);
            AppConfig.RandomTimeInTestTime = now;
            Tick(form);
            Assert.True(BL.BrowserIsOpen);
        }

        [Fact]
        public void ExitButtonOnlyInASimulationAndTheHiddenExitExpiresAfterTwoTicks()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            Assert.False(Harness.Find<Button>(form, "buttonExit").Visible);
            Harness.CloseForms();

            server.Exam.StudentSimulate = 1;
            // A forced sign-in is used because the same student already signed in through the
            // first window.
            form = Harness.StartExam("20260001", forced: true);
            Button exit = Harness.Find<Button>(form, "buttonExit");
            Assert.True(exit.Visible);
            Harness.AnswerDialogs("Cancel");
            exit.PerformClick();
            Assert.True(form.Visible);

            Harness.Field<Timer>(form, "timer1").Stop();
            // Double-clicking label1 arms the hidden exit. After three ticks, double-clicking
            // label5 must no longer end the program.
            Harness.Raise(Harness.Find<Label>(form, "label1"), "OnDoubleClick");
            Tick(form, 3);
            Harness.Raise(Harness.Find<Label>(form, "label5"), "OnDoubleClick");
            Assert.True(form.Visible);
        }

        [Fact]
        public void FiveQuickPressesOnLabel10ShowTheErrorCounters()
        {
            FormMain_2 form = Harness.StartExam("20260001");
            AppConfig.OtherStorageSubmitErrCounts = 3;
            Label label10 = Harness.Find<Label>(form, "label10");
            var press = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            // The ToolTip's private window control is read to see the text actually shown.
            Control tip = Harness.Field<Control>(Harness.Field<ToolTip>(form, "toolTip"), "tooltip_window");
            for (int i = 0; i < 4; i++)
            {
                Harness.Raise(label10, "OnMouseDown", press);
            }
            // Four presses are not enough. The fifth shows the counters, with the second-store
            // error count of 3 in the last field.
            Assert.NotEqual("0|0|3", tip.Text);
            Harness.Raise(label10, "OnMouseDown", press);
            Assert.Equal("0|0|3", tip.Text);
            Assert.True(tip.Visible);
        }

        string RunChild(string mode, string temp, string number, string restarted = null)
        {
            // Runs this test executable as a child: mode, server URL, temp directory and student
            // number are its arguments.
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(Harness.Dir, "SolveTra.Tests.exe")}\" {mode} {server.BaseUrl} \"{temp}\" {number}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            // A non-empty path marks the run as a restart target, and the tests below wait for
            // that file to appear.
            start.EnvironmentVariables["SOLVETRA_RESTARTED"] = restarted ?? "";
            using (Process child = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so a full pipe cannot
                // stall the child.
                string output = child.StandardOutput.ReadToEnd();
                Assert.True(child.WaitForExit(60000));
                Assert.True(child.ExitCode == 0, output);
                // Every child mode must remove the sitting's test directory from its temp path.
                Assert.False(Directory.Exists(Path.Combine(temp, "test_5")));
                // The child prints its token as a "token=" line. Substring(6) drops that prefix,
                // and the token is then used for a heartbeat that must return 1.
                AppConfig.Token = output.Split('\n').Single(l => l.StartsWith("token=")).Substring(6).Trim();
                Assert.Equal(1, BL.Heartbeat().Result);
                return output;
            }
        }

        [Fact]
        public void ASecondSignInEndsTheFirstProgramWithItsMessage()
        {
            string output = RunChild("superseded", Harness.NewDir(), "20260002");
            Assert.Contains("您的账号又在另外的设备上登录了，本次登录将强制退出！", output);
        }

        [Fact]
        public void TheHiddenExitAndTheSimulationExitLogOutAndDeleteTheTestFiles()
        {
            RunChild("hiddenexit", Harness.NewDir(), "20260001");
            server.Exam.StudentSimulate = 1;
            Assert.Contains("确定要退出测试吗？", RunChild("simulatedexit", Harness.NewDir(), "20260002"));
        }

        [Fact]
        public void AFailedDownloadShowsItsMessageAndRestartsTheProgram()
        {
            // With no zip to serve, the download fails. The restarted instance must then create
            // the marker file within 20 seconds.
            server.Zip = null;
            string restarted = Path.Combine(Harness.NewDir(), "restarted");
            Assert.Contains("下载试题失败", RunChild("startfails", Harness.NewDir(), "20260001", restarted));
            Assert.True(Harness.Pump(() => File.Exists(restarted), 20));
        }

        [Fact]
        public void RestartStartsANewInstanceAndEndsThisOne()
        {
            string restarted = Path.Combine(Harness.NewDir(), "restarted");
            RunChild("restart", Harness.NewDir(), "20260003", restarted);
            Assert.True(Harness.Pump(() => File.Exists(restarted), 20));
        }
    }
}
