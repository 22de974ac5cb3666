namespace FenmeTia.sdtWave
{
  partial class SDTMultiPointWavesView
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.PointWavePane = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // PointWavePane
      // 
      this.PointWavePane.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PointWavePane.Location = new System.Drawing.Point( 0, 0 );
      this.PointWavePane.Name = "PointWavePane";
      this.PointWavePane.Size = new System.Drawing.Size( 346, 190 );
      this.PointWavePane.TabIndex = 0;
      // 
      // SDTMultiPointWavesView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.Controls.Add( this.PointWavePane );
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Name = "SDTMultiPointWavesView";
      this.Size = new System.Drawing.Size( 346, 190 );
      this.Resize += new System.EventHandler( this.SDTMultiPointWavesView_Resize );
      this.ResumeLayout( false );
    }

    private System.Windows.Forms.Panel PointWavePane;
  }
}
