/*
 * Replaces the native progress bar drawing with a flat fill. User painting with double buffering
 * is turned on, and each paint fills the left share of the bounds given by Value/Maximum with
 * BrushColor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolveTra.Usercontrol
{
    public class UCProgressBar : ProgressBar
    {
        private IContainer components;

        public Color BrushColor { get; set; } = ColorTranslator.FromHtml("#FFFFFF");

        public UCProgressBar()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs paintevent)
        {
            Rectangle rectangle = new Rectangle(0, 0, Width, Height);
            // E.g. Width 200, Value 30 and Maximum 100 fill 60 px; the cast to double keeps the
            // ratio from truncating to 0 in integer division.
            rectangle.Width = (int)(rectangle.Width * ((double)Value / Maximum));
            SolidBrush solidBrush = new SolidBrush(this.BrushColor);
            paintevent.Graphics.FillRectangle(solidBrush, 0, 0, rectangle.Width, rectangle.Height);
            solidBrush.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
