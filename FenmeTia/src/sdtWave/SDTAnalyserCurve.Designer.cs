namespace FenmeTia.sdtWave
{
    partial class SDTAnalyserCurve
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.sdtPotTop = new System.Windows.Forms.PictureBox();
            this.sdtPotCurve = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotCurve)).BeginInit();
            this.SuspendLayout();
            // 
            // sdtPotTop
            // 
            this.sdtPotTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.sdtPotTop.Location = new System.Drawing.Point(0, 0);
            this.sdtPotTop.Name = "sdtPotTop";
            this.sdtPotTop.Size = new System.Drawing.Size(160, 30);
            this.sdtPotTop.TabIndex = 0;
            this.sdtPotTop.TabStop = false;
            this.sdtPotTop.Paint += new System.Windows.Forms.PaintEventHandler(this.sdtPotTop_Paint);
            // 
            // sdtPotCurve
            // 
            this.sdtPotCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdtPotCurve.Location = new System.Drawing.Point(0, 30);
            this.sdtPotCurve.Name = "sdtPotCurve";
            this.sdtPotCurve.Size = new System.Drawing.Size(160, 276);
            this.sdtPotCurve.TabIndex = 1;
            this.sdtPotCurve.TabStop = false;
            this.sdtPotCurve.Paint += new System.Windows.Forms.PaintEventHandler(this.sdtPotCurve_Paint);
            this.sdtPotCurve.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sdtPotCurve_MouseClick);
            // 
            // SDTAnalyserCurve
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sdtPotCurve);
            this.Controls.Add(this.sdtPotTop);
            this.Name = "SDTAnalyserCurve";
            this.Size = new System.Drawing.Size(160, 306);
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotCurve)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox sdtPotTop;
        private System.Windows.Forms.PictureBox sdtPotCurve;
    }
}
