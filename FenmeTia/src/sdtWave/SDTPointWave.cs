/*
 * Shows the waveform of the selected depth point of one section, with a time or distance ruler
 * beneath it, and lets the user read off and set arrival times with the mouse. Init binds a
 * CSDTController and a section number; until then Ctrller is null and the paint and mouse handlers
 * return early. Each paint of the graph box recomputes the delay range (_delayMin, _delayMax)
 * before drawing. drawWave, drawJudge, drawVScale, getAllInfo and the click handler all use that
 * range to widen the time axis, so the mouse handlers work from the values of the last paint. Even
 * section numbers draw the time axis mirrored, right to left, and odd ones left to right. Mouse
 * moves fill _eAnaInfo for the readouts, and clicks write times back through the controller and
 * raise PotClickEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace FenmeTia.sdtWave
{
    /// <summary>
    /// Layout is three child boxes: a label strip that is 20 pixels wide on the left for even
    /// sections and on the right for odd ones, a 3-pixel strip on the other side, and the graph box
    /// that carries the trace, the ruler and all mouse handling.
    /// </summary>
    public class SDTPointWave : UserControl
    {
        /// <summary>
        /// Raised after every plain click that passes the click handler's checks, carrying
        /// CurSectNo, even when no depth point matched.
        /// </summary>
        public event PotClickEventHandler PotClickEvent;
        /// <summary>
        /// Parity sets the orientation: even sections draw time right to left and put the wide
        /// strip on the left. Sections 0 to 3 get the labels X, X', Y and Y'.
        /// </summary>
        public int CurSectNo { get; set; } = 0;
        /// <summary>
        /// Threshold drawn as the dashed pair of lines; it is recomputed on each paint from the
        /// controller's settings and blJudgeLiminalVal.
        /// </summary>
        private float JudgeLiminalVal;
        /// <summary>
        /// Last click position in pixels, measured from the time origin and already mirrored for
        /// even sections; -1 after Reset.
        /// </summary>
        private float _mousePos = -1f;
        /// <summary>
        /// Pointer position on the graph box. The crosshair is drawn only while _mouseX is above 0,
        /// so setting it to 0 in Init and Reset hides it.
        /// </summary>
        private float _mouseX;
        private float _mouseY;
        /// <summary>
        /// True until the first Ctrl+click. While true, the threshold is read as a percentage of
        /// half the plot height; afterwards it is read as a raw amplitude against
        /// SDTConstant.MaxPointVal.
        /// </summary>
        private bool blJudgeLiminalVal = true;
        /// <summary>
        /// Smallest and largest Delay that define the axis. They are set during each graph paint
        /// and read by the drawing helpers, getAllInfo and the click handler. When the two values
        /// are equal, the axis spans exactly SampleLength samples.
        /// </summary>
        private float _delayMin = 0f;
        private float _delayMax = 0f;
        /// <summary>
        /// Readout values shown by drawInfo; its Distance and VSound also drive the ruler labels in
        /// drawVScale.
        /// </summary>
        private AnaInfo _eAnaInfo = new AnaInfo();
        /// <summary>
        /// Height in pixels of the ruler band under the trace, subtracted from the plot height.
        /// </summary>
        private int _bottomRuleHeight = 20;

        private PictureBox sdtPotLeft;
        private PictureBox sdtPotRight;
        private PictureBox sdtPotGraph;
        private IContainer components = null;

        /// <summary>
        /// Null until Init; the paint and mouse handlers check it before use.
        /// </summary>
        public CSDTController Ctrller = null;

        public SDTPointWave()
        {
            InitializeComponent();
            _delayMin = _delayMax = 0f;
        }

        /// <summary>
        /// 初始化测量点波形
        /// </summary>
        /// <param name="ctrl">算法控制器</param>
        /// <param name="curpage">当前视图</param>
        public void Init(ref System.Object ctrl, Int32 curpage)
        {
            // This is a direct cast: an object of another type throws here, while null only leaves
            // the control unbound.
            Ctrller = (CSDTController)ctrl;
            if (Ctrller == null)
            {
                return;
            }
            this.CurSectNo = curpage;
            // Zeroing the pointer position hides the crosshair until the pointer moves.
            _mouseX = 0;
            _mouseY = 0;
            _eAnaInfo.MosX = _mouseX;
            _eAnaInfo.MosY = _mouseY;
            int curSectNo = this.CurSectNo;
            // The readouts start from the first point of the section, so the section must hold at
            // least one point.
            CSdtPointData psData = Ctrller.ListSectData[curSectNo].Points[0];
            // testMode 0 picks ASoundVelocity and any other value picks WSoundVelocity; the same
            // choice recurs wherever distance is derived.
            float v = psData.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            _eAnaInfo.VSound = v;
            _eAnaInfo.Time = psData.FirstTime;
            // Distance is half the path sound covers in the point's Delay, scaled by 1/10000, plus
            // half the probe diameter scaled by 0.1. For example, v 4000, Delay 20 and diameter 30
            // give 4000*20/10000*0.5 + 30*0.5*0.1 = 4 + 1.5 = 5.5, which is shown with the label
            // cm.
            _eAnaInfo.Distance = v * psData.Delay / 10000 * 0.5f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
            // Adds the one-way path up to the first-arrival sample. With FirstTimeIndex 100,
            // SampleInterval 0.4 and v 4000 that is 100*0.4*4000*0.5/10000 = 8, so 5.5 becomes
            // 13.5.
            _eAnaInfo.FirstDistance = (_eAnaInfo.Distance + psData.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * v * 0.5f / 10000);

            _eAnaInfo.High = psData.SourDepth;
            _eAnaInfo.Gain = psData.Gain;
            CSdtStandardJudge judge = Ctrller.SdtData.SdtFileData.SectData[curSectNo].StandardJudge;
            // HRCritical comes from the stored section's StandardJudge rather than from the point.
            _eAnaInfo.HRCritical = judge.HoleR;
        }

        /// <summary>
        /// Fills the same values as Init for point 0, but when no controller is bound it only
        /// clears the pointer state; _mousePos returns to -1.
        /// </summary>
        public void Reset()
        {
            _mousePos = -1f;
            _mouseX = 0f;
            _mouseY = 0f;
            if (_eAnaInfo != null && Ctrller != null)
            {
                _eAnaInfo.MosX = _mouseX;
                _eAnaInfo.MosY = _mouseY;
                int curSectNo = this.CurSectNo;
                int curk = 0;
                CSdtPointData psData = Ctrller.ListSectData[curSectNo].Points[curk];
                float v = psData.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                _eAnaInfo.VSound = v;
                _eAnaInfo.Time = psData.FirstTime;
                _eAnaInfo.Distance = v * psData.Delay / 10000 * 0.5f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
                _eAnaInfo.FirstDistance = (_eAnaInfo.Distance + psData.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * v * 0.5f / 10000);
                _eAnaInfo.High = psData.SourDepth;
                _eAnaInfo.Gain = psData.Gain;
                CSdtStandardJudge judge = Ctrller.SdtData.SdtFileData.SectData[curSectNo].StandardJudge;
                _eAnaInfo.HRCritical = judge.HoleR;
            }
        }

        /// <summary>
        /// 刷新信息区的内容
        /// </summary>
        /// <param name="tmpinfo">分析信息</param>
        public void RefreshInfoArea(ref AnaInfo tmpinfo)
        {
            if (this.Ctrller == null)
            {
                return;
            }
            // Looks up the point for the selected depths: ViewType 0 uses the section's own list,
            // and any other view uses the shared list.
            int curk = Ctrller.GetDepthIdx(this.CurSectNo, this.getCurSectSelectDepths(Ctrller.UIParam.ViewType));
            // Only a found index refreshes the values; otherwise the readouts keep their previous
            // values and only a repaint happens.
            if (curk >= 0)
            {
                CSdtPointData psData = Ctrller.ListSectData[this.CurSectNo].Points[curk];
                float v = psData.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                // CurSect is written only here among the methods that fill the readouts.
                // HRCritical is not refreshed, so it keeps the value from the last Init, Reset,
                // setAnaInfo or pointer update.
                _eAnaInfo.CurSect = this.CurSectNo;
                _eAnaInfo.VSound = v;
                _eAnaInfo.Time = psData.FirstTime;
                _eAnaInfo.Distance = v * psData.Delay / 10000 * 0.5f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
                _eAnaInfo.FirstDistance = (_eAnaInfo.Distance + psData.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * v * 0.5f / 10000);
                _eAnaInfo.High = psData.SourDepth;
                _eAnaInfo.Gain = psData.Gain;
            }
            // Runs whether or not a point was found, so the strip widths always follow the current
            // section.
            this.Repaint();
        }

        /// <summary>
        /// Unlike RefreshInfoArea, this has no null check on Ctrller, so it may only run after Init
        /// has bound a controller.
        /// </summary>
        public void setAnaInfo()
        {
            _eAnaInfo.MosX = _mouseX;
            _eAnaInfo.MosY = _mouseY;
            int curSectNo = this.CurSectNo;
            // Math.Max turns a missing index (-1) into point 0, so the readouts always describe
            // some point of the section, which therefore must not be empty.
            CSdtPointData psData = Ctrller.ListSectData[curSectNo].Points[Math.Max(0, Ctrller.GetDepthIdx(curSectNo, getCurSectSelectDepths(Ctrller.UIParam.ViewType)))];
            float v = psData.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            _eAnaInfo.VSound = v;
            _eAnaInfo.Time = psData.FirstTime;
            _eAnaInfo.Distance = v * psData.Delay / 10000 * 0.5f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
            _eAnaInfo.FirstDistance = (_eAnaInfo.Distance + psData.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * v * 0.5f / 10000);
            _eAnaInfo.High = psData.SourDepth;
            _eAnaInfo.Gain = psData.Gain;
            CSdtStandardJudge judge = Ctrller.SdtData.SdtFileData.SectData[curSectNo].StandardJudge;
            _eAnaInfo.HRCritical = judge.HoleR;
        }

        public void Repaint()
        {
            // The widths are set before the refreshes because sdtPotGraph_Paint subtracts both
            // strip widths from the control width.
            if (this.CurSectNo % 2 == 0)
            {
                this.sdtPotLeft.Width = 20;
                this.sdtPotRight.Width = 3;
            }
            else
            {
                this.sdtPotLeft.Width = 3;
                this.sdtPotRight.Width = 20;
            }
            // Refresh repaints each box at once rather than queueing an invalidation.
            this.sdtPotLeft.Refresh();
            this.sdtPotRight.Refresh();
            this.sdtPotGraph.Refresh();
        }
        //判断该点是阳性点还是阴性点
        public void JudgeCurPoint(Int32 type)
        {
            if (Ctrller?.SdtData == null) return;
            // type is passed on unchanged; nothing is repainted here.
            Ctrller.JudgeWave(type);
        }

        #region 画图
        /// <summary>
        /// Draws in this order: crosshair, threshold and zero lines, ruler, readout text, then the
        /// trace and the first-arrival marker, so later items paint over earlier ones. It also
        /// fixes _delayMin and _delayMax for this frame before any helper reads them.
        /// </summary>
        private void sdtPotGraph_Paint(object sender, PaintEventArgs e)
        {
            if (Ctrller?.SdtData == null) return;
            int curSectNo = this.CurSectNo;
            int curk = 0;
            // Nothing is drawn, not even the ruler, while the shared depth list is empty.
            if (!(Ctrller.SelectDepths.Count > 0))
            {
                return;
            }
            curk = Ctrller.GetDepthIdx(curSectNo, getCurSectSelectDepths(Ctrller.UIParam.ViewType));
            // Plot width is the control width minus both side strips, as Repaint sets them.
            int width = this.Width - sdtPotLeft.Width - sdtPotRight.Width;

            int height = this.Height - _bottomRuleHeight;
            Ctrller.UIParam.PotWaveHeight = this.Height + 3;
            float interval = Ctrller.SampleInterval;
            int sampleLength = Ctrller.PrjCfg.SampleInfo.SampleLength;
            RectangleF waveGraphRect = new RectangleF(0, 0, width, height);
            RectangleF bottomRect = new RectangleF(0, height, width, _bottomRuleHeight);

            Graphics graph = e.Graphics;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Zero means hidden. MouseMove sets a real position, and MouseLeave sets the control
            // width, which still lies above zero.
            if (_mouseX > 0)
            {
                drawMouseCross(graph, waveGraphRect, _mouseX, _mouseY);
            }

            // The trace starts at this point's own Delay; without a matched point, the section's
            // Delay from ListSectInfo is used.
            float offsetDelay = 0;
            if (curk >= 0 && curk < Ctrller.ListSectData[curSectNo].Points.Count)
            {
                offsetDelay = Ctrller.ListSectData[curSectNo].Points[curk].Delay;
            }
            else
            {
                offsetDelay = Ctrller.ListSectInfo[curSectNo].Delay;
            }

            // With BDelayNormalized, the axis covers the delay spread of every point in the
            // section and each trace is shifted right by its Delay minus the smallest Delay.
            // Otherwise the range collapses to one delay and the axis spans just SampleLength
            // samples.
            if (Ctrller.UIParam.BDelayNormalized)
            {
                calDelay();
            }
            else
            {
                if (curk >= 0 && curk < Ctrller.ListSectData[curSectNo].Points.Count)
                {
                    _delayMin = _delayMax = Ctrller.ListSectData[curSectNo].Points[curk].Delay;
                }
                else
                {
                    _delayMin = _delayMax = Ctrller.ListSectInfo[curSectNo].Delay;
                }
            }

            // There are three cases. FJudgeLiminalVal 5 before any Ctrl+click takes the section's
            // stored threshold, read as a percentage. Any other value after a Ctrl+click takes the
            // UI value, read as a raw amplitude. Every other combination draws the threshold at 0,
            // on the zero line.
            if (Ctrller.UIParam.FJudgeLiminalVal == 5 && blJudgeLiminalVal)
            {
                JudgeLiminalVal = Ctrller.CurSectData.SectInfo.JudgeLiminalVal;
            }
            else if (Ctrller.UIParam.FJudgeLiminalVal != 5 && !blJudgeLiminalVal)
            {
                JudgeLiminalVal = Ctrller.UIParam.FJudgeLiminalVal;
            }
            else
            {
                JudgeLiminalVal = 0;
            }
            drawZeroLineAndJudgeLiminalVal(graph, waveGraphRect, JudgeLiminalVal);

            drawVScale(graph, bottomRect, interval, sampleLength);

            //波形区域
            drawInfo(graph, waveGraphRect);

            // With no matched point, a flat line at mid-height is drawn instead of the trace.
            if (curk >= 0)
            {
                drawWave(graph, waveGraphRect, Ctrller.ListSectData[curSectNo].Points[curk].Data, offsetDelay, interval, sampleLength);
                drawJudge(graph, waveGraphRect, Ctrller.ListSectData[curSectNo].Points[curk].FirstAmpTime, Ctrller.ListSectData[curSectNo].Points[curk].FirstTime, interval, sampleLength);
            }
            else
            {
                Pen p = new Pen(Color.Black, 1);
                graph.DrawLine(p, 0, height / 2f, width, height / 2f);
                p.Dispose();
            }
        }

        /// <summary>
        /// Draws the separator on the strip's right edge. For sections 0 and 2 only, it adds the
        /// axis letter, centred in the area above the ruler, and the unit in the bottom 20 pixels:
        /// cm for ShowAxisType 0, us otherwise.
        /// </summary>
        private void sdtPotLeft_Paint(object sender, PaintEventArgs e)
        {
            if (Ctrller == null) return;

            int w = this.sdtPotLeft.Width;
            int h = this.sdtPotLeft.Height;
            //画笔
            using (Pen pen = new Pen(Color.Black, 1f))
            {
                //字刷
                using (SolidBrush db = new SolidBrush(Color.Black))
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        //字体
                        using (Font font = new Font("宋体", 10))
                        {
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                            //画图
                            Graphics graph = e.Graphics;
                            graph.DrawLine(pen, sdtPotLeft.Width - 1, 0, sdtPotLeft.Width - 1, sdtPotLeft.Height - 20);

                            // (h - 20) / 2 - 10 centres a 20-pixel box in the height above the
                            // ruler band; with h 220 the box starts at 90.
                            RectangleF rect = new RectangleF(0, (h - 20) / 2 - 10, 20, 20);

                            if (this.CurSectNo == 0)
                            {
                                graph.DrawString(string.Format("X"), font, db, rect, sf);
                            }
                            else if (this.CurSectNo == 2)
                            {
                                graph.DrawString(string.Format("Y"), font, db, rect, sf);
                            }
                            RectangleF rect1 = new RectangleF(0, h - 20, 20, 20);
                            if (this.CurSectNo == 0 || this.CurSectNo == 2)
                            {
                                if (Ctrller.UIParam.ShowAxisType == 0)
                                {
                                    graph.DrawString(string.Format("cm"), font, db, rect1, sf);
                                }
                                else
                                {
                                    graph.DrawString(string.Format("us"), font, db, rect1, sf);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors sdtPotLeft_Paint for sections 1 and 3, with the separator on the left edge and
        /// primed letters.
        /// </summary>
        private void sdtPotRight_Paint(object sender, PaintEventArgs e)
        {
            if (Ctrller == null) return;

            int w = this.sdtPotLeft.Width;
            int h = this.sdtPotLeft.Height;
            //画笔
            using (Pen pen = new Pen(Color.Black, 1f))
            {
                //字刷
                using (SolidBrush db = new SolidBrush(Color.Black))
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        //字体
                        using (Font font = new Font("宋体", 10))
                        {
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                            //画图
                            Graphics graph = e.Graphics;
                            graph.DrawLine(pen, 0, 0, 0, h - 20);

                            RectangleF rect = new RectangleF(0, (h - 20) / 2 - 10, 20, 20);

                            if (this.CurSectNo == 1)
                            {
                                graph.DrawString(string.Format("X'"), font, db, rect, sf);
                            }
                            else if (this.CurSectNo == 3)
                            {
                                graph.DrawString(string.Format("Y'"), font, db, rect, sf);
                            }
                            RectangleF rect1 = new RectangleF(0, h - 20, 20, 20);
                            if (this.CurSectNo == 1 || this.CurSectNo == 3)
                            {
                                if (Ctrller.UIParam.ShowAxisType == 0)
                                {
                                    graph.DrawString(string.Format("cm"), font, db, rect1, sf);
                                }
                                else
                                {
                                    graph.DrawString(string.Format("us"), font, db, rect1, sf);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion


        #region 处理数据

        /// <summary>
        /// ViewType 0 reads the per-section list in allSectDepths, and any other view reads the
        /// controller's shared SelectDepths.
        /// </summary>
        private List<float> getCurSectSelectDepths(int type)
        {
            List<float> par = new List<float>();
            if (type == 0)
            {
                par = Ctrller.allSectDepths[this.CurSectNo].SelectDepths;
            }
            else
            {
                par = Ctrller.SelectDepths;
            }
            return par;
        }

        /// <summary>
        /// Converts the pointer X stored in anainfo into a time and a distance for the current
        /// point. Time per pixel is the widened axis span divided by the plot width, and even
        /// sections measure from the right edge. A pixel that maps outside the sample range yields
        /// the stored first arrival instead, when the controller has a current point.
        /// </summary>
        private void getAllInfo(ref AnaInfo anainfo)
        {
            if (Ctrller == null || Ctrller.ListSectData == null) return;
            int curSectNo = this.CurSectNo;
            int curk = Ctrller.GetDepthIdx(curSectNo, getCurSectSelectDepths(Ctrller.UIParam.ViewType));
            float offsetDelay = 0;
            offsetDelay = _delayMin;
            bool isMerge = (Ctrller.UIParam.ViewType == 0);
            // In ViewType 0 with NeedScroll, the scroll bar width is also subtracted.
            int width = this.Width - sdtPotLeft.Width - sdtPotRight.Width;
            if (isMerge && Ctrller.UIParam.NeedScroll)
            {
                width -= Ctrller.UIParam.ScrollWitdh;
            }
            float interval = Ctrller.SampleInterval;
            int sampleLength = Ctrller.PrjCfg.SampleInfo.SampleLength;
            sampleLength += (int)((_delayMax - _delayMin) / interval);
            // Gives time units per pixel: SampleLength 1000, interval 0.4, no delay spread and
            // width 500 give 1000*0.4/500 = 0.8.
            float intevalPix = sampleLength * interval / width;
            int pos;
            // Computes the sample index under the pointer, counted from the time origin. On an odd
            // section, X 100 gives round(100*0.8/0.4) = 200; on an even section the same X gives
            // round(400*0.8/0.4) = 800.
            if (this.CurSectNo % 2 == 0)
            {
                pos = (int)Math.Round((width - anainfo.MosX) * intevalPix / interval);
            }
            else
            {
                pos = (int)Math.Round(anainfo.MosX * intevalPix / interval);
            }
            // Outside 0 to sampleLength-1 the pointer is off the trace. MouseLeave relies on this:
            // X equal to the control width maps past the last sample on odd sections and below
            // zero on even ones.
            if (pos < 0 || pos >= sampleLength)
            {
                pos = -1;
            }
            if (curk >= 0 && curk < Ctrller.ListSectData[curSectNo].Points.Count)
            {
                CSdtPointData psData = Ctrller.ListSectData[curSectNo].Points[curk];
                float v = psData.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                anainfo.Distance = v * psData.Delay / 10000 * 0.5f + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;
                //是否拖拽第一次到达的标记线
                if (pos < 0 && Ctrller.CurPointIdx >= 0)
                {
                    anainfo.Time = psData.FirstTime;
                    anainfo.FirstDistance = anainfo.Distance + psData.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * v * 0.5f * 0.0001f;
                }
                else
                {
                    if (this.CurSectNo % 2 == 0)
                    {
                        // Time adds _delayMin, matching where drawWave places the trace. With
                        // intevalPix 0.8 and X 100 on a width of 500, an even section reads 320 +
                        // _delayMin.
                        anainfo.Time = (width - anainfo.MosX) * intevalPix + offsetDelay;
                        // The added path uses only the pixel time, scaled as FirstDistance is in
                        // Init, on top of Distance, which already covers the point's Delay.
                        anainfo.FirstDistance = anainfo.Distance + (width - anainfo.MosX) * intevalPix * v * 0.5f * 0.0001f;
                    }
                    else
                    {
                        anainfo.Time = anainfo.MosX * intevalPix + offsetDelay;
                        anainfo.FirstDistance = anainfo.Distance + (anainfo.MosX) * intevalPix * v * 0.5f * 0.0001f;
                    }
                }
                anainfo.High = psData.SourDepth;
                anainfo.Gain = psData.Gain;
            }
            else
            {
                // With no matched point, the readouts are zeroed and the height shows the last
                // selected depth, or 0 when there is none.
                anainfo.Time = 0;
                anainfo.Distance = 0;
                // 0 when no depth is selected.
                anainfo.High = this.getCurSectSelectDepths(Ctrller.UIParam.ViewType).LastOrDefault();
                anainfo.AmpValue = 0;
                anainfo.Freq = 0;
                anainfo.Gain = 0;
            }
            // HRCritical goes to _eAnaInfo itself, which is the object both callers pass in.
            CSdtStandardJudge judge = Ctrller.SdtData.SdtFileData.SectData[curSectNo].StandardJudge;
            this._eAnaInfo.HRCritical = judge.HoleR;
        }

        /// <summary>
        /// Scans every point of the current section for the smallest and largest Delay; delays 12,
        /// 20 and 15 give 12 and 20. An empty controller list or empty section returns early and
        /// leaves the previous range in place.
        /// </summary>
        private void calDelay()
        {
            if (Ctrller == null || Ctrller.ListSectData.Count == 0) return;
            int curSectNo = this.CurSectNo;
            CSdtSectData sect = Ctrller.ListSectData[curSectNo];
            if (sect.Points.Count == 0)
            {
                return;
            }
            _delayMin = _delayMax = sect.Points[0].Delay;
            for (int k = 1; k < sect.Points.Count; k++)
            {
                if (_delayMin > sect.Points[k].Delay)
                {
                    _delayMin = sect.Points[k].Delay;
                }
                if (_delayMax < sect.Points[k].Delay)
                {
                    _delayMax = sect.Points[k].Delay;
                }
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// A plain click sets a time on the current point at the clicked X, and Ctrl+click sets the
        /// threshold from the clicked Y. Both need a bound controller outside the frequency view
        /// and at least one depth in the shared SelectDepths list.
        /// </summary>
        private void sdtPotGraph_MouseClick(object sender, MouseEventArgs e)
        {
            if (!(Ctrller != null && !Ctrller.UIParam.IsfreqView)) return;
            if (!(Ctrller.SelectDepths.Count > 0))
            {
                return;
            }
            //Ctrl按键按下时在PictureBox上单击鼠标后调整阳0界线
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Maps Y to a fraction of half the plot height, measured from the centre. With a
                // box height of 220 and Top 0, half the plot is 100, so Y 40 gives 1 - 40/100 =
                // 0.6, the centre gives 0, and points below the centre go negative.
                float liminalVal = 1 - 1f * (e.Y - sdtPotGraph.Top) / ((sdtPotGraph.Height - _bottomRuleHeight) / 2);
                // Cleared before the check below, so from now on the paint reads the threshold as
                // a raw amplitude even if no new value is stored.
                blJudgeLiminalVal = false;
                // A threshold of 0 is never changed by clicking.
                if (Ctrller.UIParam.FJudgeLiminalVal == 0)
                {
                    return;
                }
                liminalVal *= SDTConstant.MaxPointVal;
                // Only clicks above the centre give a positive value, and only those are stored.
                if (liminalVal > 0)
                {
                    Ctrller.UIParam.FJudgeLiminalVal = liminalVal;
                }
            }
            else
            {
                int curSectNo = this.CurSectNo;
                int curk = Ctrller.GetDepthIdx(curSectNo, getCurSectSelectDepths(Ctrller.UIParam.ViewType));
                // Uses the graph box width here, with the same scroll-bar reduction as getAllInfo.
                int width = sdtPotGraph.Width;
                float offsetDelay = 0;
                offsetDelay = _delayMin;
                if (Ctrller.UIParam.ViewType == 0 && Ctrller.UIParam.NeedScroll)
                {
                    width -= Ctrller.UIParam.ScrollWitdh;
                }
                float interval = Ctrller.SampleInterval;
                int sampleLength = Ctrller.PrjCfg.SampleInfo.SampleLength;
                sampleLength += (int)((_delayMax - _delayMin) / interval);
                float intevalPix = sampleLength * interval / width;
                if (this.CurSectNo % 2 == 0)
                {
                    // Stored as a distance from the time origin, so even sections measure from the
                    // right edge.
                    _mousePos = width - Convert.ToSingle(e.X);
                }
                else
                {
                    _mousePos = Convert.ToSingle(e.X);
                }
                sdtPotGraph.Refresh();

                // Called before the controller's time is changed.
                Ctrller.SaveOperate();

                if (curk >= 0)
                {
                    // With IsShowAmp, a click in the upper half of the control sets the
                    // first-arrival time and a click in the lower half sets the amplitude time;
                    // otherwise every click sets the first-arrival time. The time is the pixel
                    // distance times intevalPix plus _delayMin, the same mapping getAllInfo uses.
                    if (Ctrller.UIParam.IsShowAmp)
                    {
                        if (e.Y <= this.Height / 2)
                        {
                            Ctrller.SetFirstTime(curSectNo, curk, _mousePos * intevalPix + offsetDelay);
                        }
                        else
                        {
                            Ctrller.SetAmpTime(curSectNo, curk, _mousePos * intevalPix + offsetDelay);
                        }
                    }
                    else
                    {
                        Ctrller.SetFirstTime(curSectNo, curk, _mousePos * intevalPix + offsetDelay);
                    }
                }
                // Raised even when curk is negative and nothing was set.
                PotClickEvent?.Invoke(this, new PotClickEventArgs(this.CurSectNo));


            }

        }

        /// <summary>
        /// Updates the crosshair and readouts on every move; unlike the click handler, it does not
        /// require selected depths.
        /// </summary>
        private void sdtPotGraph_MouseMove(object sender, MouseEventArgs e)
        {
            if (Ctrller?.SdtData == null) return;
            _mouseX = Convert.ToSingle(e.X);
            _mouseY = Convert.ToSingle(e.Y);

            _eAnaInfo.MosX = _mouseX;
            _eAnaInfo.MosY = _mouseY;
           
            getAllInfo(ref _eAnaInfo);
            this.sdtPotGraph.Refresh();
        }

        private void sdtPotGraph_MouseLeave(object sender, EventArgs e)
        {
            if (Ctrller?.SdtData == null) return;
            if (!(Ctrller.SelectDepths.Count > 0))
            {
                return;
            }
            // Parks the crosshair at the control's own size. getAllInfo then maps this X outside
            // the sample range, so the readouts return to the stored first arrival when the
            // controller has a current point.
            _mouseX = Width;
            _mouseY = Height;
            _eAnaInfo.MosX = Width;
            // MosY receives the last selected depth rather than a pixel position.
            _eAnaInfo.MosY = getCurSectSelectDepths(Ctrller.UIParam.ViewType).Last();
            getAllInfo(ref _eAnaInfo);
            this.sdtPotGraph.Refresh();
        }
        #endregion

        #region 画图

        /// <summary>
        /// Plots data as straight segments (curve tension 0) with the origin at the left end of the
        /// vertical centre and Y pointing up. Each sample advances interval/intevalPix pixels from
        /// the trace's delay offset, and even sections mirror X. The last sample is extended by a
        /// horizontal line to the edge where the axis ends. data must hold at least one sample,
        /// since data[0] is read before the loop.
        /// </summary>
        private void drawWave(Graphics graph, RectangleF rect, List<float> data, float delay, float interval, int sampleLength)
        {
            int w = (int)rect.Width;
            int h = (int)rect.Height;
            float x = rect.X;
            float y = rect.Y;
            float intervalPix = interval;
            // The axis is widened by the section's delay spread, and the trace starts at this
            // point's delay on it, as in drawJudge and drawVScale.
            int sampleLengthPix = sampleLength + (int)((_delayMax - _delayMin) / interval);
            float intevalPix = sampleLengthPix * intervalPix / w;
            // Gives pixels per amplitude unit; MaxPointVal maps to the full plot height h, not to
            // h/2.
            float valuePix = Convert.ToSingle(h) / SDTConstant.MaxPointVal;
            Graphics p = graph;
            float drawX;
            float drawXNoTrans;
            // Offset of this trace's first sample: delay 20 with _delayMin 12 and intevalPix 0.8
            // starts 10 pixels from the time origin.
            drawX = drawXNoTrans = (delay - _delayMin) / intevalPix;
            float drawY;
            drawY = 0;
            p.TranslateTransform(x, h / 2 + y);
            // Flipping Y puts positive amplitudes above the zero line.
            p.ScaleTransform(1, -1);
            drawY = data[0] * valuePix;
            using (Pen pen = new Pen(Color.Black, 1f))
            {
                using (SolidBrush db = new SolidBrush(Color.Black))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        using (Font font = new Font("宋体", 10))
                        {
                            List<PointF> arrPoints = new List<PointF>();
                            for (int i = 0; i < data.Count; i++)
                            {
                                drawY = data[i] * valuePix;
                                if (this.CurSectNo % 2 == 0)
                                {
                                    drawX = w - drawXNoTrans;
                                    // X is clamped to the plot, so samples past the end of the
                                    // axis pile up on the edge.
                                    if (drawX < 0)
                                    {
                                        drawX = 0;
                                    }
                                }
                                else
                                {
                                    drawX = drawXNoTrans;
                                    if (drawX > w)
                                    {
                                        drawX = w;
                                    }
                                }
                                // Only the downward swing is clamped, at -h/2.
                                if (drawY < -h / 2)
                                {
                                    drawY = -h / 2;
                                }
                                arrPoints.Add(new PointF(drawX, drawY));
                                drawXNoTrans += intervalPix / intevalPix;

                            }
                            if (arrPoints.Count >= 2)
                            {
                                p.DrawCurve(pen, arrPoints.ToArray(), 0f);
                            }
                            // The tail runs from the last point to the edge where the time axis
                            // ends, at the last sample's height.
                            if (this.CurSectNo % 2 == 0)
                            {
                                if (drawX > 0)
                                {
                                    p.DrawLine(pen, drawX, drawY, 0, drawY);
                                }
                            }
                            else
                            {
                                if (drawX < w)
                                {
                                    p.DrawLine(pen, drawX, drawY, w, drawY);
                                }
                            }
                        }
                    }
                }
            }
            // Restores the identity transform so drawJudge, which runs next, draws in plain plot
            // coordinates.
            graph.ResetTransform();
        }

        /// <summary>
        /// Draws full-width and full-height lines through the pointer in CrossColor.
        /// </summary>
        private void drawMouseCross(Graphics graph, RectangleF rect, float mouseX, float mouseY)
        {
            int w = (int)rect.Width;
            int h = (int)rect.Height;
            float x = rect.X;
            float y = rect.Y;

            Pen pen = new Pen(Ctrller.UIParam.CrossColor, 1);
            graph.DrawLine(pen, mouseX + x, y, mouseX + x, h + y);
            graph.DrawLine(pen, x, mouseY + y, w + x, mouseY + y);
            pen.Dispose();
        }

        /// <summary>
        /// Draws the first-arrival marker as a vertical line in TColor, on the same widened axis
        /// and _delayMin offset as drawWave. firstT 44 with _delayMin 12 and intevalPix 0.8 lands
        /// 40 pixels from the time origin, so at w - 40 on an even section.
        /// </summary>
        private void drawJudge(Graphics graph, RectangleF rect, float firstAmp, float firstT, float interval, int sampleLength)
        {
            int w = (int)rect.Width;
            int h = (int)rect.Height;
            float x = rect.X;
            float y = rect.Y;

            Pen pen = new Pen(Ctrller.UIParam.TColor, 2);
            sampleLength += (int)((_delayMax - _delayMin) / interval);
            float xPixT;
            float intevalPix = sampleLength * interval / w;
            float offsetDelay = _delayMin;
            xPixT = (firstT - offsetDelay) / intevalPix;
            if (this.CurSectNo % 2 == 0)
            {
                graph.DrawLine(pen, w - xPixT, y, w - xPixT, h + y);
            }
            else
            {
                graph.DrawLine(pen, xPixT + x, y, xPixT + x, h + y);
            }
            pen.Dispose();
        }

        /// <summary>
        /// Draws a solid zero line through the centre and two dashed lines at plus and minus the
        /// threshold. Before any Ctrl+click the value is a percentage of half the height, so 20 on
        /// a 200-pixel plot gives 20 pixels; afterwards it is an amplitude against MaxPointVal.
        /// </summary>
        private void drawZeroLineAndJudgeLiminalVal(Graphics graph, RectangleF rect, float judgeLiminalVal)
        {
            int w = (int)rect.Width;
            int h = (int)rect.Height;
            float x = rect.X;
            float y = rect.Y;

            Pen greenPen = new Pen(Color.LightBlue, 1);
            float ampValPix;
            if (!blJudgeLiminalVal)
            {
                ampValPix = judgeLiminalVal / SDTConstant.MaxPointVal * (h / 2);
            }
            else
            {
                ampValPix = judgeLiminalVal / 100f * SDTConstant.MaxPointVal / SDTConstant.MaxPointVal * (h / 2);
            }

            greenPen.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
            graph.DrawLine(greenPen, x, h / 2f - ampValPix + y, w + x, h / 2f - ampValPix + y);
            graph.DrawLine(greenPen, x, h / 2f + ampValPix, w + x, h / 2f + ampValPix + y);
            greenPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            graph.DrawLine(greenPen, x, y + h / 2f, w + x, h / 2f + y);
            greenPen.Dispose();
        }

        /// <summary>
        /// Writes FirstDistance and Time at the top left; near the bottom it writes the height in
        /// metres (High × 0.001) and the gain.
        /// </summary>
        private void drawInfo(Graphics graph, RectangleF rect)
        {
            int w = (int)rect.Width;
            int h = (int)rect.Height;
            float x = rect.X;
            float y = rect.Y;

            SolidBrush db = new SolidBrush(Color.Blue);
            Graphics g = graph;
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Near;
            Font fTxtFont = new Font("宋体", 12, System.Drawing.FontStyle.Regular, GraphicsUnit.Pixel);
            if (_eAnaInfo != null)
            {
                RectangleF rt = new RectangleF(x + 10, y + 10, w, 25);
                g.DrawString(string.Format("L:{0:f1} cm\nT:{1:f1} μs", _eAnaInfo.FirstDistance, _eAnaInfo.Time), fTxtFont, db, rt, sf);

                //底部左侧提示信息
                rt.Y = y + h - 30;
                // Gain is 1-based: only values 1 to 10 index GainList, and otherwise the bottom
                // lines are left out.
                if (_eAnaInfo.Gain - 1 >= 0 && _eAnaInfo.Gain - 1 <= 9)
                {
                    g.DrawString(string.Format("H:{0:f2} m\nG:{1:f0} dB", _eAnaInfo.High * 0.001, ConstantVal.GainList[_eAnaInfo.Gain - 1]), fTxtFont, db, rt, sf);
                }
            }
            fTxtFont.Dispose();
            sf.Dispose();
            db.Dispose();
        }

        /// <summary>
        /// Draws the ruler: first a baseline, then a walk along the widened axis one time unit at a
        /// time, pivInPix pixels per step. It draws short ticks every showTimeInterval/5 units and
        /// long, labelled ticks every showTimeInterval units. The ticks align to absolute time
        /// because the step counter is offset by the integer part of _delayMin.
        /// </summary>
        private void drawVScale(Graphics graph, RectangleF rect, float interval, int sampleLength)
        {
            int w = (int)rect.Width;
            int h = (int)rect.Height;
            float x = rect.X;
            float y = rect.Y;

            float intervalPix = interval;
            int sampleLengthPix = sampleLength;
            sampleLengthPix += (int)((_delayMax - _delayMin) / intervalPix);
            float offsetDelay = _delayMin;
            float intevalPix = sampleLengthPix * intervalPix / w;
            Graphics g = graph;
            using (Pen unitPen = new Pen(Color.Black, 1))
            {
                using (SolidBrush db = new SolidBrush(Color.Black))
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        using (Font font = new Font("宋体", 9))
                        {
                            sf.Alignment = StringAlignment.Center;
                            int startT = (int)offsetDelay;
                            float dis = sampleLengthPix * intervalPix;
                            float startX = x;
                            float pivInPix = 1 / intevalPix; //每个时钟周期对应的像素
                            float len = 8; //刻度线长度
                            float lenReal = 4;
                            int unitPerPix = 5;
                            int showTimeInterval = 10;
                            int cur = 0;
                            // The major spacing grows with the axis span dis: 800 above 4000, 400
                            // above 2000, 200 above 1000, else 100. A span of 1200 gives major
                            // ticks every 200 units and minor ones every 40.
                            if (dis > 4000)
                            {
                                showTimeInterval = 800;
                            }
                            else if (dis > 2000)
                            {
                                showTimeInterval = 400;
                            }
                            else if (dis > 1000)
                            {
                                showTimeInterval = 200;
                            }
                            else
                            {
                                showTimeInterval = 100;
                            }
                            //上方第1条线
                            g.DrawLine(unitPen, x, y, x + w, y);
                            RectangleF rects = new RectangleF(0, len, 40, 15);
                            float lineSpace = showTimeInterval / unitPerPix * pivInPix;
                            while (startX <= w + x)
                            {
                                if ((cur + startT) % (showTimeInterval / unitPerPix) == 0)
                                {
                                    if ((cur + startT) % showTimeInterval == 0)
                                    {
                                        if (this.CurSectNo % 2 == 0)
                                        {
                                            g.DrawLine(unitPen, w - startX, y, w - startX, y + len);
                                            rects.X = w - startX;
                                            rects.Y = y + 5;
                                            string txt = "";
                                            if (Ctrller.UIParam.ShowAxisType == 0)
                                            {
                                                // In distance mode, the label is Distance plus the
                                                // one-way path for cur time units, truncated. With
                                                // Distance 5.5, VSound 4000 and cur 200 this is 5.5
                                                // + 200*0.5*4000/10000 = 45.5, shown as 45.
                                                int rulerVal = (int)(_eAnaInfo.Distance + cur * 0.5 * _eAnaInfo.VSound / 10000);
                                                txt = string.Format("{0:F0}", rulerVal);
                                            }
                                            else
                                            {
                                                // In time mode, undoing the Distance formula
                                                // recovers the point's Delay, and cur is added to
                                                // it.
                                                float pixDis = (_eAnaInfo.Distance - Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f) * 2 * 10000 / _eAnaInfo.VSound;
                                                float rulerVal = pixDis + cur;
                                                txt = string.Format("{0:F0}", rulerVal);
                                            }
                                            Size s = TextRenderer.MeasureText(txt, font);
                                            RectangleF rect2 = new RectangleF();
                                            rect2.X = rects.X - s.Width * 0.5f;
                                            rect2.Y = rects.Y;
                                            rect2.Width = s.Width;
                                            rect2.Height = rects.Height;
                                            // A label that would cross either edge of the ruler is
                                            // skipped, though its long tick is already drawn;
                                            // continue has to advance the step itself.
                                            if (rect2.X > rect.Width - rect2.Width || rect2.X < 0)
                                            {
                                                cur++;
                                                startX += pivInPix;
                                                continue;
                                            }
                                            g.DrawString(txt, font, db, rect2, sf);
                                        }
                                        else
                                        {
                                            g.DrawLine(unitPen, startX, y, startX, y + len);
                                            rects.X = startX;
                                            rects.Y = y + 5;
                                            string txt = "";
                                            if (Ctrller.UIParam.ShowAxisType == 0)
                                            {
                                                int rulerVal = (int)(_eAnaInfo.Distance + cur * 0.5 * _eAnaInfo.VSound / 10000);
                                                txt = string.Format("{0:F0}", rulerVal);
                                            }
                                            else
                                            {
                                                float pixDis = (_eAnaInfo.Distance - Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f) * 2 * 10000 / _eAnaInfo.VSound;
                                                float rulerVal = pixDis + cur;
                                                txt = string.Format("{0:F0}", rulerVal);
                                            }
                                            Size s = TextRenderer.MeasureText(txt, font);
                                            RectangleF rect2 = new RectangleF();
                                            rect2.X = rects.X - s.Width * 0.5f;
                                            rect2.Y = rects.Y;
                                            rect2.Width = s.Width;
                                            rect2.Height = rects.Height;
                                            if (rect2.X > rect.Width - rect2.Width || rect2.X < 0)
                                            {
                                                cur++;
                                                startX += pivInPix;
                                                continue;
                                            }
                                            g.DrawString(txt, font, db, rect2, sf);
                                        }

                                    }
                                    else
                                    {
                                        if (this.CurSectNo % 2 == 0)
                                        {
                                            g.DrawLine(unitPen, w - startX, y, w - startX, y + lenReal);
                                        }
                                        else
                                        {
                                            g.DrawLine(unitPen, startX, y, startX, y + lenReal);
                                        }
                                    }
                                }
                                cur++;
                                startX += pivInPix;
                            }
                        }
                    }
                }

            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the three boxes, takes their layout from the control's resources, and wires the
        /// paint handlers plus the graph box's mouse handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SDTPointWave));
            this.sdtPotLeft = new PictureBox();
            this.sdtPotRight = new PictureBox();
            this.sdtPotGraph = new PictureBox();
            ((ISupportInitialize)(this.sdtPotLeft)).BeginInit();
            ((ISupportInitialize)(this.sdtPotRight)).BeginInit();
            ((ISupportInitialize)(this.sdtPotGraph)).BeginInit();
            this.SuspendLayout();
            // 
            // sdtPotLeft
            // 
            resources.ApplyResources(this.sdtPotLeft, "sdtPotLeft");
            this.sdtPotLeft.Name = "sdtPotLeft";
            this.sdtPotLeft.TabStop = false;
            this.sdtPotLeft.Paint += new PaintEventHandler(this.sdtPotLeft_Paint);
            // 
            // sdtPotRight
            // 
            resources.ApplyResources(this.sdtPotRight, "sdtPotRight");
            this.sdtPotRight.Name = "sdtPotRight";
            this.sdtPotRight.TabStop = false;
            this.sdtPotRight.Paint += new PaintEventHandler(this.sdtPotRight_Paint);
            // 
            // sdtPotGraph
            // 
            resources.ApplyResources(this.sdtPotGraph, "sdtPotGraph");
            this.sdtPotGraph.Name = "sdtPotGraph";
            this.sdtPotGraph.TabStop = false;
            this.sdtPotGraph.Paint += new PaintEventHandler(this.sdtPotGraph_Paint);
            this.sdtPotGraph.MouseClick += new MouseEventHandler(this.sdtPotGraph_MouseClick);
            this.sdtPotGraph.MouseLeave += new EventHandler(this.sdtPotGraph_MouseLeave);
            this.sdtPotGraph.MouseMove += new MouseEventHandler(this.sdtPotGraph_MouseMove);
            // 
            // SDTPointWave
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.sdtPotGraph);
            this.Controls.Add(this.sdtPotRight);
            this.Controls.Add(this.sdtPotLeft);
            this.Name = "SDTPointWave";
            ((ISupportInitialize)(this.sdtPotLeft)).EndInit();
            ((ISupportInitialize)(this.sdtPotRight)).EndInit();
            ((ISupportInitialize)(this.sdtPotGraph)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
