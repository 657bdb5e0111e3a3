namespace WindowsFormsApplication1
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOpen = new System.Windows.Forms.Button();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.numericUpDownThreshold = new System.Windows.Forms.NumericUpDown();
            this.labelChar = new System.Windows.Forms.Label();
            this.textBoxChar = new System.Windows.Forms.TextBox();
            this.buttonFind = new System.Windows.Forms.Button();
            this.pictureBoxGray = new System.Windows.Forms.PictureBox();
            this.pictureBoxBinary = new System.Windows.Forms.PictureBox();
            this.pictureBoxChar = new System.Windows.Forms.PictureBox();
            this.listBoxStyles = new System.Windows.Forms.ListBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGray)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBinary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChar)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(12, 12);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(90, 25);
            this.buttonOpen.Text = "打开图片";
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // labelThreshold
            // 
            this.labelThreshold.Location = new System.Drawing.Point(115, 16);
            this.labelThreshold.Name = "labelThreshold";
            this.labelThreshold.Size = new System.Drawing.Size(40, 20);
            this.labelThreshold.Text = "阈值";
            // 
            // numericUpDownThreshold
            // 
            this.numericUpDownThreshold.Location = new System.Drawing.Point(160, 14);
            this.numericUpDownThreshold.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.numericUpDownThreshold.Name = "numericUpDownThreshold";
            this.numericUpDownThreshold.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownThreshold.Value = new decimal(new int[] { 128, 0, 0, 0 });
            // 
            // labelChar
            // 
            this.labelChar.Location = new System.Drawing.Point(240, 16);
            this.labelChar.Name = "labelChar";
            this.labelChar.Size = new System.Drawing.Size(30, 20);
            this.labelChar.Text = "字";
            // 
            // textBoxChar
            // 
            this.textBoxChar.Location = new System.Drawing.Point(275, 14);
            this.textBoxChar.MaxLength = 1;
            this.textBoxChar.Name = "textBoxChar";
            this.textBoxChar.Size = new System.Drawing.Size(40, 20);
            // 
            // buttonFind
            // 
            this.buttonFind.Location = new System.Drawing.Point(325, 12);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(90, 25);
            this.buttonFind.Text = "识别字体";
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // pictureBoxGray
            // 
            this.pictureBoxGray.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxGray.Location = new System.Drawing.Point(12, 50);
            this.pictureBoxGray.Name = "pictureBoxGray";
            this.pictureBoxGray.Size = new System.Drawing.Size(200, 200);
            this.pictureBoxGray.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // pictureBoxBinary
            // 
            this.pictureBoxBinary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxBinary.Location = new System.Drawing.Point(222, 50);
            this.pictureBoxBinary.Name = "pictureBoxBinary";
            this.pictureBoxBinary.Size = new System.Drawing.Size(200, 200);
            this.pictureBoxBinary.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // pictureBoxChar
            // 
            this.pictureBoxChar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxChar.Location = new System.Drawing.Point(432, 50);
            this.pictureBoxChar.Name = "pictureBoxChar";
            this.pictureBoxChar.Size = new System.Drawing.Size(200, 200);
            this.pictureBoxChar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // listBoxStyles
            // 
            this.listBoxStyles.Location = new System.Drawing.Point(12, 260);
            this.listBoxStyles.Name = "listBoxStyles";
            this.listBoxStyles.Size = new System.Drawing.Size(620, 200);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.tif;*.tiff|所有文件|*.*";
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(644, 472);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.labelThreshold);
            this.Controls.Add(this.numericUpDownThreshold);
            this.Controls.Add(this.labelChar);
            this.Controls.Add(this.textBoxChar);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.pictureBoxGray);
            this.Controls.Add(this.pictureBoxBinary);
            this.Controls.Add(this.pictureBoxChar);
            this.Controls.Add(this.listBoxStyles);
            this.Name = "Form1";
            this.Text = "字体识别";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGray)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBinary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Label labelThreshold;
        private System.Windows.Forms.NumericUpDown numericUpDownThreshold;
        private System.Windows.Forms.Label labelChar;
        private System.Windows.Forms.TextBox textBoxChar;
        private System.Windows.Forms.Button buttonFind;
        private System.Windows.Forms.PictureBox pictureBoxGray;
        private System.Windows.Forms.PictureBox pictureBoxBinary;
        private System.Windows.Forms.PictureBox pictureBoxChar;
        private System.Windows.Forms.ListBox listBoxStyles;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
