/*
 * Builds a multiple-choice question control at load time: a clickable title label, an optional PDF
 * viewer fed from the item's bytes, and one CheckBox per option split from a string separated by
 * full-width commas. Each toggle by the user stamps the server time and adds the seconds measured
 * by the shared AppConfig.AnswerWatchPoint to the running total kept in Tag. It then restarts that
 * stopwatch and raises OnAnswer with the texts of all checked options joined together. SetAnswer
 * re-checks options from a saved answer with ishuixian set so those toggles raise nothing, and
 * GetAnswer reads the current selection back along with the timing in Tag.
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
    /// 不定项类
    /// </summary>
    public partial class UCMultiple : UserControl
    {
        // Pdf查看器对象
        PdfViewer pv;
        //是否是回显，回显的话，不触发修改答案触发后事件
        bool ishuixian;

        public int Id { get; set; }
        public List<int> Ids { get; set; }
        public int? Index { get; set; }
        public string Title { get; set; }
        public bool IsShowPDF { get; set; }
        public byte[] Pdf { get; set; }
        public string OptionString { get; set; }
        public int OptionCount { get; set; }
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

        /// <summary>
        /// 用于VS设计器的构造函数
        /// </summary>
        public UCMultiple()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 普通构造函数
        /// </summary>
        public UCMultiple(PaperItem p)
        {
            InitializeComponent();
            this.Id = p.TestItemId;
            this.Ids = p.TestItemIds;
            this.Index = p.OrderNo;
            this.Title = p.TestItemNo;
            this.Pdf = p.PdfByte;
            this.OptionString = p.Options;
            // OptionCount is the number of pieces after splitting on the full-width comma '，', not
            // the ASCII comma; e.g. "A，B，C，D" gives 4, and a string with no '，' gives 1.
            this.OptionCount = p.Options.Split('，').Length;
            // The PDF is shown only when RawFileStatus equals 1; any other value hides the viewer,
            // the shaded panel and the option shading.
            this.IsShowPDF = p.RawFileStatus == 1;
        }

        /// <summary>
        /// This value is overwritten on each pass of the option loop, so after Load it holds the
        /// last option's X plus 60, and it stays 0 when there are no options.
        /// </summary>
        private int OptionTotallWidth;
        Label lbTitle;
        /// <summary>
        /// Lays out the control from the values the constructor copied. Any exception is logged,
        /// and the finally block still sizes the control and closes the PDF stream.
        /// </summary>
        private void UCMultiple_Load(object sender, EventArgs e)
        {
            Panel panel = new Panel();
            lbTitle = new Label();
            lbTitle.Click += LbTitle_Click;
            Stream ms = null;
            try
            {
                // Under ShowStyle 3902 the title starts in one colour and is switched to another
                // once an answer exists (see Cb_CheckedChanged and SetAnswer); other styles keep
                // the default colour.
                if (AppConfig.ShowStyle == 3902)
                {
                    lbTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#EF5955");
                }
                //lbTitle
                lbTitle.Text = Title + ".";
                lbTitle.AutoSize = true;
                lbTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold);
                lbTitle.Location = new System.Drawing.Point(10, 10);
                lbTitle.TabIndex = 0;
                this.Controls.Add(lbTitle);
                //pdfViewer
                pv = new PdfViewer();
                pv.BackColor = AppConfig.BgColor;
                if (IsShowPDF)//显示PDF
                {
                    pv.IsToolBarVisible = false;
                    pv.Location = new System.Drawing.Point(50, 0);
                    // The stream stays open until the finally block closes it, after
                    // LoadFromStream has read it.
                    ms = new MemoryStream(Pdf);
                    pv.LoadFromStream(ms);
                    // The viewer's size comes from the PDF bytes, and its height sets the Y of the
                    // option row, the panel and the control's height below.
                    pv.Size = PDFHelper.GetPDFSize(Pdf);
                    this.Controls.Add(pv);
                    //panel
                    panel.BackColor = System.Drawing.ColorTranslator.FromHtml("#E7F0FF");
                    panel.Width = pv.Width;
                    panel.Height = 30;
                    // The shaded strip sits just under the PDF, at the same Y as the options, and
                    // spans the viewer's width.
                    panel.Location = new System.Drawing.Point(50, pv.Height + 10);
                }
                // Every option is placed at y = pv.Height + 10 and steps 50 px right, e.g. option
                // 3 (i = 2) sits at x = 160.
                for (int i = 0; i < OptionCount; i++)
                {
                    // The split is redone on each pass; options[i] stays in range because
                    // OptionCount came from the same split of the same string.
                    string[] options = OptionString.Split('，');
                    CheckBox cbOption = new CheckBox()
                    {
                        Name = "cb" + i,
                        Text = options[i],
                        AutoSize = true,
                        Location = new System.Drawing.Point(60 + 50 * i, pv.Height + 10),
                        Size = new System.Drawing.Size(46, 33),
                        TabStop = true,
                        UseVisualStyleBackColor = true
                    };

                    // E.g. with 4 options the last box is at X = 60 + 150 = 210, so the width
                    // reserve ends at 270.
                    OptionTotallWidth = cbOption.Location.X + 60;
                    cbOption.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                    cbOption.ForeColor = System.Drawing.ColorTranslator.FromHtml("#333333");

                    // Every box shares one handler, which rescans all boxes instead of reading
                    // only the sender.
                    cbOption.CheckedChanged += Cb_CheckedChanged;

                    if (IsShowPDF)
                    {
                        cbOption.BackColor = System.Drawing.ColorTranslator.FromHtml("#E7F0FF");
                        // The box is added to panel and then to this.Controls; a WinForms control
                        // has a single parent, so it ends up owned by the UserControl, which is
                        // what lets the Controls scans in the handlers find it.
                        panel.Controls.Add(cbOption);
                    }
                    this.Controls.Add(cbOption);
                }

                if (IsShowPDF)
                {
                    // Added last, the panel sits at the back of the z-order, so option boxes at
                    // the same position draw over it.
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
                    // With a PDF the height is title + viewer + 20, and the width is the larger of
                    // the option reserve and the viewer width + 60; e.g. a 500-wide viewer with 4
                    // options (reserve 270) gives 560.
                    this.Height = pv.Height + lbTitle.Height + 20;
                    this.Width = OptionTotallWidth > pv.Width + 60 ? OptionTotallWidth : pv.Width + 60;
                }
                else
                {

                    this.Height = lbTitle.Height + 20;
                    // Without a PDF the width is just the option reserve, so an item with no
                    // options gives a zero-width control.
                    this.Width = OptionTotallWidth;
                }
                if (ms != null)
                {
                    ms.Close();
                }
            }
        }

        /// <summary>
        /// Passes only the item Id, and does nothing when there is no subscriber.
        /// </summary>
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
        private void Cb_CheckedChanged(object sender, EventArgs e)
        {
            //如果是回显，那么无需响应
            if (ishuixian)
            {
                return;
            }

            // The flag is reset first and set back to true below only if some box is still
            // checked, so unchecking the last box reports the item as unanswered.
            this.IsAnswered = false;
            this.IsChangeAfterSubmit = true;
            this.IsChangeAfterOtherStorageSubmit = true;

            // The timestamp comes from server time, formatted as yyyy-MM-dd HH:mm:ss, and is both
            // sent and stored in Tag.
            string dateime = AppConfig.GetNowServerTime().ToString("yyyy-MM-dd HH:mm:ss");
            //如果为null，那么初始化一次
            if (AppConfig.AnswerWatchPoint == null)
            {
                AppConfig.AnswerWatchPoint = new System.Diagnostics.Stopwatch();
                AppConfig.AnswerWatchPoint.Start();
            }
            try
            {
                // Stopping freezes Elapsed so the seconds read next cover the span since the last
                // restart; if Stop throws, a new stopwatch is created and stopped at once, giving
                // an elapsed time near zero.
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
            info.answer_datetime = dateime;
            var setanaswertag = this.Tag as AnswerControlTag;
            if (setanaswertag != null)
            {
                // Time adds up across toggles: a Tag holding 30 plus 12 new seconds gives 42,
                // which is sent and also written back to Tag.
                answerLength = setanaswertag.AnswerTimeLength + answerLength;
            }
            info.answerTimeLength = answerLength.ToString();
            this.Tag = new AnswerControlTag() { AnswerDateTime = dateime, AnswerTimeLength = answerLength };

            //重新计时
            AppConfig.AnswerWatchPoint = new System.Diagnostics.Stopwatch();
            // A fresh stopwatch starts, so the next answer on any control using
            // AppConfig.AnswerWatchPoint counts only the time after this one.
            AppConfig.AnswerWatchPoint.Start();


            // Checked texts are joined in Controls order with no separator, e.g. A and C checked
            // gives "AC"; with none checked, answer keeps its initial value and IsAnswered stays
            // false.
            foreach (var item in this.Controls)
            {
                if (item is CheckBox)
                {
                    var cb = (CheckBox)item;
                    if (cb.Checked)
                    {
                        info.answer += cb.Text;
                        this.IsAnswered = true;
                    }
                }
            }
            // This runs on every toggle, including an uncheck, so subscribers also receive reduced
            // or cleared answers.
            OnAnswer(info);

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
            // A null or empty answer changes nothing, so IsAnswered keeps its previous value.
            if (string.IsNullOrEmpty(answer))
            {
                return;
            }

            // Each character of the saved answer is compared with each box's whole text, so only
            // options whose text is one character can match; e.g. "AC" checks boxes A and C.
            foreach (char item in answer.ToCharArray())
            {
                foreach (var con in this.Controls)
                {
                    if (con is CheckBox)
                    {
                        var cb = (CheckBox)con;
                        if (cb.Text == item.ToString())
                        {
                            // ishuixian wraps the Checked assignment so Cb_CheckedChanged returns
                            // at once, leaving Tag, the stopwatch and the change flags untouched
                            // and raising no OnAnswer.
                            ishuixian = true;
                            // Boxes not named in the answer are left as they are; this method
                            // never unchecks anything.
                            cb.Checked = true;
                            IsAnswered = true;

                            if (AppConfig.ShowStyle == 3902)
                            {
                                lbTitle.ForeColor = System.Drawing.ColorTranslator.FromHtml("#3C85FF");
                            }

                            ishuixian = false;
                        }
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
            // When nothing is checked, the result keeps all its default values; itemId and the
            // timing fields are filled only once a checked box is found.
            TestIdAnswersInfo info = new TestIdAnswersInfo();
            foreach (var item in this.Controls)
            {
                if (item is CheckBox)
                {
                    var cb = (CheckBox)item;
                    if (cb.Checked)
                    {
                        info.itemId = Id;
                        info.answer += cb.Text;

                        var tag = this.Tag as AnswerControlTag;
                        if (tag != null)
                        {
                            // The timing comes from the last AnswerControlTag the handler stored;
                            // if Tag holds none, these fields keep their defaults.
                            info.answer_datetime = tag.AnswerDateTime;
                            info.answerTimeLength = tag.AnswerTimeLength.ToString();
                        }

                    }
                }
            }
            return info;
        }
    }
}
