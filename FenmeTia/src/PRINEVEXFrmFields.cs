/*
 * Base class for the parameter dialogs. The constructor casts the passed controller, builds a
 * three-column table above a right-aligned OK and Cancel bar, and wires OK to the virtual Apply.
 * Subclasses add rows in their constructors with AddRow or AddText, which also record each
 * control's label so ReadNumber can name the field in its warning. Apply returns true to close
 * with OK, or false to keep the dialog open; Cancel and Escape close without calling Apply.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 参数对话框：若干行"名称 值"与确定、取消按钮。确定时Apply检查并写入，返回false则不关闭
    /// </summary>
    public class PRINEVEXFrmFields : Form
    {
        protected CSDTController _controller;
        /// <summary>
        /// The three columns are label, value control, and an optional extra such as a lock box;
        /// each row must add exactly three controls to stay aligned.
        /// </summary>
        private readonly TableLayoutPanel _table = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
        private readonly Dictionary<Control, string> _names = new Dictionary<Control, string>();

        protected PRINEVEXFrmFields(string title, ref object ctrl)
        {
            _controller = (CSDTController)ctrl;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(8) };
            // Cancel closes through its DialogResult; OK has none, so only a successful Apply
            // closes the form.
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "确定" };
            ok.Click += (s, e) =>
            {
                if (Apply())
                    DialogResult = DialogResult.OK;
            };
            // With right-to-left flow, Cancel is added first and sits at the far right, with OK to
            // its left.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_table);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// 增加一行：名称、控件，及可选的第三列控件
        /// </summary>
        protected T AddRow<T>(string label, T control, Control extra = null) where T : Control
        {
            _table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(3, 6, 3, 3) });
            control.Width = 220;
            _names[control] = label;
            _table.Controls.Add(control);
            // An empty label fills the third cell when no extra is given, so the next row starts
            // in the first column.
            _table.Controls.Add(extra ?? new Label { AutoSize = true });
            return control;
        }

        protected TextBox AddText(string label, string value, bool readOnly = false)
        {
            return AddRow(label, new TextBox { Text = value, ReadOnly = readOnly });
        }

        /// <summary>
        /// 读取数字，为空或不是数字时提示并返回false
        /// </summary>
        protected bool ReadNumber(TextBox box, out float value)
        {
            // Parsing uses the current culture, and an empty or blank box fails. The warning looks
            // up the box's label, so only boxes added through AddRow can be passed here.
            if (float.TryParse(box.Text.Trim(), out value))
                return true;
            MessageBox.Show(_names[box] + "必须是数字！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            box.Focus();
            return false;
        }

        protected virtual bool Apply()
        {
            return true;
        }
    }
}
