/*
 * Draws one section of the data as a WinForms control: a header strip with the section name and a
 * horizontal distance scale, and a plot that walks down the depth range placing one point per step
 * at the computed first-echo distance, with a horizontal cursor line and its labels drawn on top.
 * Init binds the controller and section index, and both paint handlers draw nothing until the
 * controller and its SdtData exist. A click with any button but the right turns the pixel row into
 * a depth, writes it into the controller's shared selection for all four sections and raises
 * MouseClickEvent with the computed values. The cursor comes from _eAnaInfo, which only setAnaInfo
 * fills, so a caller moves it by calling setAnaInfo and then Repaint. Even section numbers mirror
 * the horizontal axis, so distance grows leftward from the right edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace FenmeTia.sdtWave
{
    //根据每组数据绘制波形  2018-08-15
    public partial class SDTAnalyserCurve : UserControl
    {
        /// <summary>
        /// Null until Init succeeds. The paint handlers check it, but setAnaInfo dereferences it
        /// directly, so Init must run first.
        /// </summary>
        public CSDTController Ctrller = null;
        /// <summary>
        /// Cursor state read by DrawDepthLine on every repaint. Only setAnaInfo writes it; it
        /// starts with default values.
        /// </summary>
        AnaInfo _eAnaInfo = new AnaInfo();

        /// <summary>
        /// Section index 0 to 3. It selects the header name and indexes ListSectData and
        /// ListSectInfo, and its parity decides whether x is mirrored.
        /// </summary>
        public int CurSectNo
        {
            get;
            set;
        } = 0;

        /// <summary>
        /// Last click position. setAnaInfo copies _mouseX into MosX when the selected depth
        /// resolves to a data point.
        /// </summary>
        private float _mouseX = 0;
        private float _mouseY = 0;

        /// <summary>
        /// Raised by the click handler only when the clicked depth maps to a data point; the
        /// subscriber receives a fresh AnaInfo, not _eAnaInfo.
        /// </summary>
        public event MouseClickEventHandler MouseClickEvent;

        public SDTAnalyserCurve()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ref argument is only read. A non-null object that is not a CSDTController makes the
        /// cast throw, while null returns early and leaves CurSectNo and the stored click
        /// unchanged.
        /// </summary>
        public void Init(ref object ctrl, int curpage)
        {
            Ctrller = (CSDTController)ctrl;
            if (null == Ctrller)
            {
                return;
            }

            CurSectNo = curpage;

            _mouseX = 0;
            _mouseY = 0;
        }

        public void Repaint()
        {
            // Refresh paints the header at once, while Invalidate only queues the plot for the
            // next paint cycle.
            sdtPotTop.Refresh();
            sdtPotCurve.Invalidate();
        }

        #region 绘图
        //绘制横波曲线图顶层标注
        private void sdtPotTop_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn before Init supplies a controller with loaded data, so an empty
            // header is shown.
            if (null == Ctrller?.SdtData)
                return;

            using (SolidBrush eBrushB = new SolidBrush(Color.Black))
            using (StringFormat sf = new StringFormat())
            using (Font font = new Font("宋体", 10.0F))
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                Graphics grf = e.Graphics;
                // The title uses the top part of the strip, its height less 15 pixels; the scale
                // below uses the rest.
                RectangleF rf = new RectangleF(0, 0, sdtPotTop.Width, sdtPotTop.Height - 15);

                // Only section 0 also prints the "cm" unit, in a small box at the left.
                if (0 == CurSectNo)
                {
                    grf.DrawString(string.Format("X剖面"), font, eBrushB, rf, sf);
                    RectangleF rf1 = new RectangleF(0, sdtPotTop.Height - 30, 20, 10);
                    StringFormat sf1 = new StringFormat();
                    sf1.Alignment = StringAlignment.Center;
                    sf1.LineAlignment = StringAlignment.Center;
                    grf.DrawString(string.Format("cm"), font, eBrushB, rf1, sf1);
                    sf1.Dispose();
                }
                else if (1 == CurSectNo)
                    grf.DrawString(string.Format("X'剖面"), font, eBrushB, rf, sf);
                else if (2 == CurSectNo)
                    grf.DrawString(string.Format("Y剖面"), font, eBrushB, rf, sf);
                else if (3 == CurSectNo)
                    grf.DrawString(string.Format("Y'剖面"), font, eBrushB, rf, sf);
            }

            //绘制刻度值
            RectangleF limitRect = new RectangleF(0, sdtPotTop.Height - 26, sdtPotTop.Width, 25);

            int width = (int)limitRect.Width;
            int height = (int)limitRect.Height;
            float x = limitRect.X;
            float y = limitRect.Y;

            float sampInter = Ctrller.SampleInterval;
            int sampLen = Ctrller.PrjCfg.SampleInfo.SampleLength;
            float pointdis = sampLen * sampInter / width; //每个像素点对应的深度
            // Same width scaling as DrawImage and DrawDepthLine, including the floor of 40, so
            // scale ticks line up with plotted points.
            float maxApe = Ctrller.SdtData.CalMaxAperture() / 10.0f;
            float textx = 8.0f;
            float texty = 4.0f;
            int smalltosize = 5;

            if (maxApe < 40)
                maxApe = 40;

            // Finds the first value above the truncated maxApe that divides by both 4 and 10, that
            // is, the next multiple of 20. For maxApe 40 the search starts at 41 and stops at 60;
            // for 57.3 it starts at 58 and also gives 60.
            int md = 0;
            for (int i = (Int32)maxApe + 1; ; ++i)
            {
                if (i % 4 == 0 && i % 10 == 0)
                {
                    md = i;
                    break;
                }
            }

            // Quarter of md is the labelled step. Because maxApe is at least 40, md is at least 60
            // and pp at least 15, so pp / smalltosize below is at least 3 and never divides by
            // zero.
            int pp = md / 4;
            // Pixels per scale unit. Width 160 with maxApe 40 gives 4 pixels.
            float dper = limitRect.Width / maxApe;//每1单位深度在控件中占据的实际距离

            //绘制x轴线
            using (Pen mlPen = new Pen(Color.Black, 1))
            using (SolidBrush eBrushS = new SolidBrush(Color.Black))
            using (StringFormat sfs = new StringFormat())
            using (Font smallfont = new Font("宋体", 9.0F))
            {
                Graphics grfs = e.Graphics;

                sfs.Alignment = StringAlignment.Center;
                sfs.LineAlignment = StringAlignment.Center;

                float t = 0, t1 = 0;
                int p1 = 0, k = 0;
                t = x;
                // Axis line along the bottom of the scale band, one pixel past the width.
                grfs.DrawLine(mlPen, x, y + height, x + width + 1, y + height);

                RectangleF rect1 = new RectangleF(x, height - textx, 30, 15);
                float std = pp / smalltosize * dper;
                //绘制x轴刻度
                while (t <= width + x + 1)
                {
                    // Walks one scale unit per pass. A short tick is drawn every pp / smalltosize
                    // units and a long, labelled tick every pp units; with pp 15 that is every 3
                    // and every 15.
                    if (p1 % (pp / smalltosize) == 0)
                    {
                        if (p1 % pp == 0)
                        {
                            ++k;
                            // Even sections place value 0 at the right edge by reflecting t across
                            // the band, matching the mirrored points in DrawImage.
                            if ((0 == CurSectNo % 2))
                            {
                                t1 = width + x - (t - x);
                                grfs.DrawLine(mlPen, t1, y + height, t1, y + height - textx);
                                rect1.X = width + x - (t - x);
                                rect1.Y = y + 5;

                                RectangleF rect2 = new RectangleF();
                                rect2.X = rect1.X - 15;
                                rect2.Y = rect1.Y;
                                rect2.Width = 30;
                                rect2.Height = rect1.Height;

                                // k counts long ticks from 1, so the 0 label is skipped. The fifth
                                // long tick sits at md, which the loop reaches only when maxApe is
                                // just under md, for example 59.9, and that label at the far edge
                                // is skipped too.
                                if (k != 1 && k != 5)  //X剖面左侧起始处不显示 刻度值为 0
                                    grfs.DrawString(string.Format("{0}", p1), smallfont, eBrushS, rect2, sfs);
                            }
                            else
                            {
                                grfs.DrawLine(mlPen, t, y + height, t, y + height - textx);
                                rect1.X = t;
                                rect1.Y = y + 5;

                                RectangleF rect2 = new RectangleF();
                                rect2.X = rect1.X - 14;
                                rect2.Y = rect1.Y;
                                rect2.Width = 30;
                                rect2.Height = rect1.Height;
                                //x'剖面画200的刻度值时，绘制的文字靠译左侧，进一步设定绘制方式，需要向右偏移
                                if (k != 1 && k != 5)  //X剖面左侧起始处不显示 刻度值为 0
                                    grfs.DrawString(string.Format("{0}", p1), smallfont, eBrushS, rect2, sfs);
                            }

                        }
                        else
                        {
                            if ((0 == CurSectNo % 2))
                                grfs.DrawLine(mlPen, width + x - (t - x), y + height, width + x - (t - x), y + height - texty);
                            else
                                grfs.DrawLine(mlPen, t, y + height, t, y + height - texty);
                        }
                    }

                    // The loop runs while t is within one pixel of the right end, so p1 ends near
                    // maxApe.
                    ++p1;
                    t += dper;
                }
            }
        }

        //绘制横波曲线图
        private void sdtPotCurve_Paint(object sender, PaintEventArgs e)
        {
            if (null == Ctrller?.SdtData)
                return;

            int width = sdtPotCurve.Width;
            // One pixel less than the control so a point at the full test depth lands on the last
            // visible row; setAnaInfo uses the same height for the cursor.
            int height = sdtPotCurve.Height - 1;

            Graphics graph = e.Graphics;
            graph.SmoothingMode = SmoothingMode.AntiAlias;

            // The curve is drawn first so the cursor line and labels from DrawDepthLine sit on
            // top.
            DrawImage(graph, new RectangleF(0, 0, width, height));
            //绘制每组数据的曲线
            DrawDepthLine(graph, new RectangleF(0, 0, width, height));
        }
        private void DrawImage(Graphics graph, RectangleF rect)
        {
            float w = rect.Width;
            float h = rect.Height;
            float dep = Ctrller.SdtData.CalTestDepth() / 1000;//实际探测深度
            float gap = Ctrller.Gap;
            float sampinter = Ctrller.SampleInterval;  //采样间隔mm
            int samplen = Ctrller.PrjCfg.SampleInfo.SampleLength;   //数据点个数  1000
            int n = Ctrller.ListSectData[CurSectNo].Points.Count;

            // Vertical pixels per depth unit. A height of 300 over a depth of 15 gives 20.
            float dper = Convert.ToSingle(h) / dep;  //每1米高在控件上对应的实际高度
            float maxape = Ctrller.SdtData.CalMaxAperture() / 10.0f;
            if (maxape < 40)
                maxape = 40;
            // Horizontal value units per pixel, the inverse of the header's scale step.
            float wper = maxape / w;

            // The walk starts at the depth of this section's first point, so the rows above it
            // stay empty; an empty Points list throws here.
            float start = Ctrller.ListSectData[CurSectNo].Points[0].SourDepth / 1000;//该组数据开始深度点
            float t = 0;
            t += start * dper;

            float gp = gap / 1000;
            // Pixels per depth step; t and start advance together by dgap and gp.
            float dgap = gp * dper;  //每个采样间距对应的像素个数

            Pen pen1 = new Pen(Color.Gray, 1);
            graph.DrawLine(pen1, 0, 0, 0, h);

            List<float> lDelay = new List<float>();
            List<float> lHeight = new List<float>();
            List<PointF> lPoints = new List<PointF>();

            Pen redpen = new Pen(Color.Black, 2);

            graph.TranslateTransform(0, 0);

            // The small tolerance lets the last step reach dep despite rounding in the repeated
            // additions.
            while (start <= dep + 0.0001)
            {
                // Rounding to two decimals gives GetDepthIdx a stable key instead of an
                // accumulated float.
                var nDeep = Convert.ToSingle(start.ToString("f2"));
                float delay = Ctrller.ListSectInfo[CurSectNo].Delay;
                int dCurIdx = Ctrller.GetDepthIdx(CurSectNo, nDeep);

                // A depth with no point still advances the row, so DrawLines joins the neighbours
                // on either side directly across the gap.
                if (-1 == dCurIdx || dCurIdx < 0)
                {
                    t += dgap;
                    start += gp;
                    continue;
                }
                delay = Ctrller.ListSectData[CurSectNo].Points[dCurIdx].Delay;
                lDelay.Add(Ctrller.ListSectData[CurSectNo].Points[dCurIdx].FirstTime - delay);
                lHeight.Add(t);

                //根据延迟、采样时间间隔和声速计算探头探测点到接收回波点的声程。
                //进而使用该声程计算出接收回波的位置。
                CSdtPointData pdata = Ctrller.ListSectData[CurSectNo].Points[dCurIdx];
                // testMode 0 selects ASoundVelocity; any other mode selects WSoundVelocity. The
                // click handler and setAnaInfo choose the same way.
                float fVSound = pdata.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                // Velocity times the point's Delay is halved and scaled by 1/10000, then half the
                // probe diameter scaled by 0.1 is added. For velocity 1500, Delay 100 and diameter
                // 50 this gives 7.5 + 2.5 = 10.
                float distance = fVSound * pdata.Delay * 0.5f / 10000.0f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
                float sampDistance = sampinter * fVSound * 0.5f / 10000.0f;
                int firstIdx = Ctrller.ListSectData[CurSectNo].Points[dCurIdx].FirstTimeIndex;
                // Distance to the first echo in pixels. This is the FirstDistance formula, except
                // that here the sample interval comes from Ctrller.SampleInterval rather than the
                // project's SampleInfo.
                float wc = (distance + sampDistance * firstIdx) / wper;

                PointF pt = new PointF();
                // Even sections are measured from the right edge, odd ones from the left.
                pt.X = 0 == CurSectNo % 2 ? w - wc : wc;
                pt.Y = t;
                lPoints.Add(pt);

                t += dgap;
                start += gp;
            }

            // Only x values are copied out, so CurveSmooth can change horizontal positions while
            // each point keeps its depth row.
            List<float> lWave = new List<float>();
            for (int i = 0; i < lPoints.Count; i++)
            {
                lWave.Add(lPoints[i].X);
            }

            if (Ctrller.UIParam.ShowCurveSmooth)
                Ctrller.CurveSmooth(ref lWave);

            // The rebuild indexes lWave by lPoints.Count, so CurveSmooth must not shorten the
            // list.
            PointF[] Ps = new PointF[lPoints.Count];
            for (int i = 0; i < lPoints.Count; i++)
            {
                Ps[i].X = lWave[i];
                Ps[i].Y = lPoints[i].Y;
            }
            // DrawLines needs at least two points, so a section with one resolved depth draws no
            // curve.
            if (Ps.Length > 1)
                graph.DrawLines(redpen, Ps);
            pen1.Dispose();
            redpen.Dispose();
        }

        private void DrawDepthLine(Graphics graph, RectangleF rect)
        {
            float w = rect.Width;
            float h = rect.Height;
            float x = rect.X;
            float y = rect.Y;

            float maxape = Ctrller.SdtData.CalMaxAperture() / 10.0f;
            if (maxape < 40)
                maxape = 40;
            float wper = maxape / w;
            // First-echo distance converted to pixels with the same width scale as the curve, so
            // the blue label lands beside the curve point.
            float firstDistance = _eAnaInfo.FirstDistance / wper;//计算一次波声程实际对应的绘图距离
            using (Pen mlPen = new Pen(Ctrller.UIParam.StdJudgeV, 1))
            using (SolidBrush stBrush = new SolidBrush(Color.Red))
            using (SolidBrush stBlue = new SolidBrush(Color.Blue))
            using (StringFormat sf = new StringFormat())
            using (Font font = new Font("宋体", 9.0F))
            {
                sf.LineAlignment = StringAlignment.Center;

                //绘制底部交线、高度值和一次波声程
                if (_eAnaInfo.High < Ctrller.SdtData.CalTestDepth() * 0.5)
                {
                    RectangleF rf = new RectangleF(0, _eAnaInfo.MosY, 50, 20);
                    // Only section 0 prints the height, scaled by 0.001, at the left.
                    if (0 == CurSectNo)
                        graph.DrawString(string.Format("{0}", _eAnaInfo.High * 0.001), font, stBrush, rf, sf);
                    if (0 == CurSectNo % 2)
                    {
                        // In mirrored sections the label box starts at the curve point and extends
                        // right; odd sections use a right-aligned box that ends at the point.
                        RectangleF rf1 = new RectangleF(w - firstDistance, _eAnaInfo.MosY, 50, 20);
                        graph.DrawString(string.Format("{0:F1}", _eAnaInfo.FirstDistance), font, stBlue, rf1, sf);
                    }
                    else
                    {
                        sf.Alignment = StringAlignment.Far;
                        RectangleF rf1 = new RectangleF(firstDistance - 50, _eAnaInfo.MosY, 50, 20);
                        graph.DrawString(string.Format("{0:F1}", _eAnaInfo.FirstDistance), font, stBlue, rf1, sf);
                    }
                }
                else
                {
                    RectangleF rf = new RectangleF(0, _eAnaInfo.MosY - 20, 50, 20);
                    if (0 == CurSectNo)
                        graph.DrawString(string.Format("{0}", _eAnaInfo.High * 0.001), font, stBrush, rf, sf);
                    if (0 == CurSectNo % 2)
                    {
                        RectangleF rf1 = new RectangleF(w - firstDistance, _eAnaInfo.MosY - 20, 50, 20);
                        graph.DrawString(string.Format("{0:F1}", _eAnaInfo.FirstDistance), font, stBlue, rf1, sf);
                    }
                    else
                    {
                        sf.Alignment = StringAlignment.Far;
                        RectangleF rf1 = new RectangleF(firstDistance - 50, _eAnaInfo.MosY - 20, 50, 20);
                        graph.DrawString(string.Format("{0:F1}", _eAnaInfo.FirstDistance), font, stBlue, rf1, sf);
                    }
                }

                // Cursor line across the full width, in the colour set by the UI parameter
                // StdJudgeV.
                graph.DrawLine(mlPen, x, _eAnaInfo.MosY, x + w, _eAnaInfo.MosY);
            }
        }
        #endregion
        //该函数中判断点击的深度对应的数据点，获取数据点延迟，通过计算绘制游标线。2018-08-21
        private void sdtPotCurve_MouseClick(object sender, MouseEventArgs e)
        {
            // A missing controller or a right click leaves the selection untouched.
            if (null == Ctrller || MouseButtons.Right == e.Button)
                return;

            _mouseX = Convert.ToSingle(e.X);
            _mouseY = Convert.ToSingle(e.Y);

            AnaInfo tInfo = new AnaInfo();
            tInfo.CurSect = CurSectNo;
            tInfo.MosX = _mouseX;
            tInfo.MosY = _mouseY;

            // Height 300, depth 15 and factor 1 give 20 pixels per unit, so a click at y 150 means
            // depth 7.5. This scale includes the spacing factor and the full height, unlike the
            // one setAnaInfo uses to place the cursor.
            int factor = Ctrller.UIParam.IListWaveSpacingFactor;
            float depth = Ctrller.SdtData.CalTestDepth() / 1000f;
            int height = sdtPotCurve.Height;
            float per = Convert.ToSingle(height) / depth;
            per = per * factor;
            float fClickDepth = e.Y / per;//点击位置实际探测高度
            fClickDepth = Ctrller.FormatDepth(CurSectNo, fClickDepth);
            // Capped at the test depth so a click near the bottom cannot select beyond the data.
            fClickDepth = Math.Min(fClickDepth, depth);

            //记录当前界面中游标的位置  2018-08-22
            Ctrller.SelectDepths.Clear();
            // The selection is replaced, not appended, so Last() in setAnaInfo always returns this
            // click.
            Ctrller.SelectDepths.Add(fClickDepth);

            // All four section views get the same depth, so their cursors move together;
            // allSectDepths needs at least four entries.
            for (int i = 0; i < 4; ++i)
            {
                Ctrller.allSectDepths[i].SelectDepths.Clear();
                Ctrller.allSectDepths[i].SelectDepths.Add(fClickDepth);
            }

            int curidx = Ctrller.GetDepthIdx(CurSectNo, Ctrller.SelectDepths);

            // When no point matches, the selection stays updated but no event is raised.
            if (curidx < 0)
                return;

            //计算声速，一次波时间值，声程，一次波声程，缺陷高度
            //声速的获取
            CSdtPointData tmpdata = Ctrller.ListSectData[CurSectNo].Points[curidx];
            float fVSound = tmpdata.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            tInfo.VSound = fVSound;
            tInfo.Time = tmpdata.FirstTime;
            // Same formula as the curve, for example velocity 1500, Delay 100, diameter 50 gives
            // 10.
            tInfo.Distance = fVSound * tmpdata.Delay * 0.5f / 10000.0f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
            // Adds FirstTimeIndex samples of travel. With index 200, interval 0.1 and velocity
            // 1500 that is 1.5, so FirstDistance is 11.5.
            tInfo.FirstDistance = tInfo.Distance + tmpdata.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * fVSound * 0.5f * 0.0001f;
            tInfo.High = tmpdata.SourDepth;
            tInfo.Gain = tmpdata.Gain;

            //通知窗口数据已经更新
            MouseClickEvent?.Invoke(this, new MouseClickEventArgs(tInfo));
        }

        /// <summary>
        /// Rebuilds _eAnaInfo from the last entry of Ctrller.SelectDepths, which must not be empty
        /// or Last() throws. It has no guard of its own, so Init must have set Ctrller.
        /// </summary>
        public void setAnaInfo()
        {
            float depth = Ctrller.SdtData.CalTestDepth() / 1000f;
            // Same pixels-per-depth as DrawImage, since both use Height minus one, so the cursor
            // row matches the curve row at that depth.
            float per = Convert.ToSingle(sdtPotCurve.Height - 1) / depth;
            int curidx = Ctrller.GetDepthIdx(CurSectNo, Ctrller.SelectDepths);

            // When the depth has no data point, the values are zeroed and MosY 0 puts the cursor
            // at the top. High keeps the selected depth rounded to two decimals.
            if (curidx < 0)
            {
                _eAnaInfo.CurSect = CurSectNo;
                _eAnaInfo.MosX = 0;
                _eAnaInfo.MosY = 0;

                _eAnaInfo.VSound = 0;
                _eAnaInfo.Time = 0;
                _eAnaInfo.Distance = 0;
                _eAnaInfo.FirstDistance = 0;
                _eAnaInfo.High = Convert.ToSingle(Ctrller.SelectDepths.Last().ToString("f2"));
                _eAnaInfo.Gain = 0;
            }
            else
            {
                _eAnaInfo.CurSect = CurSectNo;
                _eAnaInfo.MosX = _mouseX;
                // The cursor row comes from the stored depth, not the click pixel, so it follows
                // selections made in other section views.
                _eAnaInfo.MosY = Ctrller.SelectDepths.Last() * per;

                CSdtPointData tmpdata = Ctrller.ListSectData[CurSectNo].Points[curidx];
                float fVSound = tmpdata.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                _eAnaInfo.VSound = fVSound;
                _eAnaInfo.Time = tmpdata.FirstTime;
                _eAnaInfo.Distance = fVSound * tmpdata.Delay * 0.5f / 10000.0f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
                _eAnaInfo.FirstDistance = _eAnaInfo.Distance + tmpdata.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * fVSound * 0.5f * 0.0001f;
                _eAnaInfo.High = tmpdata.SourDepth;
                _eAnaInfo.Gain = tmpdata.Gain;
            }
        }
    }
}
