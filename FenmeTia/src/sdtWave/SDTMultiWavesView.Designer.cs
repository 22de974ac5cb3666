namespace FenmeTia.sdtWave
{
  partial class SDTMultiWavesView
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
      this.vScrollBar = new System.Windows.Forms.VScrollBar();
      this.WavePane = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // vScrollBar
      // 
      this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
      this.vScrollBar.Location = new System.Drawing.Point( 180, 0 );
      this.vScrollBar.Name = "vScrollBar";
      this.vScrollBar.Size = new System.Drawing.Size( 17, 318 );
      this.vScrollBar.TabIndex = 0;
      // 
      // WavePane
      // 
      this.WavePane.Dock = System.Windows.Forms.DockStyle.Fill;
      this.WavePane.Location = new System.Drawing.Point( 0, 0 );
      this.WavePane.Name = "WavePane";
      this.WavePane.Size = new System.Drawing.Size( 180, 318 );
      this.WavePane.TabIndex = 1;
      // 
      // SDTMultiWavesView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.Controls.Add( this.WavePane );
      this.Controls.Add( this.vScrollBar );
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Name = "SDTMultiWavesView";
      this.Size = new System.Drawing.Size( 197, 318 );
      this.Resize += new System.EventHandler( this.SDTMultiWavesView_Resize );
      this.ResumeLayout( false );
    }

    private System.Windows.Forms.VScrollBar vScrollBar;
    private System.Windows.Forms.Panel WavePane;
  }
}
