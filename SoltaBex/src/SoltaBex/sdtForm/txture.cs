using System.Drawing;
using System.Drawing.Imaging;

namespace SoltaBex.sdtForm
{
    class Txture
    {
        public Bitmap bmp { get; set; }
        public int txtureid { get; set; }
        /// <summary>
        /// Width is length times size (at least 1), height 1.5 times size: "abc" at 12 gives a 36 by 18 bitmap.
        /// </summary>
        public Txture(string s, float fontsize, Color color)
        {
            Font font = new Font("宋体", fontsize);
            Brush br = new SolidBrush(color);
            // 文本框的背景大小与字体大小和文本长度有关 
            bmp = new Bitmap(System.Math.Max(1, (int)(s.Length * fontsize)), (int)(fontsize * 1.5));
            // 为位图创建了绘图图面。 
            Graphics g = Graphics.FromImage(bmp);
            // The fill is the label's plain background; nothing is drawn transparent, so the whole
            // rectangle shows as a block when used as a texture.
            g.Clear(Color.GreenYellow);
            // 在指定位置并且用指定的 Brush 和 Font 对象绘制指定的文本字符串 
            g.DrawString(s, font, br, 0, 0);
            g.Dispose();
            font.Dispose();
            br.Dispose();
        }
    }
}
