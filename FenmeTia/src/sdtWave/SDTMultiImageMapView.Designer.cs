namespace FenmeTia.sdtWave
{
  partial class SDTMultiImageMapView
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
      this.ImageMapPane = new System.Windows.Forms.Panel();
      this.SuspendLayout();
      // 
      // ImageMapPane
      // 
      this.ImageMapPane.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ImageMapPane.Location = new System.Drawing.Point( 0, 0 );
      this.ImageMapPane.Name = "ImageMapPane";
      this.ImageMapPane.Size = new System.Drawing.Size( 229, 311 );
      this.ImageMapPane.TabIndex = 0;
      // 
      // SDTMultiImageMapView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.Controls.Add( this.ImageMapPane );
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Name = "SDTMultiImageMapView";
      this.Size = new System.Drawing.Size( 229, 311 );
      this.Resize += new System.EventHandler( this.SDTMultiImageMapView_Resize );
      this.ResumeLayout( false );
    }

    private System.Windows.Forms.Panel ImageMapPane;
  }
}
