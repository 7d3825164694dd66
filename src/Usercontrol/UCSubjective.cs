/*
 * A user control that shows a subjective-question heading above a Spire PdfViewer, which it loads
 * from a PDF held in memory. The constructor stores the PDF bytes and the question number. The
 * Load handler builds the label and viewer and sizes the viewer with PDFHelper.GetPDFSize. Finally
 * it sizes the control around the viewer.
 */
using SolveTra.Common;
using Spire.Pdf;
using Spire.PdfViewer.Forms;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SolveTra.Usercontrol
{
    public partial class UCSubjective : UserControl
    {
        /// <summary>
        /// PDF字节流
        /// </summary>
        public byte[] pdfByte { get; set; }

        public int ZhuguantiTestNo { get; set; }

        public UCSubjective()
        {
            InitializeComponent();
        }

        public UCSubjective(byte[] _pdfByte, int intTestNo = 0)
        {
            InitializeComponent();
            this.BackColor = AppConfig.BgColor;
            pdfByte = _pdfByte;
            ZhuguantiTestNo = intTestNo;
        }

        private void UCSubjective_Load(object sender, EventArgs e)
        {
            // Declared outside the try so that the finally block can close it.
            Stream stream = null;
            try
            {

                //创建数字标签
                Label lb = new Label();
                //文本
                lb.Text = (ZhuguantiTestNo > 0 ? ZhuguantiTestNo.ToString() + ". " : "") + "主观题：(请在答题卡2上作答)";
                lb.Font = new Font("微软雅黑", 18f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
                lb.Location = new System.Drawing.Point(0, 0);
                lb.Size = new Size(460, 33);
                Controls.Add(lb);


                //pdfViewer 显示pdf文件
                pv = new Spire.PdfViewer.Forms.PdfViewer();
                pv.IsToolBarVisible = false;
                //背景颜色
                pv.ViewerBackgroundColor = ColorTranslator.FromHtml("#FFFFFF");
                //设置初始位置
                if (AppConfig.ShowStyle == 3901)
                {
                    pv.Location = new System.Drawing.Point(50, lb.Height + 20);
                }
                else
                {
                    pv.Location = new System.Drawing.Point(10, lb.Height + 20);
                }

                stream = new MemoryStream(pdfByte);
                // Load or sizing failures are only logged, and the viewer is still added at its
                // default size.
                try
                {
                    pv.LoadFromStream(stream);
                    pv.Size = PDFHelper.GetPDFSize(pdfByte);
                }
                catch (Exception ex)
                {
                    AppLog.Error(ex.Message);
                }

                Controls.Add(pv);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The control grows around the viewer, e.g. a 500 x 700 viewer gives a 560 x 800
                // control.
                Height = pv.Height + 100;
                Width = pv.Width + 60;
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }
    }
}
