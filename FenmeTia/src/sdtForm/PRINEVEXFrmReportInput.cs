using System.Drawing;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 报告输入框：一个或两个文本框(第二个标签为空时只有一个)
    /// </summary>
    public class PRINEVEXFrmReportInput : Form
    {
        public string text1 = "";
        public string text2 = "";

        public PRINEVEXFrmReportInput(string title, string label1, string label2)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            var rows = string.IsNullOrEmpty(label2) ? 1 : 2;
            ClientSize = new Size(300, 40 + rows * 30);
            var boxes = new TextBox[rows];
            for (var i = 0; i < rows; i++)
            {
                Controls.Add(new Label { Text = i == 0 ? label1 : label2, Location = new Point(12, 15 + i * 30), AutoSize = true });
                Controls.Add(boxes[i] = new TextBox { Location = new Point(80, 12 + i * 30), Width = 205 });
            }
            var ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(130, 10 + rows * 30) };
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(210, 10 + rows * 30) };
            ok.Click += (s, e) =>
            {
                text1 = boxes[0].Text;
                text2 = rows > 1 ? boxes[1].Text : "";
            };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
