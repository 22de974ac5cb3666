using System.Drawing;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 进度窗口：导出、打印时显示已完成的页数，批量时显示第几个文件
    /// </summary>
    public class PRINEVEXFrmProgress : Form
    {
        private readonly ProgressBar _bar = new ProgressBar { Location = new Point(12, 36), Size = new Size(296, 20) };

        public PRINEVEXFrmProgress(int min, int max, int fileNo)
        {
            Text = "进度";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 68);
            TopMost = true;
            _bar.Minimum = min;
            _bar.Maximum = max;
            Controls.Add(new Label { Location = new Point(12, 12), AutoSize = true, Text = fileNo > 0 ? $"正在处理第{fileNo}个文件..." : "正在处理..." });
            Controls.Add(_bar);
        }

        public void SetProgressBarPos(int pos)
        {
            _bar.Value = System.Math.Max(_bar.Minimum, System.Math.Min(_bar.Maximum, pos));
        }
    }
}
