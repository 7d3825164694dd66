using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;

namespace SolveTra.Common
{
    /// <summary>
    /// 应用配置与本次测试的状态
    /// </summary>
    public static class AppConfig
    {
        #region 配置

        /// <summary>
        /// 考试服务器地址，各接口地址由它得出
        /// </summary>
        public static string ServerUrl = Setting("ServerUrl", "http://127.0.0.1:8780");

        public static string GetStudentNumberAcquireStudentNameApi => ServerUrl + "/api/GetStudentNumberAcquireStudentName";
        public static string GetStudentUserApi => ServerUrl + "/api/GetStudentUser";
        public static string GetCurrentTestDateApi => ServerUrl + "/api/GetCurrentTestDate";
        public static string GetTestItemFileZipInfoApi => ServerUrl + "/api/GetTestItemFileZipInfo";
        public static string GetUserTestPaperApi => ServerUrl + "/api/GetUserTestPaper";
        public static string GetUserItemAnswerApi => ServerUrl + "/api/GetUserItemAnswer";
        public static string SaveUserItemAnswerApi => ServerUrl + "/api/SaveUserItemAnswer";
        public static string GetHeartbeatApi => ServerUrl + "/api/Heartbeat";
        public static string GetExitApi => ServerUrl + "/api/Exit";

        //第二存储
        public static string OtherStorage_Url = Setting("OtherStorage_Url", "");
        public static bool EnableOtherStorage = Setting("EnableOtherStorage", "false") == "true";
        public static int OtherStorage_OffsetSeconds = Convert.ToInt32(Setting("OtherStorage_OffsetSeconds", "10"));
        public static int OtherStorage_IntervalSeconds = Convert.ToInt32(Setting("OtherStorage_IntervalSeconds", "30"));

        public static int ServerErrorRetryTimes = Convert.ToInt32(Setting("ServerErrorRetryTimes", "3"));

        /// <summary>
        /// 试题下载与解压目录
        /// </summary>
        public static string TempPath = CreateTempPath(Setting("TempPath", ""));

        //提交答案：首次秒数、间隔秒数（也是最后随答随交的时长）
        public static int FirstSubmitSeconds = Convert.ToInt32(Setting("FirstSubmitSeconds", "10"));
        public static int Seconds1 = Convert.ToInt32(Setting("Seconds1", "30"));
        //心跳：首次秒数、间隔秒数
        public static int FirstHBSeconds = Convert.ToInt32(Setting("FirstHBSeconds", "5"));
        public static int Seconds3 = Convert.ToInt32(Setting("Seconds3", "20"));
        //校对服务器时间的间隔秒数
        public static int CheckTimeSeconds = Convert.ToInt32(Setting("CheckTimeSeconds", "5"));
        //随机打开调查问卷的时间窗口：测试开始后、测试结束前的分钟数
        public static int QuestionnaireStartMinutes = Convert.ToInt32(Setting("QuestionnaireStartMinutes", "30"));
        public static int QuestionnaireEndMinutes = Convert.ToInt32(Setting("QuestionnaireEndMinutes", "5"));

        public static Color BgColor = ColorTranslator.FromHtml(Setting("BgColor", "#FFFFFF"));

        #endregion

        #region 本次测试的状态

        public static string Token;
        public static User User;
        public static int TestId;
        public static DateTime TestStop;
        public static bool IsSimulate;
        /// <summary>
        /// 调查问卷网址，没有时为""
        /// </summary>
        public static string QuestionnaireWebUrl = "";
        public static DateTime TestStart_RandomStartTime;
        public static DateTime TestStop_RandomEndTime;
        public static DateTime RandomTimeInTestTime;
        public static TestPaper TestPaper;
        public static int ShowStyle;
        public static List<PaperItem> Keguanti = new List<PaperItem>();
        public static int QuestionsTotalCount;
        /// <summary>
        /// 主观题PDF
        /// </summary>
        public static byte[] Zhuguanti;
        public static GetUserItemAnswerRt HasAnserItem;
        /// <summary>
        /// 下载状态 1下载中 2完成 3失败
        /// </summary>
        public static int DownloadStatus;
        public static string ZipFileName;
        public static string DownloadFileErrorMsg;
        public static Stopwatch AnswerWatchPoint;
        public static List<TestIdAnswersInfo> StudentAnswerList;
        /// <summary>
        /// 第二存储还有未保存的作答时为true，此时不能退出
        /// </summary>
        public static bool WaitExit;
        public static int OtherStorageSubmitErrCounts;
        /// <summary>
        /// true 后台定时校对服务器时间
        /// </summary>
        public static bool IsCheckTime;
        /// <summary>
        /// 最近一次校对服务器时间失败
        /// </summary>
        public static bool TimeError;

        #endregion

        private static readonly object _lockServerTime = new object();
        private static DateTime serverTime = DateTime.Now;
        private static Stopwatch serverTimeWatch = Stopwatch.StartNew();

        private static string Setting(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        private static string CreateTempPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "temp");
            }
            Directory.CreateDirectory(path);
            return path.TrimEnd('\\', '/');
        }

        /// <summary>
        /// 服务器当前时间：最近一次取得的服务器时间加上此后经过的时间，与本机时钟无关
        /// </summary>
        public static DateTime GetNowServerTime()
        {
            lock (_lockServerTime)
            {
                return serverTime + serverTimeWatch.Elapsed;
            }
        }

        /// <summary>
        /// 以服务器时间校准
        /// </summary>
        public static void SetServerTime(DateTime standardTime)
        {
            lock (_lockServerTime)
            {
                serverTime = standardTime;
                serverTimeWatch = Stopwatch.StartNew();
            }
        }

        /// <summary>
        /// 用获取服务器时间接口的返回值设置本次测试
        /// </summary>
        public static void SetCurrentTestDate(CurrentTestDate testDate)
        {
            SetServerTime(testDate.StandardTime);
            TestId = testDate.testId ?? 0;
            TestStop = testDate.DtTestStop;
            IsSimulate = (testDate.studentSimulate ?? 0) != 0;
            QuestionnaireWebUrl = testDate.wenjuanUrl ?? "";
            if (QuestionnaireWebUrl != "" && !string.IsNullOrEmpty(testDate.wenjuanPublickey))
            {
                string data = BL.RSAEncrypt(testDate.wenjuanPublickey, User.StudentNumber);
                QuestionnaireWebUrl += (QuestionnaireWebUrl.Contains("?") ? "&" : "?") + "data=" + HttpUtility.UrlEncode(data);
            }
            TestStart_RandomStartTime = testDate.DtTestStart.AddMinutes(QuestionnaireStartMinutes);
            TestStop_RandomEndTime = testDate.DtTestStop.AddMinutes(-QuestionnaireEndMinutes);
            RandomTimeInTestTime = BL.GenerateRandomDateTime(TestStart_RandomStartTime, TestStop_RandomEndTime);
        }

        /// <summary>
        /// 后台定时校对服务器时间，直到IsCheckTime为false
        /// </summary>
        public static void StartCheckTime()
        {
            IsCheckTime = true;
            new Thread(() =>
            {
                while (IsCheckTime)
                {
                    Thread.Sleep(CheckTimeSeconds * 1000);
                    if (!IsCheckTime)
                    {
                        break;
                    }
                    try
                    {
                        GetCurrentTestDateRt rt = BL.GetCurrentTestDate();
                        if (rt.Result != 0)
                        {
                            throw new Exception(rt.FailedReason);
                        }
                        SetServerTime(rt.Data.CurrentTestDate.StandardTime);
                        TimeError = false;
                    }
                    catch (Exception ex)
                    {
                        TimeError = true;
                        AppLog.Error("校对服务器时间失败:" + ex.Message);
                    }
                }
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// 秒数格式化为 HH:mm:ss
        /// </summary>
        public static string FormatSeconds(int seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        /// <summary>
        /// 文件的MD5（小写十六进制）
        /// </summary>
        public static string GetMD5HashFromFile(string fileName)
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(file);
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
