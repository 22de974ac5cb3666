/*
 * Draws one section's waveforms as a vertically scrolling list, with one trace per depth row.
 * Around the traces sit a depth ruler on each side and a horizontal tick axis on top. Init must
 * run first: it stores the controller, the section number and the sound-velocity and delay values
 * that the painters read. A scroll position from 0 to 256 becomes a depth offset that every
 * depth-dependent panel reads when it repaints. A click on the graph picks a depth, stores it in
 * the controller's selection lists and raises PotClickEvent. Even section numbers draw mirrored,
 * from right to left; odd ones draw from left to right.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using BSE.Windows.Forms;
using CSLibrary;

namespace FenmeTia.sdtWave
{
    /// <summary>
    /// Carries a float position and a section number for a mouse-move notification; the constructor
    /// copies its three arguments into the public fields.
    /// </summary>
    public class MouseMoveEventArgs : EventArgs
    {
        public float xPos;
        public float yPos;
        public int curSectNo;
        public MouseMoveEventArgs(float x, float y, int sectNo)
        {
            xPos = x;
            yPos = y;
            curSectNo = sectNo;
        }
    }

    /// <summary>
    /// Wraps an AnaInfo for a click notification; the constructor argument replaces the instance
    /// created by the field initializer.
    /// </summary>
    public class MouseClickEventArgs : EventArgs
    {
        public AnaInfo EvtInfo = new AnaInfo();
        public MouseClickEventArgs(AnaInfo info)
        {
            EvtInfo = info;
        }
    }

    /// <summary>
    /// Carries the section number of the list whose graph was clicked; sdtPotGraph_MouseClick
    /// raises it with CurSectNo.
    /// </summary>
    public class PotClickEventArgs : EventArgs
    {
        public int SectNo;
        public PotClickEventArgs(int sectno)
        {
            SectNo = sectno;
        }
    }

    /// <summary>
    /// Wraps an AnaInfo for a control-click notification; the parameterless constructor keeps the
    /// fresh AnaInfo from the field initializer, and the other one replaces it.
    /// </summary>
    public class CtrlClickEventArgs : EventArgs
    {
        public AnaInfo EvtInfo = new AnaInfo();
        public CtrlClickEventArgs(AnaInfo info)
        {
            EvtInfo = info;
        }

        public CtrlClickEventArgs()
        {
        }
    }

    /// <summary>
    /// User control that lays out five picture boxes and a scrollbar and paints them from the data
    /// held by Ctrller.
    /// </summary>
    public class SDTListWave : UserControl
    {
        private VScrollBar vScrollBar1;
        private PictureBox sdtPotTop;
        private PictureBox sdtPotBottom;
        private PictureBox sdtPotRight;
        private PictureBox sdtPotLeft;
        private PictureBox sdtPotGraph;

        /// <summary>
        /// Index into Ctrller.ListSectData and allSectDepths; its parity picks the mirrored (even)
        /// or normal (odd) layout in every painter.
        /// </summary>
        public int CurSectNo { get; set; } = 0;
        /// <summary>
        /// Null until Init succeeds; each paint handler returns early while it or its SdtData is
        /// null.
        /// </summary>
        public CSDTController Ctrller = null;

        public event PotClickEventHandler PotClickEvent; //点击某点事件：光标位置

        private float TestDepth { get; set; }
        /// <summary>
        /// Depth span in metres shown in one panel height; every pixel-per-depth factor divides the
        /// panel height by it.
        /// </summary>
        private float MeterCtrlH { get; set; } = 4.1f;	//一分度长度 默认4.1

        private float _mouseX = 0, _mouseY = 0;    //鼠标的X和Y
        private float _delayMin = 0;
        private float _delayMax = 0;
        /// <summary>
        /// Distance value for the first top-axis tick, computed in Init from the first point's
        /// delay and the probe diameter.
        /// </summary>
        private float _delayDis = 0;
        private float _curVSound = 0f;

        /// <summary>
        /// Copy of vScrollBar1.Value from 0 to 256; depth offset in mm = 1000 * totalDepth *
        /// ScrollPos / 256, used only when totalDepth exceeds MeterCtrlH.
        /// </summary>
        public int ScrollPos = 0;

        private System.ComponentModel.IContainer components = null;

        public SDTListWave()
        {
            InitializeComponent();
            // The 0..256 range matches the divisor 256 in every scroll-to-depth conversion.
            vScrollBar1.Minimum = 0;
            vScrollBar1.Maximum = 256;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Expects ctrl to hold a CSDTController; a null controller leaves all state unchanged.
        /// curpage must index a section with at least one point.
        /// </summary>
        public void Init(ref object ctrl, int curpage)
        {
            Ctrller = (CSDTController)ctrl;
            if (Ctrller == null)
            {
                return;
            }
            
            CurSectNo = curpage;
          
            CSdtSectData sectData = Ctrller.ListSectData[CurSectNo];
            // Both delay bounds start at the first point's delay, so painters widen the sample
            // window by (max - min) / interval extra samples.
            _delayMin = _delayMax = sectData.Points[0].Delay;   //操作延时 _delayMin=_delayMax=delay；
            CSdtPointData point0 = Ctrller.ListSectData[CurSectNo].Points[0];
            // A testMode of 0 selects ASoundVelocity; any other value selects WSoundVelocity.
            _curVSound = point0.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity :
                                                Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            // Half of velocity times delay plus the probe diameter times 500 gives the value the
            // top axis starts counting from.
            _delayDis = _curVSound * point0.Delay * 0.5f +
                Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 1000;
            _mouseX = 0; _mouseY = 0;
            TestDepth = Ctrller.SdtData.CalTestDepth() * 0.001f;    //测试深度

            // The thumb covers the visible share of the 0..256 range, e.g. TestDepth 8.2 gives 4.1
            // / 8.2 * 256 = 128. A shorter test keeps the current LargeChange.
            if (TestDepth > MeterCtrlH)
            {
                vScrollBar1.LargeChange = Convert.ToInt32(MeterCtrlH / TestDepth * 256f);
            }
        }

        /// <summary>
        /// Needs Init first and at least one entry in Ctrller.SelectDepths, since Last() throws on
        /// an empty list.
        /// </summary>
        public void Repaint()
        {
            // Even sections put the wide ruler on the left and a 1-pixel strip on the right; odd
            // sections swap them.
            if (CurSectNo % 2 == 0)
            {
                sdtPotTop.Width = 20;
                sdtPotLeft.Width = 35;
                sdtPotRight.Width = 1;
                sdtPotBottom.Width = 25;
            }
            else
            {
                sdtPotTop.Width = 20;
                sdtPotLeft.Width = 1;
                sdtPotRight.Width = 35;
                sdtPotBottom.Width = 25;
            }

            float lastdepth = Ctrller.SelectDepths.Last();
            float totalDepth = Ctrller.SdtData.CalTestDepth();
            // Moves the thumb so the last selected depth lands in view. Example: depth 4.1 of 8200
            // mm with LargeChange 128 gives 0.5 * 129 = 64.
            vScrollBar1.Value = (int)(lastdepth / (totalDepth * 0.001f) * (257 - vScrollBar1.LargeChange));
            // Passing the scrollbar as sender makes the handler copy its value into ScrollPos and
            // repaint the depth-dependent panels.
            PileDefect_vScroll(vScrollBar1, null);
            sdtPotTop.Refresh();
            sdtPotLeft.Refresh();
            sdtPotRight.Refresh();
            sdtPotBottom.Refresh();
            sdtPotGraph.Invalidate();
            vScrollBar1.Refresh();

        }

        /// <summary>
        /// Draws the horizontal tick axis; bound spans the top panel minus both ruler widths so
        /// ticks line up over the graph.
        /// </summary>
        private void sdtPotTop_Paint(object sender, PaintEventArgs e)
        {
            if (Ctrller?.SdtData == null) return;

            RectangleF bound = new RectangleF(sdtPotLeft.Width, 0, sdtPotTop.Width - sdtPotLeft.Width - sdtPotRight.Width, sdtPotTop.Height);
            int width = (int)bound.Width;
            int height = (int)bound.Height;
            float startX = bound.X;
            float startY = bound.Y;


            float interval = Ctrller.SampleInterval;
            int sampleLength = Ctrller.PrjCfg.SampleInfo.SampleLength;
            // Extends the sample count by the delay spread converted to samples, the same as
            // DrawWave, so axis and traces share one scale.
            sampleLength += (int)((_delayMax - _delayMin) / interval);    //声时最大比最小大多少， 相当于多几个采样长度

            float delayMin = _delayMin;
            // Time per pixel; its inverse, txtVertFactor, is the pixel advance for one unit of
            // step.
            float decodeFactor = sampleLength * interval / width;

            Graphics grap = e.Graphics;

            using (Pen pen = new Pen(Color.Black, 1))
            using (SolidBrush brush = new SolidBrush(Color.Black))
            using (StringFormat formate = new StringFormat())
            using (Font font = new System.Drawing.Font("宋体", 9))
            {
                formate.Alignment = StringAlignment.Center;
                int init = (int)delayMin;

                float len = sampleLength * interval;

                float cur = startX;
                float txtVertFactor = 1.0f / decodeFactor;
                float vertTickMaxLen = 8f;
                float vertTickMinLen = vertTickMaxLen / 2f;
                int curNum = 5;
                int num = 10;

                int step = 0;
                // Picks the major tick spacing from the total span so labels stay readable.
                // Example: len 600 gives num 100, with minor ticks every 100 / 5 = 20 steps.
                if (len > 1000)
                {
                    num = 200;
                }
                else if (len > 500)
                {
                    num = 100;
                }
                else if (len > 200)
                {
                    num = 50;
                }
                else
                {
                    num = 10;
                }

                //底线
                grap.DrawLine(pen, startX, startY + height - 1, startX + width, startY + height - 1);

                RectangleF txtBound = new RectangleF(0, vertTickMaxLen, 40, 15);
                // Seeds the overlap check just outside the side where labels begin: past the right
                // edge for mirrored sections, at -40 for normal ones.
                RectangleF prevTxtBound = new RectangleF(CurSectNo % 2 == 0 ? width + startX : -40,
                                          vertTickMaxLen,
                                          40,
                                          15);
                // Walks pixel positions one step at a time; step counts units from the integer
                // part of delayMin, which offsets the tick phase.
                while (cur <= (width + startX))
                {
                    if (((step + init) % (num / curNum)) == 0)
                    {
                        if (((step + init) % num) == 0)
                        {
                            // Mirrored sections reflect cur about the axis centre, so ticks
                            // advance leftward from the right edge.
                            if (CurSectNo % 2 == 0)
                            {
                                grap.DrawLine(pen, width + 2 * startX - cur, startY + height, width + 2 * startX - cur, startY + height - vertTickMaxLen);
                                txtBound.X = startX + width - (cur - startX);
                                txtBound.Y = startY + 5;


                                // Labels go right to left here, so a new label is drawn only if it
                                // starts left of the previous one; otherwise it is skipped.
                                if (txtBound.X < (prevTxtBound.X - 1))
                                {
                                    RectangleF txtBound1 = default(RectangleF);
                                    txtBound1.X = txtBound.X - 15;
                                    txtBound1.Y = txtBound.Y;
                                    txtBound1.Width = 30;
                                    txtBound1.Height = txtBound.Height;

                                    // Each step adds half the sound velocity to the start
                                    // distance; the result is divided by 10000 and truncated to an
                                    // integer.
                                    int vLen = (int)((_delayDis + step * 0.5 * _curVSound) / 10000d);
                                    grap.DrawString(string.Format("{0}", vLen), font, brush, txtBound1, formate);
                                    prevTxtBound = txtBound1;
                                }
                            }
                            else
                            {
                                grap.DrawLine(pen, cur, startY + height, cur, startY + height - vertTickMaxLen);
                                txtBound.X = cur;
                                txtBound.Y = startY + 5;

                                // Labels go left to right, so a new label must start beyond the
                                // previous label's right edge.
                                if (txtBound.X > (prevTxtBound.X + prevTxtBound.Width))
                                {
                                    RectangleF txtBound1 = default(RectangleF);
                                    txtBound1.X = txtBound.X - 14;
                                    txtBound1.Y = txtBound.Y;
                                    txtBound1.Width = 30;
                                    txtBound1.Height = txtBound.Height;

                                    int vLen = (int)((_delayDis + step * 0.5 * _curVSound) / 10000d);
                                    grap.DrawString(string.Format("{0}", vLen), font, brush, txtBound1, formate);
                                    prevTxtBound = txtBound1;
                                }
                            }
                        }
                        else
                        {
                            // Minor ticks are half the length of major ones and carry no label.
                            if (CurSectNo % 2 == 0)
                            {
                                grap.DrawLine(pen, width + 2 * startX - cur, startY + height, width + 2 * startX - cur, startY + height - vertTickMinLen);
                            }
                            else
                            {
                                grap.DrawLine(pen, cur, startY + height, cur, startY + height - vertTickMinLen);
                            }
                        }
                    }
                    step++;
                    cur += txtVertFactor;
                }
            }

        }
        //垂直滚动条：
        public void PileDefect_vScroll(object sender, ScrollEventArgs e)
        {
            Console.WriteLine("#########################111111");
            VScrollBar curBar = sender as VScrollBar;
            if (curBar != null)
            {
                vScrollBar1.Value = curBar.Value;

                ScrollPos = vScrollBar1.Value;
                sdtPotLeft.Refresh();
                sdtPotRight.Refresh();
                sdtPotBottom.Refresh();
                sdtPotGraph.Refresh();
            }
        }

        //鼠标滚轮：
        public void PileDefect_MouseWheel(object sender, MouseEventArgs e)
        {
            if (Ctrller == null) return;
            Console.WriteLine("#########################22222");
            if (SystemInformation.MouseWheelPresent)
            {
                // When the sender is an SDTMultiWavesView, the new position is passed back to it
                // so the other view can follow the scroll.
                SDTMultiWavesView plMultiWavesView = (sender as SDTMultiWavesView);

                if (e.Delta > 0)
                {
                    if (vScrollBar1.Value <= 5)
                    {
                        vScrollBar1.Value = 0;
                    }
                    else
                    {
                        vScrollBar1.Value -= 5;
                    }
                }
                else
                {
                    // At or past the end of the scroll range the value is pinned to Maximum -
                    // LargeChange, the highest position the thumb can reach.
                    if (vScrollBar1.Value >= (vScrollBar1.Maximum - vScrollBar1.LargeChange))
                    {
                        vScrollBar1.Value = vScrollBar1.Maximum - vScrollBar1.LargeChange;
                    }
                    else
                    {
                        vScrollBar1.Value += 5;
                    }
                }
                ScrollPos = vScrollBar1.Value;
                plMultiWavesView?.DefectScroll_VScroll(ScrollPos);
                sdtPotLeft.Refresh();
                sdtPotRight.Refresh();
                sdtPotBottom.Refresh();
                sdtPotGraph.Invalidate();
            }
        }

        /// <summary>
        /// Right clicks are ignored. Other clicks turn the pointer's Y into a depth, make it the
        /// only selected depth, repaint and raise PotClickEvent.
        /// </summary>
        private void sdtPotGraph_MouseClick(object sender, MouseEventArgs e)
        {
            if (Ctrller?.SdtData == null || e.Button == MouseButtons.Right) return;

            int height = sdtPotGraph.Height;
            float totalDepth = Ctrller.SdtData.CalTestDepth() * 0.001f;

            // Pixels per metre, using the same spacing factor as DrawWave so a click maps to the
            // drawn row. Example: height 410 and factor 1 give 100 px/m.
            float factor = height / MeterCtrlH;
            factor *= Ctrller.UIParam.IListWaveSpacingFactor;
            int scrollDepth = Convert.ToInt32(1000f * (totalDepth > MeterCtrlH ? Math.Abs(totalDepth * ScrollPos / 256f) : 0));
            // Continuing the example, a scroll offset of 2000 mm and a click at Y 150 give 2 + 1.5
            // = 3.5 before FormatDepth.
            float curDepth = scrollDepth * 0.001f + e.Y / factor;
            curDepth = Ctrller.FormatDepth(CurSectNo, curDepth);
            Ctrller.SelectDepths.Clear();       //解除以前所有距离选择
            Ctrller.SelectDepths.Add(curDepth);  //重新选择

            // The per-section list gets the same single depth as the controller-wide list.
            Ctrller.allSectDepths[CurSectNo].SelectDepths.Clear();
            Ctrller.allSectDepths[CurSectNo].SelectDepths.Add(curDepth);

            sdtPotGraph.Refresh();
           
            PotClickEvent?.Invoke(this, new PotClickEventArgs(CurSectNo));
        }

        

        /// <summary>
        /// Draws the left depth ruler one millimetre per loop pass, starting at the scroll offset,
        /// with its baseline on the panel's right edge.
        /// </summary>
        private void sdtPotLeft_Paint(object sender, PaintEventArgs e)
        {
            if (Ctrller?.SdtData == null) return;

            RectangleF bound = new RectangleF(0, 0, sdtPotLeft.Width, sdtPotLeft.Height - 1);
            int width = (int)bound.Width;
            int height = (int)bound.Height;
            float startX = bound.X;
            float startY = bound.Y;

            float bigLen = 15f;
            float middleLen = 11.5f;
            float smallLen = 8f;
            int tickNum = 5;
            float tickUnit = 0.5f;

            float totalDepth = Ctrller.SdtData.CalTestDepth() * 0.001f;

            // Pixels per millimetre, from panel height and MeterCtrlH only; the spacing factor
            // used by DrawWave and the click handler is not applied.
            float decodedFactor = height / MeterCtrlH / 1000f;

            int scrollDepth = Convert.ToInt32(1000f * (totalDepth > MeterCtrlH ? Math.Abs(totalDepth * ScrollPos / 256f) : 0));

            float cur = 0;

            using (Pen pen = new Pen(Color.Black, 1))
            using (SolidBrush brush = new SolidBrush(Color.Black))
            using (StringFormat formate = new StringFormat())
            using (Font font = new System.Drawing.Font("宋体", 9))
            {
                Graphics grap = e.Graphics;
                formate.Alignment = StringAlignment.Center;
                formate.LineAlignment = StringAlignment.Center;

                grap.DrawLine(pen, startX + width - 1, startY, startX + width - 1, height);	//画右侧垂直线

                RectangleF txtBound;
                txtBound = default(RectangleF);
                while (cur < height + 1) //画左侧线条：
                {
                    // With tickUnit 0.5 and tickNum 5: every 1000 mm gets a long tick and a metre
                    // label, every 500 mm a middle tick, every 100 mm a short tick.
                    if (Math.Abs(scrollDepth % (1000f * tickUnit)) < 0.00001)	// 0.5m刻度，整米标志
                    {
                        txtBound.X = startX;
                        txtBound.Y = cur;
                        txtBound.Width = 30;
                        txtBound.Height = 15;
                        if ((scrollDepth % 1000) == 0)
                        {
                            grap.DrawString(string.Format("{0}m", scrollDepth / 1000), font, brush, txtBound, formate);

                            grap.DrawLine(pen, width - bigLen, cur, width, cur);
                        }
                        else
                        {
                            grap.DrawLine(pen, width - middleLen, cur, width, cur);
                        }
                    }
                    else if (Math.Abs(scrollDepth % (1000f * tickUnit / tickNum)) < 0.00001)	// 刻度
                    {
                        grap.DrawLine(pen, width - smallLen, cur, width, cur);
                    }
                    scrollDepth++;
                    cur += decodedFactor;
                }

            }

        }



        /// <summary>
        /// Mirror of sdtPotLeft_Paint, with the baseline at x 0 and ticks reaching right; its
        /// bounds come from sdtPotLeft's size, not sdtPotRight's.
        /// </summary>
        private void sdtPotRight_Paint(object sender, PaintEventArgs e)
        {
            if (Ctrller?.SdtData == null) return;

            RectangleF bound = new RectangleF(0, 0, sdtPotLeft.Width, sdtPotLeft.Height - 1);
            int width = (int)bound.Width;
            int height = (int)bound.Height;
            float startX = bound.X;
            float startY = bound.Y;

            float bigLen = 15f;
            float middleLen = 11.5f;
            float smallLen = 8f;
            int tickNum = 5;
            float tickUnit = 0.5f;

            float totalDepth = Ctrller.SdtData.CalTestDepth() * 0.001f;

            float decodedFactor = height / MeterCtrlH / 1000f;

            int scrollDepth = Convert.ToInt32(1000f * (totalDepth > MeterCtrlH ? Math.Abs(totalDepth * ScrollPos / 256f) : 0));

            float cur = 0;

            using (Pen pen = new Pen(Color.Black, 1))
            using (SolidBrush brush = new SolidBrush(Color.Black))
            using (StringFormat formate = new StringFormat())
            using (System.Drawing.Font font = new System.Drawing.Font("宋体", 9))
            {
                Graphics grap = e.Graphics;
                formate.Alignment = StringAlignment.Center;
                formate.LineAlignment = StringAlignment.Center;
                grap.DrawLine(pen, 0, startY, 0, height); //画左侧垂直线

                RectangleF txtBound;
                txtBound = default(RectangleF);
                while (cur < height + 1)    //画右侧线条：
                {
                    if (Math.Abs(scrollDepth % (1000f * tickUnit)) < 0.00001)	// 0.5m刻度，整米标志
                    {
                        // startX is 0, so labels are placed at the bound's right edge.
                        txtBound.X = width - startX;
                        txtBound.Y = cur;
                        txtBound.Width = 30;
                        txtBound.Height = 15;
                        if ((scrollDepth % 1000) == 0)
                        {
                            grap.DrawString(string.Format("{0}m", scrollDepth / 1000), font, brush, txtBound, formate);

                            grap.DrawLine(pen, bigLen, cur, 0, cur);
                        }
                        else
                        {
                            grap.DrawLine(pen, middleLen, cur, 0, cur);
                        }
                    }
                    else if (Math.Abs(scrollDepth % (1000f * tickUnit / tickNum)) < 0.00001)	// 刻度
                    {
                        grap.DrawLine(pen, smallLen, cur, 0, cur);
                    }
                    scrollDepth++;
                    cur += decodedFactor;
                }
            }
        }

        /// <summary>
        /// HighSpeed smoothing is chosen before DrawWave paints every visible row across the whole
        /// panel.
        /// </summary>
        private void sdtPotGraph_Paint(object sender, PaintEventArgs e)
        {
            if (Ctrller?.SdtData == null) return;

            int width = sdtPotGraph.Width;
            int height = sdtPotGraph.Height;

            Graphics grap = e.Graphics;
            grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            DrawWave(grap, 0, 0, width, height);

        }
        /// <summary>
        /// Draws one trace per gap millimetres of depth, starting at the first multiple of gap
        /// below the scroll offset. The first selected row is then redrawn thicker in red on top.
        /// </summary>
        private void DrawWave(Graphics grap, float startX, float startY, float width, float height)
        {

            float totalDepth = Ctrller.SdtData.CalTestDepth() * 0.001f;
            float interval = Ctrller.SampleInterval;
            float gap = Ctrller.Gap;
            int sampleLength = Ctrller.PrjCfg.SampleInfo.SampleLength;
            // Same widened sample count as the top axis, so both use one time-per-pixel scale.
            sampleLength = (int)(sampleLength + (_delayMax - _delayMin) / interval);

            // Pixels per metre, stretched by IListWaveSpacingFactor; unitDepthLen is pixels per
            // millimetre and step is the pixel height of one row.
            float factor = height / MeterCtrlH;
            factor *= Ctrller.UIParam.IListWaveSpacingFactor;               //间隔倍数，波形拉伸
            float unitDepthLen = factor / 1000f;

            //卷动位置：
            int scrollDepth = Convert.ToInt32(1000f * (totalDepth > MeterCtrlH ? Math.Abs(totalDepth * ScrollPos / 256f) : 0));

            float step = gap * unitDepthLen;
            float initStart = gap - scrollDepth % gap;
            // A row's baseline is top + step, so the first baseline lands at unitDepthLen *
            // initStart pixels, the first multiple of gap below the view top. For example, gap 100
            // with scrollDepth 1234 puts it 66 mm down.
            float top = unitDepthLen * initStart - step;
            float decodeFactor = (sampleLength * interval) / width;
            // Scales a sample so that an amplitude of half MaxPointVal reaches half of
            // IListEachWaveHeight away from the row baseline.
            float decodedVertFactor = Ctrller.UIParam.IListEachWaveHeight / 2 / (SDTConstant.MaxPointVal / 2f);

            // Depth in metres of the first drawn row, matching the first baseline placed by top.
            float drawSecond = scrollDepth * 0.001f + initStart * 0.001f;
            float selectSec, selStart;
            Pen papen = new Pen(Color.Black, 0.1f);
            selectSec = 0;
            selStart = 0;
            bool firstSelDraw = true;
            // Rows continue until one passes the view bottom, scroll offset plus MeterCtrlH, with
            // 1 mm of tolerance.
            while (drawSecond <= scrollDepth * 0.001f + MeterCtrlH + 0.001)
            {
                // Only the first row found in SelectDepths is marked: firstSelDraw is cleared, and
                // its depth and top are kept for the redraw after the loop.
                if (firstSelDraw == true && Ctrller.FindDepthInSelect(drawSecond, Ctrller.SelectDepths) >= 0)
                {
                    papen.Color = Color.Red;
                    papen.Width = 1;
                    selectSec = drawSecond;
                    selStart = top;
                    firstSelDraw = false;
                }
                else
                {
                    papen.Color = Color.Black;
                    papen.Width = 0.1f;
                }

                // Depths with no stored point are skipped, but the depth and top still advance so
                // later rows stay aligned.
                int curIdx = Ctrller.GetDepthIdx(CurSectNo, drawSecond);
                if (curIdx < 0)
                {
                    drawSecond += gap * 0.001f;
                    top += step;
                    continue;
                }

                CSdtSectData pData = Ctrller.ListSectData[CurSectNo];
                CSdtPointData point = pData.Points[curIdx];

                // Pixels per sample; dData starts one sample in from the edge and grows by this
                // amount per sample.
                float curDecodedFactor = interval / decodeFactor;
                float curDecodedVertFactor = decodedVertFactor;

                float dData = interval / decodeFactor;
                // point.Data must hold at least one sample. Each sample is offset from the row
                // baseline at top + step.
                float height1 = point.Data[0] * curDecodedVertFactor + top + step;

                // A flat lead-in from the starting edge to the first sample, at the baseline.
                if (dData > 0)
                {
                    #region mode-1-white space
                    if (CurSectNo % 2 == 0)
                    {
                        grap.DrawLine(papen, width, top + step, width - dData, top + step);
                    }
                    else
                    {
                        grap.DrawLine(papen, 0, top + step, dData, top + step);
                    }
                    #endregion
                }

                //画波形：

                List<PointF> points = new List<PointF>();
                PointF pf;
                // Mirrored sections measure X from the right edge and clamp it at 0; normal
                // sections measure from the left.
                if (CurSectNo % 2 == 0)
                {
                    pf = new PointF(width - dData, height1);
                }
                else
                {
                    pf = new PointF(dData, height1);
                }

                points.Add(pf);
                for (int j = 0; j < point.Data.Count; j++)
                {
                    dData += curDecodedFactor;
                    height1 = point.Data[j] * curDecodedVertFactor + top + step;
                    pf.X = CurSectNo % 2 == 0 ? (width - dData) > 0 ? (width - dData) : 0 : dData;
                    pf.Y = height1;
                    // Only even-indexed samples are kept as curve points, halving the point count
                    // passed to DrawCurve.
                    if (j % 2 == 0)
                    {
                        points.Add(pf);
                    }
                }
                if (points.Count >= 2)
                {
                    grap.DrawCurve(papen, points.ToArray());
                }

                // When the samples end before the far edge, a flat line at the last sample's
                // height fills the rest of the row.
                if (dData < width)
                {
                    if (CurSectNo % 2 == 0)
                    {
                        grap.DrawLine(papen, 0, height1, width - dData, height1);
                    }
                    else
                    {
                        grap.DrawLine(papen, dData, height1, width, height1);
                    }
                }

                // Advances by gap mm in depth and by step pixels on screen so the next row's
                // baseline matches its depth.
                drawSecond += gap * 0.001f;
                top += step;
            }

            // The highlight redraw uses a 2-pixel red pen over the thin red row already drawn in
            // the loop.
            papen.Color = Color.Red;
            papen.Width = 2;

            int depthIdx = firstSelDraw ? -1 : Ctrller.GetDepthIdx(CurSectNo, selectSec);
            // A negative index means no selected row is in view or no point at selectSec, so the
            // pen is released and no highlight is drawn.
            if (depthIdx < 0)
            {
                papen.Dispose();
                return;
            }
            {
                // Repeats the row drawing at selStart. Here every third sample becomes a curve
                // point and mirrored X values are not clamped at 0.
                CSdtSectData pData = Ctrller.ListSectData[CurSectNo];
                CSdtPointData point = pData.Points[depthIdx];

                float curDecodedFactor = interval / decodeFactor;
                float curDecodedVertFactor = decodedVertFactor;

                float dData = interval / decodeFactor;
                float height1 = point.Data[0] * curDecodedVertFactor + selStart + step;

                if (dData > 0)
                {
                    #region mode-1-white space
                    if (CurSectNo % 2 == 0)
                    {
                        grap.DrawLine(papen, width, selStart + step, width - dData, selStart + step);
                    }
                    else
                    {
                        grap.DrawLine(papen, 0, selStart + step, dData, selStart + step);
                    }
                    #endregion
                }

                //画波形：

                List<PointF> points = new List<PointF>();
                PointF pf;
                if (CurSectNo % 2 == 0)
                {
                    pf = new PointF(width - dData, height1);
                }
                else
                {
                    pf = new PointF(dData, height1);
                }

                points.Add(pf);
                for (int j = 0; j < point.Data.Count; j++)
                {
                    dData += curDecodedFactor;
                    height1 = point.Data[j] * curDecodedVertFactor + selStart + step;
                    pf.X = CurSectNo % 2 == 0 ? width - (dData) : dData;
                    pf.Y = height1;
                    if (j % 3 == 0)
                    {
                        points.Add(pf);
                    }
                }
                if (points.Count >= 2)
                {
                    grap.DrawCurve(papen, points.ToArray());
                }

                if (dData < width)
                {
                    if (CurSectNo % 2 == 0)
                    {
                        grap.DrawLine(papen, 0, height1, width - dData, height1);
                    }
                    else
                    {
                        grap.DrawLine(papen, dData, height1, width, height1);
                    }
                }
            }

            // The pen was created with new in this method, so it is disposed on this exit as on
            // the early return.
            papen.Dispose();
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, then defers to UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: layout comes from resources. Paint handlers are attached to the top,
        /// left, right and graph boxes but not to sdtPotBottom; sdtPotGraph also gets MouseClick.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDTListWave));
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.sdtPotTop = new System.Windows.Forms.PictureBox();
            this.sdtPotBottom = new System.Windows.Forms.PictureBox();
            this.sdtPotRight = new System.Windows.Forms.PictureBox();
            this.sdtPotLeft = new System.Windows.Forms.PictureBox();
            this.sdtPotGraph = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotGraph)).BeginInit();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            resources.ApplyResources(this.vScrollBar1, "vScrollBar1");
            this.vScrollBar1.Name = "vScrollBar1";
            // 
            // sdtPotTop
            // 
            resources.ApplyResources(this.sdtPotTop, "sdtPotTop");
            this.sdtPotTop.Name = "sdtPotTop";
            this.sdtPotTop.TabStop = false;
            this.sdtPotTop.Paint += new System.Windows.Forms.PaintEventHandler(this.sdtPotTop_Paint);
            // 
            // sdtPotBottom
            // 
            resources.ApplyResources(this.sdtPotBottom, "sdtPotBottom");
            this.sdtPotBottom.Name = "sdtPotBottom";
            this.sdtPotBottom.TabStop = false;
            // 
            // sdtPotRight
            // 
            resources.ApplyResources(this.sdtPotRight, "sdtPotRight");
            this.sdtPotRight.Name = "sdtPotRight";
            this.sdtPotRight.TabStop = false;
            this.sdtPotRight.Paint += new System.Windows.Forms.PaintEventHandler(this.sdtPotRight_Paint);
            // 
            // sdtPotLeft
            // 
            resources.ApplyResources(this.sdtPotLeft, "sdtPotLeft");
            this.sdtPotLeft.Name = "sdtPotLeft";
            this.sdtPotLeft.TabStop = false;
            this.sdtPotLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.sdtPotLeft_Paint);
            // 
            // sdtPotGraph
            // 
            resources.ApplyResources(this.sdtPotGraph, "sdtPotGraph");
            this.sdtPotGraph.Name = "sdtPotGraph";
            this.sdtPotGraph.TabStop = false;
            this.sdtPotGraph.Paint += new System.Windows.Forms.PaintEventHandler(this.sdtPotGraph_Paint);
            this.sdtPotGraph.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sdtPotGraph_MouseClick);
            // 
            // SDTListWave
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sdtPotGraph);
            this.Controls.Add(this.sdtPotLeft);
            this.Controls.Add(this.sdtPotRight);
            this.Controls.Add(this.sdtPotBottom);
            this.Controls.Add(this.sdtPotTop);
            this.Controls.Add(this.vScrollBar1);
            this.DoubleBuffered = true;
            this.Name = "SDTListWave";
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdtPotGraph)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
