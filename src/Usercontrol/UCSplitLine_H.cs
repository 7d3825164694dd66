/*
 * Acts as a horizontal separator: a non-focusable strip 15 px high, filled with the same colour
 * the question controls use behind their options, as wide as the value passed to its only
 * constructor.
 */
using System.Windows.Forms;

namespace SolveTra.Usercontrol
{
    public partial class UCSplitLine_H : UserControl
    {
        public UCSplitLine_H(int _width)
        {
            InitializeComponent();
            this.Width = _width;
            this.Height = 15;
            this.BackColor= System.Drawing.ColorTranslator.FromHtml("#E7F0FF");
            TabStop = false;
        }
    }
}
