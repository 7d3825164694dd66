namespace SolveTra
{
    partial class FormAffirm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.textStudentNumber = new System.Windows.Forms.TextBox();
            this.buttonQuery = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbRoom = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbSeat = new System.Windows.Forms.Label();
            this.checkForced = new System.Windows.Forms.CheckBox();
            this.buttonConfirm = new System.Windows.Forms.Button();
            this.lbMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 33);
            this.label1.Name = "label1";
            this.label1.Text = "证件号:";
            // 
            // textStudentNumber
            // 
            this.textStudentNumber.Location = new System.Drawing.Point(120, 30);
            this.textStudentNumber.Name = "textStudentNumber";
            this.textStudentNumber.Size = new System.Drawing.Size(200, 27);
            this.textStudentNumber.TabIndex = 0;
            // 
            // buttonQuery
            // 
            this.buttonQuery.Location = new System.Drawing.Point(335, 28);
            this.buttonQuery.Name = "buttonQuery";
            this.buttonQuery.Size = new System.Drawing.Size(90, 30);
            this.buttonQuery.TabIndex = 1;
            this.buttonQuery.Text = "查  询";
            this.buttonQuery.Click += new System.EventHandler(this.buttonQuery_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 80);
            this.label2.Name = "label2";
            this.label2.Text = "姓   名:";
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(120, 80);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(300, 22);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 115);
            this.label3.Name = "label3";
            this.label3.Text = "测试点:";
            // 
            // lbRoom
            // 
            this.lbRoom.Location = new System.Drawing.Point(120, 115);
            this.lbRoom.Name = "lbRoom";
            this.lbRoom.Size = new System.Drawing.Size(300, 22);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 150);
            this.label4.Name = "label4";
            this.label4.Text = "座位号:";
            // 
            // lbSeat
            // 
            this.lbSeat.Location = new System.Drawing.Point(120, 150);
            this.lbSeat.Name = "lbSeat";
            this.lbSeat.Size = new System.Drawing.Size(300, 22);
            // 
            // checkForced
            // 
            this.checkForced.AutoSize = true;
            this.checkForced.Location = new System.Drawing.Point(120, 190);
            this.checkForced.Name = "checkForced";
            this.checkForced.TabIndex = 2;
            this.checkForced.Text = "强制登录";
            // 
            // buttonConfirm
            // 
            this.buttonConfirm.BackColor = System.Drawing.Color.FromArgb(60, 133, 255);
            this.buttonConfirm.Enabled = false;
            this.buttonConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonConfirm.ForeColor = System.Drawing.Color.White;
            this.buttonConfirm.Location = new System.Drawing.Point(240, 185);
            this.buttonConfirm.Name = "buttonConfirm";
            this.buttonConfirm.Size = new System.Drawing.Size(120, 32);
            this.buttonConfirm.TabIndex = 3;
            this.buttonConfirm.Text = "确认登录";
            this.buttonConfirm.UseVisualStyleBackColor = false;
            this.buttonConfirm.Click += new System.EventHandler(this.buttonConfirm_Click);
            // 
            // lbMessage
            // 
            this.lbMessage.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMessage.ForeColor = System.Drawing.Color.FromArgb(60, 133, 255);
            this.lbMessage.Location = new System.Drawing.Point(20, 235);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(440, 50);
            this.lbMessage.Text = "请输入证件号查询";
            this.lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormAffirm
            // 
            this.AcceptButton = this.buttonQuery;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(480, 300);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textStudentNumber);
            this.Controls.Add(this.buttonQuery);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbRoom);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lbSeat);
            this.Controls.Add(this.checkForced);
            this.Controls.Add(this.buttonConfirm);
            this.Controls.Add(this.lbMessage);
            this.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormAffirm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例在线答题客户端 - 确认考生信息";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textStudentNumber;
        private System.Windows.Forms.Button buttonQuery;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbRoom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbSeat;
        private System.Windows.Forms.CheckBox checkForced;
        private System.Windows.Forms.Button buttonConfirm;
        private System.Windows.Forms.Label lbMessage;
    }
}
