using System;
using System.Drawing;

namespace FenmeTia
{
    /// <summary>
    /// 主显示器相对96dpi的缩放比例
    /// </summary>
    public static class PrimaryScreen
    {
        private static readonly SizeF Scale = GetScale();

        public static float ScaleX => Scale.Width;
        public static float ScaleY => Scale.Height;

        private static SizeF GetScale()
        {
            using (var g = Graphics.FromHwnd(IntPtr.Zero))
                return new SizeF(g.DpiX / 96f, g.DpiY / 96f);
        }
    }
}
