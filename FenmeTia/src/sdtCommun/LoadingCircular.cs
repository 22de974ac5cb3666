using System.Drawing;
using System.Windows.Forms;

namespace FenmeTia.sdtCommun
{
    /// <summary>
    /// 加载等待圈：程序中唯一的一个，绘图期间显示在屏幕中央
    /// </summary>
    public class LoadingCircular : Form
    {
        private static LoadingCircular _instance;
        private readonly Timer _timer = new Timer { Interval = 100 };
        private int _angle;

        public static LoadingCircular Instance => _instance ?? (_instance = new LoadingCircular());

        private LoadingCircular()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(64, 64);
            BackColor = Color.White;
            DoubleBuffered = true;
            _timer.Tick += (s, e) => { _angle = (_angle + 30) % 360; Invalidate(); };
        }

        public void ShowLoadingCircular()
        {
            _timer.Start();
            Show();
            Refresh();
        }

        public void CloseLoadingCircular()
        {
            _timer.Stop();
            Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var pen = new Pen(Color.SteelBlue, 6))
                e.Graphics.DrawArc(pen, 12, 12, Width - 24, Height - 24, _angle, 270);
        }
    }
}
