namespace WelveRa
{
    partial class FrmImageView
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlPicture = new System.Windows.Forms.Panel();
            this.ptpPicture = new System.Windows.Forms.PictureBox();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlbtn = new System.Windows.Forms.Panel();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnRotateL = new System.Windows.Forms.Button();
            this.btnRotateR = new System.Windows.Forms.Button();
            this.btnSmaller = new System.Windows.Forms.Button();
            this.btnBigger = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            this.pnlPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ptpPicture)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlbtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlPicture);
            this.pnlMain.Controls.Add(this.pnlBottom);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(1031, 678);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlPicture
            // 
            this.pnlPicture.BackColor = System.Drawing.Color.FromArgb(238, 243, 250);
            this.pnlPicture.Controls.Add(this.ptpPicture);
            this.pnlPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPicture.Location = new System.Drawing.Point(0, 0);
            this.pnlPicture.Name = "pnlPicture";
            this.pnlPicture.Size = new System.Drawing.Size(1031, 624);
            this.pnlPicture.TabIndex = 3;
            // 
            // ptpPicture
            // 
            this.ptpPicture.Location = new System.Drawing.Point(80, 41);
            this.ptpPicture.Name = "ptpPicture";
            this.ptpPicture.Size = new System.Drawing.Size(859, 535);
            this.ptpPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ptpPicture.TabIndex = 1;
            this.ptpPicture.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(211, 218, 227);
            this.pnlBottom.Controls.Add(this.pnlbtn);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 624);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1031, 54);
            this.pnlBottom.TabIndex = 2;
            // 
            // pnlbtn
            // 
            this.pnlbtn.Controls.Add(this.btnDown);
            this.pnlbtn.Controls.Add(this.btnNext);
            this.pnlbtn.Controls.Add(this.btnPrevious);
            this.pnlbtn.Controls.Add(this.btnRotateL);
            this.pnlbtn.Controls.Add(this.btnRotateR);
            this.pnlbtn.Controls.Add(this.btnSmaller);
            this.pnlbtn.Controls.Add(this.btnBigger);
            this.pnlbtn.Location = new System.Drawing.Point(341, 0);
            this.pnlbtn.MaximumSize = new System.Drawing.Size(280, 54);
            this.pnlbtn.MinimumSize = new System.Drawing.Size(100, 54);
            this.pnlbtn.Name = "pnlbtn";
            this.pnlbtn.Size = new System.Drawing.Size(280, 54);
            this.pnlbtn.TabIndex = 0;
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImage = WelveRa.Properties.Resources.Download;
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDown.FlatAppearance.BorderSize = 0;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Location = new System.Drawing.Point(235, 12);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(32, 32);
            this.btnDown.TabIndex = 9;
            this.btnDown.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.OnBtnDown_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackgroundImage = WelveRa.Properties.Resources.Next;
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Location = new System.Drawing.Point(197, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(32, 32);
            this.btnNext.TabIndex = 8;
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.OnbtnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.BackgroundImage = WelveRa.Properties.Resources.Previous;
            this.btnPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevious.Location = new System.Drawing.Point(159, 12);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(32, 32);
            this.btnPrevious.TabIndex = 7;
            this.btnPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.OnbtnPrevious_Click);
            // 
            // btnRotateL
            // 
            this.btnRotateL.BackgroundImage = WelveRa.Properties.Resources.RotateLeft;
            this.btnRotateL.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRotateL.FlatAppearance.BorderSize = 0;
            this.btnRotateL.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotateL.Location = new System.Drawing.Point(121, 12);
            this.btnRotateL.Name = "btnRotateL";
            this.btnRotateL.Size = new System.Drawing.Size(32, 32);
            this.btnRotateL.TabIndex = 6;
            this.btnRotateL.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnRotateL.UseVisualStyleBackColor = true;
            this.btnRotateL.Click += new System.EventHandler(this.OnBtnRotateL_Click);
            // 
            // btnRotateR
            // 
            this.btnRotateR.BackgroundImage = WelveRa.Properties.Resources.RotateRight;
            this.btnRotateR.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRotateR.FlatAppearance.BorderSize = 0;
            this.btnRotateR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotateR.Location = new System.Drawing.Point(83, 12);
            this.btnRotateR.Name = "btnRotateR";
            this.btnRotateR.Size = new System.Drawing.Size(32, 32);
            this.btnRotateR.TabIndex = 5;
            this.btnRotateR.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnRotateR.UseVisualStyleBackColor = true;
            this.btnRotateR.Click += new System.EventHandler(this.OnBtnRotateR_Click);
            // 
            // btnSmaller
            // 
            this.btnSmaller.BackgroundImage = WelveRa.Properties.Resources.Smaller;
            this.btnSmaller.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSmaller.FlatAppearance.BorderSize = 0;
            this.btnSmaller.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSmaller.Location = new System.Drawing.Point(45, 12);
            this.btnSmaller.Name = "btnSmaller";
            this.btnSmaller.Size = new System.Drawing.Size(32, 32);
            this.btnSmaller.TabIndex = 1;
            this.btnSmaller.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnSmaller.UseVisualStyleBackColor = true;
            this.btnSmaller.Click += new System.EventHandler(this.OnbtnSmaller_Click);
            // 
            // btnBigger
            // 
            this.btnBigger.BackgroundImage = WelveRa.Properties.Resources.Bigger;
            this.btnBigger.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBigger.FlatAppearance.BorderSize = 0;
            this.btnBigger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBigger.Location = new System.Drawing.Point(7, 12);
            this.btnBigger.Name = "btnBigger";
            this.btnBigger.Size = new System.Drawing.Size(32, 32);
            this.btnBigger.TabIndex = 0;
            this.btnBigger.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnBigger.UseVisualStyleBackColor = true;
            this.btnBigger.Click += new System.EventHandler(this.OnbtnBigger_Click);
            // 
            // FrmImageView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1031, 678);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "FrmImageView";
            this.Text = "聊天图片查看器";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.pnlMain.ResumeLayout(false);
            this.pnlPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ptpPicture)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlbtn.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Panel pnlPicture;
        private System.Windows.Forms.PictureBox ptpPicture;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlbtn;
        private System.Windows.Forms.Button btnRotateL;
        private System.Windows.Forms.Button btnRotateR;
        private System.Windows.Forms.Button btnSmaller;
        private System.Windows.Forms.Button btnBigger;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrevious;
    }
}
