/*
 * Draws one section of the controller's data as a depth profile: aperture as a blue curve and
 * verticality as a red curve, plotted against depth. Rulers sit on the top, left and bottom, and a
 * dashed marker shows the selected depth. Init takes the controller and fills _eAnaInfo from the
 * section's first reading. Paint draws the rulers, then the curves, then the marker at
 * _eAnaInfo.MosY. A left click inside the plot turns its Y into a depth, stores it in the
 * controller's selected depths and raises MouseClickEvent with that reading's figures. The marker
 * moves only after setAnaInfo rebuilds _eAnaInfo from the last selected depth and Repaint is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FenmeTia.sdtWave
{
    public partial class SDTAnalyserHDV : UserControl
    {
        /// <summary>
        /// Index into Ctrller.ListSectData, read at call time by Init, DrawCurve, the click handler
        /// and setAnaInfo. It must be a valid section index whenever the control paints with data.
        /// </summary>
        public int CurSectNo { get; set; } = 0;

        public SDTAnalyserHDV()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set only by Init. While it is null, painting and clicks do nothing, so Init has to run
        /// before setAnaInfo, which does not check it.
        /// </summary>
        public CSDTController Ctrller = null;

        #region 初始显示
        /// <summary>
        /// The explicit cast throws InvalidCastException if ctrl holds some other type. A null ctrl
        /// leaves Ctrller null and returns early.
        /// </summary>
        public void Init(ref object ctrl)
        {
            Ctrller = (CSDTController)ctrl;
            if (Ctrller == null)
            {
                return;
            }

            // Puts the marker at the top-left corner of the plot area, pixel (60, 40), rather than
            // at the first reading's depth.
            _mouseX = 0.0f;
            _mouseY = 0.0f;
            _eAnaInfo.MosX = _mouseX + _leftRuleWidth;
            _eAnaInfo.MosY = _mouseY + _topRuleHeight;

            int iCurSectNo = CurSectNo;
            // With no sections, _eAnaInfo keeps its earlier readings; only MosX and MosY are
            // reset.
            if (Ctrller.ListSectData.Count > 0)
            {
                CSdtPointData tPointData = Ctrller.ListSectData[iCurSectNo].Points[0];

                // testMode 0 selects ASoundVelocity; any other value selects WSoundVelocity. The
                // click handler and setAnaInfo make the same choice.
                float fVSound = tPointData.testMode == 0
                    ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity
                    : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;

                _eAnaInfo.VSound = fVSound;
                _eAnaInfo.Time = tPointData.FirstTime;
                // Example: velocity 4000, Delay 5 and ProbeDiameter 0.05 give 4000 * 5 / 2.5 +
                // 0.05 * 0.5 * 1000 = 8000 + 25 = 8025.
                _eAnaInfo.Distance = fVSound * tPointData.Delay / 2.5f +
                                     Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 1000;
                // Adds FirstTimeIndex * SampleInterval * velocity / 2 to Distance, then scales the
                // sum by 0.0001. The click handler and setAnaInfo compute it the same way.
                _eAnaInfo.FirstDistance = (_eAnaInfo.Distance + tPointData.FirstTimeIndex *
                    Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * fVSound * 0.5f) * 0.0001f;
                _eAnaInfo.High = tPointData.SourDepth;
                _eAnaInfo.Gain = tPointData.Gain;
            }
        }

        /// <summary>
        /// Control.Refresh invalidates the picture box and repaints it at once, so any _eAnaInfo
        /// change made by setAnaInfo shows up right away.
        /// </summary>
        public void Repaint()
        {
            sdtPotHDV.Refresh();
        }
        #endregion

        #region 波形图相关函数
        //标尺高度变量
        private int _topRuleHeight = 40;
        /// <summary>
        /// Together with the 40-pixel top ruler and the 60-pixel left ruler, these bound the plot
        /// area. Paint, the click test and setAnaInfo all use the same fields, so changing one
        /// keeps drawing and hit-testing aligned. The 15-pixel right margin is written as a literal
        /// in each place.
        /// </summary>
        private int _bottomRuleHeight = 40;
        private int _leftRuleWidth = 60;

        //分析信息
        private AnaInfo _eAnaInfo = new AnaInfo();

        //记录鼠标位置
        private float _mouseX = 0.0f;
        /// <summary>
        /// Last click position in control pixels. _mouseX becomes MosX in setAnaInfo. Neither value
        /// moves the marker, which follows MosY.
        /// </summary>
        private float _mouseY = 0.0f;

        //曲线绘制事件(paint)
        private void sdtPotHDV_Paint(object sender, PaintEventArgs e)
        {
            // Painting before Init, or with no sections, draws nothing, not even the rulers.
            if (Ctrller == null || Ctrller.SdtData == null || Ctrller.ListSectData.Count == 0)
            {
                return;
            }

            // Every area shares the plot width: control width minus the left ruler minus the
            // 15-pixel right margin. The curves are drawn after the rulers and the marker last, so
            // the dashed line lies on top.
            int iPicWidth = sdtPotHDV.Width;
            int iPicHeight = sdtPotHDV.Height;
            Graphics graph = e.Graphics;
            // Antialiasing smooths the curve polylines and the dashed marker.
            graph.SmoothingMode = SmoothingMode.AntiAlias;

            //标尺绘制
            DrawXAxisApertureU(graph, new RectangleF(_leftRuleWidth, 0, iPicWidth - _leftRuleWidth - 15, _topRuleHeight));
            DrawYAxisDepth(graph, new RectangleF(0, _topRuleHeight, _leftRuleWidth, iPicHeight - _topRuleHeight - _bottomRuleHeight));
            DrawXAxisApertureD(graph, new RectangleF(_leftRuleWidth, iPicHeight - _bottomRuleHeight, iPicWidth - _leftRuleWidth - 15, _bottomRuleHeight));

            //绘制曲线
            DrawCurve(graph, new RectangleF(_leftRuleWidth, _topRuleHeight, iPicWidth - _leftRuleWidth - 15, iPicHeight - _topRuleHeight - _bottomRuleHeight));

            //绘制深度线
            DrawDepthLine(graph, new RectangleF(_leftRuleWidth, _topRuleHeight, iPicWidth - _leftRuleWidth - 15,
                                    iPicHeight - _topRuleHeight - _bottomRuleHeight));
        }

        //画X轴标尺(孔径标尺蓝色)
        private void DrawXAxisApertureU(Graphics graph, RectangleF rect)
        {
            // Ruler spans from 0 to iMax across the plot width, with a tick label every tenth of
            // the range.
            int iWidth = (int)rect.Width;
            int iHeight = (int)rect.Height;
            float fX = rect.X;
            float fY = rect.Y;

            // The maximum aperture is truncated to whole thousands and doubled. Example: 1450
            // gives 1 * 1000 * 2 = 2000. If that yields 0, hundreds are used instead: 850 gives 8
            // * 100 * 2 = 1600. DrawCurve repeats this so the curve matches the ruler.
            int iMax = ((int)Ctrller.SdtData.CalMaxAperture() / 1000) * 1000 * 2;
            if (iMax == 0) iMax = ((int)Ctrller.SdtData.CalMaxAperture() / 100) * 100 * 2;
            int iStep = iMax / 10;

            // Pixels per aperture unit. The loop below moves one unit at a time, so iCurVal is the
            // value under fTempWidth.
            float fMultiple = (float)iWidth / iMax;
            graph.TranslateTransform(0, 0);
            using (Pen linePen = new Pen(Color.Blue, 1))
            {
                using (SolidBrush drawBrush = new SolidBrush(Color.Blue))
                {
                    using (StringFormat drawFormat = new StringFormat())
                    {
                        using (Font drawFont = new Font("宋体", 9))
                        {
                            drawFormat.Alignment = StringAlignment.Center;
                            drawFormat.LineAlignment = StringAlignment.Center;
                            graph.DrawLine(linePen, fX, fY + iHeight, fX + iWidth, fY + iHeight);
                            float fTempWidth = 0;
                            int iCurVal = 0;
                            // The +1 tolerates float drift in the summed widths, so the tick for
                            // iMax at the right edge is still drawn.
                            while (fTempWidth <= iWidth + 1)
                            {
                                if ((iCurVal % iStep == 0))
                                {
                                    // 8-pixel tick rising from the ruler's bottom line, with its
                                    // 30x15 label box centred on it just above.
                                    graph.DrawLine(linePen, fX + fTempWidth, fY + iHeight, fX + fTempWidth, fY + iHeight - 8);
                                    RectangleF drawRect = new RectangleF();
                                    drawRect.X = fX + fTempWidth - 15;
                                    drawRect.Y = fY + iHeight - 20;
                                    drawRect.Width = 30;
                                    drawRect.Height = 15;
                                    graph.DrawString(String.Format("{0}", iCurVal), drawFont, drawBrush, drawRect, drawFormat);
                                }
                                ++iCurVal;
                                fTempWidth += fMultiple;
                            }
                            //绘制单位
                            RectangleF rt = new RectangleF();
                            rt.X = rect.X;
                            rt.Y = rect.Y;
                            rt.Width = rect.Width;
                            rt.Height = 15;
                            // The unit text fills the top 15 pixels of the ruler, centred across
                            // its width.
                            graph.DrawString("孔径(mm) 蓝线", drawFont, drawBrush, rt, drawFormat);
                        }
                    }
                }
            }
        }
        //画Y轴标尺
        private void DrawYAxisDepth(Graphics graph, RectangleF rect)
        {
            int iWidth = (int)rect.Width;
            int iHeight = (int)rect.Height;
            float fX = rect.X;
            float fY = rect.Y;

            // Depth in the same units as SourDepth; the labels below divide by 1000 to show
            // metres.
            float fMaxDepth = Ctrller.SdtData.CalTestDepth();
            // Rounded up to a whole depth unit, so the integer tick counter meets each multiple.
            float fStep = (float)Math.Ceiling(fMaxDepth / 10);
            // Pixels per depth unit. The loop advances one unit per step, so the plot height is
            // reached after fMaxDepth steps.
            float fMultiple = ((float)rect.Height) / fMaxDepth;
            using (Pen linePen = new Pen(Color.Black, 1))
            {
                using (SolidBrush drawBrush = new SolidBrush(Color.Black))
                {
                    using (StringFormat drawFormat = new StringFormat())
                    {
                        using (Font drawFont = new Font("宋体", 9))
                        {
                            drawFormat.Alignment = StringAlignment.Center;
                            drawFormat.LineAlignment = StringAlignment.Center;
                            graph.DrawLine(linePen, fX + iWidth, fY, fX + iWidth, iHeight + fY);
                            //画刻度
                            float fTempHeight = fY;
                            int iCurVal = 0;
                            // Walks down from the top of the plot, one depth unit per step, with a
                            // 1-pixel tolerance for float drift.
                            while (fTempHeight <= fY + iHeight + 1)
                            {
                                // Example: a test depth of 25000 gives fStep 2500, so ticks fall
                                // at 0, 2500, 5000 and so on.
                                if ((iCurVal % fStep == 0))
                                {
                                    graph.DrawLine(linePen, fX + iWidth - 8, fTempHeight, fX + iWidth, fTempHeight);
                                    //绘制Y轴文字
                                    RectangleF drawRect = new RectangleF();
                                    drawRect.X = fX + iWidth - 30 - 8;
                                    drawRect.Y = fTempHeight - 8;
                                    drawRect.Width = 30;
                                    drawRect.Height = 15;
                                    // Shows the tick in metres with one decimal, so 2500 prints as
                                    // "2.5".
                                    graph.DrawString(String.Format("{0:F1}", iCurVal * 0.001), drawFont, drawBrush, drawRect, drawFormat);

                                }
                                ++iCurVal;
                                fTempHeight += fMultiple;
                            }
                            //竖分界线
                            graph.DrawLine(linePen, sdtPotHDV.Width - 15, fY, sdtPotHDV.Width - 15, iHeight + fY);

                            //绘制单位
                            RectangleF rt = new RectangleF();
                            rt.X = rect.X;
                            rt.Y = rect.Y;
                            rt.Width = 28;
                            rt.Height = rect.Height;
                            // The line break stacks the unit label in a 28-pixel column at the
                            // left edge, centred vertically.
                            graph.DrawString("深度\n(m)", drawFont, drawBrush, rt, drawFormat);
                        }
                    }
                }
            }
        }
        //画X轴标尺(垂直标尺为红)
        private void DrawXAxisApertureD(Graphics graph, RectangleF rect)
        {
            int iWidth = (int)rect.Width;
            int iHeight = (int)rect.Height;
            float fX = rect.X;
            float fY = rect.Y;

            // Fixed 0–100 scale for verticality. DrawCurve and DrawDepthLine cap their values at
            // 100 to stay on it.
            int iMax = 100;
            int iStep = iMax / 10;

            float fMultiple = (float)iWidth / iMax;
            graph.TranslateTransform(0, 0);
            using (Pen linePen = new Pen(Color.Red, 1))
            {
                using (SolidBrush drawBrush = new SolidBrush(Color.Red))
                {
                    using (StringFormat drawFormat = new StringFormat())
                    {
                        using (Font drawFont = new Font("宋体", 9))
                        {
                            drawFormat.Alignment = StringAlignment.Center;
                            drawFormat.LineAlignment = StringAlignment.Center;
                            // This ruler's base line is at its top edge, and ticks and labels hang
                            // below it.
                            graph.DrawLine(linePen, fX, fY, fX + iWidth, fY);

                            float fTempWidth = 0;
                            int iCurVal = 0;
                            while (fTempWidth <= iWidth + 1)
                            {
                                if ((iCurVal % iStep == 0))
                                {
                                    graph.DrawLine(linePen, fX + fTempWidth, fY, fX + fTempWidth, fY + 8);

                                    RectangleF drawRect = new RectangleF();
                                    drawRect.X = fX + fTempWidth - 15;
                                    drawRect.Y = fY + 8;
                                    drawRect.Width = 30;
                                    drawRect.Height = 15;
                                    graph.DrawString(String.Format("{0}", iCurVal), drawFont, drawBrush, drawRect, drawFormat);

                                }
                                ++iCurVal;
                                fTempWidth += fMultiple;
                            }

                            //绘制单位
                            RectangleF rt = new RectangleF();
                            rt.X = rect.X;
                            // Puts the unit text in the bottom 15 pixels of the ruler.
                            rt.Y = rect.Y + _bottomRuleHeight - 15;
                            rt.Width = rect.Width;
                            rt.Height = 15;
                            graph.DrawString("垂直度(‰) 红线", drawFont, drawBrush, rt, drawFormat);
                        }
                    }
                }
            }
        }
        //绘制曲线
        private void DrawCurve(Graphics graph, RectangleF rect)
        {
            float fRectW = rect.Width;
            float fRectH = rect.Height;

            // Test depth in metres; fZoomForH below is pixels per metre of plot height.
            float fTestDepth = Ctrller.SdtData.CalTestDepth() / 1000f;
            float fGap = Ctrller.Gap;

            float fZoomForH = Convert.ToSingle(fRectH) / fTestDepth;

            // Same range as the top ruler, so an aperture sits under its ruler label.
            int iMAX = ((int)Ctrller.SdtData.CalMaxAperture() / 1000) * 1000 * 2;
            if (iMAX == 0) iMAX = ((int)Ctrller.SdtData.CalMaxAperture() / 100) * 100 * 2;
            // Aperture units per pixel; dividing an aperture by it gives the X offset. Example:
            // range 2000 over 400 pixels gives 5, so 1000 maps to 200 pixels.
            float fZoomForW = iMAX / fRectW;

            const float fW = 100;
            // Verticality units per pixel for the fixed 0–100 bottom ruler.
            float fZoomForW2 = fW / fRectW;

            // The curve starts at the current section's first reading, not at zero, and is offset
            // down by that depth.
            float fDepth = Ctrller.ListSectData[CurSectNo].Points[0].SourDepth / 1000f;

            float fPointY = _topRuleHeight;

            fPointY += fDepth * fZoomForH;

            // Controller's Gap converted to metres is the sampling step. Example: Gap 100 gives
            // 0.1 m steps, each fDelta2 pixels lower.
            float fDelta = fGap / 1000f;

            float fDelta2 = fDelta * fZoomForH;

            Pen linePen = new Pen(Color.Blue, 2);
            Pen linePen2 = new Pen(Color.Red, 1);

            graph.TranslateTransform(0, 0);
            //画孔径
            float depth;
            List<PointF> pointlist = new List<PointF>();
            List<PointF> pointlist2 = new List<PointF>();
            // The 0.0001 tolerance keeps the last step at the test depth despite float
            // accumulation.
            while (fDepth <= fTestDepth + 0.0001)
            {
                // Rounds the sample depth to two decimals through text before it is passed to the
                // aperture and verticality calculations.
                depth = Convert.ToSingle(fDepth.ToString("f2"));
                // Verticality is measured from section 0's first depth whatever CurSectNo is,
                // scaled by 10 and capped at the bottom ruler's 100.
                float fDetectCrl = Ctrller.SdtData.calcVerticality(Ctrller.ListSectData[0].Points[0].SourDepth * 0.001f, depth) * 10;
                fDetectCrl = fDetectCrl > 100 ? 100 : fDetectCrl;
                float fScr = Ctrller.SdtData.CalAperture(depth);
                float fCurX = fScr / fZoomForW;
                PointF pt = new PointF();
                pt.X = fCurX + rect.X;
                pt.Y = fPointY;
                pointlist.Add(pt);

                PointF pt2 = new PointF();
                // Both curves share each sample's Y, so each blue point has a red partner at the
                // same depth.
                pt2.X = fDetectCrl / fZoomForW2 + rect.X;
                pt2.Y = fPointY;
                pointlist2.Add(pt2);

                fPointY += fDelta2;
                fDepth += fDelta;
            }

            PointF[] p = new PointF[pointlist.Count];
            for (int i = 0; i < pointlist.Count; i++)
            {
                p[i] = pointlist[i];
            }
            // The lists are copied into arrays because DrawLines takes a PointF array.
            graph.DrawLines(linePen, p);

            PointF[] p2 = new PointF[pointlist2.Count];
            for (int i = 0; i < pointlist2.Count; i++)
            {
                p2[i] = pointlist2[i];
            }
            graph.DrawLines(linePen2, p2);
            // These pens are not in using blocks, so they are disposed here by hand.
            linePen.Dispose();
            linePen2.Dispose();
        }
        //绘制检层标识
        private void DrawDepthLine(Graphics graph, RectangleF rect)
        {
            float rectWidth = rect.Width;
            float rectX = rect.X;
            using (Pen linePen = new Pen(Color.Black, 1))
            {
                using (SolidBrush drawBrush0 = new SolidBrush(Color.Red))
                {
                    using (SolidBrush drawBrush1 = new SolidBrush(Color.Blue))
                    {
                        using (SolidBrush drawBrush2 = new SolidBrush(Color.Black))
                        {
                            using (StringFormat drawFormat = new StringFormat())
                            {
                                using (Font drawFont = new Font("宋体", 9))
                                {
                                    drawFormat.LineAlignment = StringAlignment.Center;
                                    drawFormat.Alignment = StringAlignment.Far;



                                    // Same verticality formula and cap as DrawCurve, evaluated at
                                    // the marker depth. High is in millimetres, so it is converted
                                    // to metres here.
                                    float detectCrl = Ctrller.SdtData.calcVerticality(Ctrller.ListSectData[0].Points[0].SourDepth * 0.001f, _eAnaInfo.High * 0.001f) * 10;
                                    detectCrl = detectCrl > 100 ? 100 : detectCrl;
                                    float fScr = Ctrller.SdtData.CalAperture(_eAnaInfo.High * 0.001f);


                                    // In the upper half of the test depth the three labels go
                                    // below the marker; otherwise above it, so they stay inside
                                    // the plot.
                                    if (_eAnaInfo.High < Ctrller.SdtData.CalTestDepth() * 0.5f)
                                    {
                                        //绘制文字
                                        RectangleF drawRect = new RectangleF(rectX + rectWidth - 80, _eAnaInfo.MosY, 80, 17);
                                        // Three 17-pixel rows, right-aligned in an 80-pixel box at
                                        // the plot's right edge: height in metres, aperture, and
                                        // verticality.
                                        graph.DrawString(String.Format("H:{0}m", _eAnaInfo.High * 0.001), drawFont, drawBrush2, drawRect, drawFormat);

                                        drawRect = new RectangleF(rectX + rectWidth - 80, _eAnaInfo.MosY + 17, 80, 17);
                                        graph.DrawString(String.Format("D:{0:F0}mm", fScr), drawFont, drawBrush1, drawRect, drawFormat);

                                        drawRect = new RectangleF(rectX + rectWidth - 80, _eAnaInfo.MosY + 34, 80, 17);
                                        graph.DrawString(String.Format("V:{0:F1}‰", detectCrl), drawFont, drawBrush0, drawRect, drawFormat);
                                    }
                                    else
                                    {
                                        // Rows start 51 pixels above the marker so the third row
                                        // ends at the line.
                                        RectangleF drawRect = new RectangleF(rectX + rectWidth - 80, _eAnaInfo.MosY - 51, 80, 17);
                                        graph.DrawString(String.Format("H:{0}m", _eAnaInfo.High * 0.001, fScr, detectCrl), drawFont, drawBrush2, drawRect, drawFormat);

                                        drawRect = new RectangleF(rectX + rectWidth - 80, _eAnaInfo.MosY - 34, 80, 17);
                                        graph.DrawString(String.Format("D:{0:F0}mm", fScr), drawFont, drawBrush1, drawRect, drawFormat);

                                        drawRect = new RectangleF(rectX + rectWidth - 80, _eAnaInfo.MosY - 17, 80, 17);
                                        graph.DrawString(String.Format("V:{0:F1}‰", detectCrl), drawFont, drawBrush0, drawRect, drawFormat);
                                    }

                                    //绘制标识
                                    linePen.DashStyle = DashStyle.Custom;
                                    // Dashes of 5 on and 5 off across the plot width at MosY.
                                    linePen.DashPattern = new float[] { 5, 5 };
                                    graph.DrawLine(linePen, rectX, _eAnaInfo.MosY, rectX + rectWidth, _eAnaInfo.MosY);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void sdtPotHDV_MouseClick(object sender, MouseEventArgs e)
        {
            // Any button except the right one selects a depth.
            if (Ctrller == null || e.Button == MouseButtons.Right)
                return;

            // Clicks on the rulers or in the right margin are ignored.
            if (!(Convert.ToSingle(e.X) < _leftRuleWidth || Convert.ToSingle(e.X) > sdtPotHDV.Width - 15 || Convert.ToSingle(e.Y) < _topRuleHeight || Convert.ToSingle(e.Y) > (sdtPotHDV.Height - _bottomRuleHeight)))
            {
                // The position is stored but the marker is not redrawn here. _eAnaInfo changes
                // only when setAnaInfo runs.
                _mouseX = Convert.ToSingle(e.X);
                _mouseY = Convert.ToSingle(e.Y);

                AnaInfo anaInfo = new AnaInfo();
                anaInfo.CurSect = CurSectNo;
                anaInfo.MosX = _mouseX;
                anaInfo.MosY = _mouseY;

                //计算相应的孔深
                // The same pixels per metre as DrawCurve and setAnaInfo.
                float fTestDepth = Ctrller.SdtData.CalTestDepth() / 1000;
                // Pixels per metre of plot height.
                int iRectH = sdtPotHDV.Height - _topRuleHeight - _bottomRuleHeight;
                float fZoomForDepth = Convert.ToSingle(iRectH) / fTestDepth;

                // Example: plot height 221, test depth 22.1 m, so 10 pixels per metre. A click at
                // Y 140 gives (140 - 40) / 10 = 10 m.
                float fCurDepth = (e.Y - _topRuleHeight) / fZoomForDepth;
                // The depth passes through the controller's FormatDepth for this section, then is
                // capped at the test depth.
                fCurDepth = Ctrller.FormatDepth(CurSectNo, fCurDepth);
                fCurDepth = Math.Min(fCurDepth, fTestDepth);

                // Replaces any earlier selection with this single depth.
                Ctrller.SelectDepths.Clear();
                Ctrller.SelectDepths.Add(fCurDepth);

                // Writes the same depth into the first four entries of allSectDepths; the list
                // must hold at least four.
                for (int i = 0; i < 4; i++)
                {
                    Ctrller.allSectDepths[i].SelectDepths.Clear();
                    Ctrller.allSectDepths[i].SelectDepths.Add(fCurDepth);
                }

                // A negative index means no reading matches the selected depth, and then no event
                // is raised.
                int sectIdx = Ctrller.GetDepthIdx(CurSectNo, Ctrller.SelectDepths);

                if (sectIdx >= 0)
                {
                    CSdtPointData tPointData = Ctrller.ListSectData[CurSectNo].Points[sectIdx];
                    float fVSound = tPointData.testMode == 0
                        ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity
                        : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;

                    anaInfo.VSound = fVSound;
                    anaInfo.Time = tPointData.FirstTime;
                    anaInfo.Distance = fVSound * tPointData.Delay / 2.5f +
                                       Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 1000;
                    anaInfo.FirstDistance = (anaInfo.Distance + tPointData.FirstTimeIndex *
                        Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * fVSound * 0.5f) * 0.0001f;
                    anaInfo.High = tPointData.SourDepth;
                    anaInfo.Gain = tPointData.Gain;
                    // Subscribers get a new AnaInfo built from the matched reading; _eAnaInfo is
                    // left unchanged.
                    MouseClickEvent?.Invoke(this, new MouseClickEventArgs(anaInfo));
                }
            }
        }

        /// <summary>
        /// Raised only by a left or other non-right click inside the plot whose depth matches a
        /// reading.
        /// </summary>
        public event MouseClickEventHandler MouseClickEvent;
        /// <summary>
        /// Rebuilds _eAnaInfo from the controller's last selected depth, so the marker follows the
        /// selection on the next paint. Needs Init first and a non-empty SelectDepths.
        /// </summary>
        public void setAnaInfo()
        {
            float fTestDepth = Ctrller.SdtData.CalTestDepth() / 1000;
            int iRectH = sdtPotHDV.Height - _topRuleHeight - _bottomRuleHeight;
            float fZoomForDepth = Convert.ToSingle(iRectH) / fTestDepth;
            int sectIdx = Ctrller.GetDepthIdx(CurSectNo, Ctrller.SelectDepths);
            if (sectIdx >= 0)
            {
                _eAnaInfo.CurSect = CurSectNo;
                _eAnaInfo.MosX = _mouseX;
                // Reverses the click conversion. Example: 10 m at 10 pixels per metre plus the
                // 40-pixel ruler gives MosY 140.
                _eAnaInfo.MosY = Ctrller.SelectDepths.Last() * fZoomForDepth + _topRuleHeight;

                CSdtPointData tPointData = Ctrller.ListSectData[CurSectNo].Points[sectIdx];
                float fVSound = tPointData.testMode == 0
                    ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity
                    : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;

                _eAnaInfo.VSound = fVSound;
                _eAnaInfo.Time = tPointData.FirstTime;
                _eAnaInfo.Distance = fVSound * tPointData.Delay / 2.5f +
                                     Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 1000;
                _eAnaInfo.FirstDistance = (_eAnaInfo.Distance + tPointData.FirstTimeIndex *
                    Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * fVSound * 0.5f) * 0.0001f;
                _eAnaInfo.High = tPointData.SourDepth;
                _eAnaInfo.Gain = tPointData.Gain;
            }
            else
            {
                // With no matching reading every value is zeroed except High, the selected depth
                // in millimetres like SourDepth. MosY 0 puts the dashed marker at the top edge of
                // the control.
                _eAnaInfo.CurSect = CurSectNo;
                _eAnaInfo.MosX = 0;
                _eAnaInfo.MosY = 0;
                _eAnaInfo.VSound = 0;
                _eAnaInfo.Time = 0;
                _eAnaInfo.Distance = 0;
                _eAnaInfo.FirstDistance = 0;
                // Example: a selection of 12.345 m is rounded to 12.35, giving High 12350.
                _eAnaInfo.High = Convert.ToSingle(Ctrller.SelectDepths.Last().ToString("f2")) * 1000;
                _eAnaInfo.Gain = 0;
            }
        }

        #endregion
    }
}
