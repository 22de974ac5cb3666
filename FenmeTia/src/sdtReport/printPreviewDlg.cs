/*
 * Customizes the standard print preview dialog. On construction it finds the dialog's built-in
 * ToolStrip and adds two text buttons at positions 9 and 10 that step the preview back or forward
 * by one page. It then walks every toolbar item, matches it by Name and sets the image, size and
 * visibility for each one. The handlers change only PrintPreviewControl.StartPage, so paging works
 * through the control's own start-page setting. tsButton is a ToolStripButton that draws a border
 * after the normal paint, in a color that can be changed at runtime.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace FenmeTia.sdtReport
{
    class tsButton : System.Windows.Forms.ToolStripButton
    {
        /// <summary>
        /// The rectangle is inset 3 pixels from the top and bottom, and 1 pixel is taken off the
        /// width and height so the right and bottom edges fall inside the item's bounds.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (System.Drawing.Pen pen = new System.Drawing.Pen(borderColor))
                g.DrawRectangle(pen, 0, 3, this.Width - 1, this.Height - 6);

        }

        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                // Invalidate makes the button repaint at once, so the new border color shows
                // without waiting for some other redraw.
                this.Invalidate();
            }
        }

        private Color borderColor = Color.Gray;
    }
    public class printPreviewDlg : PrintPreviewDialog
    {
        public printPreviewDlg()
        {
            this.ShowIcon = false;
            foreach (System.Windows.Forms.Control ctl in this.Controls)
            {
                // The check uses the exact type, so a control that derives from ToolStrip would
                // not match.
                if (ctl.GetType() == typeof(System.Windows.Forms.ToolStrip))
                {
                    ToolStrip ts = ((object)ctl) as System.Windows.Forms.ToolStrip;

                    System.Windows.Forms.ToolStripButton btnPreUp = CreatePrintsetButton("上一页", "pageUp");
                    btnPreUp.Click += new EventHandler(pageUp_Click);
                    // Insert throws ArgumentOutOfRangeException if the toolbar holds fewer than 9
                    // items. The down button goes in at 10 so it sits right after the up button.
                    ts.Items.Insert(9, btnPreUp);
                    System.Windows.Forms.ToolStripButton btnPreDown = CreatePrintsetButton("下一页", "pageDown");
                    btnPreDown.Click += new EventHandler(pageDown_Click);
                    ts.Items.Insert(10, btnPreDown);

                    ts.Height = 40;
                    for (int i = 0; i < ts.Items.Count; i++)
                    {
                        System.Windows.Forms.ToolStripItem tsi = ts.Items[i];
                        // The exact-type test skips split buttons and separators, so the zoom
                        // split button gets its size and display settings in its own branch below.
                        if (tsi.GetType() == typeof(System.Windows.Forms.ToolStripButton))
                        {
                            tsi.AutoSize = true;
                            tsi.Visible = true;
                            tsi.Width = 36;
                            tsi.Height = 36;
                            tsi.ImageScaling = ToolStripItemImageScaling.None;
                            tsi.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }

                        // Items with an empty Name, which includes the two new buttons if their
                        // names are ever cleared, get a 20-point font so their text stays readable
                        // next to the icons.
                        if (tsi.Name == "")
                        {
                            tsi.Font = new Font("宋体", 20);
                        }
                        else if (tsi.Name == "printToolStripButton")
                        {
                            tsi.Image = FenmeTia.Properties.Resources.打印图标;
                        }
                        else if (tsi.Name == "zoomToolStripSplitButton")
                        {
                            tsi.Image = FenmeTia.Properties.Resources.页面缩放;
                            tsi.AutoSize = true;
                            tsi.Visible = true;
                            tsi.ImageScaling = ToolStripItemImageScaling.None;
                            tsi.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        else if (tsi.Name == "closeToolStripButton")
                        {
                            tsi.Image = FenmeTia.Properties.Resources.关闭;
                        }
                        else if (tsi.Name == "separatorToolStripSeparator")
                        {
                            // Separators keep their default look, so the rest of the checks are
                            // skipped.
                            continue;
                        }
                        else if (tsi.Name == "onepageToolStripButton")
                        {
                            tsi.Image = FenmeTia.Properties.Resources.单页副本;
                        }
                        else if (tsi.Name == "twopagesToolStripButton")
                        {
                            tsi.Image = FenmeTia.Properties.Resources.双面缩放;
                        }
                        else if (tsi.Name == "threepagesToolStripButton")
                        {
                            // The three-, four- and six-page layouts are hidden, which leaves only
                            // the one- and two-page views.
                            tsi.Visible = false;
                        }
                        else if (tsi.Name == "fourpagesToolStripButton")
                        {
                            tsi.Visible = false;
                        }
                        else if (tsi.Name == "sixpagesToolStripButton")
                        {
                            tsi.Visible = false;
                        }
                        else if (tsi.Name == "pageUp")
                        {
                            tsi.Image = FenmeTia.Properties.Resources.上一页;

                        }
                        else if (tsi.Name == "pageDown")
                        {
                            tsi.Image = FenmeTia.Properties.Resources.下一页;

                        }
                    }
                }
            }
        }
        private System.Windows.Forms.ToolStripButton CreatePrintsetButton(string text, string name)
        {
            System.Windows.Forms.ToolStripButton btnName = new System.Windows.Forms.ToolStripButton();
            // These buttons show text only at creation. The constructor's loop later switches them
            // to image-and-text and gives them images by their Name.
            btnName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            btnName.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnName.Name = name;
            btnName.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            btnName.Size = new System.Drawing.Size(50, 50);
            btnName.Text = text;
            return btnName;
        }

        void pageUp_Click(object sender, EventArgs e)
        {
            // Keeps StartPage from going below 0. For example, StartPage 0 gives -1, so the page
            // is set back to 0 rather than to -1.
            int startIndex = this.PrintPreviewControl.StartPage - 1;
            if (startIndex < 0)
            {
                this.PrintPreviewControl.StartPage = 0;
            }
            else
            {
                this.PrintPreviewControl.StartPage = startIndex;
            }
        }

        void pageDown_Click(object sender, EventArgs e)
        {
            // Adds one page with no upper check here, so any limit on the page number depends on
            // how PrintPreviewControl handles StartPage.
            int startIndex = this.PrintPreviewControl.StartPage + 1;
            this.PrintPreviewControl.StartPage = startIndex;
        }

    }
}
