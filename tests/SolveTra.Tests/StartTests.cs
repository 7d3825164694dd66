/*
 * Runs the client's BL calls and start-up forms end to end against a local exam server that
 * Harness starts for each test. The tests cover the number lookup, login tokens and forced
 * re-login, loading the schedule into AppConfig and the periodic time check, zip download and
 * reuse, which calls are retried, LoadData's slot order, and the countdown that opens FormMain_2.
 * AppConfig is static state shared by every call, so tests set ServerUrl, Token and User
 * themselves where a step needs them. Dispose closes the forms and the server after each test.
 */
using ExamServer;
using SolveTra.Common;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Xunit;

namespace SolveTra.Tests
{
    /// <summary>
    /// From the student number to the answer window, against the exam server stand-in.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a freshly started server
        /// with its own data.
        /// </summary>
        readonly Server server = Harness.StartServer();

        public void Dispose() => Harness.CloseAll(server);

        /// <summary>
        /// On success, stores the token in AppConfig.Token so later BL calls carry it, and returns
        /// it. On failure, returns the server's reason so tests can compare messages. BL.Login
        /// takes the name before the number, and forced "1" takes over a session that is already
        /// open.
        /// </summary>
        static string Login(string number, string name, string forced = "0")
        {
            GetStudentUserRt rt = BL.Login(name, number, "", "pc", forced);
            if (rt.Result != 0)
            {
                return rt.FailedReason;
            }
            AppConfig.Token = rt.Data.Token;
            return rt.Data.Token;
        }

        [Fact]
        public void LookingUpANumberShowsNameRoomAndSeatOrTheReason()
        {
            FormAffirm form = Harness.Affirm("20260002");
            Assert.Equal("李四", Harness.Find<Label>(form, "lbName").Text);
            Assert.Equal("第一测试点", Harness.Find<Label>(form, "lbRoom").Text);
            // The seat number comes back zero-padded to two digits.
            Assert.Equal("02", Harness.Find<Label>(form, "lbSeat").Text);
            Assert.True(Harness.Find<Button>(form, "buttonConfirm").Enabled);

            // An unknown number and an empty box both get the same not-found message, and both
            // clear the labels and disable confirming.
            foreach (string number in new[] { "99999999", "" })
            {
                Harness.Find<TextBox>(form, "textStudentNumber").Text = number;
                Harness.Find<Button>(form, "buttonQuery").PerformClick();
                Assert.Equal("证件号不存在，请核对后重新输入", Harness.Find<Label>(form, "lbMessage").Text);
                Assert.Equal("", Harness.Find<Label>(form, "lbName").Text);
                Assert.False(Harness.Find<Button>(form, "buttonConfirm").Enabled);
            }
        }

        [Fact]
        public void SigningInSetsTokenAndUserAndASecondSignInNeedsForcing()
        {
            FormAffirm form = Harness.Affirm("20260001");
            Harness.Find<Button>(form, "buttonConfirm").PerformClick();
            string first = AppConfig.Token;
            // The token issued by the server is 32 characters long.
            Assert.Equal(32, first.Length);
            Assert.Equal("张三", AppConfig.User.StudentName);

            // A wrong name for a known number is refused before any session check.
            Assert.Equal("姓名与证件号不符", Login("20260001", "李四"));
            // The right name is still refused while the first session is live, unless the login is
            // forced.
            Assert.Equal("该考生已在其他设备登录，如需在本机继续请勾选强制登录", Login("20260001", "张三"));
            Assert.Equal(0, BL.Heartbeat().Data);
            // Forcing issues a new token; the new token's heartbeat reports 0, while the
            // superseded token's heartbeat reports 1.
            string second = Login("20260001", "张三", "1");
            Assert.NotEqual(first, second);
            Assert.Equal(0, BL.Heartbeat().Data);
            AppConfig.Token = first;
            Assert.Equal(1, BL.Heartbeat().Data);
        }

        [Fact]
        public void TheScheduleFillsAppConfigAndTheTimeCheckFollowsTheServer()
        {
            // A schedule marked as a simulation must come through as AppConfig.IsSimulate.
            server.Exam.StudentSimulate = 1;
            Login("20260003", "王五");
            // Replaces User with one that holds only the number, which is the value encrypted into
            // the questionnaire URL.
            AppConfig.User = new User { StudentNumber = "20260003" };
            AppConfig.SetCurrentTestDate(BL.GetCurrentTestDate().Data.CurrentTestDate);

            // The server runs on this machine, so the tracked server time stays within 2 s of the
            // local clock.
            Assert.InRange((AppConfig.GetNowServerTime() - DateTime.Now).TotalSeconds, -2, 2);
            Assert.Equal(5, AppConfig.TestId);
            Assert.Equal(server.StartTime.AddMinutes(60), AppConfig.TestStop);
            Assert.True(AppConfig.IsSimulate);
            var url = new Uri(AppConfig.QuestionnaireWebUrl);
            Assert.Equal(server.BaseUrl + "/wenjuan", url.GetLeftPart(UriPartial.Path));
            // The data parameter is the student number encrypted with the public key, so only the
            // private key can read it.
            Assert.Equal("20260003", RulesTests.Decrypt(HttpUtility.ParseQueryString(url.Query)["data"]));
            // The questionnaire may open from QuestionnaireStartMinutes after the start until
            // QuestionnaireEndMinutes before the stop, and the random time is drawn inside that
            // window.
            Assert.Equal(server.StartTime.AddMinutes(AppConfig.QuestionnaireStartMinutes), AppConfig.TestStart_RandomStartTime);
            Assert.Equal(AppConfig.TestStop.AddMinutes(-AppConfig.QuestionnaireEndMinutes), AppConfig.TestStop_RandomEndTime);
            Assert.InRange(AppConfig.RandomTimeInTestTime, AppConfig.TestStart_RandomStartTime, AppConfig.TestStop_RandomEndTime);

            // Keeps the port so the restarted server answers at the same URL that AppConfig still
            // holds.
            int port = new Uri(server.BaseUrl).Port;
            // A one-second check interval lets both the loss and the recovery show within the 10 s
            // pump limits.
            AppConfig.CheckTimeSeconds = 1;
            AppConfig.StartCheckTime();
            server.Stop();
            Assert.True(Harness.Pump(() => AppConfig.TimeError, 10), "error not set");
            var again = new Server(Path.Combine(Harness.Dir, "data"), Harness.NewDir());
            again.Start(port);
            // Reaching the server again must clear the error on its own, with no new schedule
            // call.
            Assert.True(Harness.Pump(() => !AppConfig.TimeError, 10), "error not cleared");
            again.Stop();
        }

        [Fact]
        public void DownloadExtractsReusesByMd5FetchesAgainWhenChangedAndFailsWithStatus3()
        {
            Login("20260001", "张三");
            // Status 2 is a completed download; the zip is extracted to one file per item and one
            // for the subjective part.
            BL.DownloadZipFile();
            Assert.Equal(2, AppConfig.DownloadStatus);
            string zip = BL.GetLoaclFileFullName("test_5.zip");
            Assert.True(File.Exists(BL.GetFileNameByID(5, 12, 103)));
            Assert.True(File.Exists(BL.GetFileNameZhuguanti(5, 12)));

            // An old write time marks the file, so a second download that rewrote it would show
            // up.
            DateTime written = new DateTime(2001, 1, 1);
            File.SetLastWriteTime(zip, written);
            BL.DownloadZipFile();
            Assert.Equal(2, AppConfig.DownloadStatus);
            // The local zip still matches the server's MD5, so it is reused untouched.
            Assert.Equal(written, File.GetLastWriteTime(zip));

            // Changed content no longer matches the MD5, so the zip is fetched again and must
            // equal the server's bytes.
            File.WriteAllText(zip, "changed");
            BL.DownloadZipFile();
            Assert.Equal(2, AppConfig.DownloadStatus);
            Assert.Equal(server.Zip, File.ReadAllBytes(zip));

            server.Stop();
            BL.DownloadZipFile();
            // Status 3 is a failed download, and the message keeps the socket error text.
            Assert.Equal(3, AppConfig.DownloadStatus);
            Assert.Contains("refused", AppConfig.DownloadFileErrorMsg, StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void OnlyThrownCallsAreRetriedExceptBySubmitAnswerItemAnswersAndHeartbeat()
        {
            // Each call is tried at most three times, and CountingServer counts every request it
            // receives.
            AppConfig.ServerErrorRetryTimes = 3;
            // The cast selects the constructor that takes a fixed reply string rather than the one
            // that takes a path delegate.
            using (var failing = new CountingServer((string)null))
            {
                AppConfig.ServerUrl = failing.Url.TrimEnd('/');
                Assert.ThrowsAny<Exception>(() => BL.GetStudentName("1"));
                // The call throws each time, so all three tries are used and the exception reaches
                // the caller.
                Assert.Equal(3, failing.Count);
            }
            using (var refusing = new CountingServer("{\"Result\":1,\"FailedReason\":\"no\"}"))
            {
                AppConfig.ServerUrl = refusing.Url.TrimEnd('/');
                // A well-formed failure reply is returned on the first try with no retry.
                Assert.Equal("no", BL.GetStudentName("1").FailedReason);
                Assert.Equal(1, refusing.Count);
                Assert.Equal(1, BL.SubmitAnswer("[]").Result);
                // SubmitAnswer, GetUserItemAnswer and Heartbeat also retry on a failure reply,
                // adding three requests each: 1 + 3 = 4, then 7, then 10.
                Assert.Equal(4, refusing.Count);
                BL.GetUserItemAnswer();
                Assert.Equal(7, refusing.Count);
                BL.Heartbeat();
                Assert.Equal(10, refusing.Count);
            }
        }

        [Fact]
        public void LoadDataNumbersSlotsByOrderNoAndFillsThemByRandomOrderNo()
        {
            Login("20260002", "李四");
            BL.LoadData();
            PaperItem[] served = BL.GetUserTestPaper().Data.TestPaper.PaperItem.ToArray();
            Assert.Equal(served.Length, AppConfig.QuestionsTotalCount);
            // Slot i is numbered by position (OrderNo and TestItemNo are i + 1), but it takes its
            // content from the served item whose RandomOrderNo is i + 1.
            for (int i = 0; i < served.Length; i++)
            {
                PaperItem slot = AppConfig.Keguanti[i];
                PaperItem content = served.Single(p => p.RandomOrderNo == i + 1);
                Assert.Equal(i + 1, slot.OrderNo);
                Assert.Equal((i + 1).ToString(), slot.TestItemNo);
                Assert.Equal(content.TestItemId, slot.TestItemId);
                Assert.Equal(content.Options, slot.Options);
                Assert.Equal(content.RawFileStatus, slot.RawFileStatus);
                Assert.Equal(BL.GetFileNameByID(5, 12, content.TestItemId), slot.FilePath);
            }
            Assert.NotEqual(served.Select(p => p.TestItemId), AppConfig.Keguanti.Select(p => p.TestItemId));

            // a failure reply to the request for earlier answers stops loading like a thrown one
            string paper = Newtonsoft.Json.JsonConvert.SerializeObject(BL.GetUserTestPaper());
            using (var refusing = new CountingServer(path => path.EndsWith("GetUserTestPaper") ? paper : "{\"Result\":1,\"FailedReason\":\"no\"}"))
            {
                AppConfig.ServerUrl = refusing.Url.TrimEnd('/');
                Assert.Equal("获取已作答内容失败,重新启动软件.", Assert.ThrowsAny<Exception>(() => BL.LoadData()).Message);
            }

            AppConfig.ServerUrl = server.BaseUrl;
            server.Exam.Paper.PaperId = null;
            // A paper with no PaperId means no exam is arranged, and LoadData stops with that
            // message.
            Assert.Equal("学生没有安排测试", Assert.ThrowsAny<Exception>(() => BL.LoadData()).Message);
        }

        [Fact]
        public void TheStartCountsDownDownloadsAndOpensTheAnswerWindowWithEveryPdf()
        {
            // A start one second ago with TestStartMinutes of 0.1 (6 s) leaves a countdown of a
            // few seconds, so the message shows 00:00:0 followed by one digit.
            server.StartTime = DateTime.Now.AddSeconds(-1);
            server.Exam.TestStartMinutes = 0.1;
            FormAffirm affirm = Harness.Affirm("20260001");
            Harness.Find<Button>(affirm, "buttonConfirm").PerformClick();
            Assert.StartsWith("距离测试开始还有 00:00:0", Harness.Find<Label>(affirm, "lbMessage").Text);
            // During the countdown the answer window is not open yet.
            Assert.Null(Harness.Open<FormMain_2>());

            // Once the countdown ends, the download and load run and the affirm form is hidden.
            Assert.True(Harness.Pump(() => Harness.Open<FormMain_2>() != null));
            Assert.False(affirm.Visible);
            // Every item that has its own file (RawFileStatus 1) holds that extracted file's
            // bytes, and the subjective part holds item_0.pdf.
            Assert.All(AppConfig.Keguanti.Where(p => p.RawFileStatus == 1), p => Assert.Equal(File.ReadAllBytes(p.FilePath), p.PdfByte));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Harness.Dir, "data", "pdf", "item_0.pdf")), AppConfig.Zhuguanti);
        }
    }
}
