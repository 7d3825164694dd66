using SolveTra.Common;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SolveTra
{
    /// <summary>
    /// 确认考生信息并等待测试开始
    /// </summary>
    public partial class FormAffirm : Form
    {
        /// <summary>
        /// 系统计时器：倒计时、下载试题、开始测试
        /// </summary>
        private System.Timers.Timer systemTimer;
        private User user;
        private CurrentTestDate testDate;
        private bool downloadStarted = false;

        public FormAffirm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 查询考生
        /// </summary>
        private void buttonQuery_Click(object sender, EventArgs e)
        {
            user = null;
            buttonConfirm.Enabled = false;
            lbName.Text = lbRoom.Text = lbSeat.Text = "";
            try
            {
                GetStudentNumberAcquireStudentNameRt rt = BL.GetStudentName(textStudentNumber.Text.Trim());
                if (rt.Result != 0)
                {
                    lbMessage.Text = rt.FailedReason;
                    return;
                }
                user = rt.Data.User;
                lbName.Text = user.StudentName;
                lbRoom.Text = user.Room;
                lbSeat.Text = user.SeatOrder;
                lbMessage.Text = "请确认考生信息";
                buttonConfirm.Enabled = true;
            }
            catch (Exception ex)
            {
                AppLog.Error("查询考生失败:" + ex.Message);
                lbMessage.Text = "查询考生失败：" + ex.Message;
            }
        }

        /// <summary>
        /// 确认登录
        /// </summary>
        private void buttonConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                GetStudentUserRt rt = BL.Login(user.StudentName, user.StudentNumber, GetLocalIp(), Environment.MachineName, checkForced.Checked ? "1" : "0");
                if (rt.Result != 0)
                {
                    lbMessage.Text = rt.FailedReason;
                    return;
                }
                AppConfig.Token = rt.Data.Token;
                AppConfig.User = rt.Data.User;
                AppLog.Info("【登录成功】" + AppConfig.User.StudentNumber);

                GetCurrentTestDateRt dateRt = BL.GetCurrentTestDate();
                if (dateRt.Result != 0)
                {
                    lbMessage.Text = dateRt.FailedReason;
                    return;
                }
                testDate = dateRt.Data.CurrentTestDate;
                AppConfig.SetCurrentTestDate(testDate);
                AppConfig.StartCheckTime();

                textStudentNumber.Enabled = buttonQuery.Enabled = buttonConfirm.Enabled = checkForced.Enabled = false;
                systemTimer = new System.Timers.Timer(1000) { SynchronizingObject = this };
                systemTimer.Elapsed += SystemTimer_Elapsed;
                systemTimer.Start();
                SystemTimer_Elapsed(null, null);
            }
            catch (Exception ex)
            {
                AppLog.Error("登录失败:" + ex.Message);
                lbMessage.Text = "登录失败：" + ex.Message;
            }
        }

        private void SystemTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (systemTimer == null)
            {
                return;
            }
            DateTime now = AppConfig.GetNowServerTime();
            lbMessage.Text = "距离测试开始还有 " + AppConfig.FormatSeconds((int)(testDate.DtTestStart - now).TotalSeconds);

            //到下载时间，后台下载试题
            if (now >= testDate.DtDownloadItemStart && !downloadStarted)
            {
                downloadStarted = true;
                Task.Run(() => BL.DownloadZipFile());
            }
            if (!downloadStarted)
            {
                return;
            }
            if (AppConfig.DownloadStatus == 3)
            {
                ClearAllSystemTimer();
                MessageBox.Show(AppConfig.DownloadFileErrorMsg, "下载试题失败");
                BL.AppRestart();
                return;
            }
            if (AppConfig.DownloadStatus == 2 && now >= testDate.DtTestStart)
            {
                ClearAllSystemTimer();
                StartTest();
            }
        }

        /// <summary>
        /// 加载试题，打开答题窗口
        /// </summary>
        private void StartTest()
        {
            try
            {
                BL.LoadData();
                foreach (PaperItem item in AppConfig.Keguanti.Where(a => a.RawFileStatus == 1))
                {
                    item.PdfByte = File.ReadAllBytes(item.FilePath);
                }
                if (AppConfig.TestPaper.subjectiveType == 1)
                {
                    AppConfig.Zhuguanti = File.ReadAllBytes(BL.GetFileNameZhuguanti(AppConfig.TestPaper.TestId, Convert.ToInt32(AppConfig.TestPaper.PaperId)));
                }
            }
            catch (Exception ex)
            {
                AppLog.Error("加载试题失败:" + ex.Message);
                MessageBox.Show(ex.Message, "加载试题失败");
                BL.AppRestart();
                return;
            }
            this.Hide();
            new FormMain_2().Show();
        }

        /// <summary>
        /// 停止并释放系统计时器
        /// </summary>
        public void ClearAllSystemTimer()
        {
            if (systemTimer != null)
            {
                systemTimer.Stop();
                systemTimer.Dispose();
                systemTimer = null;
            }
        }

        private static string GetLocalIp()
        {
            try
            {
                IPAddress ip = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                return ip == null ? "" : ip.ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}
