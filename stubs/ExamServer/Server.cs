// Stand-in for the exam server, which cannot be had here. It answers the client's APIs on a
// loopback port with the reply types of src/Common/BaseRt.cs, computed from the files in data/
// (students, exam and paper, PDFs, questionnaire key) and from its own state (tokens, answers,
// handed-in students). It prints one line per request: path, student, outcome.
using Newtonsoft.Json;
using SolveTra.Common;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace ExamServer
{
    /// <summary>
    /// The exam as data/exam.json holds it; times are minutes from the server's start.
    /// </summary>
    public class Exam
    {
        public int TestId;
        public int StudentSimulate;
        public double DownloadItemStartMinutes, DownloadItemStopMinutes, TestStartMinutes, TestStopMinutes;
        public string WenjuanPath = "";
        public TestPaper Paper;
    }

    public class Server
    {
        public Exam Exam;
        public List<User> Students;
        public string PublicKey;
        public DateTime StartTime = DateTime.Now;
        public byte[] Zip;

        public readonly string StorageDir;
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        // token -> student number; the active token of each student; superseded tokens
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        readonly Dictionary<string, string> activeToken = new Dictionary<string, string>();
        readonly HashSet<string> superseded = new HashSet<string>();
        readonly HashSet<string> handedIn = new HashSet<string>();
        readonly Dictionary<string, Dictionary<int, ItemAnswerList>> answers = new Dictionary<string, Dictionary<int, ItemAnswerList>>();

        public Server(string dataDir, string storageDir)
        {
            StorageDir = storageDir;
            Students = JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(Path.Combine(dataDir, "students.json")));
            Exam = JsonConvert.DeserializeObject<Exam>(File.ReadAllText(Path.Combine(dataDir, "exam.json")));
            PublicKey = File.ReadAllText(Path.Combine(dataDir, "publickey.pem"));
            Zip = BuildZip(Path.Combine(dataDir, "pdf"));
        }

        public string ZipName => "test_" + Exam.TestId + ".zip";

        public string BaseUrl { get; private set; }

        /// <summary>
        /// test_&lt;TestId&gt;/paper_&lt;PaperId&gt;/item_&lt;TestItemId&gt;.pdf for every PDF in data/pdf
        /// </summary>
        byte[] BuildZip(string pdfDir)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (string file in Directory.GetFiles(pdfDir, "*.pdf").OrderBy(f => f))
                {
                    var entry = zip.CreateEntry($"test_{Exam.TestId}/paper_{Exam.Paper.PaperId}/{Path.GetFileName(file)}");
                    using (var s = entry.Open())
                    {
                        byte[] b = File.ReadAllBytes(file);
                        s.Write(b, 0, b.Length);
                    }
                }
            }
            return ms.ToArray();
        }

        public void Start(int port)
        {
            BaseUrl = $"http://127.0.0.1:{port}";
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.EndGetContext(ar);
                listener.BeginGetContext(OnContext, null);
            }
            catch
            {
                return;
            }
            try
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                NameValueCollection form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
                string path = ctx.Request.Url.AbsolutePath;
                string baseUrl = ctx.Request.Url.GetLeftPart(UriPartial.Authority);
                byte[] reply;
                string contentType = "application/json; charset=utf-8";
                string who, outcome;
                if (path == "/download/" + ZipName)
                {
                    reply = Zip;
                    contentType = "application/zip";
                    who = "-";
                    outcome = reply.Length + " bytes";
                }
                else
                {
                    object rt;
                    lock (sync)
                    {
                        rt = Handle(path.Substring(path.LastIndexOf('/') + 1), form, baseUrl, out who);
                    }
                    if (rt == null)
                    {
                        ctx.Response.StatusCode = 404;
                        rt = "not found";
                    }
                    string json = JsonConvert.SerializeObject(rt);
                    reply = Encoding.UTF8.GetBytes(json);
                    outcome = json.Length > 120 ? json.Substring(0, 120) + "..." : json;
                }
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {path} {who} {outcome}");
                ctx.Response.ContentType = contentType;
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.Message);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch { }
            }
        }

        static BaseRt Fail(string reason) => new BaseRt { Result = 1, FailedReason = reason };

        object Handle(string api, NameValueCollection form, string baseUrl, out string who)
        {
            who = form["studentNumber"] ?? "-";
            string token = form["token"];
            string student = token != null && tokens.ContainsKey(token) ? tokens[token] : null;
            if (token != null)
            {
                who = student ?? "unknown-token";
            }
            switch (api)
            {
                case "GetStudentNumberAcquireStudentName":
                    {
                        User user = Students.FirstOrDefault(s => s.StudentNumber == form["studentNumber"]);
                        if (user == null)
                            return Fail("证件号不存在，请核对后重新输入");
                        return new GetStudentNumberAcquireStudentNameRt { Data = new StudentNameData { User = user } };
                    }
                case "GetStudentUser":
                    {
                        User user = Students.FirstOrDefault(s => s.StudentNumber == form["studentNumber"]);
                        if (user == null || user.StudentName != form["studentName"])
                            return Fail("姓名与证件号不符");
                        if (handedIn.Contains(user.StudentNumber))
                            return Fail("该考生已交卷，不能再次登录");
                        bool firstLogin = !answers.ContainsKey(user.StudentNumber);
                        if (activeToken.TryGetValue(user.StudentNumber, out string old))
                        {
                            if (form["forcedLogin"] != "1")
                                return Fail("该考生已在其他设备登录，如需在本机继续请勾选强制登录");
                            superseded.Add(old);
                        }
                        string newToken = Guid.NewGuid().ToString("N");
                        tokens[newToken] = user.StudentNumber;
                        activeToken[user.StudentNumber] = newToken;
                        if (firstLogin)
                            answers[user.StudentNumber] = new Dictionary<int, ItemAnswerList>();
                        return new GetStudentUserRt { Data = new StudentUserData { FirstLogin = firstLogin ? "1" : "0", User = user, Token = newToken } };
                    }
                case "GetCurrentTestDate":
                    return new GetCurrentTestDateRt
                    {
                        Data = new CurrentTestDateData
                        {
                            CurrentTestDate = new CurrentTestDate
                            {
                                testId = Exam.TestId,
                                StandardTime = DateTime.Now,
                                DtDownloadItemStart = StartTime.AddMinutes(Exam.DownloadItemStartMinutes),
                                DtDownloadItemStop = StartTime.AddMinutes(Exam.DownloadItemStopMinutes),
                                DtTestStart = StartTime.AddMinutes(Exam.TestStartMinutes),
                                DtTestStop = StartTime.AddMinutes(Exam.TestStopMinutes),
                                studentSimulate = Exam.StudentSimulate,
                                wenjuanUrl = Exam.WenjuanPath == "" ? "" : baseUrl + Exam.WenjuanPath,
                                wenjuanPublickey = Exam.WenjuanPath == "" ? "" : PublicKey
                            }
                        }
                    };
                case "GetTestItemFileZipInfo":
                    using (MD5 md5 = MD5.Create())
                    {
                        return new GetTestItemFileZipInfoRt
                        {
                            Data = new TestItemFileZipInfoData
                            {
                                TestItemPackageCdn = new TestItemPackageCdn
                                {
                                    FileNameWithPath = "/download/" + ZipName,
                                    FileSize = Zip.Length,
                                    FileMd5 = string.Concat(md5.ComputeHash(Zip).Select(b => b.ToString("x2"))),
                                    FileCreateDatetime = StartTime,
                                    DownloadUrl = baseUrl + "/download/" + ZipName,
                                    ExpirationDatetime = StartTime.AddMinutes(Exam.TestStopMinutes)
                                }
                            }
                        };
                    }
                case "GetUserTestPaper":
                    if (student == null)
                        return Fail("登录已失效");
                    return new GetUserTestPaperRt { Data = new UserTestPaperData { TestPaper = PaperFor(student) } };
                case "GetUserItemAnswer":
                    if (student == null)
                        return Fail("登录已失效");
                    return new GetUserItemAnswerRt { Data = new UserItemAnswerData { ItemAnswerList = answers[student].Values.ToArray() } };
                case "SaveUserItemAnswer":
                    {
                        if (student == null)
                            return Fail("登录已失效");
                        if (superseded.Contains(token))
                            return new SaveUserItemAnswerRt { Data = "1" };
                        var list = JsonConvert.DeserializeObject<List<TestIdAnswersInfo>>(form["testIdAnswers"]);
                        foreach (var a in list.Where(a => Exam.Paper.PaperItem.Any(p => p.TestItemId == a.itemId)))
                        {
                            answers[student][a.itemId] = new ItemAnswerList { TestItemId = a.itemId, ItemAnswer = a.answer, answerDatetime = a.answer_datetime, answerTimeLength = a.answerTimeLength };
                        }
                        return new SaveUserItemAnswerRt { Data = "0" };
                    }
                case "Heartbeat":
                    if (student == null)
                        return new HeartbeatRt { Result = 1 };
                    return new HeartbeatRt { Data = superseded.Contains(token) ? 1 : 0 };
                case "Exit":
                    if (student == null)
                        return Fail("登录已失效");
                    tokens.Remove(token);
                    if (activeToken.TryGetValue(student, out string active) && active == token)
                        activeToken.Remove(student);
                    if (form["type"] == "1")
                        handedIn.Add(student);
                    return new BaseRt();
                case "SaveOtherStorage":
                    {
                        who = form["fileName"];
                        Directory.CreateDirectory(StorageDir);
                        File.WriteAllText(Path.Combine(StorageDir, Path.GetFileName(form["fileName"])), form["context"], Encoding.UTF8);
                        return new SaveOtherStorageRt { result = 0 };
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// The paper with RandomOrderNo shuffled for the student (seeded by the student number).
        /// An item whose PDF is its head's (RawFileStatus 0) moves with its head.
        /// </summary>
        TestPaper PaperFor(string studentNumber)
        {
            var paper = JsonConvert.DeserializeObject<TestPaper>(JsonConvert.SerializeObject(Exam.Paper));
            var groups = new List<List<PaperItem>>();
            foreach (var item in paper.PaperItem.OrderBy(p => p.OrderNo))
            {
                if (item.RawFileStatus == 0 && groups.Count > 0)
                    groups.Last().Add(item);
                else
                    groups.Add(new List<PaperItem> { item });
            }
            var random = new Random(studentNumber.Aggregate(17, (h, c) => unchecked(h * 31 + c)));
            int order = 1;
            foreach (var item in groups.OrderBy(g => random.Next()).SelectMany(g => g))
            {
                item.RandomOrderNo = order++;
            }
            return paper;
        }
    }

    static class Program
    {
        /// <summary>
        /// ExamServer PORT [STORAGE_FOLDER]
        /// </summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8780;
            string storage = args.Length > 1 ? args[1] : "otherstorage";
            var server = new Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), storage);
            server.Start(port);
            Console.WriteLine($"exam server stand-in on http://127.0.0.1:{port}/, second store in {Path.GetFullPath(storage)}");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
