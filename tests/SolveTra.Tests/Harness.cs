using ExamServer;
using SolveTra.Common;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolveTra.Tests
{
    /// <summary>
    /// Starts the exam server stand-in on a free loopback port, points AppConfig at it and drives
    /// the program's forms as a student would.
    /// </summary>
    public static class Harness
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// A new stand-in whose download and test start are now, with AppConfig pointed at it and
        /// the sitting's state cleared.
        /// </summary>
        public static Server StartServer(int port = 0)
        {
            var server = new Server(Path.Combine(Dir, "data"), NewDir());
            server.Exam.DownloadItemStartMinutes = 0;
            server.Exam.TestStartMinutes = 0;
            server.Start(port == 0 ? FreePort() : port);
            AppConfig.ServerUrl = server.BaseUrl;
            AppConfig.OtherStorage_Url = server.BaseUrl + "/api/SaveOtherStorage";
            AppConfig.TempPath = NewDir();
            AppConfig.Token = null;
            AppConfig.DownloadStatus = 0;
            AppConfig.WaitExit = false;
            AppConfig.IsCheckTime = false;
            AppConfig.OtherStorageSubmitErrCounts = 0;
            AppConfig.EnableOtherStorage = false;
            BL.BrowserIsOpen = false;
            BL.BrowserOpenFailed = false;
            return server;
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "solvetra-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Pumps the UI thread until the condition holds; false after the timeout.
        /// </summary>
        public static bool Pump(Func<bool> until, double seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Wait(double seconds) => Pump(() => false, seconds);

        /// <summary>
        /// The answer the stand-in keeps for an item of the signed-in student.
        /// </summary>
        public static ItemAnswerList Saved(int id) => BL.GetUserItemAnswer().Data.ItemAnswerList.SingleOrDefault(a => a.TestItemId == id);

        public static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// A private field of the program's forms, read as a test would look at the screen.
        /// </summary>
        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Raises a control's own event as the mouse would (OnClick, OnDoubleClick).
        /// </summary>
        public static void Raise(Control control, string method, EventArgs args = null) =>
            typeof(Control).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { args ?? EventArgs.Empty });

        public static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);

        /// <summary>
        /// FormAffirm shown, the student number typed in and looked up.
        /// </summary>
        public static FormAffirm Affirm(string number)
        {
            var form = new FormAffirm();
            form.Show();
            Find<TextBox>(form, "textStudentNumber").Text = number;
            Find<Button>(form, "buttonQuery").PerformClick();
            return form;
        }

        /// <summary>
        /// Signs the student in through FormAffirm and waits for the answer window.
        /// </summary>
        public static FormMain_2 StartExam(string number, bool forced = false)
        {
            FormAffirm affirm = Affirm(number);
            Find<CheckBox>(affirm, "checkForced").Checked = forced;
            Find<Button>(affirm, "buttonConfirm").PerformClick();
            Assert.True(Pump(() => Open<FormMain_2>() != null), Find<Label>(affirm, "lbMessage").Text);
            return Open<FormMain_2>();
        }

        /// <summary>
        /// Ends the forms without closing them (closing the answer window ends the process) and
        /// stops the timers.
        /// </summary>
        public static void CloseAll(Server server)
        {
            CloseForms();
            server.Stop();
        }

        public static void CloseForms()
        {
            AppConfig.IsCheckTime = false;
            // The next sign-in starts as a new program does, before its own download is done.
            AppConfig.DownloadStatus = 0;
            GlobalTimer.Dispose();
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                (form as FormAffirm)?.ClearAllSystemTimer();
                form.Hide();
                form.Dispose();
            }
        }

        /// <summary>
        /// What the dialogs answered by AnswerDialogs said: their captions, labels and texts.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> Dialogs = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Answers the dialogs that open next, one after another: the button with the given text
        /// is clicked.
        /// </summary>
        public static void AnswerDialogs(params string[] buttons)
        {
            var queue = new System.Collections.Generic.Queue<string>(buttons);
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal);
                if (dialog == null)
                {
                    return;
                }
                var texts = dialog.Controls.Cast<Control>().Select(c => c.Text)
                    .Concat(dialog.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(dialog)));
                string said = dialog.Text + "|" + string.Join("|", texts);
                Dialogs.Add(said);
                Console.WriteLine("dialog: " + said);
                Console.Out.Flush();
                Button button = dialog.Controls.OfType<Button>().Single(b => b.Text == queue.Peek());
                queue.Dequeue();
                if (queue.Count == 0)
                {
                    timer.Stop();
                }
                button.PerformClick();
            };
            timer.Start();
        }
    }
}

namespace SolveTra.Tests
{
    /// <summary>
    /// Answers every request with one body, or with the body chosen by its path (status 500 when
    /// it is null), and counts them.
    /// </summary>
    public sealed class CountingServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public int Count;
        public string Url;

        public CountingServer(string body) : this(path => body)
        {
        }

        public CountingServer(Func<string, string> bodyFor)
        {
            Url = $"http://127.0.0.1:{Harness.FreePort()}/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        Interlocked.Increment(ref Count);
                        string body = bodyFor(ctx.Request.Url.AbsolutePath);
                        ctx.Response.StatusCode = body == null ? 500 : 200;
                        byte[] b = System.Text.Encoding.UTF8.GetBytes(body ?? "");
                        ctx.Response.OutputStream.Write(b, 0, b.Length);
                        ctx.Response.Close();
                    }
                    catch
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();
    }
}
