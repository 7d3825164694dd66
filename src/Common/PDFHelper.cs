using Spire.Pdf;
using System;
using System.Drawing;

namespace SolveTra.Common
{
    /// <summary>
    /// PDF工具
    /// </summary>
    public class PDFHelper
    {
        /// <summary>
        /// 完整显示PDF所需的像素尺寸：页宽，各页高度之和，按96/72由点换算为像素
        /// </summary>
        public static Size GetPDFSize(byte[] pdf)
        {
            using (PdfDocument doc = new PdfDocument())
            {
                doc.LoadFromBytes(pdf);
                float width = 0, height = 0;
                foreach (PdfPageBase page in doc.Pages)
                {
                    width = Math.Max(width, page.Size.Width);
                    height += page.Size.Height;
                }
                return new Size((int)Math.Ceiling(width * 96 / 72), (int)Math.Ceiling(height * 96 / 72));
            }
        }
    }
}
