using System.Windows.Forms;

namespace SolveTra
{
    /// <summary>
    /// 自定义按钮文字的确认框
    /// </summary>
    public partial class MessageBoxEx : Form
    {
        public MessageBoxEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示确认框，确定按钮返回 DialogResult.OK，取消按钮返回 DialogResult.Cancel
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="text">内容</param>
        /// <param name="okText">确定按钮文字</param>
        /// <param name="cancelText">取消按钮文字</param>
        /// <param name="step">第几次确认</param>
        public static DialogResult Show(string title, string text, string okText, string cancelText, int step = 1)
        {
            using (MessageBoxEx box = new MessageBoxEx())
            {
                box.Text = string.Format("{0}（第{1}次确认）", title, step);
                box.lbText.Text = text;
                box.buttonOk.Text = okText;
                box.buttonCancel.Text = cancelText;
                return box.ShowDialog();
            }
        }
    }
}
