/*
 * Batch-processes every file matching *.jpg in a chosen folder into ID-photo style results. Each
 * image is loaded and its pixels are locked, then the ActivePhoto calls work directly on that
 * buffer: an optional color balance using the RGB boxes, and an optional background swap that uses
 * the image stored on the background button. The bitmap is then re-encoded as JPEG, and the
 * quality is adjusted until the byte size fits the bounds that getPhotoSize takes from the size
 * combo box. The result goes to the output folder; on any exception the untouched original is
 * copied to the fail folder instead. Counts and timings are shown once the loop ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SJ.ActivePhoto.DotNet;
using System.IO;
using System.Drawing.Imaging;
using System.Diagnostics;

namespace Demo
{
    public class frmBath : Form
    {
        #region 变量定义
        /// <summary>
        /// 组件容器
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 原图文件夹
        /// </summary>
        private Button btnSelectPathOriginal;
        private Label label1;
        private TextBox txtOriginalPath;

        /// <summary>
        /// 输出文件夹
        /// </summary>
        private Button btnSelectPathResult;
        private Label label2;
        private TextBox txtResultPath;
        private Label label3;
        private Label lblCountAll;
        private Label label5;
        private Label lblCountSuccess;
        private Label label7;
        private Label lblCountFail;

        /// <summary>
        /// 批量处理
        /// </summary>
        private Button btnBathHandle;
        private Button btnSelectPathFail;
        private Label label11;
        private TextBox txtFailPath;
        private Label label9;
        private Label label10;
        private Label lblTimeAll;
        private Label lblTimeAvg;
        private Button btnSelectBackgroud;
        /// <summary>
        /// Lower byte bound for an encoded result. It is reset by getPhotoSize before each file is
        /// saved, so changing the combo box mid-run affects later files.
        /// </summary>
        private long _minSize;
        /// <summary>
        /// Upper byte bound for an encoded result, set together with _minSize.
        /// </summary>
        private long _maxSize;

        /// <summary>
        /// 自动优化
        /// </summary>
        private CheckBox chkColor;
        /// <summary>
        /// 自动换背景
        /// </summary>
        private CheckBox chkAutoBackgroud;
        /// <summary>
        /// 颜色R
        /// </summary>
        private TextBox txtRed;
        /// <summary>
        /// Green component for AutoColorBalance. It is parsed with Convert.ToInt32 inside the
        /// per-file try, so non-numeric text makes every file fail rather than stopping the run.
        /// </summary>
        private TextBox txtGreen;
        private TextBox txtBlue;
        private Button btnOpenOriginal;
        private Button btnOpenResult;
        private Button btnOpenFail;
        private Label label13;
        /// <summary>
        /// Its text is compared against fixed strings in getPhotoSize. Any other text, including
        /// typed text, falls to the last branch (20–30 KB).
        /// </summary>
        private ComboBox cmbSize;
        #endregion

        #region 窗口加载
        /// <summary>
        /// 关闭释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: managed components are released only when called from
            // Dispose(), not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗口控件初始化
        /// <summary>
        /// 窗口控件初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSelectPathOriginal = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtOriginalPath = new System.Windows.Forms.TextBox();
            this.btnSelectPathResult = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtResultPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblCountAll = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblCountSuccess = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblCountFail = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnBathHandle = new System.Windows.Forms.Button();
            this.btnSelectPathFail = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.txtFailPath = new System.Windows.Forms.TextBox();
            this.lblTimeAll = new System.Windows.Forms.Label();
            this.lblTimeAvg = new System.Windows.Forms.Label();
            this.btnSelectBackgroud = new System.Windows.Forms.Button();
            this.chkColor = new System.Windows.Forms.CheckBox();
            this.chkAutoBackgroud = new System.Windows.Forms.CheckBox();
            this.txtRed = new System.Windows.Forms.TextBox();
            this.txtGreen = new System.Windows.Forms.TextBox();
            this.txtBlue = new System.Windows.Forms.TextBox();
            this.btnOpenOriginal = new System.Windows.Forms.Button();
            this.btnOpenResult = new System.Windows.Forms.Button();
            this.btnOpenFail = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbSize = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnSelectPathOriginal
            // 
            this.btnSelectPathOriginal.Location = new System.Drawing.Point(458, 13);
            this.btnSelectPathOriginal.Name = "btnSelectPathOriginal";
            this.btnSelectPathOriginal.Size = new System.Drawing.Size(57, 23);
            this.btnSelectPathOriginal.TabIndex = 0;
            this.btnSelectPathOriginal.Text = "选择";
            this.btnSelectPathOriginal.UseVisualStyleBackColor = true;
            this.btnSelectPathOriginal.Click += new System.EventHandler(this.btnSelectPathOriginal_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "原图存放目录";
            // 
            // txtOriginalPath
            // 
            this.txtOriginalPath.Location = new System.Drawing.Point(88, 15);
            this.txtOriginalPath.Name = "txtOriginalPath";
            this.txtOriginalPath.Size = new System.Drawing.Size(362, 21);
            this.txtOriginalPath.TabIndex = 2;
            // 
            // btnSelectPathResult
            // 
            this.btnSelectPathResult.Location = new System.Drawing.Point(458, 40);
            this.btnSelectPathResult.Name = "btnSelectPathResult";
            this.btnSelectPathResult.Size = new System.Drawing.Size(57, 23);
            this.btnSelectPathResult.TabIndex = 0;
            this.btnSelectPathResult.Text = "选择";
            this.btnSelectPathResult.UseVisualStyleBackColor = true;
            this.btnSelectPathResult.Click += new System.EventHandler(this.btnSelectPathResult_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "效果图存放目录";
            // 
            // txtResultPath
            // 
            this.txtResultPath.Location = new System.Drawing.Point(88, 42);
            this.txtResultPath.Name = "txtResultPath";
            this.txtResultPath.Size = new System.Drawing.Size(362, 21);
            this.txtResultPath.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "总数";
            // 
            // lblCountAll
            // 
            this.lblCountAll.AutoSize = true;
            this.lblCountAll.Location = new System.Drawing.Point(60, 141);
            this.lblCountAll.Name = "lblCountAll";
            this.lblCountAll.Size = new System.Drawing.Size(11, 12);
            this.lblCountAll.TabIndex = 1;
            this.lblCountAll.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(102, 141);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "成功";
            // 
            // lblCountSuccess
            // 
            this.lblCountSuccess.AutoSize = true;
            this.lblCountSuccess.Location = new System.Drawing.Point(146, 141);
            this.lblCountSuccess.Name = "lblCountSuccess";
            this.lblCountSuccess.Size = new System.Drawing.Size(11, 12);
            this.lblCountSuccess.TabIndex = 1;
            this.lblCountSuccess.Text = "0";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(193, 141);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(35, 12);
            this.label7.TabIndex = 1;
            this.label7.Text = "失败:";
            // 
            // lblCountFail
            // 
            this.lblCountFail.AutoSize = true;
            this.lblCountFail.Location = new System.Drawing.Point(241, 141);
            this.lblCountFail.Name = "lblCountFail";
            this.lblCountFail.Size = new System.Drawing.Size(11, 12);
            this.lblCountFail.TabIndex = 1;
            this.lblCountFail.Text = "0";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(293, 141);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(47, 12);
            this.label9.TabIndex = 1;
            this.label9.Text = "总耗时:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(436, 141);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(59, 12);
            this.label10.TabIndex = 1;
            this.label10.Text = "平均耗时:";
            // 
            // btnBathHandle
            // 
            this.btnBathHandle.Location = new System.Drawing.Point(415, 102);
            this.btnBathHandle.Name = "btnBathHandle";
            this.btnBathHandle.Size = new System.Drawing.Size(100, 23);
            this.btnBathHandle.TabIndex = 0;
            this.btnBathHandle.Text = "批量处理";
            this.btnBathHandle.UseVisualStyleBackColor = true;
            this.btnBathHandle.Click += new System.EventHandler(this.btnBathHandle_Click);
            // 
            // btnSelectPathFail
            // 
            this.btnSelectPathFail.Location = new System.Drawing.Point(458, 70);
            this.btnSelectPathFail.Name = "btnSelectPathFail";
            this.btnSelectPathFail.Size = new System.Drawing.Size(57, 23);
            this.btnSelectPathFail.TabIndex = 0;
            this.btnSelectPathFail.Text = "选择";
            this.btnSelectPathFail.UseVisualStyleBackColor = true;
            this.btnSelectPathFail.Click += new System.EventHandler(this.btnSelectPathFail_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(0, 75);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 12);
            this.label11.TabIndex = 1;
            this.label11.Text = "失败图存放目录";
            // 
            // txtFailPath
            // 
            this.txtFailPath.Location = new System.Drawing.Point(88, 72);
            this.txtFailPath.Name = "txtFailPath";
            this.txtFailPath.Size = new System.Drawing.Size(362, 21);
            this.txtFailPath.TabIndex = 2;
            // 
            // lblTimeAll
            // 
            this.lblTimeAll.AutoSize = true;
            this.lblTimeAll.Location = new System.Drawing.Point(340, 141);
            this.lblTimeAll.Name = "lblTimeAll";
            this.lblTimeAll.Size = new System.Drawing.Size(11, 12);
            this.lblTimeAll.TabIndex = 1;
            this.lblTimeAll.Text = "0";
            // 
            // lblTimeAvg
            // 
            this.lblTimeAvg.AutoSize = true;
            this.lblTimeAvg.Location = new System.Drawing.Point(495, 141);
            this.lblTimeAvg.Name = "lblTimeAvg";
            this.lblTimeAvg.Size = new System.Drawing.Size(11, 12);
            this.lblTimeAvg.TabIndex = 1;
            this.lblTimeAvg.Text = "0";
            // 
            // btnSelectBackgroud
            // 
            this.btnSelectBackgroud.Location = new System.Drawing.Point(295, 102);
            this.btnSelectBackgroud.Name = "btnSelectBackgroud";
            this.btnSelectBackgroud.Size = new System.Drawing.Size(100, 23);
            this.btnSelectBackgroud.TabIndex = 0;
            this.btnSelectBackgroud.Text = "选择背景";
            this.btnSelectBackgroud.UseVisualStyleBackColor = true;
            this.btnSelectBackgroud.Click += new System.EventHandler(this.btnSelectBackgroud_Click);
            // 
            // chkColor
            // 
            this.chkColor.AutoSize = true;
            this.chkColor.Location = new System.Drawing.Point(15, 106);
            this.chkColor.Name = "chkColor";
            this.chkColor.Size = new System.Drawing.Size(72, 16);
            this.chkColor.TabIndex = 3;
            this.chkColor.Text = "自动优化";
            this.chkColor.UseVisualStyleBackColor = true;
            // 
            // chkAutoBackgroud
            // 
            this.chkAutoBackgroud.AutoSize = true;
            this.chkAutoBackgroud.Checked = true;
            this.chkAutoBackgroud.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoBackgroud.Location = new System.Drawing.Point(205, 106);
            this.chkAutoBackgroud.Name = "chkAutoBackgroud";
            this.chkAutoBackgroud.Size = new System.Drawing.Size(84, 16);
            this.chkAutoBackgroud.TabIndex = 3;
            this.chkAutoBackgroud.Text = "自动换背景";
            this.chkAutoBackgroud.UseVisualStyleBackColor = true;
            // 
            // txtRed
            // 
            this.txtRed.Location = new System.Drawing.Point(88, 104);
            this.txtRed.Name = "txtRed";
            this.txtRed.Size = new System.Drawing.Size(34, 21);
            this.txtRed.TabIndex = 4;
            this.txtRed.Text = "197";
            // 
            // txtGreen
            // 
            this.txtGreen.Location = new System.Drawing.Point(123, 104);
            this.txtGreen.Name = "txtGreen";
            this.txtGreen.Size = new System.Drawing.Size(34, 21);
            this.txtGreen.TabIndex = 4;
            this.txtGreen.Text = "157";
            // 
            // txtBlue
            // 
            this.txtBlue.Location = new System.Drawing.Point(158, 104);
            this.txtBlue.Name = "txtBlue";
            this.txtBlue.Size = new System.Drawing.Size(34, 21);
            this.txtBlue.TabIndex = 4;
            this.txtBlue.Text = "141";
            // 
            // btnOpenOriginal
            // 
            this.btnOpenOriginal.Location = new System.Drawing.Point(521, 13);
            this.btnOpenOriginal.Name = "btnOpenOriginal";
            this.btnOpenOriginal.Size = new System.Drawing.Size(57, 23);
            this.btnOpenOriginal.TabIndex = 0;
            this.btnOpenOriginal.Text = "打开";
            this.btnOpenOriginal.UseVisualStyleBackColor = true;
            this.btnOpenOriginal.Click += new System.EventHandler(this.btnOpenOriginal_Click);
            // 
            // btnOpenResult
            // 
            this.btnOpenResult.Location = new System.Drawing.Point(521, 40);
            this.btnOpenResult.Name = "btnOpenResult";
            this.btnOpenResult.Size = new System.Drawing.Size(57, 23);
            this.btnOpenResult.TabIndex = 0;
            this.btnOpenResult.Text = "打开";
            this.btnOpenResult.UseVisualStyleBackColor = true;
            this.btnOpenResult.Click += new System.EventHandler(this.btnOpenResult_Click);
            // 
            // btnOpenFail
            // 
            this.btnOpenFail.Location = new System.Drawing.Point(521, 72);
            this.btnOpenFail.Name = "btnOpenFail";
            this.btnOpenFail.Size = new System.Drawing.Size(57, 23);
            this.btnOpenFail.TabIndex = 0;
            this.btnOpenFail.Text = "打开";
            this.btnOpenFail.UseVisualStyleBackColor = true;
            this.btnOpenFail.Click += new System.EventHandler(this.btnOpenFail_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(321, 161);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(113, 12);
            this.label13.TabIndex = 29;
            this.label13.Text = "导出图像文件格式：";
            // 
            // cmbSize
            // 
            this.cmbSize.FormattingEnabled = true;
            this.cmbSize.Items.AddRange(new object[] {
            "不限",
            "二代/驾驶/居住",
            "出入境",
            "保安员证"});
            this.cmbSize.Location = new System.Drawing.Point(451, 158);
            this.cmbSize.Name = "cmbSize";
            this.cmbSize.Size = new System.Drawing.Size(121, 20);
            this.cmbSize.TabIndex = 28;
            this.cmbSize.Text = "出入境";
            // 
            // frmBath
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(581, 182);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.cmbSize);
            this.Controls.Add(this.txtBlue);
            this.Controls.Add(this.txtGreen);
            this.Controls.Add(this.txtRed);
            this.Controls.Add(this.chkAutoBackgroud);
            this.Controls.Add(this.chkColor);
            this.Controls.Add(this.txtFailPath);
            this.Controls.Add(this.txtResultPath);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lblTimeAvg);
            this.Controls.Add(this.lblTimeAll);
            this.Controls.Add(this.lblCountFail);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblCountSuccess);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblCountAll);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtOriginalPath);
            this.Controls.Add(this.btnSelectPathFail);
            this.Controls.Add(this.btnSelectBackgroud);
            this.Controls.Add(this.btnBathHandle);
            this.Controls.Add(this.btnSelectPathResult);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOpenFail);
            this.Controls.Add(this.btnOpenResult);
            this.Controls.Add(this.btnOpenOriginal);
            this.Controls.Add(this.btnSelectPathOriginal);
            this.Name = "frmBath";
            this.Load += new System.EventHandler(this.frmBath_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public frmBath()
        {
            // Builds and wires all the controls. The background image itself is loaded later, in
            // the Load handler.
            InitializeComponent();
        }
        #endregion

        #region 事件控实现
        /// <summary>
        /// 选择原图目录
        /// </summary>
        /// <param name="sender">事件控件</param>
        /// <param name="e">事件参数</param>
        private void btnSelectPathOriginal_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            string path = txtOriginalPath.Text;
            // Pre-selects the dialog only with a folder that still exists, so a stale or typed
            // path is ignored.
            if (path != string.Empty && Directory.Exists(path))
            {
                fbd.SelectedPath = path;
            }

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txtOriginalPath.Text = fbd.SelectedPath;
                // Fills defaults only into empty boxes. For example, picking C:\photos gives
                // C:\photos\result and C:\photos\fail.
                if (txtResultPath.Text == "")
                {
                    txtResultPath.Text = fbd.SelectedPath + @"\" + "result";
                }

                if (txtFailPath.Text == "")
                {
                    txtFailPath.Text = fbd.SelectedPath + @"\" + "fail";
                }
            }
        }

        /// <summary>
        /// 选择输出目录
        /// </summary>
        /// <param name="sender">事件控件</param>
        /// <param name="e">事件参数</param>
        private void btnSelectPathResult_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            string path = txtResultPath.Text;
            if (path != string.Empty && Directory.Exists(path))
            {
                fbd.SelectedPath = path;
            }

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txtResultPath.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// 选择失败图片路径
        /// </summary>
        /// <param name="sender">事件控件</param>
        /// <param name="e">事件参数</param>
        private void btnSelectPathFail_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();

            string path = txtFailPath.Text;
            if (path != string.Empty && Directory.Exists(path))
            {
                fbd.SelectedPath = path;
            }

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                txtFailPath.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// 批量处理
        /// </summary>
        /// <param name="sender">事件控件</param>
        /// <param name="e">事件参数</param>
        private void btnBathHandle_Click(object sender, EventArgs e)
        {
            string _resultPath = txtResultPath.Text;
            string _failPath = txtFailPath.Text;
            //检查文件夹存在
            string _originalPath = txtOriginalPath.Text;

            // Validation happens before any folder is created or any file is touched.
            if (!Directory.Exists(_originalPath))
            {
                MessageBox.Show("原图目录不存在", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Blank or whitespace-only paths are rejected here, because CreateDirectory below
            // would fail on them.
            if (_resultPath.Trim() == "" || _failPath.Trim() == "")
            {
                MessageBox.Show("输出目录或失败目录不能为空", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(_resultPath))
            {
                Directory.CreateDirectory(_resultPath);
            }

            if (!Directory.Exists(_failPath))
            {
                Directory.CreateDirectory(_failPath);
            }

            // Counters cover files that succeed and files that fail, so countAll equals
            // countSuccess plus countFail for every file reached.
            int countAll = 0;
            int countSuccess = 0;
            int countFail = 0;
            Stopwatch _stopWatch = new Stopwatch();
            _stopWatch.Start();
            // The stopwatch runs across the whole loop, so failed files count toward both the
            // total time and the average time.
            foreach (string filename in Directory.GetFiles(_originalPath, "*.jpg"))
            {
                countAll++;
                //取得文件名
                int p1 = filename.LastIndexOf('\\');
                int p2 = filename.LastIndexOf('/');
                // Takes the last separator of either kind and the last dot. For example,
                // D:\in\a.b.jpg gives p3=5 and p4=9, so the name is "a.b" and the output is
                // "a.b_效果图.jpg".
                int p3 = p1 > p2 ? p1 : p2;
                int p4 = filename.LastIndexOf('.');
                string _filename = filename.Substring(p3 + 1, p4 - p3 - 1);
                string _newName = _filename + "_效果图.jpg";
                System.Drawing.Bitmap bit1 = null;
                try
                {
                    bit1 = new Bitmap(filename);
                    // The source stays locked from here until after the background step. Every
                    // ActivePhoto call reads and writes this Scan0 buffer, so pixel changes land
                    // in bit1 itself.
                    System.Drawing.Imaging.BitmapData bitData1 = getBitmapData(bit1);

                    if (chkColor.Checked)
                    {
                        // A parse failure here throws and sends the file to the catch block.
                        int r = Convert.ToInt32(txtRed.Text);
                        int g = Convert.ToInt32(txtGreen.Text);
                        int b = Convert.ToInt32(txtBlue.Text);
                        // The same pointer is passed as both source and destination, so the
                        // balance is applied in place.
                        ActivePhoto.AutoColorBalance(r, g, b, bitData1.Scan0, bitData1.Scan0, bit1.Width, bit1.Height);
                    }

                    //自动换背景
                    if (chkAutoBackgroud.Checked)
                    {
                        //蒙层
                        System.Drawing.Bitmap bitTrimap = new Bitmap(bit1.Width, bit1.Height, bit1.PixelFormat);
                        // libgdiplus reads a JPEG without a resolution as 0 dpi, which SetResolution refuses.
                        if (bit1.HorizontalResolution > 0)
                            bitTrimap.SetResolution(bit1.HorizontalResolution, bit1.VerticalResolution);
                        // Empty trimap buffer with the source's size and pixel format, filled by
                        // BuildTrimapPhoto.
                        System.Drawing.Imaging.BitmapData bitDataTrimap = getBitmapData(bitTrimap);
                        // Second output buffer for BuildTrimapPhoto, later read by the replacement
                        // step.
                        System.Drawing.Bitmap bitStart = new Bitmap(bit1.Width, bit1.Height, bit1.PixelFormat);
                        if (bit1.HorizontalResolution > 0)
                            bitStart.SetResolution(bit1.HorizontalResolution, bit1.VerticalResolution);
                        System.Drawing.Imaging.BitmapData bitDataStart = getBitmapData(bitStart);
                        System.Drawing.Bitmap bitBlack = new Bitmap(bit1.Width, bit1.Height, bit1.PixelFormat);
                        System.Drawing.Graphics g = Graphics.FromImage(bitBlack);
                        g.Clear(Color.FromArgb(0, 0, 0));
                        System.Drawing.Imaging.BitmapData bitDataBlack = getBitmapData(bitBlack);
                        // Reads the source buffer and writes into the trimap and start buffers;
                        // the two extra pointer arguments are passed as zero.
                        ActivePhoto.BuildTrimapPhoto(bitData1.Scan0, bitDataTrimap.Scan0, bitDataStart.Scan0, System.IntPtr.Zero, System.IntPtr.Zero, bitTrimap.Width, bitTrimap.Height);
                        System.Drawing.Bitmap bmpB = new Bitmap(bit1.Width, bit1.Height, bit1.PixelFormat);
                        if (bit1.HorizontalResolution > 0)
                            bmpB.SetResolution(bit1.HorizontalResolution, bit1.VerticalResolution);
                        // Stretches the whole button image to the photo's size. If no background
                        // was loaded, BackgroundImage is null and the file fails.
                        using (System.Drawing.Graphics gB = Graphics.FromImage(bmpB))
                        {
                            gB.DrawImage(btnSelectBackgroud.BackgroundImage, new Rectangle(0, 0, bmpB.Width, bmpB.Height), new Rectangle(0, 0, btnSelectBackgroud.BackgroundImage.Width, btnSelectBackgroud.BackgroundImage.Height), GraphicsUnit.Pixel);
                        }
                        // Locked only after the Graphics is disposed, so drawing is finished
                        // before the raw buffer is read.
                        System.Drawing.Imaging.BitmapData bitDataB = getBitmapData(bmpB);
                        //最后换图处理，要用原图給出的边缘数据 bitData1.Scan0
                        ActivePhoto.ReplaceWithTrimapAndComplexBack(bitDataB.Scan0, bitDataStart.Scan0, bitData1.Scan0, bitData1.Scan0, bit1.Width, bit1.Height);
                        // Each buffer is unlocked before its bitmap is disposed.
                        bmpB.UnlockBits(bitDataB);
                        bitStart.UnlockBits(bitDataStart);
                        bitTrimap.UnlockBits(bitDataTrimap);
                        bitBlack.UnlockBits(bitDataBlack);
                        bmpB.Dispose();
                        bitStart.Dispose();
                        bitTrimap.Dispose();
                        bitBlack.Dispose();
                        g.Dispose();
                    }

                    // The source must be unlocked before it is encoded by Save below.
                    bit1.UnlockBits(bitData1);

                    // The output name is joined to the folder with a backslash; the same naming
                    // rule is used for the fail copy.
                    _newName = _resultPath + @"\" + _newName;
                    EncoderParameters eps = new EncoderParameters(1);
                    // Encoding starts at quality 96 and then moves down or up one step at a time.
                    int currentQuality = 96;
                    EncoderParameter eParam1 = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, currentQuality);
                    eps.Param[0] = eParam1;

                    MemoryStream ms = new MemoryStream();
                    //图像大小最小最大
                    getPhotoSize();
                    // Returns the first installed JPEG encoder. The same encoder object is reused
                    // for every re-encode of this file.
                    ImageCodecInfo ici = GetCodecInfo();
                    bit1.Save(ms, ici, eps);
                    long imgLength = ms.Length;

                    // Each pass re-encodes the whole image one quality step lower. For example,
                    // with the 出入境 bounds, a 60 KB result at 96 is retried at 95, 94 and so on
                    // until it is at most 51200 bytes.
                    while (imgLength > _maxSize)
                    {
                        currentQuality = currentQuality - 1;
                        eps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, currentQuality);
                        ms.Dispose();
                        ms = new MemoryStream();
                        bit1.Save(ms, ici, eps);
                        imgLength = ms.Length;
                    }

                    // Runs after the shrink loop and only raises quality, so the final size is
                    // checked against the minimum alone.
                    while (imgLength < _minSize)
                    {
                        ms.GetBuffer();
                        currentQuality = currentQuality + 1;
                        eps.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, currentQuality);
                        ms.Dispose();
                        ms = new MemoryStream();
                        bit1.Save(ms, ici, eps);
                        imgLength = ms.Length;
                    }

                    //*******最后在将字符流写入图片文件
                    using (FileStream fs = new FileStream(_newName, FileMode.Create))
                    {
                        // WriteTo copies the entire stream contents whatever the current position,
                        // so no rewind is needed.
                        ms.WriteTo(fs);
                    }
                    //关闭资源
                    ms.Dispose();
                    countSuccess++;
                }
                catch
                {
                    // Uses the file name part of the result name, so a.jpg failing becomes
                    // fail\a_效果图.jpg holding the original bytes. Copy overwrites any earlier copy.
                    _newName = _failPath + @"\" + Path.GetFileName(_newName);
                    File.Copy(filename, _newName, true);
                    countFail++;
                }
                finally
                {
                    // Releases the photo's file and memory before the next one is loaded.
                    if (bit1 != null)
                    {
                        bit1.Dispose();
                    }
                }
            }

            _stopWatch.Stop();
            double timeAll = _stopWatch.ElapsedMilliseconds;
            // For example, 12340 ms over 8 files shows "12.34秒" as the total and "1542.5毫秒" as the
            // average.
            lblTimeAll.Text = (Math.Round(timeAll / 1000, 2)).ToString() + "秒";
            // Guards the average against division by zero when the folder held no .jpg files.
            timeAll = countAll > 0 ? Math.Round(timeAll / countAll, 2) : 0;
            lblTimeAvg.Text = timeAll.ToString() + "毫秒";


            lblCountAll.Text = countAll.ToString();
            lblCountSuccess.Text = countSuccess.ToString();
            lblCountFail.Text = countFail.ToString();
        }

        /// <summary>
        /// 选取图片的数字签名表示图片类型（GIF/JPG/BMP…)
        /// </summary>
        /// <returns></returns>
        private ImageCodecInfo GetCodecInfo()
        {
            //指定图片的格式
            string mimeType = "image/jpeg";
            // Scans installed encoders by MIME type and returns null when none matches.
            ImageCodecInfo[] CodecInfo = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo ICf in CodecInfo)
            {
                if (ICf.MimeType == mimeType)
                {
                    return ICf;
                }
            }
            return null;
        }

        /// <summary>
        /// 创建图片数据
        /// </summary>
        /// <param name="bit">原图片</param>
        /// <returns></returns>
        private System.Drawing.Imaging.BitmapData getBitmapData(Bitmap bit)
        {
            // Locks the full image for reading and writing in its own pixel format. Every caller
            // must call UnlockBits before the bitmap is saved or disposed.
            return bit.LockBits(new Rectangle(0, 0, bit.Width, bit.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, bit.PixelFormat);
        }

        /// <summary>
        /// 选择背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectBackgroud_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.InitialDirectory = Environment.CurrentDirectory;
            // Restricts the choice to .jpg files; the chosen image is then stretched to each
            // photo's size.
            dialog.Filter = "jpg文件(*.jpg)|*.jpg";
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                selectBackgroup(dialog.FileName);
            }
        }

        /// <summary>
        /// 选择背景
        /// </summary>
        /// <param name="fileName"></param>
        private void selectBackgroup(string fileName)
        {
            // The image stored on the button is the background source that the batch run draws
            // from.
            // The previous image is released, so its file is no longer held open.
            Image old = btnSelectBackgroud.BackgroundImage;
            // Image.FromFile keeps the file open while the image is alive, which is why the old
            // image is disposed after the swap.
            btnSelectBackgroud.BackgroundImage = Image.FromFile(fileName);
            if (old != null)
            {
                old.Dispose();
            }
        }

        /// <summary>
        /// 获取图像大小
        /// </summary>
        private void getPhotoSize()
        {
            // Bounds are in bytes: 不限 gives 0 to 1024000, and 出入境 gives 40960 to 51200.
            if (cmbSize.Text == "不限")
            {
                _minSize = 0;
                _maxSize = 1024000;
            }
            else if (cmbSize.Text == "二代/驾驶/居住")
            {
                _minSize = 14 * 1024;
                _maxSize = 30 * 1024;
            }
            else if (cmbSize.Text == "出入境")
            {
                _minSize = 40 * 1024;
                _maxSize = 50 * 1024;
            }
            else
            {
                _minSize = 20 * 1024;
                _maxSize = 30 * 1024;
            }
        }

        /// <summary>
        /// 载入背景图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmBath_Load(object sender, EventArgs e)
        {
            // The relative path resolves against the current working directory; FromFile throws if
            // the file is not there.
            selectBackgroup(Path.Combine("背景颜色", "蓝色.jpg"));
        }

        private void btnOpenOriginal_Click(object sender, EventArgs e)
        {
            // Passes the box text to Explorer exactly as typed, with no check that the folder
            // exists.
            System.Diagnostics.Process.Start("Explorer.exe", txtOriginalPath.Text);
        }

        private void btnOpenResult_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("Explorer.exe", txtResultPath.Text);
        }

        private void btnOpenFail_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("Explorer.exe", txtFailPath.Text);
        }
        #endregion
    }
}
