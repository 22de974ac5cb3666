namespace FenmeTia.sdtWave
{
    partial class SDTAnalyserHDV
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.sdtPotHDV = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotHDV)).BeginInit();
            this.SuspendLayout();
            // 
            // sdtPotHDV
            // 
            this.sdtPotHDV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdtPotHDV.Location = new System.Drawing.Point(0, 0);
            this.sdtPotHDV.Name = "sdtPotHDV";
            this.sdtPotHDV.Size = new System.Drawing.Size(213, 301);
            this.sdtPotHDV.TabIndex = 0;
            this.sdtPotHDV.TabStop = false;
            this.sdtPotHDV.Paint += new System.Windows.Forms.PaintEventHandler(this.sdtPotHDV_Paint);
            this.sdtPotHDV.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sdtPotHDV_MouseClick);
            // 
            // SDTAnalyserHDV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sdtPotHDV);
            this.Name = "SDTAnalyserHDV";
            this.Size = new System.Drawing.Size(213, 301);
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotHDV)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox sdtPotHDV;
    }
}
