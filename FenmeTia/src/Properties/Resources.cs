using System.Drawing;

namespace FenmeTia.Properties
{
    /// <summary>
    /// 工具栏与打印预览的图标。原图不在仓库中，均为16x16的空白占位图
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank => new Bitmap(16, 16);

        internal static Bitmap 打开 => Blank;
        internal static Bitmap 保存判据文件 => Blank;
        internal static Bitmap 保存结果文件 => Blank;
        internal static Bitmap 撤销 => Blank;
        internal static Bitmap 恢复 => Blank;
        internal static Bitmap 波列数据表切换 => Blank;
        internal static Bitmap 显示灰度波列 => Blank;
        internal static Bitmap 显示曲线波列 => Blank;
        internal static Bitmap 自动判读 => Blank;
        internal static Bitmap 显示参数设置 => Blank;
        internal static Bitmap 打印所有 => Blank;
        internal static Bitmap 打印 => Blank;
        internal static Bitmap 剖面切换 => Blank;
        internal static Bitmap 打印图标 => Blank;
        internal static Bitmap 页面缩放 => Blank;
        internal static Bitmap 关闭 => Blank;
        internal static Bitmap 单页副本 => Blank;
        internal static Bitmap 双面缩放 => Blank;
        internal static Bitmap 上一页 => Blank;
        internal static Bitmap 下一页 => Blank;
    }
}
