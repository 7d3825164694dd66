using SolveTra.Common;
using System;
using System.Windows.Forms;

namespace SolveTra
{
    /// <summary>
    /// 测试结束
    /// </summary>
    public partial class FormFinish : Form
    {
        public FormFinish()
        {
            InitializeComponent();
        }

        private void buttonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormFinish_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 第二存储还在保存时不能退出
            if (AppConfig.WaitExit)
            {
                e.Cancel = true;
                lbMessage.Text = "答案正在保存中，请稍后再退出。";
                return;
            }
            BL.AppExit(0);
        }
    }
}
