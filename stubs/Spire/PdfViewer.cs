// Stand-in for Spire.PdfViewer.Forms' PdfViewer (no registry serves Spire). It reads the document
// with the stand-in PdfDocument and paints the background and an outline of each page, one under
// the other at 96/72 pixels a point; it does not render page content.
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Spire.Pdf;

namespace Spire.PdfViewer.Forms
{
    public class PdfViewer : UserControl
    {
        PdfDocument document;

        public bool IsToolBarVisible { get; set; } = true;

        public Color ViewerBackgroundColor { get; set; } = Color.Gray;

        public PdfViewer()
        {
            DoubleBuffered = true;
            // Set explicitly, so the viewer comes before the options placed under it in tab order:
            // Mono focuses the first control of a form as it is shown, and a radio button that
            // gets the focus checks itself.
            TabIndex = 0;
        }

        /// <summary>
        /// A viewer with no document takes no room.
        /// </summary>
        protected override System.Drawing.Size DefaultSize => System.Drawing.Size.Empty;

        public void LoadFromStream(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var doc = new PdfDocument();
            doc.LoadFromBytes(ms.ToArray());
            document = doc;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(ViewerBackgroundColor);
            if (document == null)
            {
                return;
            }
            float top = 0;
            foreach (PdfPageBase page in document.Pages)
            {
                float w = page.Size.Width * 96 / 72, h = page.Size.Height * 96 / 72;
                e.Graphics.FillRectangle(Brushes.White, 0, top, w, h);
                e.Graphics.DrawRectangle(Pens.Silver, 0, top, w - 1, h - 1);
                top += h;
            }
        }
    }
}
