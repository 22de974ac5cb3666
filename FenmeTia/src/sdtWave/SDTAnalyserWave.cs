/*
 * Shows measurement results for a hole or trench wall. A header picture box is painted with
 * project and summary values, and a tab control holds one curve chart per section plus a single
 * horizontal-deviation chart. Init takes a controller, rebuilds the charts from its section list,
 * initializes and repaints them, and then subscribes to their click events. A click on a curve
 * chart refreshes every curve's side info and re-raises the event from this control. A click on
 * the deviation chart refreshes only that chart. Loops find the charts by index in the tab pages'
 * Controls collections, so those collections must hold only the charts, in the order they were
 * created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FenmeTia.sdtWave
{
    //控制相关
    public partial class SDTAnalyserWave : UserControl
    {
        private CSDTController _controller = null;
        /// <summary>
        /// Kept in the same order as tabHolewall.Controls, so index i names the same chart in both.
        /// </summary>
        List<SDTAnalyserCurve> _imageCurvelist;//波形图
        SDTAnalyserHDV _imageHDV;//水平偏斜图
        /// <summary>
        /// Cached from the controller at Init; every later loop uses this count, not the list's, so
        /// it is 0 until Init runs and Repaint then does nothing.
        /// </summary>
        int _sectCount;//剖面数量

        //上个图形区的右侧是 信息框
        AnaInfo _infoarea = new AnaInfo();

        //当前剖面序号
        private int CurSect = 2;

        /// <summary>
        /// 关键类实例化
        /// </summary>
        public SDTAnalyserWave()
        {
            InitializeComponent();
            _imageCurvelist = new List<SDTAnalyserCurve>();
            // Created here so Init can dispose the previous deviation chart without a null check,
            // even on its first call.
            _imageHDV = new SDTAnalyserHDV();
        }

        /// <summary>
        /// 初始化( 一开始就确定了形态数量 )
        /// </summary>
        /// <param name="ctrl"></param>
        public void Init(ref object ctrl)
        {
            // A null argument gives a null controller and the early return below; an object of
            // another type makes the cast throw.
            this._controller = (CSDTController)ctrl;
            if (_controller == null)
                return;

            #region 初始化信息区
            {
                // The header painter divides this height into five rows: (190 - 10) / 5 = 36
                // pixels each.
                pbAnalysisInfo.Height = 190;
                pbAnalysisInfo.Visible = true;
                tabAnalysisWave.Visible = true;
                //赋值图列表
                //清空现有的位图列表
                // Disposing an old chart also takes it off the tab, so Controls[i] below is the new one.
                foreach (SDTAnalyserCurve old in _imageCurvelist)
                {
                    old.Dispose();
                }
                // Emptied before rebuilding, so RegisterEvent later subscribes only to the new
                // charts.
                _imageCurvelist.Clear();

                //有几个位图取决于有几个剖面
                _sectCount = _controller.ListSectData.Count;//剖面数量
                //增加位图
                for (int i = 0; i < _sectCount; i++)
                {
                    SDTAnalyserCurve img = new SDTAnalyserCurve();//用户控件的image
                    // Added before the init loop below, which reads the chart back from the tab
                    // page by index rather than from the list.
                    this.tabHolewall.Controls.Add(img);
                    img.Cursor = System.Windows.Forms.Cursors.Default;
                    _imageCurvelist.Add(img);
                }

                // 逐一初始化图形对象的各自参数
                for (int i = 0; i < _sectCount; i++)
                {
                    //用户控件
                    SDTAnalyserCurve img = (SDTAnalyserCurve)tabHolewall.Controls[i];
                    // Init runs before sizing and Repaint, so the chart has its controller and
                    // section index before it draws.
                    img.Init(ref ctrl, i);
                    // Integer division splits the page evenly: a 900-pixel page with 3 sections
                    // gives 300-pixel charts at x = 0, 300 and 600. Any remainder is left as an
                    // empty strip on the right.
                    img.Width = tabHolewall.Width / this._sectCount;
                    img.Height = tabHolewall.Height;
                    img.Location = new Point(img.Width * i, 0);//用户控件的位置
                    //剖面序号 
                    img.CurSectNo = i;
                    img.Repaint();
                }

                //初始化水平偏斜图列表
                _imageHDV.Dispose();
                // Disposing the old chart just above removes it from tabHDV, so Controls[0] below
                // refers to this new one.
                SDTAnalyserHDV hdv = new SDTAnalyserHDV();
                hdv.Location = new Point(0, 0);
                hdv.Margin = new Padding(0, 0, 0, 0);
                hdv.Dock = System.Windows.Forms.DockStyle.Fill;
                hdv.Cursor = System.Windows.Forms.Cursors.Default;
                hdv.Width = tabHDV.Width;
                hdv.Height = tabHDV.Height;
                this.tabHDV.Controls.Add(hdv);
                this._imageHDV = hdv;
                // 逐一初始化图形对象的各自参数
                {
                    //选取水平偏斜控件
                    SDTAnalyserHDV imgTemp = (SDTAnalyserHDV)tabHDV.Controls[0];
                    //初始化水平偏斜控件
                    imgTemp.Init(ref ctrl);
                    //控件内容需要依赖图形控件,这里的计算方法与图形控件保持一致
                    imgTemp.Repaint();
                }
                // Repainted last, after the controller is set, because the header reads the
                // controller's data.
                pbAnalysisInfo.Invalidate();
                //注册事件
                RegisterEvent();
            }
            #endregion 初始化信息区
        }

        /// <summary>
        /// 重画控件
        /// </summary>
        public void Repaint()
        {
            //最先绘制 信息区
            pbAnalysisInfo.Invalidate();//最先绘制信息区

            // Only repaints the curve charts; the deviation chart is left as it is.
            for (int i = 0; i < _sectCount; i++)
            {
                SDTAnalyserCurve img = (SDTAnalyserCurve)tabHolewall.Controls[i];

                img.Repaint();   //根据剖面号刷新图形
            }


        }

        /// <summary>
        /// 重绘头部区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pbAnalysisInfo_Paint(object sender, PaintEventArgs e)
        {
            //控件绘制区域
            Rectangle rcClient = new Rectangle(5, 5, this.Width - 10, pbAnalysisInfo.Height - 10);
            //信息区高低
            int iInfoHeight = (pbAnalysisInfo.Height - 10) / 5;
            // Quarter-width columns for rows two and three: a client width of 800 gives 200 per
            // column.
            int iInfoWidth = rcClient.Width / 4;
            {
                //笔、画刷及颜色
                using (var pen = new Pen(Color.Black, 1.0f))
                using (var pen1 = new Pen(Color.Red, 1.0f))
                using (var bsh = new SolidBrush(Color.Black))
                using (var sft = new StringFormat())
                using (var font = new Font("宋体", 10))
                using (var fontTitle = new Font("宋体", 12))
                {
                    var g = e.Graphics;
                    //绘制边框
                    g.DrawRectangle(pen, rcClient);

                    //工程信息
                    #region 信息区
                    {
                        //标题
                        rcClient.Height = iInfoHeight;
                        // The title row is centered both ways; the label rows after it switch to
                        // left alignment, with vertical centering kept.
                        sft.Alignment = StringAlignment.Center;
                        sft.LineAlignment = StringAlignment.Center;
                        g.DrawString("成孔成槽测量结果", fontTitle, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Left, rcClient.Bottom, rcClient.Right, rcClient.Bottom);

                        //桩孔信息
                        sft.Alignment = StringAlignment.Near;
                        // Each row moves rcClient down by one row height, so the rows must be
                        // drawn in this order.
                        rcClient.Y += iInfoHeight;
                        rcClient.Width = iInfoWidth * 2;
                        g.DrawString(String.Format("设计深度：{0}m", _controller.PrjCfg.JobInfo.HoleDepth), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);

                        rcClient.X += iInfoWidth * 2;
                        // The test depth is scaled by 0.001 and printed with two decimals as
                        // metres, beside the design depth in the left half.
                        g.DrawString(string.Format("测量深度：{0:F2}m", this._controller.SdtData.CalTestDepth() * 0.001f), font, bsh, rcClient, sft);

                        //垂直度、槽长、槽段
                        rcClient.X = 5;
                        // Reset to full width so the separator spans the whole box before the next
                        // row starts.
                        rcClient.Width = this.Width - 10;
                        g.DrawLine(pen, rcClient.Left, rcClient.Bottom, rcClient.Right, rcClient.Bottom);
                        rcClient.Y += iInfoHeight;
                        rcClient.Width = iInfoWidth * 4;
                        // Verticality is computed from the first point of the first section down
                        // to the test depth, both scaled by 0.001. This needs at least one section
                        // with at least one point.
                        g.DrawString(String.Format("垂直度：{0:F2}%", _controller.SdtData.calcVerticality(_controller.ListSectData[0].Points[0].SourDepth * 0.001f, this._controller.SdtData.CalTestDepth() * 0.001f)), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Left, rcClient.Bottom, rcClient.Right, rcClient.Bottom);

                        // Recomputed from four of the old columns to make five table columns: 4 *
                        // 200 = 800, and 800 / 5 = 160. Rounding can leave a few pixels at the
                        // right edge.
                        iInfoWidth = rcClient.Width / 5; //5列大小一来看来是不是更均匀些
                        rcClient.Y += iInfoHeight;
                        rcClient.Width = iInfoWidth;
                        // The first header cell is left blank, so the row label below sits under
                        // an empty heading.
                        g.DrawString(string.Format("", 50), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        rcClient.X += iInfoWidth;
                        g.DrawString(string.Format("设计值"), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        rcClient.X += iInfoWidth;
                        g.DrawString(string.Format("平均值"), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        rcClient.X += iInfoWidth;
                        g.DrawString(string.Format("最大值"), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        rcClient.X += iInfoWidth;
                        g.DrawString(string.Format("最小值"), font, bsh, rcClient, sft);
                        // X and width go back to full span only for the separator; the next row
                        // shrinks the width again and starts from X = 5.
                        rcClient.X = 5;
                        rcClient.Width = this.Width - 10;
                        g.DrawLine(pen, rcClient.Left, rcClient.Bottom, rcClient.Right, rcClient.Bottom);

                        rcClient.Y += iInfoHeight;
                        rcClient.Width = iInfoWidth;
                        // The row label is centered and the values are left-aligned, so alignment
                        // is switched back just after it.
                        sft.Alignment = StringAlignment.Center;
                        g.DrawString(string.Format("孔(槽)径"), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        sft.Alignment = StringAlignment.Near;
                        rcClient.X += iInfoWidth;
                        // The design diameter is multiplied by 1000 and the average aperture
                        // likewise, while the maximum and minimum are printed as returned.
                        g.DrawString(string.Format("{0:F0} mm", _controller.PrjCfg.JobInfo.PileD * 1000), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        rcClient.X += iInfoWidth;
                        g.DrawString(string.Format("{0:F0} mm", _controller.SdtData.CalAperture() * 1000), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        rcClient.X += iInfoWidth;
                        g.DrawString(string.Format("{0:F0} mm", _controller.SdtData.CalMaxAperture()), font, bsh, rcClient, sft);
                        g.DrawLine(pen, rcClient.Right, rcClient.Top, rcClient.Right, rcClient.Bottom);
                        rcClient.X += iInfoWidth;
                        g.DrawString(string.Format("{0:F0} mm", _controller.SdtData.CalMinAperture()), font, bsh, rcClient, sft);
                    }
                    #endregion 信息区
                }

            }
        }

        /// <summary>
        /// 刷新信息区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RefreshInfoArea(Object sender, MouseClickEventArgs e)
        {

            //刷新头部信息
            pbAnalysisInfo.Invalidate();
            // TabPages[0] is tabHolewall, because the designer adds it to the tab control first.
            if (tabAnalysisWave.SelectedTab == tabAnalysisWave.TabPages[0])
            {
                //先设置剖面图的右侧信息区
                for (int i = 0; i < _sectCount; i++)
                {
                    // Side info is set before Repaint so the redraw shows the updated values.
                    SDTAnalyserCurve img = (SDTAnalyserCurve)tabHolewall.Controls[i];
                    //绘制右侧信息区
                    img.setAnaInfo();
                    //重绘图形
                    img.Repaint();   //根据剖面号刷新图形
                }
            }
            else
            {
                //先设置剖面图的右侧信息区
                SDTAnalyserHDV img = (SDTAnalyserHDV)tabHDV.Controls[0];
                //绘制右侧信息区
                img.setAnaInfo();
                //重绘图形
                img.Repaint();   //根据剖面号刷新图形
            }

        }

        #region SDTAnalyserWave自有事件
        /// <summary>
        /// 转发右侧信息区的事件
        /// </summary>
        public event MouseClickEventHandler MouseClickEvent;

        /// <summary>
        /// 波形图右侧信息区的鼠标单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SDTAnalyserWave_MouseClick(object sender, MouseClickEventArgs e)
        {
            //转发并包装一次事件POST
            {
                //先刷新自有控件
                for (int i = 0; i < _sectCount; i++)
                {
                    // Every curve chart is refreshed, not only the one that was clicked, so all
                    // sections show the same state.
                    SDTAnalyserCurve img = (SDTAnalyserCurve)tabHolewall.Controls[i];
                    //绘制右侧信息区
                    img.setAnaInfo();
                    //重绘图形
                    img.Repaint();   //根据剖面号刷新图形
                }
            }
            // The event is re-raised only when someone has subscribed, with this control as sender
            // and a new args object that carries over EvtInfo.
            if (this.MouseClickEvent != null)
            {
                MouseClickEventArgs evtArgs = new MouseClickEventArgs(e.EvtInfo);
                MouseClickEvent(this, evtArgs);
            }
        }


        /// <summary>
        /// Unlike curve clicks, deviation-chart clicks are handled here and not forwarded through
        /// MouseClickEvent.
        /// </summary>
        private void SDTAnalyserHDV_MouseClick(object sender, MouseClickEventArgs e)
        {
            //先刷新自有控件
            //先设置剖面图的右侧信息区
            SDTAnalyserHDV img = (SDTAnalyserHDV)tabHDV.Controls[0];
            //绘制右侧信息区
            img.setAnaInfo();
            //重绘图形
            img.Repaint();   //根据剖面号刷新图形

        }
        #endregion SDTAnalyserWave自有事件

        #region 事件传递
        /// <summary>
        /// 注册子控件的事件
        /// </summary>
        private void RegisterEvent()
        {
            //传递波形图上的信息区的事件
            for (int i = 0; i < _sectCount; i++)
            {
                // Indexes the list rather than Controls; both hold the same charts after Init.
                this._imageCurvelist[i].MouseClickEvent += SDTAnalyserWave_MouseClick;
            }

            // Subscribes the chart created in Init; the chart built in the constructor is disposed
            // first and never subscribed.
            this._imageHDV.MouseClickEvent += SDTAnalyserHDV_MouseClick;
        }
        #endregion 事件传递
    }
}
