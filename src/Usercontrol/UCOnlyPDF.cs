/*
 * Shows a read-only item that is only a title and a PDF, with no options or answer events. The
 * constructor copies values from PaperItem, and Load builds the title and viewer and sizes the
 * control from the PDF before calling renderUI. The Paint handler draws a one-pixel rounded frame
 * around the whole control.
 */
using SolveTra.Common;
using Spire.PdfViewer.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SolveTra.Usercontrol
{
    /// <summary>
    /// 只有PDF
    /// </summary>
    public partial class UCOnlyPDF : UserControl
    {
        public int Id { get; set; }
        public List<int> Ids { get; set; }
        public int? Index { get; set; }
        public string Title { get; set; }
        public byte[] Pdf { get; set; }
        public bool IsSpecialZhuguanti { get; set; } = false;

        // Pdf查看器对象
        PdfViewer pv;

        /// <summary>
        /// 用于VS设计器的构造函数
        /// </summary>
        public UCOnlyPDF()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 普通构造函数
        /// </summary>
        public UCOnlyPDF(PaperItem p)
        {
            InitializeComponent();
            this.Id = p.TestItemId;
            this.Ids = p.TestItemIds;
            this.Index = p.OrderNo;
            // A non-empty MergeTestItemNo is used as the title in place of TestItemNo.
            this.Title = string.IsNullOrEmpty(p.MergeTestItemNo) ? p.TestItemNo : p.MergeTestItemNo;
            this.Pdf = p.PdfByte;
            this.IsSpecialZhuguanti = p.IsSpecialZhuguanti;
        }
        Label lbTitle;
        private void UCOnlyPDF_Load(object sender, EventArgs e)
        {
            lbTitle = new Label();
            Stream ms = null;
            try
            {
                //lbTitle
                lbTitle.Text = Title;
                lbTitle.AutoSize = true;
                lbTitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold);
                lbTitle.Location = new System.Drawing.Point(0, 0);
                lbTitle.TabIndex = 0;

                // For IsSpecialZhuguanti the title gets a larger regular font and a fixed note
                // appended to the item number.
                if (this.IsSpecialZhuguanti)
                {
                    lbTitle.Font = new System.Drawing.Font("微软雅黑", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                    lbTitle.Text = Title + " 主观题：(请在答题卡1上作答)";
                    lbTitle.Height = 30;
                }

                this.Controls.Add(lbTitle);
                //pdfViewer
                pv = new PdfViewer();
                pv.TabIndex = 1;
                pv.BackColor = AppConfig.BgColor;
                pv.IsToolBarVisible = false;
                // The viewer is placed 5 px below the title, whatever height the title ended up
                // with.
                pv.Location = new System.Drawing.Point(10, lbTitle.Height + 5);
                ms = new MemoryStream(Pdf);
                pv.LoadFromStream(ms);
                pv.Size = PDFHelper.GetPDFSize(Pdf);
                this.Controls.Add(pv);
            }
            catch (Exception ex)
            {
                AppLog.Error(ex.Message);
            }
            finally
            {
                // Height is title + viewer + 20 and width is viewer + 60; e.g. a 500 x 700 PDF
                // under a 30 px title gives 560 x 750.
                this.Height = pv.Height + lbTitle.Height + 20;
                this.Width = pv.Width + 60;
                if (ms != null)
                {
                    ms.Close();
                }
                // renderUI runs last because it sizes the title from this.Width, which is final
                // only after the lines above.
                renderUI();
            }

        }

        private void renderUI()
        {

            lbTitle.BackColor = System.Drawing.ColorTranslator.FromHtml("#EFF3F6");
            pv.ViewerBackgroundColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
            lbTitle.AutoSize = false;
            // With AutoSize off, the title becomes a shaded strip one pixel narrower than the
            // control, e.g. 559 for a 560-wide control.
            lbTitle.Width = this.Width - 1;
        }

        private void UCOnlyPDF_Paint(object sender, PaintEventArgs e)
        {
            // The sender is this control, since the designer wires this handler to its own Paint
            // event.
            UserControl ctl = sender as UserControl;

            //绘制圆角边框

            RePaintUI.FrameRoundRectangle(new Rectangle(0, 0, ctl.Width, ctl.Height), e.Graphics, 1, System.Drawing.ColorTranslator.FromHtml("#EFF3F6"));

        }
    }
}
