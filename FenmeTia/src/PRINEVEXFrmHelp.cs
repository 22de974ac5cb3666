/*
 * About box showing the product name and the executing assembly's version. Its one OK button is
 * both the accept and cancel button, so Enter and Escape both close it, inside a fixed 320 by 120
 * client area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 关于：程序名称与版本
    /// </summary>
    public class PRINEVEXFrmHelp : Form
    {
        public PRINEVEXFrmHelp()
        {
            Text = "关于";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 120);
            Controls.Add(new Label
            {
                Text = "PRINEVEX 成孔测试仪数据分析软件\n\n版本 " + typeof(PRINEVEXFrmHelp).Assembly.GetName().Version,
                Location = new Point(12, 12),
                Size = new Size(296, 60),
                TextAlign = ContentAlignment.MiddleCenter
            });
            // Positioned by hand so the button sits centred under the label within the fixed
            // client size.
            var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(122, 82) };
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
        }
    }
}
