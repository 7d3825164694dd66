/*
 * Runs one exam session in a full-screen, topmost window. On Shown it fills the student details,
 * adds one status label per objective item to flowLayoutPanel1 and stacks one answer control per
 * item down panelMain. It then restores earlier answers and starts a one-second timer. Each answer
 * event recolours the status labels and refreshes the counters. Timer1_Tick counts down to
 * AppConfig.TestStop, submits changed answers on a schedule, sends heartbeats, and at the end
 * hides the form behind FormFinish. Answer controls carry two change flags: IsChangeAfterSubmit
 * drives SubmitAnswer, and IsChangeAfterOtherStorageSubmit drives SaveToOtherStorage, which
 * GlobalTimer calls when EnableOtherStorage is set.
 */
using SolveTra.Common;
using SolveTra.Usercontrol;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZXing.QrCode;

namespace SolveTra
{
    public partial class FormMain_2 : Form
    {
        /// <summary>
        /// True while answers go out on the timed schedule. Timer1_Tick sets it false once the
        /// clock is within Seconds1 of TestStop. From then on OnAnswer submits on every answer
        /// (type 2) instead.
        /// </summary>
        private bool isCycleSubmit = true;
        /// <summary>
        /// Installed in the constructor and removed in FormMain_FormClosing, so its lifetime
        /// matches the form's.
        /// </summary>
        private readonly Hook hook;
        /// <summary>
        /// Static, and assigned from AppConfig.Keguanti in FormMain_Shown. Its order gives each
        /// answer control its initial Tag index and its place in panelMain.
        /// </summary>
        private static List<PaperItem> keguanti;
        /// <summary>
        /// Seconds since the timer started, counting from 1 on the first tick; compared against
        /// FirstSubmitSeconds and Seconds1.
        /// </summary>
        private int submitTicks = 0;
        /// <summary>
        /// Seconds counter for the heartbeat schedule. HandleSubmitResult puts it back to 1 after
        /// each successful submit.
        /// </summary>
        private int heartbeatTicks = 0;
        /// <summary>
        /// Ticks since label1 was double-clicked; once it passes 2, Timer1_Tick clears exit again.
        /// </summary>
        private int exitTicks = 0;
        /// <summary>
        /// Armed by label1_DoubleClick. label5_DoubleClick exits the application only while this is
        /// true.
        /// </summary>
        private bool exit = false;
        /// <summary>
        /// Answered count from the restored answer list; later counts come from GetAnsweredCount
        /// instead.
        /// </summary>
        int answeredCount = 0;
        int totalCount = 0;
        /// <summary>
        /// Width forced onto panelRight on every paint of panel1.
        /// </summary>
        private int panelRightMinWidth = 300;
        /// <summary>
        /// Running Y offset where the next answer control is placed in panelMain; it grows by each
        /// control's height.
        /// </summary>
        private int heightMain;
        /// <summary>
        /// Failed answer submits since the last success. Shown, with heartbeatErrTimes, in the
        /// label10 debug tooltip.
        /// </summary>
        private int submitErrTimes = 0;
        private int heartbeatErrTimes = 0;

        /// <summary>
        /// Static locks, so every instance of the form shares them while guarding counters touched
        /// from worker tasks.
        /// </summary>
        private static readonly object _lockOtherStorageSubmitErrCounts = new object();

        private static readonly object _locksubmitErrTimes = new object();

        /// <summary>
        /// Set when any control has an unsaved second-storage change. Cleared only after a
        /// successful save on a worker task.
        /// </summary>
        private bool hasAnswerChange = false;

        private static readonly object _lockhasAnswerChange = new object();

        #region ###### 提示框定制 ######
        /// <summary>
        /// Debug tooltip state: five presses on label10, each within tips_FinishInMilliSecond of
        /// the previous one, show the error counters.
        /// </summary>
        ToolTip toolTip;
        int clickCount = 0;
        int tips_ClickCount = 5;
        int tips_FinishInMilliSecond = 5000;
        Stopwatch tips_StopWatch;
        #endregion

        public FormMain_2()
        {
            InitializeComponent();

            // The handler is subscribed in every case, but GlobalTimer is only started in
            // FormMain_Shown when EnableOtherStorage is set.
            GlobalTimer.OnTimerElapsed += OnGlobalTimerElapsed;

            // The info panel stays hidden until FormMain_Shown has filled its labels.
            this.panel_Right_Top.Visible = false;
            flowLayoutPanel1.AutoSize = true;//768分辨率，flowLayoutPanel1=245font9
            this.BackColor = AppConfig.BgColor;
            this.ucProgressBar1.BrushColor = System.Drawing.ColorTranslator.FromHtml("#3C85FF");
            hook = new Hook();
            hook.InsertHook();
            // The exit button is offered only in simulate mode.
            if (AppConfig.IsSimulate)
            {
                this.buttonExit.Visible = true;
            }
            else
            {
                this.buttonExit.Visible = false;
            }
            // With a questionnaire URL, the hand-in button is shown. Outside simulate mode the
            // exit button is hidden, so the hand-in button is enlarged to 160x30 and moved.
            // Example: X goes 105 → 70, and Y becomes panel_Right_Top.Bottom 312 − 35 = 277.
            if (AppConfig.QuestionnaireWebUrl != "")
            {
                this.buttonOpenQuestionnaire.Visible = true;
                if (!AppConfig.IsSimulate)
                {
                    this.buttonOpenQuestionnaire.Size = new Size(160, 30);
                    this.buttonOpenQuestionnaire.Location = new Point(this.buttonOpenQuestionnaire.Location.X - 35, this.panel_Right_Top.Bottom - 35);
                    this.buttonOpenQuestionnaire.Font = new Font("宋体", 11f, FontStyle.Bold);
                }
            }
            else
            {
                this.buttonOpenQuestionnaire.Visible = false;
            }
        }

        /// <summary>
        /// Borderless, topmost and maximized, so the window covers the whole screen.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.None;
            TopMost = true;
            WindowState = FormWindowState.Maximized;
            InitTips();
            BL.CreateShortcut("调查问卷");
        }

        /// <summary>
        /// The order matters here. Status labels are built before the answer controls and restored
        /// answers, because ShowUserItemAnswered and GetAnsweredCount find labels by the name
        /// "lbStatus"+TestItemId. The timer starts only after the counters are set.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            AppLog.Info("【考试开始...】");

            // Starts the answer stopwatch at exam start. It is stopped at TestStop or on hand-in.
            AppConfig.AnswerWatchPoint = new Stopwatch();
            AppConfig.AnswerWatchPoint.Start();
            keguanti = AppConfig.Keguanti;
            totalCount = AppConfig.QuestionsTotalCount;
            // Layout is suspended while many controls are added, then resumed once before the
            // timer starts.
            this.SuspendLayout();

            lbSubject.Text = AppConfig.TestPaper.PaperName;
            lbStudentName.Text = AppConfig.User.StudentName;
            lbStudentNumber.Text = AppConfig.User.StudentNumber;
            lbKC.Text = AppConfig.User.Room;
            lbZWH.Text = AppConfig.User.SeatOrder;
            ShowUserItemAnsweredStatus();
            #region 主面板上显示小题的状态
            // Answer controls are built only for ShowStyle 3901. With any other value panelMain
            // stays empty and the counters still show the totals.
            if (AppConfig.ShowStyle == 3901)
            {
                // Merging runs before the controls are built, so each control's PaperItem already
                // holds MergeTestItemNo and TestItemIds for its group.
                MergeTestItemNo(keguanti);
                for (int i = 0; i < keguanti.Count; i++)
                {
                    #region 客观单选题型
                    // Type 120011 builds a UCSingle; every other type builds a UCMultiple.
                    if (keguanti[i].Type == 120011)//单选题
                    {
                        // The Name prefix si/mu plus TestItemId keeps names unique per item. Tag
                        // starts as the list index and is replaced by an AnswerControlTag when an
                        // earlier answer is restored.
                        UCSingle ucSingle = new UCSingle(keguanti[i])
                        {
                            Name = "si" + keguanti[i].TestItemId,
                            Tag = i
                        };
                        ucSingle.OnAnswer += OnAnswer;
                        this.panelMain.Controls.Add(ucSingle);
                        // Stacks controls vertically. Example: heights 120 and 150 place the first
                        // at Y 0 and the second at Y 120, leaving heightMain at 270.
                        ucSingle.Location = new Point(this.panelMain.Location.X, heightMain);
                        this.heightMain += ucSingle.Height;
                    }
                    #endregion
                    #region 客观多选题型
                    else
                    {
                        UCMultiple ucMultiple = new UCMultiple(keguanti[i])
                        {
                            Name = "mu" + keguanti[i].TestItemId,
                            Tag = i
                        };
                        this.panelMain.Controls.Add(ucMultiple);
                        ucMultiple.Location = new Point(this.panelMain.Location.X, heightMain);
                        this.heightMain += ucMultiple.Height;
                        ucMultiple.OnAnswer += OnAnswer;
                    }
                    #endregion
                }

                // Subjective type 1 adds one UCSubjective 20 px below the last item. Its number is
                // the item count plus one (10 items → 11), matching the lbZhuguanti label.
                if (AppConfig.TestPaper.subjectiveType == 1)
                {
                    int orderNo = keguanti == null ? 0 : keguanti.Count + 1;
                    UCSubjective ucSubjective = new UCSubjective(AppConfig.Zhuguanti, orderNo);
                    this.panelMain.Controls.Add(ucSubjective);
                    ucSubjective.Location = new Point(this.panelMain.Location.X, heightMain + 20);
                }
            }
            #endregion

            this.panelMain.AutoScroll = true;
            string qrCode = lbStudentName.Text + "#" + lbStudentNumber.Text;
            // The QR code encodes name#number from the labels just filled, sized to the 60x60
            // picture box.
            pictureBox1.Image = ZXingLibs.GetQRCode(qrCode, pictureBox1.Width, pictureBox1.Height);

            // A failure loading earlier answers is logged and told to the student. The exam then
            // starts with answeredCount left at 0.
            try
            {
                ShowUserItemAnswered();
            }
            catch (Exception ex)
            {
                AppLog.Error("获取已作答内容失败:" + ex.Message);
                MessageBox.Show(this, "获取已作答内容失败:" + ex.Message);
            }

            // Remaining = total − answered. Example: 20 total and 7 answered show 13 remaining and
            // 7/20.
            lbCount.Text = (totalCount - answeredCount).ToString();
            lbCurrentCount.Text = totalCount.ToString();
            lbAnsweredCount.Text = answeredCount.ToString();
            ucProgressBar1.Maximum = totalCount;
            try
            {
                // Clamps the answered count to Maximum. If the setter still throws, the bar is
                // shown full.
                ucProgressBar1.Value = answeredCount > ucProgressBar1.Maximum ? ucProgressBar1.Maximum : answeredCount;
            }
            catch (Exception)
            {
                ucProgressBar1.Value = ucProgressBar1.Maximum;
            }
            this.ResumeLayout();

            // A 1000 ms interval makes every tick counter a count of seconds.
            timer1.Interval = 1000;
            timer1.Enabled = true;
            timer1.Start();
            this.panel_Right_Top.Visible = true;
            this.flowLayoutPanel1.Visible = true;

            renderUI();

            // Second storage only runs when enabled; GlobalTimer then calls OnGlobalTimerElapsed.
            if (AppConfig.EnableOtherStorage)
            {
                GlobalTimer.Initialize(1000);
                GlobalTimer.Start();
            }
        }

        /// <summary>
        /// 把需要合并的小题序号合并
        /// </summary>
        /// <param name="ti"></param>
        private void MergeTestItemNo(List<PaperItem> ti)
        {
            // Joins each run of items with RawFileStatus 0 onto the item just before the run. That
            // head item gets MergeTestItemNo and TestItemIds for the run, and item 0 is never a
            // member. K counts run members seen so far. Example: statuses 1,0,0,1 with numbers
            // a,b,c,d give item 0 "a,b,c" and ids [b,c,a].
            string mergeTestItemNo = string.Empty;
            int K = 0;
            List<int> TestItemIds = new List<int>();
            for (int i = 0; i < ti.Count; i++)
            {
                // A status-0 item joins the open run: its number and id are collected and K grows.
                if (i > 0 && ti[i].RawFileStatus == 0)
                {
                    mergeTestItemNo = mergeTestItemNo + ti[i].TestItemNo + ",";
                    K = K + 1;
                    TestItemIds.Add(ti[i].TestItemId);
                }
                else if (K > 0)
                {
                    mergeTestItemNo = mergeTestItemNo.TrimEnd(',');
                    // The current item ends the run, so the head sits K+1 places back. Example:
                    // i=3, K=2 → index 0. The head id is appended last, after the members.
                    ti[i - K - 1].MergeTestItemNo = ti[i - K - 1].TestItemNo + "," + mergeTestItemNo;
                    TestItemIds.Add(ti[i - K - 1].TestItemId);
                    ti[i - K - 1].TestItemIds = TestItemIds;
                    mergeTestItemNo = string.Empty;
                    K = 0;
                    TestItemIds = new List<int>();
                }
                // A run reaching the list end is closed here. The last item is itself a member, so
                // the head is only K back. Example: statuses 1,0,0 → i=2, K=2 → index 0.
                if (i == ti.Count - 1 && K > 0)
                {
                    mergeTestItemNo = mergeTestItemNo.TrimEnd(',');
                    ti[i - K].MergeTestItemNo = ti[i - K].TestItemNo + "," + mergeTestItemNo;
                    TestItemIds.Add(ti[i - K].TestItemId);
                    ti[i - K].TestItemIds = TestItemIds;
                    mergeTestItemNo = string.Empty;
                    K = 0;
                    TestItemIds = new List<int>();
                }
            }
        }

        /// <summary>
        /// Adds one status label per objective item, named "lbStatus"+TestItemId and showing
        /// OrderNo. Labels start red, or green for IsSpecialZhuguanti. That name is the key used by
        /// LbStatus_Click, ShowUserItemAnswered and GetAnsweredCount.
        /// </summary>
        private void ShowUserItemAnsweredStatus()
        {
            for (int i = 0; i < AppConfig.Keguanti.Count; i++)//客观的状态给添加完了
            {
                Label labelStatus = new Label();
                labelStatus.Cursor = Cursors.Hand;
                labelStatus.Margin = new Padding(8);
                labelStatus.AutoSize = false;
                labelStatus.BackColor = ColorTranslator.FromHtml("#EF5955");//红色
                labelStatus.BorderStyle = BorderStyle.None;
                labelStatus.Font = new Font("微软雅黑", 9f, FontStyle.Bold);
                labelStatus.ForeColor = Color.White;
                labelStatus.Size = new Size(40, 28);
                labelStatus.TextAlign = ContentAlignment.MiddleCenter;
                labelStatus.Click += LbStatus_Click;

                labelStatus.Name = "lbStatus" + AppConfig.Keguanti[i].TestItemId.ToString();
                labelStatus.Text = AppConfig.Keguanti[i].OrderNo.ToString();
                if (AppConfig.Keguanti[i].IsSpecialZhuguanti)
                {
                    labelStatus.BackColor = ColorTranslator.FromHtml("#219b5d");//绿色
                }
                flowLayoutPanel1.Controls.Add(labelStatus);
            }
            #region 构造主观题翻页信息
            // One extra green label for the subjective part, numbered item count + 1, is always
            // added. Clicking it scrolls to the UCSubjective when one exists.
            try
            {
                Label lbZhuguanti = new Label();
                lbZhuguanti.Cursor = Cursors.Hand;
                lbZhuguanti.Margin = new Padding(8);
                lbZhuguanti.AutoSize = false;
                lbZhuguanti.BackColor = ColorTranslator.FromHtml("#219b5d");//绿色
                lbZhuguanti.BorderStyle = BorderStyle.None;
                lbZhuguanti.Font = new Font("微软雅黑", 9f, FontStyle.Bold);
                lbZhuguanti.ForeColor = Color.White;
                lbZhuguanti.Size = new Size(40, 28);
                lbZhuguanti.TextAlign = ContentAlignment.MiddleCenter;
                lbZhuguanti.Name = "lbZhuguanti";
                lbZhuguanti.Text = (AppConfig.Keguanti.Count + 1).ToString();
                lbZhuguanti.Click += (object s, EventArgs args) =>
                {
                    try
                    {
                        if (AppConfig.ShowStyle == 3901)
                        {
                            //列式滚动横版：主观题滚动到开头
                            UCSubjective ucSubjective = panelMain.Controls.OfType<UCSubjective>().FirstOrDefault();
                            if (ucSubjective != null && panelMain.VerticalScroll != null)
                            {
                                // Inside an AutoScroll panel a child's Location is relative to the
                                // scrolled view, so adding it to the current Value gives its
                                // absolute offset. Example: Value 400 and Y 250 scroll to 650. An
                                // out-of-range value throws and is logged.
                                panelMain.VerticalScroll.Value += ucSubjective.Location.Y;
                                panelMain.PerformLayout();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        AppLog.Error("主观题定位错误：" + ex.Message);
                    }
                };
                flowLayoutPanel1.Controls.Add(lbZhuguanti);

            }
            catch (Exception ex)
            {
                AppLog.Error("右侧主观题添加显示异常：" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// Scrolls panelMain to the first answer control showing a PDF whose Id, or merged Ids,
        /// contains the clicked item's id. Items merged into a group therefore jump to their
        /// group's control.
        /// </summary>
        private void LbStatus_Click(object sender, EventArgs e)
        {
            //横版定位客观题
            try
            {
                var lb = (Label)sender;
                // Recovers the id from the label name. Example: "lbStatus1024" → 1024. A
                // non-numeric remainder throws and is logged.
                int testItemId = Convert.ToInt32(lb.Name.Replace("lbStatus", ""));
                //列式滚动横版
                if (AppConfig.ShowStyle == 3901)
                {
                    foreach (Control item in panelMain.Controls)
                    {
                        if (item is UCMultiple)
                        {
                            UCMultiple ucMultiple = (UCMultiple)item;
                            if (ucMultiple.IsShowPDF && (ucMultiple.Id == testItemId || ucMultiple.Ids != null && ucMultiple.Ids.Contains(testItemId)))
                            {
                                if (this.panelMain.VerticalScroll != null)
                                {
                                    // Same absolute-offset sum as for the subjective label; break
                                    // stops at the first match.
                                    this.panelMain.VerticalScroll.Value += ucMultiple.Location.Y;
                                    this.panelMain.PerformLayout();
                                    break;
                                }
                            }
                        }
                        else if (item is UCSingle)
                        {
                            UCSingle ucSingle = (UCSingle)item;
                            if (ucSingle.IsShowPDF && (ucSingle.Id == testItemId || ucSingle.Ids != null && ucSingle.Ids.Contains(testItemId)))
                            {
                                if (this.panelMain.VerticalScroll != null)
                                {
                                    this.panelMain.VerticalScroll.Value += ucSingle.Location.Y;
                                    this.panelMain.PerformLayout();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Error("定位错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 显示学生已经做过的答案，并构造右侧状态-填答了的置蓝色
        /// </summary>
        private void ShowUserItemAnswered()
        {
            // The reply is kept on AppConfig.HasAnserItem. A non-zero Result throws with
            // FailedReason, and FormMain_Shown catches, logs and shows it.
            AppConfig.HasAnserItem = BL.GetUserItemAnswer();
            var hasAnserItem = AppConfig.HasAnserItem;
            if (hasAnserItem.Result != 0)
            {
                throw new Exception(hasAnserItem.FailedReason);
            }
            // A null answer list means nothing to restore; answeredCount stays 0.
            if (hasAnserItem.Data.ItemAnswerList == null)
            {
                return;
            }

            int emptyCount = 0;
            foreach (var item in hasAnserItem.Data.ItemAnswerList)
            {
                if (string.IsNullOrEmpty(item.ItemAnswer))
                {
                    emptyCount++;
                }
            }
            // Answered means a non-empty answer string. Example: 12 entries with 3 empty → 9.
            answeredCount = hasAnserItem.Data.ItemAnswerList.Length - emptyCount;
            if (answeredCount > 0)
            {
                // Each restored entry is matched to controls by Id; a control with no entry keeps
                // its empty state.
                foreach (var itemAnswerList in hasAnserItem.Data.ItemAnswerList)
                {
                    foreach (var item in panelMain.Controls)
                    {
                        if (item is UCMultiple)
                        {
                            UCMultiple ucMultiple = (UCMultiple)item;
                            if (ucMultiple.Id == itemAnswerList.TestItemId)
                            {
                                int answerTimeLength = 0;
                                try
                                {
                                    // A null or non-numeric duration becomes 0; the conversion
                                    // error is swallowed.
                                    answerTimeLength = itemAnswerList.answerTimeLength == null ? 0 : Convert.ToInt32(itemAnswerList.answerTimeLength);
                                }
                                catch { }

                                // The Tag is set before SetAnswer, so the restored time and
                                // duration are in place when the answer is applied.
                                ucMultiple.Tag = new AnswerControlTag() { AnswerDateTime = itemAnswerList.answerDatetime ?? "", AnswerTimeLength = answerTimeLength };
                                ucMultiple.SetAnswer(itemAnswerList.ItemAnswer);
                            }
                        }
                        else if (item is UCSingle)
                        {
                            UCSingle ucSingle = (UCSingle)item;
                            if (ucSingle.Id == itemAnswerList.TestItemId)
                            {
                                int answerTimeLength = 0;
                                try
                                {
                                    answerTimeLength = itemAnswerList.answerTimeLength == null ? 0 : Convert.ToInt32(itemAnswerList.answerTimeLength);
                                }
                                catch { }
                                ucSingle.Tag = new AnswerControlTag() { AnswerDateTime = itemAnswerList.answerDatetime ?? "", AnswerTimeLength = answerTimeLength };
                                ucSingle.SetAnswer(itemAnswerList.ItemAnswer);
                            }
                        }
                    }
                    // Turns the entry's status label blue. Labels are matched by name, so an id
                    // with no label is skipped.
                    foreach (Control c in flowLayoutPanel1.Controls)
                    {
                        if (c.Name == "lbStatus" + itemAnswerList.TestItemId.ToString())
                        {
                            c.BackColor = ColorTranslator.FromHtml("#3C85FF");//蓝色
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 读取当前作答数量，
        /// </summary>
        /// <returns></returns>
        private int GetAnsweredCount()
        {
            // Counts answered controls and recolours every status label on the way: blue when
            // answered, otherwise red. An unanswered special-subjective UCSingle goes green.
            // Find(...)[0] throws IndexOutOfRange when a control has no label with its id.
            int cuntAnswered = 0;
            foreach (var item in panelMain.Controls)
            {
                if (item is UCMultiple)
                {
                    UCMultiple ucMultiple = (UCMultiple)item;
                    //按小题id查找右侧状态标签
                    Label label = (Label)flowLayoutPanel1.Controls.Find("lbStatus" + ucMultiple.Id.ToString(), false)[0];
                    if (ucMultiple.IsAnswered)
                    {
                        label.BackColor = ColorTranslator.FromHtml("#3C85FF");//标蓝
                        cuntAnswered = cuntAnswered + 1;
                    }
                    else
                    {
                        label.BackColor = ColorTranslator.FromHtml("#EF5955");//标红
                    }
                }
                else if (item is UCSingle)
                {
                    UCSingle ucSingle = (UCSingle)item;
                    Label label = (Label)flowLayoutPanel1.Controls.Find("lbStatus" + ucSingle.Id.ToString(), false)[0];
                    if (ucSingle.IsAnswered)
                    {
                        label.BackColor = ColorTranslator.FromHtml("#3C85FF");//标蓝
                        cuntAnswered = cuntAnswered + 1;
                    }
                    else
                    {
                        if (ucSingle.IsSpecialZhuguanti)
                        {
                            label.BackColor = ColorTranslator.FromHtml("#219b5d");//标绿
                        }
                        else
                        {
                            label.BackColor = ColorTranslator.FromHtml("#EF5955");//标红
                        }
                    }
                }
            }
            return cuntAnswered;
        }

        /// <summary>
        /// Raised by every answer control. Outside cycle mode it first submits, then refreshes the
        /// counters and the bar. Each GetAnsweredCount call also recolours the labels.
        /// </summary>
        private void OnAnswer(TestIdAnswersInfo answer)
        {
            //作答事件改变“未作答”个数
            if (!this.isCycleSubmit)
            {
                //选择答案时按“随答随交”提交
                SubmitAnswer(2);
            }
            // Example: total 20 and 8 answered show 12 remaining and 8/20.
            lbCount.Text = (totalCount - GetAnsweredCount()).ToString();
            lbCurrentCount.Text = totalCount.ToString();
            lbAnsweredCount.Text = GetAnsweredCount().ToString();
            ucProgressBar1.Maximum = totalCount;
            try
            {
                int ac = GetAnsweredCount();
                // Clamps to Maximum, as in FormMain_Shown; a throwing setter leaves the bar full.
                ucProgressBar1.Value = ac > ucProgressBar1.Maximum ? ucProgressBar1.Maximum : ac;
            }
            catch
            {
                ucProgressBar1.Value = ucProgressBar1.Maximum;
            }
        }
        /// <summary>
        /// 提交答案
        /// </summary>
        /// <param name="type"> 0:数据定时提交；1：跳转问卷前提交；2：随答随交</param>
        private void SubmitAnswer(int type = 0)
        {
            // Collects only controls changed since their last submit, clearing each flag before
            // sending. Edits made during the request then set the flag again for the next round,
            // and failures restore the flags via onSubmitAnswerError. An empty list sends and logs
            // nothing.
            string jsonanswer;
            List<TestIdAnswersInfo> alist = new List<TestIdAnswersInfo>();
            foreach (var item in panelMain.Controls)
            {
                if (item is UCMultiple)
                {
                    UCMultiple ucMultiple = (UCMultiple)item;
                    if (ucMultiple.IsChangeAfterSubmit)
                    {
                        alist.Add(ucMultiple.GetAnswer());
                        ucMultiple.IsChangeAfterSubmit = false;
                    }
                }
                if (item is UCSingle)
                {
                    UCSingle ucSingle = (UCSingle)item;
                    if (ucSingle.IsChangeAfterSubmit)
                    {
                        alist.Add(ucSingle.GetAnswer());
                        ucSingle.IsChangeAfterSubmit = false;
                    }
                }
            }
            // Label used in log lines. It stays "定时" for type 0 and any unknown type.
            string SubType = "定时";
            try
            {
                if (alist != null && alist.Count > 0)
                {
                    if (type == 0)
                    {
                        AppLog.Info("【定时提交答案...】");
                    }
                    if (type == 1)
                    {
                        SubType = "跳转调查问卷";
                        AppLog.Info("【跳转调查问卷前提交答案...】");
                    }
                    if (type == 2)
                    {
                        SubType = "随答随交";
                        AppLog.Info("【随答随交...】");
                    }
                    // Serialized on the UI thread, so the worker task never touches controls.
                    jsonanswer = JsonConvert.SerializeObject(alist);
                    // Hand-in (type 1) submits synchronously, so it finishes before BL.Logout and
                    // the hide in buttonOpenQuestionnaire_Click. Other types run on a worker task
                    // so the timer tick and answer clicks are not blocked.
                    if (type == 1)
                    {
                        try
                        {
                            SaveUserItemAnswerRt rt = BL.SubmitAnswer(jsonanswer);
                            HandleSubmitResult(rt, alist);
                        }
                        catch (Exception ex)
                        {
                            onSubmitAnswerError(alist);
                            AppLog.Error("【" + SubType + "跳转调查问卷前提交答案异常】:" + ex.Message);
                            // The counter is also raised from worker tasks, so it is locked here.
                            lock (_locksubmitErrTimes)
                            {
                                submitErrTimes++;
                            }
                        }
                    }
                    else
                    {
                        Task.Run(() =>
                        {
                            try
                            {
                                SaveUserItemAnswerRt rt = BL.SubmitAnswer(jsonanswer);
                                // The result is handled on the UI thread, because
                                // HandleSubmitResult shows dialogs and changes heartbeatTicks.
                                this.Invoke(new Action(() =>
                                {
                                    HandleSubmitResult(rt, alist);
                                }));
                            }
                            catch (Exception ex)
                            {
                                // The change flags are put back on the UI thread, which owns the
                                // controls.
                                this.Invoke(new Action(() => onSubmitAnswerError(alist)));
                                AppLog.Error("【" + SubType + "提交答案异常】:" + ex.Message);
                                lock (_locksubmitErrTimes)
                                {
                                    submitErrTimes++;
                                }
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures before the task starts, such as serialization, and restores the
                // flags the same way.
                onSubmitAnswerError(alist);
                AppLog.Error("【" + SubType + "提交答案错误】:" + ex.Message);
                submitErrTimes++;
            }
        }
        /// <summary>
        /// 处理提交到服务器的返回结果，和作答修改标记
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="alist"></param>
        private void HandleSubmitResult(SaveUserItemAnswerRt rt, List<TestIdAnswersInfo> alist)
        {
            // Data "1" ends the session. TopMost is dropped so the message box is not covered by
            // this window, and the timer is stopped so no further ticks run, before BL.AppExit(0).
            if (rt.Data == "1")
            {
                this.TopMost = false;
                this.timer1.Stop();
                MessageBox.Show("您的账号又在另外的设备上登录了，本次登录将强制退出！");
                BL.AppExit(0);
            }
            // A reply reporting failure saved nothing, so the change flags are put back as after
            // a thrown error.
            if (rt.Result != 0)
            {
                onSubmitAnswerError(alist);
                AppLog.Error("【提交答案失败】:" + rt.FailedReason);
                return;
            }
            // Restarts the heartbeat schedule from this submit. Example: with FirstHBSeconds 5 and
            // Seconds3 30, the next heartbeat comes 4 ticks later, then every 30 ticks.
            heartbeatTicks = 1;//避免提交与心跳请求重合
            AppLog.Info("【提交答案数量】:" + alist.Count);
            // A success resets the failure counter shown in the debug tooltip.
            submitErrTimes = 0;
        }

        /// <summary>
        /// 提交失败后，把前台控件的修改标记重新打上；当然可能在提交后打上了前台小题的新的作答标记。
        /// </summary>
        /// <param name="ExceptionAnswerlist"></param>
        private void onSubmitAnswerError(List<TestIdAnswersInfo> ExceptionAnswerlist)
        {
            //提交到服务器失败，把当前控件的修改标记一起回滚回去
            try
            {
                foreach (var item in panelMain.Controls)
                {
                    if (item is UCMultiple)
                    {
                        UCMultiple ucMultiple = (UCMultiple)item;
                        var AnswerInfo = ucMultiple.GetAnswer();
                        if (AnswerInfo != null && ExceptionAnswerlist.Count > 0
                         && ExceptionAnswerlist.Exists(new Predicate<TestIdAnswersInfo>(a => a.itemId == AnswerInfo.itemId)))
                        {
                            ucMultiple.IsChangeAfterSubmit = true;
                        }
                    }
                    if (item is UCSingle)
                    {
                        UCSingle ucSingle = (UCSingle)item;
                        var AnswerInfo = ucSingle.GetAnswer();
                        if (AnswerInfo != null && ExceptionAnswerlist.Count > 0
                        && ExceptionAnswerlist.Exists(new Predicate<TestIdAnswersInfo>(a => a.itemId == AnswerInfo.itemId)))
                        {
                            ucSingle.IsChangeAfterSubmit = true;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs once per second on the UI thread. It advances the counters, reads server time,
        /// opens the questionnaire in its window, ends the exam at TestStop, or updates the
        /// countdown and timed submits. The heartbeat check then runs on every tick.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            if (AppConfig.TimeError)
            {
                AppLog.Error("【网络中断系统时钟错误!】");
            }

            submitTicks++;
            heartbeatTicks++;
            exitTicks++;
            // Example: label1 double-clicked sets exitTicks 0. Ticks 1 and 2 keep exit armed and
            // tick 3 clears it, so label5 must be double-clicked within about two seconds.
            if (exitTicks > 2)//防止某个地方不小心双击LABEL导致bug
            {
                exit = false;
            }
            //计算剩余时间
            DateTime now;
            // Server time, not the local clock, decides the end, so changing the PC clock does not
            // extend the exam.
            now = AppConfig.GetNowServerTime();//从服务器取时间，考试到时间不能再作答

            // All three time conditions must hold. The check repeats every tick and is gated only
            // by BL.BrowserIsOpen.
            if (now >= AppConfig.TestStart_RandomStartTime && now <= AppConfig.TestStop_RandomEndTime && now >= AppConfig.RandomTimeInTestTime && !BL.BrowserIsOpen)
            {
                BL.OpenQuestionnaire();
            }

            // At TestStop the timer stops, so this branch runs once. The form is hidden rather
            // than closed, because closing fires FormMain_FormClosed and BL.AppExit.
            if (now >= AppConfig.TestStop)
            {
                //时间到强制停止考试
                AppLog.Info("【考试结束】");
                timer1.Stop();
                if (AppConfig.AnswerWatchPoint != null)
                {
                    AppConfig.AnswerWatchPoint.Stop();
                }
                this.Hide();//不能关闭主窗口，也就不会激活进程；但这里要隐藏，不然会再生成个窗体覆盖它
                FormFinish ff = new FormFinish();
                ff.Show();

                // Guards against a form already torn down before the final second-storage save.
                if (this.IsDisposed || !this.IsHandleCreated)
                {
                    return;
                }
                AppLog.Info("【考试结束,纵向窗体开始检查一下有没有第二存储未提交，没有提交就执行一次");
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() => { SaveToOtherStorage(); }));
                }
                else
                {
                    SaveToOtherStorage();
                }
            }
            else if (now < AppConfig.TestStop)
            {
                // Inside the last Seconds1 seconds, the first tick does one final timed submit and
                // then switches to per-answer submitting. Example: Seconds1 60 → the first tick
                // after TestStop−60s.
                if (now > AppConfig.TestStop.AddSeconds(-AppConfig.Seconds1))
                {
                    // FormatSeconds receives the whole remaining seconds, rounded by
                    // Convert.ToInt32.
                    lbdjs.Text = AppConfig.FormatSeconds(Convert.ToInt32((AppConfig.TestStop - now).TotalSeconds));
                    if (this.isCycleSubmit)
                    {
                        SubmitAnswer();
                    }
                    isCycleSubmit = false;
                }
                else
                {
                    lbdjs.Text = AppConfig.FormatSeconds(Convert.ToInt32((AppConfig.TestStop - now).TotalSeconds));
                    // Example: FirstSubmitSeconds 10 and Seconds1 60 submit at ticks 70, 130, 190.
                    // Tick 10 is excluded by the strict greater-than test.
                    if (this.isCycleSubmit && submitTicks > AppConfig.FirstSubmitSeconds && (submitTicks - AppConfig.FirstSubmitSeconds) % AppConfig.Seconds1 == 0)
                    {
                        SubmitAnswer();
                    }
                }
            }
            //向服务器发送验证请求
            if ((heartbeatTicks - AppConfig.FirstHBSeconds) % AppConfig.Seconds3 == 0)
            {
                try
                {
                    //定时提交心跳
                    HeartbeatRt rt = BL.Heartbeat();
                    // A successful reply resets the failure count, even when it then forces an
                    // exit.
                    heartbeatErrTimes = 0;
                    //平台返回异常信息，强制退出
                    if (rt.Data == 1)
                    {
                        this.TopMost = false;
                        this.timer1.Stop();
                        MessageBox.Show("您的账号又在另外的设备上登录了，本次登录将强制退出！");
                        BL.AppExit(0);
                    }
                }
                catch
                {
                    // A failed heartbeat is only counted and logged; the next try comes at the
                    // next scheduled tick.
                    heartbeatErrTimes++;
                    AppLog.Error(string.Format("【网络错误:与服务器连接失败!失败次数{0}】", heartbeatErrTimes));
                }
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes the hook installed in the constructor.
            hook.UnInsertHook();
        }

        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            BL.AppExit(0);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // Reapplied on every paint, so the right column stays at 300 px whatever the layout
            // sets.
            panelRight.Width = panelRightMinWidth;
        }

        private void label1_DoubleClick(object sender, EventArgs e)
        {
            // First step of the two-step exit: arms exit for about two ticks.
            exitTicks = 0;
            exit = true;
        }

        private void label3_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Second step: exits only while label1's double-click is still armed.
        /// </summary>
        private void label5_DoubleClick(object sender, EventArgs e)
        {
            if (exit)
            {
                BL.AppExit(0);
            }
        }

        private void renderUI()
        {
            panelMain.BackColor = ColorTranslator.FromHtml("#FFFFFF");
        }

        #region ######## 空方法 ########
        private void label14_Click(object sender, EventArgs e)
        {

        }

        private void lbZWH_Click(object sender, EventArgs e)
        {

        }

        private void lbStudentName_Click(object sender, EventArgs e)
        {

        }

        private void lbCount_Click(object sender, EventArgs e)
        {

        }

        private void lbStudentNumber_Click(object sender, EventArgs e)
        {

        }

        private void label10_Click(object sender, EventArgs e)
        {

        }

        private void label5_Click(object sender, EventArgs e)
        {

        }
        #endregion 

        private void plShowTime_Paint(object sender, PaintEventArgs e)
        {
            Panel p = sender as Panel;
            // Paints the timer panel background as a rounded rectangle of radius 15 covering the
            // whole panel.
            RePaintUI.FillRoundRectangle(new Rectangle(0, 0, p.Width, p.Height), e.Graphics, 15, ColorTranslator.FromHtml("#EFF3F6"));
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // OR keeps the base extended style bits and adds this one for the form's window.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            // Exit in simulate mode needs an OK confirmation.
            DialogResult r = MessageBox.Show("确定要退出测试吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (r == DialogResult.OK)
            {
                BL.AppExit(0);
            }

        }

        private void buttonOpenQuestionnaire_Click(object sender, EventArgs e)
        {
            // Three confirmations must all return OK before hand-in; any other choice returns to
            // answering.
            if (MessageBoxEx.Show("提示", "你确认要交卷吗？交卷后将进入问卷填答，不能返回本答题界面！", "确定交卷", "返回答题") == DialogResult.OK)
            {
                if (MessageBoxEx.Show("提示", "再次提醒：交卷后将不能返回答题！重新打开软件也不能再次登录！", "确定交卷", "返回答题", 2) == DialogResult.OK)
                {
                    if (MessageBoxEx.Show("提示", "最后提示：如果现在返回答题，还可修改；点击“确定交卷”，将不能返回修改，只能填答后面的问卷！", "确定交卷", "返回答题", 3) == DialogResult.OK)
                    {
                        // Synchronous submit of any pending changes before logout.
                        SubmitAnswer(1);
                        // OpenQuestionnaire is only tried when no browser is open yet. A false
                        // return shows the failure. An earlier open that was marked failed shows
                        // the same message, and hand-in continues either way.
                        if (!BL.BrowserIsOpen && !BL.OpenQuestionnaire())
                        {
                            AppLog.Info("【点击填写调查问卷按钮时，浏览器之前没有被打开过，这次打开时失败了，提示打开浏览器失败】");
                            MessageBox.Show("打开浏览器失败，找不到可以启动的浏览器，请检查浏览器！");
                        }
                        else if (BL.BrowserIsOpen && BL.BrowserOpenFailed)
                        {
                            AppLog.Info("【点击填写调查问卷按钮时，之前浏览器被随机定时打开过，但是打开失败了，给出打开浏览器失败提醒】");
                            MessageBox.Show("打开浏览器失败，找不到可以启动的浏览器，请检查浏览器！");
                        }
                        AppLog.Info("【退出测试去填写调查问卷】");
                        // After logout the same end sequence as at TestStop follows: stop timer
                        // and stopwatch, hide, show FormFinish, then a final second-storage save.
                        BL.Logout(1);
                        timer1.Stop();
                        if (AppConfig.AnswerWatchPoint != null)
                        {
                            AppConfig.AnswerWatchPoint.Stop();
                        }
                        this.Hide();//不能关闭主窗口，也就不会激活进程；但这里要隐藏，不然会再生成个窗体覆盖它
                        FormFinish ff = new FormFinish();
                        ff.Show();

                        if (this.IsDisposed || !this.IsHandleCreated)
                        {
                            return;
                        }
                        AppLog.Info("【考试结束,纵向窗体开始检查一下有没有第二存储未提交，没有提交就执行一次");
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new Action(() => { SaveToOtherStorage(); }));
                        }
                        else
                        {
                            SaveToOtherStorage();
                        }
                        return;
                    }
                }
            }
        }

        #region 第二存储：按周期保存作答上下文
        /// <summary>
        /// 全局计时器回调，按间隔保存第二存储
        /// </summary>
        /// <param name="elapsed">计时器已运行的时间</param>
        private void OnGlobalTimerElapsed(TimeSpan elapsed)
        {
            // Skips callbacks after the form is disposed or before its handle exists.
            if (this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }

            int timepoint = (int)elapsed.TotalSeconds;

            if (timepoint > AppConfig.OtherStorage_OffsetSeconds)
            {
                if ((timepoint - AppConfig.OtherStorage_OffsetSeconds) % AppConfig.OtherStorage_IntervalSeconds == 0)//偏移后按间隔执行一次
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Action(() => { SaveToOtherStorage(); }));
                    }
                    else
                    {
                        SaveToOtherStorage();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds AppConfig.StudentAnswerList with every non-empty answer, not only changed ones,
        /// so each save is a full snapshot. The change flags only decide whether to save. A failed
        /// save leaves hasAnswerChange true, so the next interval tries again.
        /// </summary>
        private void SaveToOtherStorage()
        {
            AppConfig.StudentAnswerList = new List<TestIdAnswersInfo>();
            try
            {
                foreach (var item in panelMain.Controls)
                {
                    if (item is UCMultiple ucMultiple)
                    {
                        // The flag is cleared as the change is noted. WaitExit stays true until a
                        // save succeeds.
                        if (ucMultiple.IsChangeAfterOtherStorageSubmit)
                        {
                            ucMultiple.IsChangeAfterOtherStorageSubmit = false;//只增加有效更改
                            lock (_lockhasAnswerChange)
                            {
                                hasAnswerChange = true;
                            }
                            AppConfig.WaitExit = true;
                        }
                        TestIdAnswersInfo answerInfo = ucMultiple.GetAnswer();
                        // Entries with id 0, a null answer or an empty answer are left out of the
                        // snapshot.
                        if (answerInfo != null && answerInfo.itemId != 0 && answerInfo.answer != null && answerInfo.answer != "")
                        {
                            AppConfig.StudentAnswerList.Add(answerInfo);
                        }
                    }
                    else if (item is UCSingle ucSingle)
                    {
                        if (ucSingle.IsChangeAfterOtherStorageSubmit)
                        {
                            ucSingle.IsChangeAfterOtherStorageSubmit = false;
                            lock (_lockhasAnswerChange)
                            {
                                hasAnswerChange = true;
                            }
                            AppConfig.WaitExit = true;
                        }
                        TestIdAnswersInfo answerInfo = ucSingle.GetAnswer();
                        if (answerInfo != null && answerInfo.itemId != 0 && answerInfo.answer != null && answerInfo.answer != "")
                        {
                            AppConfig.StudentAnswerList.Add(answerInfo);
                        }
                    }
                }
            }
            catch
            {
                return;
            }
            // Without a change since the last successful save nothing is sent; this also applies
            // to the end-of-exam call.
            if (!hasAnswerChange)
            {
                AppLog.Info($"【没有修改的答题，不提交二次存储】，hasAnswerChange={hasAnswerChange}");
                return;
            }

            #region 作答上下文信息，文件命名为testid-paperid-stuid
            try
            {
                // An empty snapshot sends nothing and leaves hasAnswerChange set.
                if (AppConfig.StudentAnswerList != null && AppConfig.StudentAnswerList.Count > 0)
                {
                    OtherStorageContext otherStorageContext = new OtherStorageContext();
                    otherStorageContext.StudentInfo = AppConfig.User;
                    otherStorageContext.TestPaperInfo = new OtherStorageTestPaperInfo(AppConfig.TestPaper);
                    otherStorageContext.AnswerList = AppConfig.StudentAnswerList;

                    var jsonanswer = JsonConvert.SerializeObject(otherStorageContext);

                    // Example: TestId 5, PaperId 12 and StudentNumber "S01" give "5-12-S01".
                    string fileName = $"{AppConfig.TestId}-{AppConfig.TestPaper.PaperId}-{AppConfig.User.StudentNumber}";

                    //异步提交，不阻塞界面线程
                    Task.Run(() =>
                    {
                        try
                        {
                            SaveOtherStorageRt rt = BL.SaveOtherStorage(fileName, jsonanswer);
                            // Result 0 counts as success: the error count is reset, the change is
                            // marked saved and WaitExit is released.
                            if (rt.result == 0)
                            {
                                lock (_lockOtherStorageSubmitErrCounts)
                                {
                                    AppConfig.OtherStorageSubmitErrCounts = 0;
                                }
                                lock (_lockhasAnswerChange)
                                {
                                    hasAnswerChange = false;
                                }
                                AppConfig.WaitExit = false;

                            }
                            else
                            {
                                lock (_lockOtherStorageSubmitErrCounts)
                                {
                                    // Failures raise a counter shown in the label10 debug tooltip.
                                    AppConfig.OtherStorageSubmitErrCounts++;
                                }
                                AppLog.Error($"【提交第二存储返回错误】 返回 result={rt.result} failedReason={rt.failedReason}");
                            }
                        }
                        catch (Exception ex)
                        {
                            lock (_lockOtherStorageSubmitErrCounts)
                            {
                                AppConfig.OtherStorageSubmitErrCounts++;
                            }
                            AppLog.Error("【提交第二存储异常】:" + ex.Message);
                        }
                    });


                }
            }
            catch (Exception ex)
            {
                lock (_lockOtherStorageSubmitErrCounts)
                {
                    AppConfig.OtherStorageSubmitErrCounts++;
                }
                AppLog.Error("【第二存储处理异常】:" + ex.Message);
            }
            #endregion
        }
        #endregion
        #region ###### 调试信息 ######
        /// <summary>
        /// Zero delays let the tooltip appear at once; it hides after 5000 ms unless Show sets its
        /// own duration.
        /// </summary>
        private void InitTips()
        {
            toolTip = new ToolTip()
            {
                InitialDelay = 0,
                AutoPopDelay = 5000, //提示显示的时间
                ReshowDelay = 0
            };
            tips_StopWatch = new Stopwatch();
        }

        /// <summary>
        /// Counts presses on label10. Each press within 5000 ms of the last adds one, and a longer
        /// gap restarts at 1. Example: presses at 0, 1, 2, 3 and 4 s show
        /// "heartbeat|submit|otherStorage" errors for 3000 ms, 20 px above. The count then resets
        /// and the stopwatch stops, so the next press starts over.
        /// </summary>
        private void label10_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (!tips_StopWatch.IsRunning)
                {
                    tips_StopWatch.Restart();
                    clickCount = 1;
                }
                else
                {
                    if (tips_StopWatch.ElapsedMilliseconds <= tips_FinishInMilliSecond)
                    {
                        clickCount++;
                    }
                    else
                    {
                        clickCount = 1;//超时点击重新计数
                    }
                    tips_StopWatch.Restart();
                }

                if (clickCount == tips_ClickCount)
                {
                    toolTip.Show($"{heartbeatErrTimes}|{submitErrTimes}|{AppConfig.OtherStorageSubmitErrCounts}", label10, 0, -20, 3000);
                    clickCount = 0;
                    tips_StopWatch.Stop();
                }
            }
            catch { }
        }
        #endregion

    }
}
