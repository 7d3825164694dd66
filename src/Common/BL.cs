/*
 * Static client-side helpers for the exam program: they call the server's HTTP APIs through
 * HttpHelper, turn the JSON replies into typed result objects with Json.NET, and keep the outcome
 * in static AppConfig fields. LoadData fetches the paper with AppConfig.Token and builds
 * AppConfig.Keguanti, whose item file paths point into the folder that DownloadZipFile unpacks
 * under AppConfig.TempPath. AppExit and AppRestart stop the timers, log out and delete that
 * folder. Most API wrappers repeat a request up to AppConfig.ServerErrorRetryTimes times. The rest
 * covers chunked RSA encryption, the questionnaire browser and shortcut, a random time in a range
 * and a tooltip helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Diagnostics;

namespace SolveTra.Common
{
    /// <summary>
    /// 本地常用静态函数
    /// </summary>
    public class BL
    {
        /// <summary>
        /// 记录启动状态
        /// true 表示已经启动
        /// false 表示未启动
        /// </summary>
        public static bool BrowserIsOpen = false;

        /// <summary>
        /// 打开浏览器是否失败了
        /// </summary>
        public static bool BrowserOpenFailed = false;
        /// <summary>
        /// true检查服务器时间
        /// false 不检查时间
        /// </summary>
        public static bool IsCheckedServerTime = false;

        /// <summary>
        /// 根据证件号获取学生姓名
        /// </summary>
        /// <param name="studentNumber">证件号</param>
        /// <returns></returns>
        public static GetStudentNumberAcquireStudentNameRt GetStudentName(string studentNumber)
        {

            // Retry pattern shared by the query wrappers below. Any reply that parses ends the
            // loop at once, whatever its Result. An exception leads to another attempt, and the
            // exception from the last attempt is rethrown. With ServerErrorRetryTimes of 0 or
            // less, no request is sent and null is returned.
            GetStudentNumberAcquireStudentNameRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    // Example with 3 attempts: a timeout on attempt 1 followed by a parsed reply
                    // on attempt 2 returns that reply, and no third request is sent.
                    apiResult = JsonConvert.DeserializeObject<GetStudentNumberAcquireStudentNameRt>(
                    HttpHelper.PostDataRetrunStr(AppConfig.GetStudentNumberAcquireStudentNameApi, string.Format("studentNumber={0}", studentNumber)));
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        throw ex;
                    }
                    continue;
                }
                break;
            }
            return apiResult;

        }

        /// <summary>
        /// 同步登录的用户
        /// </summary>
        /// <param name="uname">显示的学生姓名</param>
        /// <param name="pwd">显示的学生证件号</param>
        /// <param name="ip">电脑ip</param>
        /// <param name="computerName">电脑名称（terminalServerClientName）</param>
        /// <param name="forcedLogin">是否强制登录</param>
        /// <returns></returns>
        public static GetStudentUserRt Login(string uname, string pwd, string ip, string computerName, string forcedLogin)
        {

            // Same retry rules as GetStudentName; all five values go in one form body, and
            // forcedLogin is passed through as a string.
            GetStudentUserRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    apiResult = JsonConvert.DeserializeObject<GetStudentUserRt>(
                        HttpHelper.PostDataRetrunStr(AppConfig.GetStudentUserApi, string.Format("studentName={0}&studentNumber={1}&computerIpAddr={2}&computerName={3}&forcedLogin={4}",
                        uname, pwd, ip, computerName, forcedLogin)));
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        throw ex;
                    }
                    continue;
                }
                break;
            }
            return apiResult;

        }

        /// <summary>
        /// 获取服务器当前时间
        /// </summary>
        /// <returns></returns>
        public static GetCurrentTestDateRt GetCurrentTestDate()
        {

            // Sends an empty body; same retry rules as GetStudentName.
            GetCurrentTestDateRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    apiResult = JsonConvert.DeserializeObject<GetCurrentTestDateRt>(
                    HttpHelper.PostDataRetrunStr(AppConfig.GetCurrentTestDateApi, ""));
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        throw ex;
                    }
                    continue;
                }
                break;
            }
            return apiResult;

        }

        /// <summary>
        /// 获取试题zip包信息
        /// </summary>
        /// <returns></returns>
        public static GetTestItemFileZipInfoRt GetTestItemFileZipInfo()
        {

            // Result is not checked here; DownloadZipFile checks it and then reads the package's
            // CDN file name, MD5 and download URL from Data.
            GetTestItemFileZipInfoRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    apiResult = JsonConvert.DeserializeObject<GetTestItemFileZipInfoRt>(
                    HttpHelper.PostDataRetrunStr(AppConfig.GetTestItemFileZipInfoApi, ""));
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        throw ex;
                    }
                    continue;
                }
                break;
            }
            return apiResult;


        }

        /// <summary>
        /// 获取学生试卷信息
        /// </summary>
        /// <returns></returns>
        public static GetUserTestPaperRt GetUserTestPaper()
        {

            // The token is URL-encoded so that characters such as + or & survive form encoding;
            // LoadData checks the Result of this reply.
            GetUserTestPaperRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    apiResult = JsonConvert.DeserializeObject<GetUserTestPaperRt>(
                    HttpHelper.PostDataRetrunStr(AppConfig.GetUserTestPaperApi, "token=" + HttpUtility.UrlEncode(AppConfig.Token)));
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        throw ex;
                    }
                    continue;
                }
                break;
            }
            return apiResult;

        }


        /// <summary>
        /// 加载本地资源，初始化应用参数
        /// </summary>
        public static void LoadData()
        {
            // Keguanti is replaced before any request, so a repeated call starts from an empty
            // list and a failed call leaves it empty.
            AppConfig.Keguanti = new List<PaperItem>();
            List<PaperItem> lptempList = new List<PaperItem>();
            List<PaperItem> pi = new List<PaperItem>();
            List<PaperItem> pi_random = new List<PaperItem>();
            AppLog.Info("【获取试卷信息...】");
            GetUserTestPaperRt upaperApi = null;

            try
            {
                //获取试卷信息
                upaperApi = GetUserTestPaper();
            }
            catch (Exception ex)
            {
                // Network or parse failures left after all retries are logged in detail, while the
                // caller only gets a fixed message.
                AppLog.Error("获取试卷信息失败:" + ex.Message);
                throw new Exception("获取试卷信息失败,重新启动软件.");
            }
            // A parsed reply with a non-zero Result also counts as failure, and its FailedReason
            // goes only to the log.
            if (upaperApi.Result != 0)
            {
                AppLog.Error("获取试卷信息失败:" + upaperApi.FailedReason);
                throw new Exception("获取试卷信息失败,请重新启动软件.");
            }

            //应用赋值
            AppConfig.TestPaper = upaperApi.Data.TestPaper;
            AppConfig.ShowStyle = upaperApi.Data.TestPaper.ItemSetType; //题目展示形式
            // testId and paperId from this reply feed GetFileNameByID, so every item's FilePath
            // lies under TempPath\test_{testId}\paper_{paperId}.
            int testId = upaperApi.Data.TestPaper.TestId;  //期数
            int paperId = 0;//试卷Id  
            // A paper without a PaperId means no test is scheduled, and loading stops before any
            // item is built.
            if (upaperApi.Data.TestPaper.PaperId == null)
                throw new Exception("学生没有安排测试");
            paperId = Convert.ToInt32(upaperApi.Data.TestPaper.PaperId);





            //显示试卷问题  OrderNo 题目顺序   RandomOrderNo 随机题目顺序
            foreach (var item in upaperApi.Data.TestPaper.PaperItem)
            {
                //添加全部试题
                lptempList.Add(item);
            }
            //原始顺序 客观题
            pi = lptempList.OrderBy(a => a.OrderNo).ToList();

            //查询随机试卷 客观题
            pi_random = lptempList.OrderBy(a => a.RandomOrderNo).ToList();

            //排序Keguanti的题目
            for (int i = 0; i < lptempList.Count; i++)
            {
                // Slot i takes its numbering (OrderNo, TestItemNo) from the i-th item sorted by
                // OrderNo and its content (id, options, type, file, status) from the i-th item
                // sorted by RandomOrderNo. Example: A has OrderNo 1 and RandomOrderNo 2, and B has
                // OrderNo 2 and RandomOrderNo 1. Slot 0 is then numbered like A but shows B with
                // RandomOrderNo 1, so questions appear in random order under sequential numbers.
                PaperItem pa = new PaperItem();
                pa.OrderNo = pi[i].OrderNo;
                pa.TestItemNo = pi[i].TestItemNo;
                pa.RandomOrderNo = pi_random[i].RandomOrderNo;
                pa.TestItemId = pi_random[i].TestItemId;  //有对应数据了就行，添加随机ID
                pa.Options = pi_random[i].Options;
                pa.Type = pi_random[i].Type;
                // Built from the random-order item's id, so the PDF shown matches the options and
                // type copied from that same item.
                pa.FilePath = GetFileNameByID(testId, paperId, pa.TestItemId);
                pa.RawFileStatus = pi_random[i].RawFileStatus;
                AppConfig.Keguanti.Add(pa);
            }

            // Equals both the number of items in the reply and the number of slots built above.
            AppConfig.QuestionsTotalCount = lptempList.Count;
            //加载已答信息
            AppLog.Info("【获取已作答内容...】");
            try
            {
                // Any failure left after the retries, thrown or replied, aborts loading with a fixed
                // message.
                GetUserItemAnswerRt answerApi = GetUserItemAnswer();
                if (answerApi.Result != 0)
                {
                    throw new Exception(answerApi.FailedReason);
                }

            }
            catch (Exception ex)
            {
                AppLog.Error("获取已作答内容失败:" + ex.Message);
                throw new Exception("获取已作答内容失败,重新启动软件.");
            }


        }


        /// <summary>
        /// 下载资源。并刷新本地资源
        /// 含下载解压
        /// </summary>
        public static void DownloadZipFile()
        {
            try
            {

                // DownloadStatus is the only failure signal, because exceptions never leave this
                // method. It is 1 while working and 2 after success. It is 3 on failure, with
                // DownloadFileErrorMsg holding the message.
                AppConfig.DownloadStatus = 1;
                //是否重新下载
                bool isReDownload = false;
                GetTestItemFileZipInfoRt zipInfoApi = GetTestItemFileZipInfo();

                if (zipInfoApi.Result != 0)
                {
                    throw new Exception(zipInfoApi.FailedReason);
                }

                // Only the file name of the CDN path is kept, and the zip is stored under TempPath
                // with that name. GetTestPaperItemFile reads ZipFileName again, so this assignment
                // must come before the download.
                AppConfig.ZipFileName = Path.GetFileName(zipInfoApi.Data.TestItemPackageCdn.FileNameWithPath);
                string filename = GetLoaclFileFullName(AppConfig.ZipFileName);
                // The unpacked folder for AppConfig.TestId is deleted before every extraction,
                // because ZipFile.ExtractToDirectory throws when a file it would write already
                // exists.
                string folderName = GetLoaclFilePath(AppConfig.TestId);

                if (File.Exists(filename))
                {
                    //md5对比
                    string newMd5 = zipInfoApi.Data.TestItemPackageCdn.FileMd5;
                    string oldMd5 = AppConfig.GetMD5HashFromFile(filename);

                    // The MD5 strings are compared exactly; any difference, such as a changed or
                    // truncated local zip, leads to a fresh download.
                    if (newMd5 != oldMd5)
                    {
                        isReDownload = true;
                    }
                    else
                    {

                        //删除原有解压的文件夹
                        if (Directory.Exists(folderName))
                        {
                            Directory.Delete(folderName, true);
                        }
                        //解压文件
                        ZipFile.ExtractToDirectory(filename, AppConfig.TempPath);
                        //解压后需要间隔3秒内产生的文件
                        Thread.Sleep(3000);
                    }

                }
                else
                {
                    isReDownload = true;
                }

                if (isReDownload)
                {
                    // File.Delete does not throw for a missing file, so these steps serve both the
                    // missing-zip case and the stale-zip case.
                    AppLog.Info("【开始下载试题...】");
                    //删除原有压缩文件
                    File.Delete(filename);
                    //删除原有解压的文件夹
                    if (Directory.Exists(folderName))
                    {
                        Directory.Delete(folderName, true);
                    }
                    //下载开始
                    GetTestPaperItemFile(zipInfoApi.Data.TestItemPackageCdn.DownloadUrl);
                }
                else
                {
                    AppLog.Info("【试题已存在不需要下载...】" + filename);
                }
                //主进程获取下载进度
                AppConfig.DownloadStatus = 2;
            }
            catch (Exception ex)
            {
                AppConfig.DownloadStatus = 3;

                AppConfig.DownloadFileErrorMsg = ex.Message;
                AppLog.Error("下载试题文件或者解压文件发生错误:" + ex.Message);
            }
        }


        /// <summary>
        /// 获取试题zip文件
        /// </summary>
        /// <param name="url"></param>
        public static void GetTestPaperItemFile(string url)
        {

            // Needs AppConfig.ZipFileName, which DownloadZipFile sets. The file is downloaded to
            // that path under TempPath and unpacked into TempPath, and the calling thread then
            // sleeps 3 seconds before returning.
            string filename = GetLoaclFileFullName(AppConfig.ZipFileName);
            //下载
            HttpHelper.WebClientDownloadFile(url, filename);
            //解压文件
            ZipFile.ExtractToDirectory(filename, AppConfig.TempPath);
            //解压后需要间隔3秒内产生的文件
            Thread.Sleep(3000);
        }

        /// <summary>
        /// 提交答题卡答案
        /// </summary>
        /// <param name="testIdAnswers"></param>
        /// <returns></returns>
        public static SaveUserItemAnswerRt SubmitAnswer(string testIdAnswers)
        {

            // Unlike the query wrappers, a parsed reply with a non-zero Result is retried as well,
            // and only Result 0 ends early. After the last attempt, the last reply is returned
            // even if it failed, but an exception on the last attempt is rethrown. Example with 3
            // attempts: exception, Result 1, Result 1 returns the Result 1 reply, while Result 1,
            // Result 1, exception throws.
            SaveUserItemAnswerRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    // testIdAnswers is put into the body exactly as the caller built it, so any
                    // encoding it needs is up to the caller.
                    apiResult = JsonConvert.DeserializeObject<SaveUserItemAnswerRt>(
                   HttpHelper.PostDataRetrunStr(AppConfig.SaveUserItemAnswerApi, string.Format("token={0}&testIdAnswers={1}", HttpUtility.UrlEncode(AppConfig.Token), testIdAnswers)));
                    if (apiResult.Result == 0)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        throw ex;
                    }
                }
            }
            return apiResult;

        }

        /// <summary>
        /// 获取已作答内容
        /// </summary>
        /// <returns></returns>
        public static GetUserItemAnswerRt GetUserItemAnswer()
        {
            // Same retry rules as SubmitAnswer; LoadData treats a non-zero Result after the last
            // attempt as a failure.
            GetUserItemAnswerRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    apiResult = JsonConvert.DeserializeObject<GetUserItemAnswerRt>(
                   HttpHelper.PostDataRetrunStr(AppConfig.GetUserItemAnswerApi, "token=" + HttpUtility.UrlEncode(AppConfig.Token)));
                    if (apiResult.Result == 0)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        throw ex;
                    }
                }
            }
            return apiResult;

        }

        /// <summary>
        /// 心跳
        /// </summary>
        /// <returns></returns>
        public static HeartbeatRt Heartbeat()
        {

            // Same retry rules as SubmitAnswer; only an exception on the final attempt is logged,
            // just before it is rethrown.
            AppLog.Info("【心跳】");
            HeartbeatRt apiResult = null;
            for (int i = 1; i <= AppConfig.ServerErrorRetryTimes; i++)
            {
                try
                {
                    apiResult = JsonConvert.DeserializeObject<HeartbeatRt>(
                   HttpHelper.PostDataRetrunStr(AppConfig.GetHeartbeatApi, "token=" + HttpUtility.UrlEncode(AppConfig.Token)));
                    if (apiResult.Result == 0)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    if (i == AppConfig.ServerErrorRetryTimes)
                    {
                        AppLog.Error("心跳失败:" + ex.Message);
                        throw ex;
                    }
                }
            }
            return apiResult;

        }

        /// <summary>
        /// 退出程序
        /// </summary>
        public static void Logout(int exitType = 0)
        {
            // Without a token there is no session to end, so nothing is sent. A failed exit
            // request is ignored so that exit or restart carries on. exitType is sent as the type
            // field.
            if (!string.IsNullOrEmpty(AppConfig.Token))
            {
                try
                {
                    HttpHelper.PostDataRetrunStr(AppConfig.GetExitApi, "token=" + HttpUtility.UrlEncode(AppConfig.Token) + "&type=" + exitType);
                }
                catch
                {
                    //忽略退出异常
                }
            }
        }



        /// <summary>
        /// 取得当前本地文件全路径
        /// </summary>
        /// <param name="fileName">试题文件名</param>
        /// <returns></returns>
        public static string GetLoaclFileFullName(string fileName)
        {
            // Example: TempPath C:\tmp and file name p.zip give C:\tmp\p.zip; the backslash
            // separators make these Windows paths.
            return string.Format(@"{0}\{1}", AppConfig.TempPath, fileName);
        }

        /// <summary>
        /// 取得当前本地试题路径
        /// </summary>
        /// <param name="testId">期数id</param>
        /// <returns></returns>
        public static string GetLoaclFilePath(int testId)
        {
            // The folder produced by unpacking the package, e.g. C:\tmp\test_5 for test 5;
            // DownloadZipFile and DeleteLocalFile remove it.
            return string.Format(@"{0}\test_{1}", AppConfig.TempPath, testId);
        }

        /// <summary>
        /// 取得当前本地试题文件文件名
        /// </summary>
        /// <param name="testId">期数id</param>
        /// <param name="paperId">试卷id</param>
        /// <param name="testItemId">试题id</param>
        /// <returns></returns>
        public static string GetFileNameByID(int testId, int paperId, int testItemId)
        {
            // Example: TempPath C:\tmp, test 5, paper 7 and item 12 give
            // C:\tmp\test_5\paper_7\item_12.pdf, inside the folder from GetLoaclFilePath.
            return string.Format(@"{0}\test_{1}\paper_{2}\item_{3}.pdf", AppConfig.TempPath, testId, paperId, testItemId);
        }
        /// <summary>
        /// 取得当前本地试题文件文件名(主观题专用)
        /// </summary>
        /// <param name="testId">期数id</param>
        /// <param name="paperId">试卷id</param>
        /// <returns></returns>
        public static string GetFileNameZhuguanti(int testId, int paperId)
        {
            // Same layout with the fixed item number 0, e.g. C:\tmp\test_5\paper_7\item_0.pdf.
            return string.Format(@"{0}\test_{1}\paper_{2}\item_0.pdf", AppConfig.TempPath, testId, paperId);
        }

        /// <summary>
        /// 退出应用
        /// </summary>
        public static void AppExit(int exitType = 0)
        {
            //应用：程序退出
            try
            {
                //清理计时器
                GlobalTimer.Stop();
                // Any failure in this cleanup block is swallowed, so the exit steps after it still
                // run.
                GlobalTimer.Dispose();
                //清理窗体计时器
                List<Form> openForms = Application.OpenForms.Cast<Form>().ToList();
                // The open-forms collection is copied to a list before the loop. Only the first
                // FormAffirm found has its timers cleared, through Invoke on its UI thread when
                // called from another thread.
                foreach (Form form in openForms)
                {
                    if (form is FormAffirm affirmForm)
                    {
                        if (affirmForm.InvokeRequired)//判断窗体UI线程
                        {
                            affirmForm.Invoke(new Action(() => affirmForm.ClearAllSystemTimer()));
                        }
                        else
                        {
                            affirmForm.ClearAllSystemTimer();
                        }
                        break;
                    }
                }
            }
            catch { }
            // Time checking is turned off first, then the server session is closed while the token
            // is still set, and the unpacked files are deleted before the process ends. The exit
            // code is always 0, whatever exitType is.
            AppLog.Info("【程序退出】");
            AppConfig.IsCheckTime = false;
            Logout(exitType);
            DeleteLocalFile();
            Environment.Exit(0);
        }


        /// <summary>
        /// 删除本地临时文件
        /// </summary>
        public static void DeleteLocalFile()
        {

            // Only the TempPath\test_{TestId} folder is removed, and the downloaded zip stays, so
            // the next DownloadZipFile can reuse it when its MD5 matches. Delete errors, such as a
            // file still in use, are ignored.
            string folderName = GetLoaclFilePath(AppConfig.TestId);
            if (Directory.Exists(folderName))
            {
                try
                {
                    Directory.Delete(folderName, true);
                }
                catch
                {
                    //忽略删除异常
                }
            }
        }


        #region RSA

        /// <summary>
        /// RSA加密方法
        /// </summary>
        /// <param name="publickey">公钥</param>
        /// <param name="content">加密明文</param>
        /// <returns></returns>
        public static string RSAEncrypt(string publickey, string content)
        {
            try
            {
                // The PEM public key is parsed into a provider that is disposed once the text is
                // encrypted; any error is logged and rethrown.
                using (RSACryptoServiceProvider rsaProvider = RSA_PEM.FromPEM(publickey))
                {
                    return Encrypt(content, rsaProvider);
                }
            }
            catch (Exception ex)
            {
                AppLog.Error("根据公钥加密内容时出错:" + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据公钥分块加密
        /// </summary>
        /// <param name="str_Plain_Text">明文</param>
        /// <param name="RSA">公钥</param>
        /// <returns></returns>
        static string Encrypt(string str_Plain_Text, RSACryptoServiceProvider RSA)
        {
            byte[] rgb = System.Text.Encoding.UTF8.GetBytes(str_Plain_Text);
            // PKCS#1 v1.5 padding (the false argument below) takes 11 bytes of each RSA block.
            // Example: a 2048-bit key gives 256 - 11 = 245 bytes per chunk. 600 bytes of UTF-8
            // then become chunks of 245, 245 and 110 bytes, each encrypting to 256 bytes, so 768
            // bytes are Base64-encoded.
            int MaxBlockSize = RSA.KeySize / 8 - 11;    //加密块最大长度限制

            byte[] rgbInput = new byte[MaxBlockSize];
            using (MemoryStream PlaiStream = new MemoryStream(rgb))
            using (MemoryStream CrypStream = new MemoryStream())
            {

                while (true)
                {
                    // The loop ends when the stream is used up; empty content produces no blocks
                    // and an empty result.
                    int readSize = PlaiStream.Read(rgbInput, 0, MaxBlockSize);
                    if (readSize <= 0)
                    {
                        break;
                    }

                    // The last chunk is usually shorter than the buffer, so only the bytes
                    // actually read are copied and encrypted.
                    byte[] tempBytes = new byte[readSize];
                    Array.Copy(rgbInput, 0, tempBytes, 0, readSize);
                    byte[] crypBytes = RSA.Encrypt(tempBytes, false);
                    CrypStream.Write(crypBytes, 0, crypBytes.Length);
                }

                // The encrypted blocks are simply concatenated; a receiver splits the decoded
                // bytes by the key size and decrypts them one by one.
                return Convert.ToBase64String(CrypStream.ToArray());
            }
        }

        #endregion

        #region 调查问卷 

        /// <summary>
        /// 打开调查问卷网址
        /// </summary>
        /// <returns>true打开成功 false打开失败</returns>
        public static bool OpenQuestionnaire()
        {
            // Set before any check, so it is true even when the URL is empty or the browser fails
            // to start; BrowserOpenFailed records a failure.
            BrowserIsOpen = true;

            // An empty URL means there is nothing to open, and it counts as success.
            if (AppConfig.QuestionnaireWebUrl != "")
            {
                string url = AppConfig.QuestionnaireWebUrl;
                // Process.Start with a URL hands it to the shell, which opens it in the default
                // browser.
                try
                {
                    //使用默认浏览器打开
                    Process.Start(url);
                    AppLog.Info("【打开了一次加载调查问卷的浏览器】");
                    return true;
                }
                catch (Win32Exception ex)
                {
                    // This error code only decides whether the cause is logged; every
                    // Win32Exception sets BrowserOpenFailed and returns false.
                    if (ex.ErrorCode == -2147467259)//操作系统中找不到浏览器"
                    {
                        AppLog.Error("打开浏览器失败，找不到浏览器：" + ex.Message);

                    }
                    BrowserOpenFailed = true;
                    return false;
                }
                catch (Exception ex)
                {
                    AppLog.Error("打开浏览器失败：" + ex.Message);
                    BrowserOpenFailed = true;
                    return false;
                }
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// 在桌面创建调查问卷快捷方式
        /// </summary>
        /// <param name="lnkName">快捷方式名称</param>
        public static void CreateShortcut(string lnkName)
        {
            try
            {
                string shortcutFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), lnkName + ".lnk");
                //creates a shortcut.
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
                // WScript.Shell is created by ProgID and used through dynamic late binding, with
                // the questionnaire URL as the target. Failures are only logged, so the caller is
                // never interrupted.
                var shortcut = shell.CreateShortcut(shortcutFilePath);
                shortcut.TargetPath = AppConfig.QuestionnaireWebUrl;
                shortcut.Arguments = "";
                shortcut.Save();                                        //保存快捷方式
                AppLog.Info("【在桌面创建了一个调查问卷快捷方式】");
            }
            catch (Exception exp)
            {
                AppLog.Error("在桌面创建调查问卷快捷方式失败：" + exp.Message);

            }
        }
        #endregion


        #region 断点续考重新排序 生成随机日期

        /// <summary>
        ///  生成时间范围类的随机时间
        /// </summary>
        /// <param name="start">开始时间 2020-05-16 08:30:00</param>
        /// <param name="end">结束时间 2020-05-16 11：40：00</param>
        /// <returns></returns>
        public static DateTime GenerateRandomDateTime(DateTime start, DateTime end)
        {
            try
            {
                // Adds a random fraction of the span to start. Example: 08:30 to 11:40 is 3 h 10
                // min, and NextDouble 0.5 gives 08:30 + 1 h 35 min = 10:05. If end is before
                // start, the span is negative and the result lies between end and start.
                TimeSpan ts = end - start;
                Random random = new Random();
                long ticks = start.Ticks + (long)(random.NextDouble() * ts.Ticks);
                return new DateTime(ticks);
            }
            catch
            {
                // Reached when the computed ticks fall outside the DateTime range; the fallback is
                // 10 minutes after start.
                return start.AddMinutes(10);//间隔10min
            }
        }

        #endregion


        #region 记录答案第二储存

        /// <summary>
        /// 保存高考第二储存数据
        /// </summary>
        /// <param name="txtFileName"></param>
        /// <param name="txtContext"></param>
        /// <returns></returns>
        public static SaveOtherStorageRt SaveOtherStorage(string txtFileName, string txtContext)
        {
            SaveOtherStorageRt apiResult = null;
            // A single attempt with no retry; any failure propagates to the caller.
            try
            {
                AppLog.Info("【定时向第二存储提交数据】");
                apiResult = JsonConvert.DeserializeObject<SaveOtherStorageRt>(
                   HttpHelper.PostDataRetrunStr(AppConfig.OtherStorage_Url, "fileName=" + txtFileName + "&context=" + txtContext));

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return apiResult;
        }

        #endregion

        #region UI相关

        /// <summary>
        /// 控件提示-鼠标悬浮控件上方时提示
        /// </summary>
        /// <returns></returns>
        public static ToolTip ShowTip(Control toControl, string Content, string Title = "")
        {
            // InitialDelay is in milliseconds, so the tip appears after the pointer rests 5
            // seconds on the control; the ToolTip is returned so the caller can keep or dispose
            // it.
            ToolTip toolTip = new ToolTip
            {
                InitialDelay = 5000
            };
            toolTip.SetToolTip(toControl, Content);
            return toolTip;
        }

        #endregion
        public static void AppRestart()
        {
            //获取UI上下文
            try
            {
                // Restart has to run on the UI thread. When called from another thread, it
                // re-invokes itself through the first open form and returns. With no open form, it
                // goes on in the current thread.
                Form openForm = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (openForm != null && openForm.InvokeRequired)//判断窗体UI线程
                {
                    openForm.Invoke(new Action(AppRestart));
                    return;
                }
            }
            catch (Exception ex)
            {
                AppLog.Error(string.Format("判断窗体UI线程异常：{0}", ex));
            }
            //清理计时器资源
            try
            {
                // Same timer cleanup as AppExit, except that failures are logged rather than
                // ignored.
                GlobalTimer.Stop();
                GlobalTimer.Dispose();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form is FormAffirm affirmForm)
                    {
                        if (affirmForm.InvokeRequired)//判断窗体UI线程
                        {
                            affirmForm.Invoke(new Action(() => affirmForm.ClearAllSystemTimer()));
                        }
                        else
                        {
                            affirmForm.ClearAllSystemTimer();
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Error(string.Format("清理计时器资源异常：{0}", ex));
            }
            //重启应用程序
            try
            {
                // Same shutdown order as AppExit, then a new instance of this executable is
                // started before the current process exits with code 0. If any step throws, the
                // error is logged and this process keeps running, possibly after logout and file
                // deletion have already happened.
                AppLog.Info("【程序重启】");
                AppConfig.IsCheckTime = false;
                Logout(0);
                DeleteLocalFile();
                //创建一个新的进程启动一个程序
                Process.Start(Application.ExecutablePath);
                //退出当前应用程序(这里是关闭当前进程)
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                AppLog.Error(string.Format("程序重启时异常：{0}", ex));
            }
        }
    }
}
