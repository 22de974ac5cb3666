using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FenmeTia.Algorithm;

namespace FenmeTia.sdtWave
{
    public delegate void MouseMoveEventHandler(object sender, MouseMoveEventArgs e);
    public delegate void DrawGreyResultEventHandler(int result);

    /// <summary>
    /// 单个剖面的灰度影像图：纵向为深度，横向为到孔中心的距离(与孔壁曲线同一比例，X、Y剖面镜像)，
    /// 波形包络高于首波处幅值的部分由白到黑着色，并画出孔壁线、选中深度线和十字游标
    /// </summary>
    public class SDTImageMap : UserControl
    {
        private const int TitleHeight = 20;

        public CSDTController Ctrller;
        public int CurSectNo { get; set; }

        public event MouseMoveEventHandler MouseMoveEvent;
        public event MouseClickEventHandler MouseClickEvent;
        public event DrawGreyResultEventHandler DrawGreyResultEvent;

        private Bitmap _image;
        private readonly AnaInfo _eAnaInfo = new AnaInfo();
        private PointF? _cross;

        public SDTImageMap()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
        }

        public void Init(ref object ctrl, int sectNo)
        {
            Ctrller = (CSDTController)ctrl;
            CurSectNo = sectNo;
            _cross = null;
        }

        private Rectangle ImageRect => new Rectangle(0, TitleHeight, Math.Max(1, Width), Math.Max(1, Height - TitleHeight));

        /// <summary>
        /// 每米深度对应的像素
        /// </summary>
        private float PixPerMeter => ImageRect.Height / (Ctrller.SdtData.CalTestDepth() / 1000f);

        /// <summary>
        /// 每像素对应的距离(cm)，与孔壁曲线相同
        /// </summary>
        private float CmPerPix => Math.Max(Ctrller.SdtData.CalMaxAperture() / 10.0f, 40) / ImageRect.Width;

        /// <summary>
        /// 重新生成影像
        /// </summary>
        public void Repaint()
        {
            if (Ctrller?.SdtData == null)
                return;
            _image?.Dispose();
            _image = DrawGrey(ImageRect.Width, ImageRect.Height);
            setAnaInfo();
            Invalidate();
            DrawGreyResultEvent?.Invoke(0);
        }

        private Bitmap DrawGrey(int w, int h)
        {
            var pixels = Enumerable.Repeat(Color.White.ToArgb(), w * h).ToArray();
            var sect = Ctrller.ListSectData[CurSectNo];
            var cfg = Ctrller.PrjCfg;
            float per = PixPerMeter, cmPerPix = CmPerPix;
            float gapPix = Ctrller.Gap / 1000f * per;
            var wall = new List<PointF>();
            foreach (var pt in sect.Points)
            {
                float v = pt.testMode == 0 ? cfg.SoundVelocityInfo.ASoundVelocity : cfg.SoundVelocityInfo.WSoundVelocity;
                // 起始点到孔中心的距离及每个采样点的距离(cm)
                float start = v * pt.Delay * 0.5f / 10000f + cfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
                float step = pt.SampleInterval * v * 0.5f / 10000f;
                // 波形归一化：极大值点的样条包络
                var xs = Enumerable.Range(0, pt.Data.Count).Select(i => (double)i).ToArray();
                var env = CSDTAlgorithm.SplineInsertPoint(CSDTAlgorithm.ExtrMaximumVal(pt.Data), xs, 1);
                int y1 = (int)(pt.SourDepth / 1000f * per), y0 = Math.Max(0, (int)(y1 - gapPix));
                y1 = Math.Min(h - 1, Math.Max(y1, y0 + 1) - 1);
                int fti = Math.Max(0, Math.Min(pt.FirstTimeIndex, env.Length - 1));
                double f1Val = env.Length > 0 ? env[fti] : 0;
                for (var i = 0; i < env.Length; i++)
                {
                    int x0 = (int)((start + step * i) / cmPerPix), x1 = (int)((start + step * (i + 1)) / cmPerPix);
                    var val = Math.Min(env[i], SDTConstant.MaxPointVal * 0.5);
                    int grey = val > f1Val && f1Val > 0 ? (int)((SDTConstant.MaxPointVal * 0.5 - val) / (SDTConstant.MaxPointVal * 0.5) * 255) : 255;
                    int argb = Color.FromArgb(grey, grey, grey).ToArgb();
                    for (var x = x0; x <= Math.Max(x0, x1 - 1); x++)
                    {
                        var px = CurSectNo % 2 == 0 ? w - 1 - x : x;
                        if (px < 0 || px >= w)
                            continue;
                        for (var y = y0; y <= y1; y++)
                            pixels[y * w + px] = argb;
                    }
                }
                float wx = (start + step * pt.FirstTimeIndex) / cmPerPix;
                wall.Add(new PointF(CurSectNo % 2 == 0 ? w - wx : wx, pt.SourDepth / 1000f * per));
            }
            var bmp = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            var bits = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            for (var y = 0; y < h; y++)
                Marshal.Copy(pixels, y * w, bits.Scan0 + y * bits.Stride, w);
            bmp.UnlockBits(bits);
            // 孔壁线
            if (wall.Count > 1)
                using (var g = Graphics.FromImage(bmp))
                using (var pen = new Pen(Color.Red, 1))
                    g.DrawLines(pen, wall.ToArray());
            return bmp;
        }

        /// <summary>
        /// 按选中深度计算分析点信息
        /// </summary>
        public void setAnaInfo()
        {
            if (Ctrller?.SdtData == null)
                return;
            _eAnaInfo.CurSect = CurSectNo;
            _eAnaInfo.MosY = Ctrller.SelectDepths.Last() * PixPerMeter;
            int idx = Ctrller.GetDepthIdx(CurSectNo, Ctrller.SelectDepths);
            if (idx < 0)
            {
                _eAnaInfo.High = Ctrller.SelectDepths.Last() * 1000f;
                _eAnaInfo.VSound = _eAnaInfo.Time = _eAnaInfo.Distance = _eAnaInfo.FirstDistance = 0;
                _eAnaInfo.Gain = 0;
                return;
            }
            var pt = Ctrller.ListSectData[CurSectNo].Points[idx];
            var cfg = Ctrller.PrjCfg;
            _eAnaInfo.VSound = pt.testMode == 0 ? cfg.SoundVelocityInfo.ASoundVelocity : cfg.SoundVelocityInfo.WSoundVelocity;
            _eAnaInfo.Time = pt.FirstTime;
            _eAnaInfo.Distance = _eAnaInfo.VSound * pt.Delay * 0.5f / 10000.0f + cfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
            _eAnaInfo.FirstDistance = _eAnaInfo.Distance + pt.FirstTimeIndex * pt.SampleInterval * _eAnaInfo.VSound * 0.5f * 0.0001f;
            _eAnaInfo.High = pt.SourDepth;
            _eAnaInfo.Gain = pt.Gain;
        }

        /// <summary>
        /// 重画选中深度线
        /// </summary>
        public void DrawDepthLine()
        {
            Invalidate();
        }

        /// <summary>
        /// 画其它剖面传来的十字游标，X、Y剖面互为镜像
        /// </summary>
        public void DrawCrossLine(int srcSectNo, float x, float y)
        {
            _cross = new PointF(srcSectNo % 2 == CurSectNo % 2 ? x : Width - x, y);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Ctrller?.SdtData == null)
                return;
            var g = e.Graphics;
            var rect = ImageRect;
            if (_image == null)
                _image = DrawGrey(rect.Width, rect.Height);
            using (var font = new Font("宋体", 10.0F))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(Ctrller.GetSectName(CurSectNo) + "剖面", font, Brushes.Black, new RectangleF(0, 0, Width, TitleHeight), sf);
            g.DrawImage(_image, rect.X, rect.Y);
            g.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            using (var pen = new Pen(Ctrller.UIParam.StdJudgeV, 1))
                g.DrawLine(pen, 0, rect.Y + _eAnaInfo.MosY, Width, rect.Y + _eAnaInfo.MosY);
            if (_cross.HasValue)
                using (var pen = new Pen(Ctrller.UIParam.CrossColor, 1))
                {
                    g.DrawLine(pen, _cross.Value.X, rect.Y, _cross.Value.X, rect.Bottom);
                    g.DrawLine(pen, 0, _cross.Value.Y, Width, _cross.Value.Y);
                }
        }

        /// <summary>
        /// The image is drawn again at the new size when next painted.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            _image?.Dispose();
            _image = null;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MouseMoveEvent?.Invoke(this, new MouseMoveEventArgs(e.X, e.Y, CurSectNo));
        }

        /// <summary>
        /// 点击选中深度，所有剖面同步
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (Ctrller?.SdtData == null || e.Button != MouseButtons.Left || e.Y < TitleHeight)
                return;
            float depth = Ctrller.SdtData.CalTestDepth() / 1000f;
            float clickDepth = Math.Min(Ctrller.FormatDepth(CurSectNo, (e.Y - TitleHeight) / PixPerMeter), depth);
            Ctrller.SelectDepths.Clear();
            Ctrller.SelectDepths.Add(clickDepth);
            foreach (var sect in Ctrller.allSectDepths)
            {
                sect.SelectDepths.Clear();
                sect.SelectDepths.Add(clickDepth);
            }
            setAnaInfo();
            var info = new AnaInfo
            {
                CurSect = CurSectNo,
                MosX = e.X,
                MosY = e.Y,
                VSound = _eAnaInfo.VSound,
                Time = _eAnaInfo.Time,
                Distance = _eAnaInfo.Distance,
                FirstDistance = _eAnaInfo.FirstDistance,
                High = _eAnaInfo.High,
                Gain = _eAnaInfo.Gain
            };
            MouseClickEvent?.Invoke(this, new MouseClickEventArgs(info));
        }
    }
}
