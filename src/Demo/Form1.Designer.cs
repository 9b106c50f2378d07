namespace Demo
{
    partial class Form1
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picShow = new System.Windows.Forms.PictureBox();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.numRed = new System.Windows.Forms.NumericUpDown();
            this.numBlue = new System.Windows.Forms.NumericUpDown();
            this.numGreen = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.grpColorBalance = new System.Windows.Forms.GroupBox();
            this.srbBlue = new System.Windows.Forms.HScrollBar();
            this.srbGreen = new System.Windows.Forms.HScrollBar();
            this.srbRed = new System.Windows.Forms.HScrollBar();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numDbd = new System.Windows.Forms.NumericUpDown();
            this.numLight = new System.Windows.Forms.NumericUpDown();
            this.btnRuiHua = new System.Windows.Forms.Button();
            this.numRc = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numBlue1 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.numGreen1 = new System.Windows.Forms.NumericUpDown();
            this.numRed1 = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.btnGetParamter = new System.Windows.Forms.Button();
            this.chk = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblRed = new System.Windows.Forms.Label();
            this.lblGreen = new System.Windows.Forms.Label();
            this.lblBlue = new System.Windows.Forms.Label();
            this.srbSaturability = new System.Windows.Forms.HScrollBar();
            this.label9 = new System.Windows.Forms.Label();
            this.srbBrightness = new System.Windows.Forms.HScrollBar();
            this.label10 = new System.Windows.Forms.Label();
            this.numSaturability = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.srbDbd = new System.Windows.Forms.HScrollBar();
            this.btnAutoReplaceBackgroud = new System.Windows.Forms.Button();
            this.btnSelectBackgroupImage = new System.Windows.Forms.Button();
            this.btnReloadPicture = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.btnReback = new System.Windows.Forms.Button();
            this.chkChangeBackgroudColor = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.批量处理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出图片ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出原图ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.导出效果图ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlBackgroup = new System.Windows.Forms.Panel();
            this.rdHand = new System.Windows.Forms.RadioButton();
            this.rdAuto = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdEraser = new System.Windows.Forms.RadioButton();
            this.rdBorder = new System.Windows.Forms.RadioButton();
            this.chkBorder = new System.Windows.Forms.CheckBox();
            this.导出原图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出效果图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.txtMessage2 = new System.Windows.Forms.TextBox();
            this.cmbSize = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.level1 = new Demo.Level();
            this.chkDrawBorderLine = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.picShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGreen)).BeginInit();
            this.grpColorBalance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDbd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRc)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBlue1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGreen1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRed1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSaturability)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.pnlBackgroup.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picShow
            // 
            this.picShow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picShow.Location = new System.Drawing.Point(325, 114);
            this.picShow.Name = "picShow";
            this.picShow.Size = new System.Drawing.Size(358, 441);
            this.picShow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picShow.TabIndex = 0;
            this.picShow.TabStop = false;
            this.picShow.Click += new System.EventHandler(this.picShow_Click);
            this.picShow.MouseClick += new System.Windows.Forms.MouseEventHandler(this.picShow_MouseClick);
            this.picShow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picShow_MouseDown);
            this.picShow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picShow_MouseMove);
            this.picShow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picShow_MouseUp);
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.Location = new System.Drawing.Point(382, 27);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(81, 21);
            this.btnSelectFile.TabIndex = 1;
            this.btnSelectFile.Text = "选择贴表照";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(12, 27);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(364, 21);
            this.txtFile.TabIndex = 2;
            this.txtFile.Text = "111.jpg";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 465);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "耗时:";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(64, 465);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(11, 12);
            this.lblTime.TabIndex = 3;
            this.lblTime.Text = "0";
            // 
            // numRed
            // 
            this.numRed.Location = new System.Drawing.Point(246, 12);
            this.numRed.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRed.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numRed.Name = "numRed";
            this.numRed.Size = new System.Drawing.Size(36, 21);
            this.numRed.TabIndex = 4;
            this.numRed.ValueChanged += new System.EventHandler(this.numRed_ValueChanged);
            // 
            // numBlue
            // 
            this.numBlue.Location = new System.Drawing.Point(246, 73);
            this.numBlue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numBlue.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numBlue.Name = "numBlue";
            this.numBlue.Size = new System.Drawing.Size(36, 21);
            this.numBlue.TabIndex = 5;
            // 
            // numGreen
            // 
            this.numGreen.Location = new System.Drawing.Point(246, 44);
            this.numGreen.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numGreen.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numGreen.Name = "numGreen";
            this.numGreen.Size = new System.Drawing.Size(36, 21);
            this.numGreen.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "红色：";
            // 
            // grpColorBalance
            // 
            this.grpColorBalance.Controls.Add(this.srbBlue);
            this.grpColorBalance.Controls.Add(this.srbGreen);
            this.grpColorBalance.Controls.Add(this.srbRed);
            this.grpColorBalance.Controls.Add(this.label4);
            this.grpColorBalance.Controls.Add(this.numBlue);
            this.grpColorBalance.Controls.Add(this.label2);
            this.grpColorBalance.Controls.Add(this.label3);
            this.grpColorBalance.Controls.Add(this.numGreen);
            this.grpColorBalance.Controls.Add(this.numRed);
            this.grpColorBalance.Location = new System.Drawing.Point(14, 260);
            this.grpColorBalance.Name = "grpColorBalance";
            this.grpColorBalance.Size = new System.Drawing.Size(288, 100);
            this.grpColorBalance.TabIndex = 8;
            this.grpColorBalance.TabStop = false;
            this.grpColorBalance.Text = "色彩平衡";
            // 
            // srbBlue
            // 
            this.srbBlue.Location = new System.Drawing.Point(48, 77);
            this.srbBlue.Minimum = -100;
            this.srbBlue.Name = "srbBlue";
            this.srbBlue.Size = new System.Drawing.Size(192, 17);
            this.srbBlue.TabIndex = 17;
            this.srbBlue.ValueChanged += new System.EventHandler(this.srbBlue_ValueChanged);
            this.srbBlue.MouseCaptureChanged += new System.EventHandler(this.srbRed_MouseCaptureChanged);
            // 
            // srbGreen
            // 
            this.srbGreen.Location = new System.Drawing.Point(48, 42);
            this.srbGreen.Minimum = -100;
            this.srbGreen.Name = "srbGreen";
            this.srbGreen.Size = new System.Drawing.Size(192, 17);
            this.srbGreen.TabIndex = 16;
            this.srbGreen.ValueChanged += new System.EventHandler(this.srbGreen_ValueChanged);
            this.srbGreen.MouseCaptureChanged += new System.EventHandler(this.srbRed_MouseCaptureChanged);
            // 
            // srbRed
            // 
            this.srbRed.Location = new System.Drawing.Point(48, 12);
            this.srbRed.Minimum = -100;
            this.srbRed.Name = "srbRed";
            this.srbRed.Size = new System.Drawing.Size(192, 17);
            this.srbRed.TabIndex = 15;
            this.srbRed.ValueChanged += new System.EventHandler(this.srbRed_ValueChanged);
            this.srbRed.MouseCaptureChanged += new System.EventHandler(this.srbRed_MouseCaptureChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "蓝色：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "绿色：";
            // 
            // numDbd
            // 
            this.numDbd.Location = new System.Drawing.Point(261, 202);
            this.numDbd.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numDbd.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numDbd.Name = "numDbd";
            this.numDbd.Size = new System.Drawing.Size(41, 21);
            this.numDbd.TabIndex = 4;
            // 
            // numLight
            // 
            this.numLight.Location = new System.Drawing.Point(260, 363);
            this.numLight.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numLight.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numLight.Name = "numLight";
            this.numLight.Size = new System.Drawing.Size(36, 21);
            this.numLight.TabIndex = 4;
            // 
            // btnRuiHua
            // 
            this.btnRuiHua.Location = new System.Drawing.Point(246, 136);
            this.btnRuiHua.Name = "btnRuiHua";
            this.btnRuiHua.Size = new System.Drawing.Size(56, 21);
            this.btnRuiHua.TabIndex = 1;
            this.btnRuiHua.Text = "锐化";
            this.btnRuiHua.UseVisualStyleBackColor = true;
            this.btnRuiHua.Click += new System.EventHandler(this.btnRuiHua_Click);
            // 
            // numRc
            // 
            this.numRc.Location = new System.Drawing.Point(67, 398);
            this.numRc.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRc.Name = "numRc";
            this.numRc.Size = new System.Drawing.Size(51, 21);
            this.numRc.TabIndex = 4;
            this.numRc.Value = new decimal(new int[] {
            13,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 403);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "容差：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.numBlue1);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.numGreen1);
            this.groupBox2.Controls.Add(this.numRed1);
            this.groupBox2.Controls.Add(this.button1);
            this.groupBox2.Location = new System.Drawing.Point(10, 57);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(216, 100);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "自动优化";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 76);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "蓝色：";
            // 
            // numBlue1
            // 
            this.numBlue1.Location = new System.Drawing.Point(65, 73);
            this.numBlue1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numBlue1.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numBlue1.Name = "numBlue1";
            this.numBlue1.Size = new System.Drawing.Size(51, 21);
            this.numBlue1.TabIndex = 5;
            this.numBlue1.Value = new decimal(new int[] {
            141,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 17);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 7;
            this.label7.Text = "红色：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 9;
            this.label8.Text = "绿色：";
            // 
            // numGreen1
            // 
            this.numGreen1.Location = new System.Drawing.Point(65, 44);
            this.numGreen1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numGreen1.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numGreen1.Name = "numGreen1";
            this.numGreen1.Size = new System.Drawing.Size(51, 21);
            this.numGreen1.TabIndex = 6;
            this.numGreen1.Value = new decimal(new int[] {
            157,
            0,
            0,
            0});
            // 
            // numRed1
            // 
            this.numRed1.Location = new System.Drawing.Point(65, 15);
            this.numRed1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numRed1.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numRed1.Name = "numRed1";
            this.numRed1.Size = new System.Drawing.Size(51, 21);
            this.numRed1.TabIndex = 4;
            this.numRed1.Value = new decimal(new int[] {
            197,
            0,
            0,
            0});
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(128, 17);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 21);
            this.button1.TabIndex = 1;
            this.button1.Text = "自动优化";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnGetParamter
            // 
            this.btnGetParamter.Location = new System.Drawing.Point(10, 497);
            this.btnGetParamter.Name = "btnGetParamter";
            this.btnGetParamter.Size = new System.Drawing.Size(100, 21);
            this.btnGetParamter.TabIndex = 1;
            this.btnGetParamter.Text = "获取图像参数";
            this.btnGetParamter.UseVisualStyleBackColor = true;
            this.btnGetParamter.Click += new System.EventHandler(this.btnGetParamter_Click);
            // 
            // chk
            // 
            this.chk.Appearance = System.Windows.Forms.Appearance.Button;
            this.chk.AutoSize = true;
            this.chk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chk.Location = new System.Drawing.Point(203, 398);
            this.chk.Name = "chk";
            this.chk.Size = new System.Drawing.Size(99, 22);
            this.chk.TabIndex = 10;
            this.chk.Text = "点击启用魔术棒";
            this.chk.UseVisualStyleBackColor = true;
            this.chk.CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.ForeColor = System.Drawing.Color.Red;
            this.lblMessage.Location = new System.Drawing.Point(20, 437);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(77, 12);
            this.lblMessage.TabIndex = 11;
            this.lblMessage.Text = "魔术棒未开启";
            // 
            // lblRed
            // 
            this.lblRed.AutoSize = true;
            this.lblRed.ForeColor = System.Drawing.Color.Red;
            this.lblRed.Location = new System.Drawing.Point(138, 501);
            this.lblRed.Name = "lblRed";
            this.lblRed.Size = new System.Drawing.Size(41, 12);
            this.lblRed.TabIndex = 13;
            this.lblRed.Text = "label9";
            // 
            // lblGreen
            // 
            this.lblGreen.AutoSize = true;
            this.lblGreen.ForeColor = System.Drawing.Color.Green;
            this.lblGreen.Location = new System.Drawing.Point(197, 501);
            this.lblGreen.Name = "lblGreen";
            this.lblGreen.Size = new System.Drawing.Size(41, 12);
            this.lblGreen.TabIndex = 13;
            this.lblGreen.Text = "label9";
            // 
            // lblBlue
            // 
            this.lblBlue.AutoSize = true;
            this.lblBlue.ForeColor = System.Drawing.Color.Blue;
            this.lblBlue.Location = new System.Drawing.Point(255, 501);
            this.lblBlue.Name = "lblBlue";
            this.lblBlue.Size = new System.Drawing.Size(41, 12);
            this.lblBlue.TabIndex = 13;
            this.lblBlue.Text = "label9";
            // 
            // srbSaturability
            // 
            this.srbSaturability.Location = new System.Drawing.Point(62, 233);
            this.srbSaturability.Minimum = -100;
            this.srbSaturability.Name = "srbSaturability";
            this.srbSaturability.Size = new System.Drawing.Size(192, 17);
            this.srbSaturability.TabIndex = 14;
            this.srbSaturability.Scroll += new System.Windows.Forms.ScrollEventHandler(this.srbSaturability_Scroll);
            this.srbSaturability.ValueChanged += new System.EventHandler(this.srbSaturability_ValueChanged);
            this.srbSaturability.MouseCaptureChanged += new System.EventHandler(this.srbSaturability_MouseCaptureChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 238);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 9;
            this.label9.Text = "饱和度";
            // 
            // srbBrightness
            // 
            this.srbBrightness.Location = new System.Drawing.Point(64, 367);
            this.srbBrightness.Minimum = -100;
            this.srbBrightness.Name = "srbBrightness";
            this.srbBrightness.Size = new System.Drawing.Size(192, 17);
            this.srbBrightness.TabIndex = 18;
            this.srbBrightness.ValueChanged += new System.EventHandler(this.srbBrightness_ValueChanged);
            this.srbBrightness.MouseCaptureChanged += new System.EventHandler(this.srbBrightness_MouseCaptureChanged_1);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(20, 372);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 9;
            this.label10.Text = "亮度：";
            this.label10.Click += new System.EventHandler(this.label10_Click);
            // 
            // numSaturability
            // 
            this.numSaturability.Location = new System.Drawing.Point(260, 233);
            this.numSaturability.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numSaturability.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.numSaturability.Name = "numSaturability";
            this.numSaturability.Size = new System.Drawing.Size(42, 21);
            this.numSaturability.TabIndex = 4;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 207);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 9;
            this.label11.Text = "对比度";
            // 
            // srbDbd
            // 
            this.srbDbd.Location = new System.Drawing.Point(62, 202);
            this.srbDbd.Maximum = 200;
            this.srbDbd.Name = "srbDbd";
            this.srbDbd.Size = new System.Drawing.Size(192, 17);
            this.srbDbd.TabIndex = 14;
            this.srbDbd.ValueChanged += new System.EventHandler(this.srbDbd_ValueChanged);
            this.srbDbd.MouseCaptureChanged += new System.EventHandler(this.srbDbd_MouseCaptureChanged);
            // 
            // btnAutoReplaceBackgroud
            // 
            this.btnAutoReplaceBackgroud.Location = new System.Drawing.Point(382, 87);
            this.btnAutoReplaceBackgroud.Name = "btnAutoReplaceBackgroud";
            this.btnAutoReplaceBackgroud.Size = new System.Drawing.Size(87, 23);
            this.btnAutoReplaceBackgroud.TabIndex = 19;
            this.btnAutoReplaceBackgroud.Text = "替换背景区域";
            this.btnAutoReplaceBackgroud.UseVisualStyleBackColor = true;
            this.btnAutoReplaceBackgroud.Click += new System.EventHandler(this.btnAutoReplaceBackgroud_Click);
            // 
            // btnSelectBackgroupImage
            // 
            this.btnSelectBackgroupImage.Location = new System.Drawing.Point(382, 57);
            this.btnSelectBackgroupImage.Name = "btnSelectBackgroupImage";
            this.btnSelectBackgroupImage.Size = new System.Drawing.Size(93, 23);
            this.btnSelectBackgroupImage.TabIndex = 20;
            this.btnSelectBackgroupImage.Text = "选择背景图片";
            this.btnSelectBackgroupImage.UseVisualStyleBackColor = true;
            this.btnSelectBackgroupImage.Click += new System.EventHandler(this.btnSelectBackgroupImage_Click);
            // 
            // btnReloadPicture
            // 
            this.btnReloadPicture.Location = new System.Drawing.Point(469, 27);
            this.btnReloadPicture.Name = "btnReloadPicture";
            this.btnReloadPicture.Size = new System.Drawing.Size(50, 21);
            this.btnReloadPicture.TabIndex = 1;
            this.btnReloadPicture.Text = "重置";
            this.btnReloadPicture.UseVisualStyleBackColor = true;
            this.btnReloadPicture.Click += new System.EventHandler(this.btnReloadPicture_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 160);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 12);
            this.label12.TabIndex = 9;
            this.label12.Text = "色阶";
            // 
            // btnReback
            // 
            this.btnReback.Location = new System.Drawing.Point(525, 26);
            this.btnReback.Name = "btnReback";
            this.btnReback.Size = new System.Drawing.Size(48, 23);
            this.btnReback.TabIndex = 22;
            this.btnReback.Text = "撤销";
            this.btnReback.UseVisualStyleBackColor = true;
            this.btnReback.Click += new System.EventHandler(this.btnReback_Click);
            // 
            // chkChangeBackgroudColor
            // 
            this.chkChangeBackgroudColor.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkChangeBackgroudColor.AutoSize = true;
            this.chkChangeBackgroudColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkChangeBackgroudColor.Location = new System.Drawing.Point(481, 57);
            this.chkChangeBackgroudColor.Name = "chkChangeBackgroudColor";
            this.chkChangeBackgroudColor.Size = new System.Drawing.Size(111, 22);
            this.chkChangeBackgroudColor.TabIndex = 10;
            this.chkChangeBackgroudColor.Text = "开始选取人像区域";
            this.chkChangeBackgroudColor.UseVisualStyleBackColor = true;
            this.chkChangeBackgroudColor.CheckedChanged += new System.EventHandler(this.chkChangeBackgroudColor_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.批量处理ToolStripMenuItem,
            this.导出图片ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(787, 25);
            this.menuStrip1.TabIndex = 23;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 批量处理ToolStripMenuItem
            // 
            this.批量处理ToolStripMenuItem.Name = "批量处理ToolStripMenuItem";
            this.批量处理ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.批量处理ToolStripMenuItem.Text = "批量处理";
            this.批量处理ToolStripMenuItem.Click += new System.EventHandler(this.批量处理ToolStripMenuItem_Click_1);
            // 
            // 导出图片ToolStripMenuItem
            // 
            this.导出图片ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出原图ToolStripMenuItem1,
            this.导出效果图ToolStripMenuItem1});
            this.导出图片ToolStripMenuItem.Name = "导出图片ToolStripMenuItem";
            this.导出图片ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.导出图片ToolStripMenuItem.Text = "导出图片";
            // 
            // 导出原图ToolStripMenuItem1
            // 
            this.导出原图ToolStripMenuItem1.Name = "导出原图ToolStripMenuItem1";
            this.导出原图ToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.导出原图ToolStripMenuItem1.Text = "导出原图";
            this.导出原图ToolStripMenuItem1.Click += new System.EventHandler(this.导出原图ToolStripMenuItem1_Click);
            // 
            // 导出效果图ToolStripMenuItem1
            // 
            this.导出效果图ToolStripMenuItem1.Name = "导出效果图ToolStripMenuItem1";
            this.导出效果图ToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.导出效果图ToolStripMenuItem1.Text = "导出效果图";
            this.导出效果图ToolStripMenuItem1.Click += new System.EventHandler(this.导出效果图ToolStripMenuItem1_Click);
            // 
            // pnlBackgroup
            // 
            this.pnlBackgroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBackgroup.Controls.Add(this.rdHand);
            this.pnlBackgroup.Controls.Add(this.rdAuto);
            this.pnlBackgroup.Location = new System.Drawing.Point(595, 53);
            this.pnlBackgroup.Name = "pnlBackgroup";
            this.pnlBackgroup.Size = new System.Drawing.Size(97, 26);
            this.pnlBackgroup.TabIndex = 24;
            this.pnlBackgroup.Visible = false;
            // 
            // rdHand
            // 
            this.rdHand.AutoSize = true;
            this.rdHand.Location = new System.Drawing.Point(52, 5);
            this.rdHand.Name = "rdHand";
            this.rdHand.Size = new System.Drawing.Size(47, 16);
            this.rdHand.TabIndex = 0;
            this.rdHand.Text = "手动";
            this.rdHand.UseVisualStyleBackColor = true;
            this.rdHand.CheckedChanged += new System.EventHandler(this.rdHand_CheckedChanged);
            // 
            // rdAuto
            // 
            this.rdAuto.AutoSize = true;
            this.rdAuto.Checked = true;
            this.rdAuto.Location = new System.Drawing.Point(4, 5);
            this.rdAuto.Name = "rdAuto";
            this.rdAuto.Size = new System.Drawing.Size(47, 16);
            this.rdAuto.TabIndex = 0;
            this.rdAuto.TabStop = true;
            this.rdAuto.Text = "自动";
            this.rdAuto.UseVisualStyleBackColor = true;
            this.rdAuto.CheckedChanged += new System.EventHandler(this.rdAuto_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rdEraser);
            this.panel1.Controls.Add(this.rdBorder);
            this.panel1.Location = new System.Drawing.Point(665, 84);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(330, 26);
            this.panel1.TabIndex = 24;
            this.panel1.Visible = false;
            // 
            // rdEraser
            // 
            this.rdEraser.AutoSize = true;
            this.rdEraser.Location = new System.Drawing.Point(175, 5);
            this.rdEraser.Name = "rdEraser";
            this.rdEraser.Size = new System.Drawing.Size(71, 16);
            this.rdEraser.TabIndex = 0;
            this.rdEraser.Text = "消除边界";
            this.rdEraser.UseVisualStyleBackColor = true;
            // 
            // rdBorder
            // 
            this.rdBorder.AutoSize = true;
            this.rdBorder.Checked = true;
            this.rdBorder.Location = new System.Drawing.Point(110, 5);
            this.rdBorder.Name = "rdBorder";
            this.rdBorder.Size = new System.Drawing.Size(59, 16);
            this.rdBorder.TabIndex = 0;
            this.rdBorder.TabStop = true;
            this.rdBorder.Text = "画边界";
            this.rdBorder.UseVisualStyleBackColor = true;
            // 
            // chkBorder
            // 
            this.chkBorder.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkBorder.AutoSize = true;
            this.chkBorder.Location = new System.Drawing.Point(481, 86);
            this.chkBorder.Name = "chkBorder";
            this.chkBorder.Size = new System.Drawing.Size(87, 22);
            this.chkBorder.TabIndex = 1;
            this.chkBorder.Text = "开始手动操作";
            this.chkBorder.UseVisualStyleBackColor = true;
            this.chkBorder.CheckedChanged += new System.EventHandler(this.chkBorder_CheckedChanged);
            // 
            // 导出原图ToolStripMenuItem
            // 
            this.导出原图ToolStripMenuItem.Name = "导出原图ToolStripMenuItem";
            this.导出原图ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.导出原图ToolStripMenuItem.Text = "导出原图";
            this.导出原图ToolStripMenuItem.Click += new System.EventHandler(this.导出原图ToolStripMenuItem_Click);
            // 
            // 导出效果图ToolStripMenuItem
            // 
            this.导出效果图ToolStripMenuItem.Name = "导出效果图ToolStripMenuItem";
            this.导出效果图ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.导出效果图ToolStripMenuItem.Text = "导出效果图";
            this.导出效果图ToolStripMenuItem.Click += new System.EventHandler(this.导出效果图ToolStripMenuItem_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出原图ToolStripMenuItem,
            this.导出效果图ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(137, 48);
            // 
            // txtMessage2
            // 
            this.txtMessage2.BackColor = System.Drawing.SystemColors.Control;
            this.txtMessage2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMessage2.ForeColor = System.Drawing.Color.Brown;
            this.txtMessage2.Location = new System.Drawing.Point(232, 63);
            this.txtMessage2.Multiline = true;
            this.txtMessage2.Name = "txtMessage2";
            this.txtMessage2.Size = new System.Drawing.Size(144, 43);
            this.txtMessage2.TabIndex = 25;
            this.txtMessage2.Text = "操作步骤：原图-色彩优化-魔术棒/印章-选取人像区域-替换背景-手动背景";
            // 
            // cmbSize
            // 
            this.cmbSize.FormattingEnabled = true;
            this.cmbSize.Items.AddRange(new object[] {
            "不限",
            "二代/驾驶/居住",
            "出入境",
            "保安员证"});
            this.cmbSize.Location = new System.Drawing.Point(140, 532);
            this.cmbSize.Name = "cmbSize";
            this.cmbSize.Size = new System.Drawing.Size(121, 20);
            this.cmbSize.TabIndex = 26;
            this.cmbSize.Text = "出入境";
            this.cmbSize.SelectedIndexChanged += new System.EventHandler(this.cmbSize_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 535);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(113, 12);
            this.label13.TabIndex = 27;
            this.label13.Text = "导出图像文件格式：";
            // 
            // level1
            // 
            this.level1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.level1.LeftValue = 0;
            this.level1.Location = new System.Drawing.Point(8, 175);
            this.level1.MiddleValue = 126;
            this.level1.Name = "level1";
            this.level1.RightValue = 255;
            this.level1.Size = new System.Drawing.Size(297, 20);
            this.level1.TabIndex = 21;
            this.level1.LeftValueChanged += new System.EventHandler(this.level1_RightValueChanged);
            this.level1.RightValueChanged += new System.EventHandler(this.level1_RightValueChanged);
            this.level1.MiddleValueChanged += new System.EventHandler(this.level1_RightValueChanged);
            // 
            // chkDrawBorderLine
            // 
            this.chkDrawBorderLine.AutoSize = true;
            this.chkDrawBorderLine.Location = new System.Drawing.Point(595, 90);
            this.chkDrawBorderLine.Name = "chkDrawBorderLine";
            this.chkDrawBorderLine.Size = new System.Drawing.Size(84, 16);
            this.chkDrawBorderLine.TabIndex = 28;
            this.chkDrawBorderLine.Text = "手动绘背景";
            this.chkDrawBorderLine.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(787, 564);
            this.Controls.Add(this.chkDrawBorderLine);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbSize);
            this.Controls.Add(this.txtMessage2);
            this.Controls.Add(this.pnlBackgroup);
            this.Controls.Add(this.chkBorder);
            this.Controls.Add(this.level1);
            this.Controls.Add(this.btnReback);
            this.Controls.Add(this.srbBrightness);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.srbDbd);
            this.Controls.Add(this.srbSaturability);
            this.Controls.Add(this.lblBlue);
            this.Controls.Add(this.btnAutoReplaceBackgroud);
            this.Controls.Add(this.lblGreen);
            this.Controls.Add(this.lblRed);
            this.Controls.Add(this.btnSelectBackgroupImage);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.chk);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnGetParamter);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.grpColorBalance);
            this.Controls.Add(this.chkChangeBackgroudColor);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnRuiHua);
            this.Controls.Add(this.numRc);
            this.Controls.Add(this.numSaturability);
            this.Controls.Add(this.numLight);
            this.Controls.Add(this.numDbd);
            this.Controls.Add(this.btnReloadPicture);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.picShow);
            this.Controls.Add(this.menuStrip1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGreen)).EndInit();
            this.grpColorBalance.ResumeLayout(false);
            this.grpColorBalance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDbd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRc)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBlue1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numGreen1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRed1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSaturability)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.pnlBackgroup.ResumeLayout(false);
            this.pnlBackgroup.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private System.Windows.Forms.PictureBox picShow;
        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.NumericUpDown numRed;
        private System.Windows.Forms.NumericUpDown numBlue;
        private System.Windows.Forms.NumericUpDown numGreen;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox grpColorBalance;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numDbd;
        private System.Windows.Forms.NumericUpDown numLight;
        private System.Windows.Forms.Button btnRuiHua;
        private System.Windows.Forms.NumericUpDown numRc;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numBlue1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnGetParamter;
        private System.Windows.Forms.NumericUpDown numGreen1;
        private System.Windows.Forms.NumericUpDown numRed1;
        private System.Windows.Forms.CheckBox chk;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblRed;
        private System.Windows.Forms.Label lblGreen;
        private System.Windows.Forms.Label lblBlue;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.HScrollBar srbSaturability;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.HScrollBar srbBlue;
        private System.Windows.Forms.HScrollBar srbGreen;
        private System.Windows.Forms.HScrollBar srbRed;
        private System.Windows.Forms.HScrollBar srbBrightness;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown numSaturability;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.HScrollBar srbDbd;
        private System.Windows.Forms.Button btnAutoReplaceBackgroud;
        private System.Windows.Forms.Button btnSelectBackgroupImage;
        private System.Windows.Forms.Button btnReloadPicture;
        private Level level1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnReback;
        private System.Windows.Forms.CheckBox chkChangeBackgroudColor;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 批量处理ToolStripMenuItem;
        private System.Windows.Forms.Panel pnlBackgroup;
        private System.Windows.Forms.RadioButton rdHand;
        private System.Windows.Forms.RadioButton rdAuto;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkBorder;
        private System.Windows.Forms.RadioButton rdBorder;
        private System.Windows.Forms.RadioButton rdEraser;
        private System.Windows.Forms.ToolStripMenuItem 导出图片ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出原图ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 导出效果图ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 导出原图ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出效果图ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.TextBox txtMessage2;
        private System.Windows.Forms.ComboBox cmbSize;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chkDrawBorderLine;

    }
}
