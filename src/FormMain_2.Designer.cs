namespace SolveTra
{
    partial class FormMain_2
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.panel_Right_Top = new System.Windows.Forms.Panel();
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonOpenQuestionnaire = new System.Windows.Forms.Button();
            this.plShowTime = new System.Windows.Forms.Panel();
            this.ucProgressBar1 = new SolveTra.Usercontrol.UCProgressBar();
            this.label4 = new System.Windows.Forms.Label();
            this.lbAnsweredCount = new System.Windows.Forms.Label();
            this.lbCurrentCount = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbdjs = new System.Windows.Forms.Label();
            this.lbKC = new System.Windows.Forms.Label();
            this.lbCount = new System.Windows.Forms.Label();
            this.lbZWH = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbStudentName = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbStudentNumber = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lbSubject = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panelMain = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel_Right_Top.SuspendLayout();
            this.plShowTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Right_Top
            // 
            this.panel_Right_Top.Controls.Add(this.buttonExit);
            this.panel_Right_Top.Controls.Add(this.buttonOpenQuestionnaire);
            this.panel_Right_Top.Controls.Add(this.plShowTime);
            this.panel_Right_Top.Controls.Add(this.lbKC);
            this.panel_Right_Top.Controls.Add(this.lbCount);
            this.panel_Right_Top.Controls.Add(this.lbZWH);
            this.panel_Right_Top.Controls.Add(this.label1);
            this.panel_Right_Top.Controls.Add(this.lbStudentName);
            this.panel_Right_Top.Controls.Add(this.label7);
            this.panel_Right_Top.Controls.Add(this.label14);
            this.panel_Right_Top.Controls.Add(this.label3);
            this.panel_Right_Top.Controls.Add(this.lbStudentNumber);
            this.panel_Right_Top.Controls.Add(this.label10);
            this.panel_Right_Top.Controls.Add(this.label5);
            this.panel_Right_Top.Controls.Add(this.lbSubject);
            this.panel_Right_Top.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Right_Top.Location = new System.Drawing.Point(0, 0);
            this.panel_Right_Top.Name = "panel_Right_Top";
            this.panel_Right_Top.Size = new System.Drawing.Size(299, 312);
            this.panel_Right_Top.TabIndex = 0;
            // 
            // buttonExit
            // 
            this.buttonExit.BackColor = System.Drawing.Color.FromArgb(60, 133, 255);
            this.buttonExit.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(60, 133, 255);
            this.buttonExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExit.ForeColor = System.Drawing.Color.FromArgb(255, 254, 254);
            this.buttonExit.Location = new System.Drawing.Point(203, 282);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(88, 23);
            this.buttonExit.TabIndex = 17;
            this.buttonExit.Text = "退出测试";
            this.buttonExit.UseVisualStyleBackColor = false;
            this.buttonExit.Visible = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // buttonOpenQuestionnaire
            // 
            this.buttonOpenQuestionnaire.BackColor = System.Drawing.Color.FromArgb(60, 133, 255);
            this.buttonOpenQuestionnaire.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(60, 133, 255);
            this.buttonOpenQuestionnaire.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOpenQuestionnaire.ForeColor = System.Drawing.Color.FromArgb(255, 254, 254);
            this.buttonOpenQuestionnaire.Location = new System.Drawing.Point(105, 282);
            this.buttonOpenQuestionnaire.Name = "buttonOpenQuestionnaire";
            this.buttonOpenQuestionnaire.Size = new System.Drawing.Size(88, 23);
            this.buttonOpenQuestionnaire.TabIndex = 16;
            this.buttonOpenQuestionnaire.Text = "交  卷";
            this.buttonOpenQuestionnaire.UseVisualStyleBackColor = false;
            this.buttonOpenQuestionnaire.Visible = false;
            this.buttonOpenQuestionnaire.Click += new System.EventHandler(this.buttonOpenQuestionnaire_Click);
            // 
            // plShowTime
            // 
            this.plShowTime.BackColor = System.Drawing.Color.Transparent;
            this.plShowTime.Controls.Add(this.ucProgressBar1);
            this.plShowTime.Controls.Add(this.label4);
            this.plShowTime.Controls.Add(this.lbAnsweredCount);
            this.plShowTime.Controls.Add(this.lbCurrentCount);
            this.plShowTime.Controls.Add(this.pictureBox1);
            this.plShowTime.Controls.Add(this.lbdjs);
            this.plShowTime.Location = new System.Drawing.Point(13, 10);
            this.plShowTime.Margin = new System.Windows.Forms.Padding(2);
            this.plShowTime.Name = "plShowTime";
            this.plShowTime.Size = new System.Drawing.Size(275, 82);
            this.plShowTime.TabIndex = 15;
            this.plShowTime.Paint += new System.Windows.Forms.PaintEventHandler(this.plShowTime_Paint);
            // 
            // ucProgressBar1
            // 
            this.ucProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ucProgressBar1.BackColor = System.Drawing.Color.FromArgb(220, 230, 254);
            this.ucProgressBar1.BrushColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.ucProgressBar1.Location = new System.Drawing.Point(37, 61);
            this.ucProgressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.ucProgressBar1.Name = "ucProgressBar1";
            this.ucProgressBar1.Size = new System.Drawing.Size(73, 5);
            this.ucProgressBar1.TabIndex = 23;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(10, 133, 255);
            this.label4.Location = new System.Drawing.Point(136, 55);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 17);
            this.label4.TabIndex = 22;
            this.label4.Text = "/";
            // 
            // lbAnsweredCount
            // 
            this.lbAnsweredCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAnsweredCount.AutoSize = true;
            this.lbAnsweredCount.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbAnsweredCount.ForeColor = System.Drawing.Color.FromArgb(10, 133, 255);
            this.lbAnsweredCount.Location = new System.Drawing.Point(116, 55);
            this.lbAnsweredCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbAnsweredCount.Name = "lbAnsweredCount";
            this.lbAnsweredCount.Size = new System.Drawing.Size(15, 17);
            this.lbAnsweredCount.TabIndex = 21;
            this.lbAnsweredCount.Text = "0";
            // 
            // lbCurrentCount
            // 
            this.lbCurrentCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCurrentCount.AutoSize = true;
            this.lbCurrentCount.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCurrentCount.ForeColor = System.Drawing.Color.FromArgb(10, 133, 255);
            this.lbCurrentCount.Location = new System.Drawing.Point(147, 55);
            this.lbCurrentCount.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbCurrentCount.Name = "lbCurrentCount";
            this.lbCurrentCount.Size = new System.Drawing.Size(15, 17);
            this.lbCurrentCount.TabIndex = 20;
            this.lbCurrentCount.Text = "0";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(195, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(60, 60);
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // lbdjs
            // 
            this.lbdjs.AutoSize = true;
            this.lbdjs.Font = new System.Drawing.Font("微软雅黑", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbdjs.ForeColor = System.Drawing.Color.FromArgb(60, 133, 255);
            this.lbdjs.Location = new System.Drawing.Point(27, 12);
            this.lbdjs.Name = "lbdjs";
            this.lbdjs.Size = new System.Drawing.Size(149, 40);
            this.lbdjs.TabIndex = 11;
            this.lbdjs.Text = "00:00:00";
            // 
            // lbKC
            // 
            this.lbKC.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbKC.Location = new System.Drawing.Point(75, 201);
            this.lbKC.Name = "lbKC";
            this.lbKC.Size = new System.Drawing.Size(209, 50);
            this.lbKC.TabIndex = 7;
            this.lbKC.Text = "中华人民共和国新疆维吾尔自治区伊犁哈萨克自治州察布查尔锡伯自治县孙扎齐牛录乡切吉布拉克村";
            // 
            // lbCount
            // 
            this.lbCount.AutoSize = true;
            this.lbCount.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCount.Location = new System.Drawing.Point(225, 198);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(18, 19);
            this.lbCount.TabIndex = 14;
            this.lbCount.Text = "0";
            this.lbCount.Visible = false;
            this.lbCount.Click += new System.EventHandler(this.lbCount_Click);
            // 
            // lbZWH
            // 
            this.lbZWH.AutoSize = true;
            this.lbZWH.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbZWH.Location = new System.Drawing.Point(75, 198);
            this.lbZWH.Name = "lbZWH";
            this.lbZWH.Size = new System.Drawing.Size(27, 19);
            this.lbZWH.TabIndex = 9;
            this.lbZWH.Text = "01";
            this.lbZWH.Click += new System.EventHandler(this.lbZWH_Click);
            this.lbZWH.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(15, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "科   目:";
            this.label1.DoubleClick += new System.EventHandler(this.label1_DoubleClick);
            // 
            // lbStudentName
            // 
            this.lbStudentName.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbStudentName.Location = new System.Drawing.Point(75, 137);
            this.lbStudentName.Name = "lbStudentName";
            this.lbStudentName.Size = new System.Drawing.Size(222, 22);
            this.lbStudentName.TabIndex = 3;
            this.lbStudentName.Text = "示例学生";
            this.lbStudentName.Click += new System.EventHandler(this.lbStudentName_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label7.Location = new System.Drawing.Point(15, 201);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 20);
            this.label7.TabIndex = 6;
            this.label7.Text = "测试点:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label14.Location = new System.Drawing.Point(123, 198);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(88, 20);
            this.label14.TabIndex = 13;
            this.label14.Text = "未作答数量:";
            this.label14.Visible = false;
            this.label14.Click += new System.EventHandler(this.label14_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(15, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 20);
            this.label3.TabIndex = 2;
            this.label3.Text = "座   号:";
            this.label3.DoubleClick += new System.EventHandler(this.label3_DoubleClick);
            // 
            // lbStudentNumber
            // 
            this.lbStudentNumber.AutoSize = true;
            this.lbStudentNumber.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbStudentNumber.Location = new System.Drawing.Point(93, 169);
            this.lbStudentNumber.Name = "lbStudentNumber";
            this.lbStudentNumber.Size = new System.Drawing.Size(180, 19);
            this.lbStudentNumber.TabIndex = 5;
            this.lbStudentNumber.Text = "1234567890123456789";
            this.lbStudentNumber.Click += new System.EventHandler(this.lbStudentNumber_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(15, 198);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(58, 20);
            this.label10.TabIndex = 8;
            this.label10.Text = "座位号:";
            this.label10.Click += new System.EventHandler(this.label10_Click);
            this.label10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label10_MouseDown);
            this.label10.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(15, 168);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 20);
            this.label5.TabIndex = 4;
            this.label5.Text = "登录账号:";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            this.label5.DoubleClick += new System.EventHandler(this.label5_DoubleClick);
            // 
            // lbSubject
            // 
            this.lbSubject.AutoSize = true;
            this.lbSubject.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbSubject.Location = new System.Drawing.Point(75, 104);
            this.lbSubject.Name = "lbSubject";
            this.lbSubject.Size = new System.Drawing.Size(39, 19);
            this.lbSubject.TabIndex = 1;
            this.lbSubject.Text = "语文";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 346);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(2);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(299, 9);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // panelMain
            // 
            this.panelMain.AutoScroll = true;
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(608, 355);
            this.panelMain.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelMain);
            this.panel1.Controls.Add(this.panelRight);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(907, 355);
            this.panel1.TabIndex = 2;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panelRight
            // 
            this.panelRight.BackColor = System.Drawing.Color.White;
            this.panelRight.Controls.Add(this.flowLayoutPanel1);
            this.panelRight.Controls.Add(this.panel2);
            this.panelRight.Controls.Add(this.panel_Right_Top);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(608, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(299, 355);
            this.panelRight.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 312);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(299, 34);
            this.panel2.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.FromArgb(239, 243, 246);
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(299, 8);
            this.label6.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(9, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 22);
            this.label2.TabIndex = 4;
            this.label2.Text = "客观题作答状态:";
            // 
            // FormMain_2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(907, 355);
            this.Controls.Add(this.panel1);
            this.Name = "FormMain_2";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "示例在线答题客户端";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.panel_Right_Top.ResumeLayout(false);
            this.panel_Right_Top.PerformLayout();
            this.plShowTime.ResumeLayout(false);
            this.plShowTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panelRight.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_Right_Top;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbStudentNumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbStudentName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbSubject;
        private System.Windows.Forms.Label lbKC;
        private System.Windows.Forms.Label lbdjs;
        private System.Windows.Forms.Label lbZWH;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbCount;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel plShowTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbAnsweredCount;
        private System.Windows.Forms.Label lbCurrentCount;
        private SolveTra.Usercontrol.UCProgressBar ucProgressBar1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonOpenQuestionnaire;
        private System.Windows.Forms.Button buttonExit;
    }
}
