namespace FenmeTia.sdtWave
{
    partial class SDTAnalyserWave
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDTAnalyserWave));
            this.pbAnalysisInfo = new System.Windows.Forms.PictureBox();
            this.tabAnalysisWave = new System.Windows.Forms.TabControl();
            this.tabHolewall = new System.Windows.Forms.TabPage();
            this.tabHDV = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.pbAnalysisInfo)).BeginInit();
            this.tabAnalysisWave.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbAnalysisInfo
            // 
            resources.ApplyResources(this.pbAnalysisInfo, "pbAnalysisInfo");
            this.pbAnalysisInfo.Name = "pbAnalysisInfo";
            this.pbAnalysisInfo.TabStop = false;
            this.pbAnalysisInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.pbAnalysisInfo_Paint);
            // 
            // tabAnalysisWave
            // 
            this.tabAnalysisWave.Controls.Add(this.tabHolewall);
            this.tabAnalysisWave.Controls.Add(this.tabHDV);
            resources.ApplyResources(this.tabAnalysisWave, "tabAnalysisWave");
            this.tabAnalysisWave.Name = "tabAnalysisWave";
            this.tabAnalysisWave.SelectedIndex = 0;
            // 
            // tabHolewall
            // 
            resources.ApplyResources(this.tabHolewall, "tabHolewall");
            this.tabHolewall.Name = "tabHolewall";
            this.tabHolewall.UseVisualStyleBackColor = true;
            // 
            // tabHDV
            // 
            resources.ApplyResources(this.tabHDV, "tabHDV");
            this.tabHDV.Name = "tabHDV";
            this.tabHDV.UseVisualStyleBackColor = true;
            // 
            // SDTAnalyserWave
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabAnalysisWave);
            this.Controls.Add(this.pbAnalysisInfo);
            this.Name = "SDTAnalyserWave";
            ((System.ComponentModel.ISupportInitialize)(this.pbAnalysisInfo)).EndInit();
            this.tabAnalysisWave.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pbAnalysisInfo;
        private System.Windows.Forms.TabControl tabAnalysisWave;
        private System.Windows.Forms.TabPage tabHolewall;
        private System.Windows.Forms.TabPage tabHDV;
    }
}
