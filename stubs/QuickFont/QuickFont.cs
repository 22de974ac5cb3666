// Stand-in for QuickFont, a text renderer for OpenGL that no registry serves. Only the members
// the 3D views call are here. Printed text is drawn by Draw as textured quads made with GDI+, in
// the pixel projection given; every GL matrix and state it touches is restored afterwards. A font
// file that does not exist falls back to the default font.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OpenTK;
using OpenTK.Graphics;

namespace QuickFont.Configuration
{
    public class QFontBuilderConfiguration
    {
        public QFontBuilderConfiguration(bool addDropShadow, bool transformToCurrentOrthogProjection)
        {
        }
    }
}

namespace QuickFont
{
    using QuickFont.Configuration;

    public enum QFontAlignment
    {
        Left,
        Right,
        Centre,
        Justify
    }

    public class QFontRenderOptions
    {
        public Color Colour { get; set; } = Color.White;
        public bool DropShadowActive { get; set; }
    }

    public class QFont : System.IDisposable
    {
        internal readonly Font Font;

        public QFont(string fontNameOrPath, float size, QFontBuilderConfiguration config, FontStyle style = FontStyle.Regular)
        {
            Font = new Font(File.Exists(fontNameOrPath) ? FontFamily.GenericSansSerif.Name : fontNameOrPath, size, style, GraphicsUnit.Pixel);
        }

        public void Dispose()
        {
            Font.Dispose();
        }
    }

    public class QFontDrawing : System.IDisposable
    {
        /// <summary>
        /// A text to draw: its bitmap and where it goes.
        /// </summary>
        public class QFontDrawingPimitive
        {
            internal Bitmap Bitmap;
            internal Vector3 Position;
            internal QFontAlignment Alignment;
        }

        public List<QFontDrawingPimitive> DrawingPimitiveses { get; } = new List<QFontDrawingPimitive>();

        public Matrix4 ProjectionMatrix { get; set; } = Matrix4.Identity;

        public QFontDrawing(bool useDefaultBlendFunction = true)
        {
        }

        public static void RefreshViewport()
        {
        }

        /// <summary>
        /// Text bitmaps by font, colour and text: the views print the same few labels every frame.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> Rendered = new Dictionary<string, Bitmap>();

        public SizeF Print(QFont font, string text, Vector3 position, QFontAlignment alignment, QFontRenderOptions options)
        {
            var key = font.Font + "|" + options.Colour.ToArgb() + "|" + text;
            if (!Rendered.TryGetValue(key, out var bmp))
            {
                SizeF size;
                using (var one = new Bitmap(1, 1))
                using (var measure = Graphics.FromImage(one))
                    size = measure.MeasureString(text, font.Font);
                bmp = new Bitmap(System.Math.Max(1, (int)size.Width), System.Math.Max(1, (int)size.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (var g = Graphics.FromImage(bmp))
                using (var brush = new SolidBrush(options.Colour))
                    g.DrawString(text, font.Font, brush, 0, 0);
                Rendered[key] = bmp;
            }
            DrawingPimitiveses.Add(new QFontDrawingPimitive { Bitmap = bmp, Position = position, Alignment = alignment });
            return bmp.Size;
        }

        public void RefreshBuffers()
        {
        }

        /// <summary>
        /// Drops the print orders; the text bitmaps stay cached for the next drawing.
        /// </summary>
        public void Dispose()
        {
            DrawingPimitiveses.Clear();
        }

        public void DisableShader()
        {
        }

        public void Draw()
        {
            GL.PushAttrib(AttribMask.AllAttribBits);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            var projection = ProjectionMatrix;
            GL.LoadMatrix(ref projection);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Disable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Color4(Color.White);
            foreach (var p in DrawingPimitiveses)
            {
                var bmp = p.Bitmap;
                var texture = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, texture);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
                var data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, bmp.Width, bmp.Height, 0, OpenTK.Graphics.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                bmp.UnlockBits(data);
                // The position is the text's top; x is its left, right or centre by alignment.
                float x = p.Position.X - (p.Alignment == QFontAlignment.Centre ? bmp.Width / 2f : p.Alignment == QFontAlignment.Right ? bmp.Width : 0);
                float top = p.Position.Y, bottom = p.Position.Y - bmp.Height;
                GL.Begin(BeginMode.Quads);
                GL.TexCoord2(0, 0); GL.Vertex2(x, top);
                GL.TexCoord2(1, 0); GL.Vertex2(x + bmp.Width, top);
                GL.TexCoord2(1, 1); GL.Vertex2(x + bmp.Width, bottom);
                GL.TexCoord2(0, 1); GL.Vertex2(x, bottom);
                GL.End();
                GL.DeleteTexture(texture);
            }
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.PopAttrib();
        }
    }
}
