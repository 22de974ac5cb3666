// Stand-in for BSE.Windows.Forms (a caption panel library), which no registry serves. Only what
// this program uses is here: a panel with a caption bar (text in CaptionFont, an expand icon)
// that collapses to its caption when the icon is clicked, and whose children are laid out below
// the caption.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BSE.Windows.Forms
{
    public enum PanelStyle
    {
        Default,
        Office2007
    }

    public class CustomPanelColors
    {
        public Color BorderColor { get; set; } = SystemColors.ControlDark;
        public Color CaptionCloseIcon { get; set; } = SystemColors.ControlText;
        public Color CaptionExpandIcon { get; set; } = SystemColors.ControlText;
        public Color CaptionGradientBegin { get; set; } = SystemColors.ControlLightLight;
        public Color CaptionGradientEnd { get; set; } = SystemColors.Control;
        public Color CaptionGradientMiddle { get; set; } = SystemColors.ControlLight;
        public Color CaptionSelectedGradientBegin { get; set; } = SystemColors.Highlight;
        public Color CaptionSelectedGradientEnd { get; set; } = SystemColors.Highlight;
        public Color CaptionText { get; set; } = SystemColors.ControlText;
        public Color CollapsedCaptionText { get; set; } = SystemColors.ControlText;
        public Color ContentGradientBegin { get; set; } = SystemColors.Control;
        public Color ContentGradientEnd { get; set; } = SystemColors.Control;
        public Color InnerBorderColor { get; set; } = SystemColors.Window;
    }

    public class Panel : System.Windows.Forms.Panel
    {
        private bool _expand = true;
        private int _expandedSize;

        public Panel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public Splitter AssociatedSplitter { get; set; }
        public Font CaptionFont { get; set; } = SystemFonts.CaptionFont;
        public int CaptionHeight { get; set; } = 27;
        public CustomPanelColors CustomColors { get; } = new CustomPanelColors();
        public Image Image { get; set; }
        public PanelStyle PanelStyle { get; set; }
        public bool ShowExpandIcon { get; set; } = true;
        public bool ShowTransparentBackground { get; set; }
        public string ToolTipTextCloseIcon { get; set; }
        public string ToolTipTextExpandIconPanelCollapsed { get; set; }
        public string ToolTipTextExpandIconPanelExpanded { get; set; }

        /// <summary>
        /// Raised after a click on the expand icon has toggled Expand; setting Expand in code
        /// raises nothing.
        /// </summary>
        public event EventHandler<EventArgs> ExpandClick;

        private bool Collapsible => Dock == DockStyle.Left || Dock == DockStyle.Right || Dock == DockStyle.Top || Dock == DockStyle.Bottom;
        private bool Horizontal => Dock == DockStyle.Left || Dock == DockStyle.Right;

        /// <summary>
        /// Expanded, or collapsed to its caption: with Dock Left/Right the width becomes the
        /// caption height, with Dock Top/Bottom the height does; other docks keep their size.
        /// </summary>
        public bool Expand
        {
            get => _expand;
            set
            {
                if (_expand == value)
                    return;
                _expand = value;
                if (Collapsible)
                {
                    if (!value)
                        _expandedSize = Horizontal ? Width : Height;
                    var size = value ? _expandedSize : CaptionHeight;
                    if (Horizontal)
                        Width = size;
                    else
                        Height = size;
                }
                foreach (Control child in Controls)
                    child.Visible = value;
                Invalidate();
            }
        }

        public override Rectangle DisplayRectangle => new Rectangle(0, CaptionHeight, Width, Math.Max(0, Height - CaptionHeight));

        private Rectangle IconBounds => new Rectangle(Width - CaptionHeight + 6, 6, CaptionHeight - 12, CaptionHeight - 12);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var caption = new Rectangle(0, 0, Math.Max(1, Width), CaptionHeight);
            using (var back = new LinearGradientBrush(caption, CustomColors.CaptionGradientBegin, CustomColors.CaptionGradientEnd, LinearGradientMode.Vertical))
                g.FillRectangle(back, caption);
            using (var border = new Pen(CustomColors.BorderColor))
                g.DrawRectangle(border, 0, 0, Width - 1, Height - 1);
            if (_expand || !Horizontal)
                using (var text = new SolidBrush(_expand ? CustomColors.CaptionText : CustomColors.CollapsedCaptionText))
                using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
                    g.DrawString(Text, CaptionFont, text, new RectangleF(4, 0, Width - CaptionHeight - 4, CaptionHeight), format);
            if (ShowExpandIcon && Collapsible)
            {
                var icon = IconBounds;
                var mid = icon.Top + icon.Height / 2;
                // A chevron pointing the way the panel will move: in when expanded, out when collapsed.
                var inward = _expand == (Dock == DockStyle.Left || Dock == DockStyle.Top);
                using (var pen = new Pen(CustomColors.CaptionExpandIcon, 2))
                    if (inward)
                        g.DrawLines(pen, new[] { new Point(icon.Right - 3, icon.Top + 2), new Point(icon.Left + 3, mid), new Point(icon.Right - 3, icon.Bottom - 2) });
                    else
                        g.DrawLines(pen, new[] { new Point(icon.Left + 3, icon.Top + 2), new Point(icon.Right - 3, mid), new Point(icon.Left + 3, icon.Bottom - 2) });
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (ShowExpandIcon && Collapsible && IconBounds.Contains(e.Location))
            {
                Expand = !Expand;
                ExpandClick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
