/*
 * Builds a single-choice question control: a clickable title, an optional PDF viewer, and one
 * RadioButton per option split from a string separated by full-width commas. When a button becomes
 * checked, the handler stamps server time and adds the seconds from the shared
 * AppConfig.AnswerWatchPoint to the total kept in Tag. It then restarts that stopwatch and raises
 * OnAnswer with that button's text. IsSpecialZhuguanti items hide their options and add a fixed
 * note to the title, with a vertical offset for the viewer when a PDF is shown. SetAnswer checks a
 * saved option without raising anything, and GetAnswer reads back the checked option with its
 * timing.
 */
using SolveTra.Common;
using Spire.PdfViewer.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SolveTra.Usercontrol
{
    /// <summary>
    /// 单选
    /// </summary>
    public partial class UCSingle : UserControl
    {
        public int Id { get; set; }
        public List<int> Ids { get; set; }
        public int? Index { get; set; }
        public string Title { get; set; }
        public bool IsShowPDF { get; set; }
        public byte[] Pdf { get; set; }
        public string OptionString { get; set; }
        public int OptionCount { get; set; }
        public bool IsSpecialZhuguanti { get; set; }
        //是否是回显，回显的话，不触发修改答案触发后事件
        bool ishuixian;
        //当前题是否已作答
        public bool IsAnswered { get; set; }
        //当前题是否回显后又被修改了
        public bool IsChangeAfterSubmit { get; set; }

        //当前题当有其他的缓存记录时是否被修改
        public bool IsChangeAfterOtherStorageSubmit { get; set; }

        public delegate void OnAnswerHandler(TestIdAnswersInfo answer);
        public event OnAnswerHandler OnAnswer;

        public delegate void OnTitleClickHandler(int id);
        public event OnTitleClickHandler OnTitleClick;

        // Pdf查看器对象
        PdfViewer pv;

        /// <summary>
        /// 用于VS设计器的构造函数
        /// </summary>
        public UCSingle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 普通构造函数
        /// </summary>
        public UCSingle(PaperItem p)
        {
            InitializeComponent();
            this.Id = p.TestItemId;
            this.Ids = p.TestItemIds;
            // Index is taken from RandomOrderNo here, not from OrderNo.
            this.Index = p.RandomOrderNo;
            this.Title = p.TestItemNo;
            this.Pdf = p.PdfByte;
            this.OptionString = p.Options;
            // The count of pieces after splitting on the full-width comma '，'; e.g. "A，B，C" gives
            // 3.
            this.OptionCount = p.Options.Split('，').Length;
            this.IsShowPDF = p.RawFileStatus == 1;
            if (p.IsSpecialZhuguanti)
            {
                this.IsSpecialZhuguanti = p.IsSpecialZhuguanti;
            }
            // The offset is set only for a special item that also shows a PDF; otherwise it stays
            // 0 and adds nothing in Load.
            if (IsSpecialZhuguanti && this.IsShowPDF)
            {
                // The 39 px offset is added to the viewer's Y and to the control's height in Load.
                SpecialZhuguantiLocationY = 39;
            }
        }

        /// <summary>
        /// After Load this holds the last option's X plus 60, or a fixed 330 for special items
        /// under ShowStyle 3902.
        /// </summary>
        private int OptionTotallWidth;
        Label lbTitle;
        //特殊主观题的Y坐标偏移量
        private int SpecialZhuguantiLocationY;

        private void UCSingle_Load(object sender, EventArgs e)
        {
            Panel panel = new Panel();
            lbTitle = new Label();
            lbTitle.Click += LbTitle_Click;
            System.IO.Stream ms = null;
            try
            {
                if (AppConfig.ShowStyle == 3902)
                {
                    // Under ShowStyle 3902 the clickable title also gets a hand cursor and a
                    // starting colour.
                    lbTitle.Cursor = System.Windows.Forms.Cursors.Hand;
                    lbTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#EF5955");
                }
                //lbTitle
                lbTitle.AutoSize = true;
                lbTitle.Text = Title + ".";
                lbTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold);
                lbTitle.Location = new System.Drawing.Point(10, 10);

                this.Controls.Add(lbTitle);
                //pdfViewer
                pv = new PdfViewer();
                pv.BackColor = AppConfig.BgColor;
                if (IsShowPDF)//显示PDF
                {
                    pv.IsToolBarVisible = false;
                    // The viewer's Y is 10 plus SpecialZhuguantiLocationY, so it is either 10 or
                    // 49.
                    pv.Location = new System.Drawing.Point(50, 10 + SpecialZhuguantiLocationY);
                    lbTitle.Location = new System.Drawing.Point(9, 10);

                    pv.ViewerBackgroundColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                    ms = new MemoryStream(Pdf);
                    pv.LoadFromStream(ms);
                    pv.Size = PDFHelper.GetPDFSize(Pdf);
                    this.Controls.Add(pv);
                    //panel
                    panel.BackColor = System.Drawing.ColorTranslator.FromHtml("#E7F0FF");
                    panel.Width = pv.Width;
                    panel.Height = 30;
                    // The shaded strip sits at the same Y as the option row, just under the
                    // viewer.
                    panel.Location = new System.Drawing.Point(50, pv.Height + 10);
                }
                //选项
                for (int i = 0; i < OptionCount; i++)
                {
                    // options[i] stays in range because OptionCount came from the same split of
                    // the same string.
                    string[] options = OptionString.Split('，');
                    RadioButton rbOption = new RadioButton()
                    {
                        Name = "rb" + i,
                        Text = options[i],
                        AutoSize = true,
                        Location = new System.Drawing.Point(60 + 50 * i, pv.Height + 10),
                        Size = new System.Drawing.Size(46, 33),
                        TabStop = true,
                        UseVisualStyleBackColor = true
                    };

                    // E.g. with 4 options the last button is at X = 210, so the width reserve ends
                    // at 270.
                    OptionTotallWidth = rbOption.Location.X + 60;

                    rbOption.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                    rbOption.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");

                    rbOption.CheckedChanged += Rb_CheckedChanged;

                    if (IsShowPDF)
                    {
                        rbOption.BackColor = System.Drawing.ColorTranslator.FromHtml("#E7F0FF");
                        // The button is added to panel and then to this.Controls, and since a
                        // control has one parent it ends up owned by the UserControl; sharing that
                        // parent also makes the buttons one mutually exclusive group.
                        panel.Controls.Add(rbOption);
                    }
                    if (IsSpecialZhuguanti)
                    {
                        // Special items still create and add their buttons, hidden, so the scans
                        // in SetAnswer and GetAnswer still find them.
                        rbOption.Visible = false;
                    }
                    this.Controls.Add(rbOption);
                }

                // The note depends on ShowStyle: 3902 recolours the title, appends the note and
                // fixes the width reserve at 330; 3901 appends a variant with a colon, enlarges
                // the font and hides the panel; any other value leaves the title unchanged.
                if (IsSpecialZhuguanti)
                {
                    if (AppConfig.ShowStyle == 3902)
                    {
                        lbTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#219b5d");
                        lbTitle.Text += " 主观题 (请在答题卡1上作答)";
                        OptionTotallWidth = 330;
                    }
                    else if (AppConfig.ShowStyle == 3901)
                    {
                        lbTitle.Text += " 主观题：(请在答题卡1上作答)";
                        lbTitle.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                        panel.Visible = false;
                    }
                }

                if (IsShowPDF)
                {
                    this.Controls.Add(panel);
                }

            }
            catch (Exception ex)
            {
                AppLog.Error(ex.Message);
            }
            finally
            {
                if (IsShowPDF)
                {
                    // Height includes the special offset, e.g. viewer 400 + title 25 + 20 + 39 =
                    // 484.
                    this.Height = pv.Height + lbTitle.Height + 20 + SpecialZhuguantiLocationY;
                    this.Width = OptionTotallWidth > pv.Width + 60 ? OptionTotallWidth : pv.Width + 60;
                }
                else
                {
                    this.Height = lbTitle.Height + 20;
                    // Without a PDF the width is just the option reserve, which is 0 when there
                    // are no options.
                    this.Width = OptionTotallWidth;
                }
                if (ms != null)
                {
                    ms.Close();
                }
            }
        }

        private void LbTitle_Click(object sender, EventArgs e)
        {
            if (OnTitleClick != null)
            {
                OnTitleClick(this.Id);
            }
        }

        /// <summary>
        /// 选择选项
        /// </summary>
        private void Rb_CheckedChanged(object sender, EventArgs e)
        {
            //如果是回显，那么无需响应
            if (ishuixian)
            {
                return;
            }
            // The flag is reset and then the rescan below sets it true if any button is checked.
            this.IsAnswered = false;
            this.IsChangeAfterSubmit = true;
            this.IsChangeAfterOtherStorageSubmit = true;

            // This loop only decides IsAnswered; the answer itself is taken from the sender below.
            foreach (var item in this.Controls)
            {
                if (item is RadioButton)
                {
                    var rb = (RadioButton)item;
                    if (rb.Checked)
                    {
                        this.IsAnswered = true;
                        break;
                    }
                }
            }

            RadioButton radioButton = (RadioButton)sender;
            // When the choice moves, CheckedChanged fires for both the button being unchecked and
            // the one being checked; only the checked one records time and raises OnAnswer, so one
            // change gives one event.
            if (radioButton.Checked)
            {
                string dateime = AppConfig.GetNowServerTime().ToString("yyyy-MM-dd HH:mm:ss");
                //如果为null，那么初始化一次
                if (AppConfig.AnswerWatchPoint == null)
                {
                    AppConfig.AnswerWatchPoint = new System.Diagnostics.Stopwatch();
                    AppConfig.AnswerWatchPoint.Start();
                }
                try
                {
                    AppConfig.AnswerWatchPoint.Stop();
                }
                catch
                {
                    AppLog.Error("【答题时间初始异常，将重新初始化】");
                    AppConfig.AnswerWatchPoint = new System.Diagnostics.Stopwatch();
                    AppConfig.AnswerWatchPoint.Start();
                    AppConfig.AnswerWatchPoint.Stop();
                }
                // The elapsed time is cut to whole seconds, e.g. 12.8 s becomes 12.
                var answerLength = (int)AppConfig.AnswerWatchPoint.Elapsed.TotalSeconds;

                TestIdAnswersInfo info = new TestIdAnswersInfo();
                info.itemId = Id;
                info.answer = radioButton.Text;
                info.answer_datetime = dateime;
                var setanaswertag = this.Tag as AnswerControlTag;
                if (setanaswertag != null)
                {
                    // Time adds up across answers: a Tag holding 30 plus 12 new seconds gives 42,
                    // which is sent and written back to Tag.
                    answerLength = setanaswertag.AnswerTimeLength + answerLength;
                }
                info.answerTimeLength = answerLength.ToString();
                this.Tag = new AnswerControlTag() { AnswerDateTime = dateime, AnswerTimeLength = answerLength };
                //重新计时
                AppConfig.AnswerWatchPoint = new System.Diagnostics.Stopwatch();
                // The shared stopwatch restarts, so the next answer on any control using it counts
                // only the time after this one.
                AppConfig.AnswerWatchPoint.Start();
                OnAnswer(info);
            }

            // This recolour runs for both the unchecked and the checked sender, switching the
            // title under 3902 to the same colour SetAnswer uses.
            if (AppConfig.ShowStyle == 3902)
            {
                lbTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#3C85FF");
            }
        }

        /// <summary>
        /// 设置回显的答案,此方法设置，将默认赋值IsAnswered=true
        /// </summary>
        /// <param name="answer"></param>
        public void SetAnswer(string answer)
        {
            // The answer is compared with each button's whole text and the loop stops at the first
            // match; an answer that equals no option text changes nothing.
            foreach (var item in this.Controls)
            {
                if (item is RadioButton)
                {
                    var rb = (RadioButton)item;
                    if (rb.Text == answer)
                    {
                        ishuixian = true;
                        // Checking this button unchecks its sibling, and those CheckedChanged
                        // events also see ishuixian set and return.
                        rb.Checked = true;
                        IsAnswered = true;

                        if (AppConfig.ShowStyle == 3902)
                        {
                            lbTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#3C85FF");
                        }

                        ishuixian = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取选中的答案
        /// </summary>
        /// <returns></returns>
        public TestIdAnswersInfo GetAnswer()
        {
            // When nothing is checked, the result keeps its default values; otherwise only the
            // first checked button is read and the loop stops.
            TestIdAnswersInfo info = new TestIdAnswersInfo();
            foreach (var item in this.Controls)
            {
                if (item is RadioButton)
                {
                    var rb = (RadioButton)item;
                    if (rb.Checked)
                    {
                        info.itemId = Id;
                        info.answer = rb.Text;

                        var tag = this.Tag as AnswerControlTag;
                        // Without an AnswerControlTag in Tag, the id and answer are returned but
                        // the timing fields keep their defaults.
                        if (tag == null)
                        {
                            break;
                        }
                        info.answer_datetime = tag.AnswerDateTime;
                        info.answerTimeLength = tag.AnswerTimeLength.ToString();
                        break;
                    }
                }
            }
            return info;
        }
    }
}
