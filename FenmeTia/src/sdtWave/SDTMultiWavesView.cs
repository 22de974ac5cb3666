/*
 * Shows one SDTListWave per displayed section side by side, with a shared vertical scroll bar that
 * appears only when the test depth exceeds a fixed span. Init rebuilds the panels and lays them
 * out itself, because it hides the control and resize returns while the control is hidden. The
 * scroll bar's Scroll event and this control's MouseWheel are wired to every panel, so one bar
 * scrolls them all, and Repaint moves the thumb to the last selected depth. Pot clicks from any
 * panel are raised again as this control's PotClickEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FenmeTia.sdtWave
{
  public partial class SDTMultiWavesView : UserControl
  {

    public event PotClickEventHandler PotClickEvent = null;

    private CSDTController _controller;
    private List<SDTListWave> _listWavelist;
    private int _sectCount;
    private int _maxCnt = 4;
    /// <summary>
    /// Width given to each panel, recomputed on every layout.
    /// </summary>
    private int _minWidth = 200;
    /// <summary>
    /// Depth span that fits without scrolling; it is compared with CalTestDepth after being
    /// multiplied by 1000.
    /// </summary>
    const float _fixShowPileLen = 4.1f;

    public SDTMultiWavesView()
    {
      InitializeComponent();
      _listWavelist = new List<SDTListWave>();
      DoubleBuffered = true;
    }

    /// <summary>
    /// 控件初始化
    /// </summary>
    /// <param name="ctrl"></param>
    public void Init(ref object ctrl)
    {
      _controller = (CSDTController)ctrl;

      if (_controller == null)
        return;

      // While the control is hidden, resize() returns at once, so Init does its own layout below.
      Visible = false;
      Dock = DockStyle.Fill;

      //清空SDTListWave队列
      // The old panels leave the shared scroll bar and mouse wheel, and are released.
      foreach (var old in _listWavelist)
      {
        vScrollBar.Scroll -= old.PileDefect_vScroll;
        MouseWheel -= old.PileDefect_MouseWheel;
        old.Dispose();
      }
      _listWavelist.Clear();
      WavePane.Controls.Clear();

      //重新创建SDTListWave队列
      if (_controller.UIParam.ShowSectType == 0)
      {
        _sectCount = _controller.ListSectData.Count;
        for (int i=0; i< _sectCount; i++)
        {
          var ctrlListWave = new SDTListWave();
          ctrlListWave.Init(ref ctrl, i );
          ctrlListWave.Cursor = Cursors.Default;
          _listWavelist.Add(ctrlListWave);

          WavePane.Controls.Add(ctrlListWave);
        }
      }
      else if (_controller.UIParam.ShowSectType == 1)//主斜
      {
        _sectCount = 2;
        for (int i = 0; i < _sectCount; i++)
        {
          var ctrlListWave = new SDTListWave();
          ctrlListWave.Init(ref ctrl, i);
          ctrlListWave.Cursor = Cursors.Default;
          _listWavelist.Add(ctrlListWave);

          WavePane.Controls.Add(ctrlListWave);
        }
      }
      else if (_controller.UIParam.ShowSectType == 2)//次斜
      {
        _sectCount = 2;
        for (int i = 0; i < _sectCount; i ++)
        {
          var ctrlListWave = new SDTListWave();
          ctrlListWave.Init(ref ctrl, i + 2 );
          ctrlListWave.Cursor = Cursors.Default;
          _listWavelist.Add(ctrlListWave);

          WavePane.Controls.Add(ctrlListWave);
        }
      }

      RegisterEvent();

      // No panels means nothing to lay out, and this avoids dividing by zero, as in resize().
      if (_sectCount == 0)
        return;

      //重新计算SDTListWave的宽度及位置
      vScrollBar.Maximum = 256;
      _minWidth = (_controller.SdtData.CalTestDepth() <= _fixShowPileLen * 1000) ? Width / _sectCount : (Width - vScrollBar.Width) / _sectCount;
      if (_controller.SdtData.CalTestDepth() <= _fixShowPileLen * 1000)
      {
        vScrollBar.Visible = false;
        _minWidth = Width / _sectCount;
      }
      else
      {
        vScrollBar.Visible = true;
        // Example: 600 pixels wide with two panels and a 17-pixel bar gives (600 - 17) / 2 = 291
        // each.
        _minWidth = (Width - vScrollBar.Width) / _sectCount;
        // Example: a depth of 8200 gives 4100 / 8200 * 256 = 128, so the thumb covers half the
        // bar.
        vScrollBar.LargeChange = System.Convert.ToInt32((_fixShowPileLen * 1000) / (float)_controller.SdtData.CalTestDepth() * 256);
      }

      for (var i = 0; i < _sectCount; ++i)
      {
        _listWavelist[i].Width = _minWidth;
        _listWavelist[i].Height = Height;
        _listWavelist[i].Location = new System.Drawing.Point(_listWavelist[i].Width * i, 0);
        if (_controller.UIParam.ShowSectType == 0 || _controller.UIParam.ShowSectType == 1)
        {
          _listWavelist[i].CurSectNo = i;
        }
        else
        {
          _listWavelist[i].CurSectNo = i + 2;
        }
        _listWavelist[i].Repaint();
        // Every panel listens to the same bar and wheel, and the next Init removes these handlers
        // before it disposes the panels.
        vScrollBar.Scroll += _listWavelist[i].PileDefect_vScroll;
        MouseWheel += _listWavelist[i].PileDefect_MouseWheel;
      }
    }

    public void Repaint()
    {
      for ( var i = 0; i < _sectCount; ++i ) {
        _listWavelist[i].Repaint();
      }
      // SelectDepths must hold at least one entry, because Last throws on an empty sequence.
      var testLast = _controller.SelectDepths.Last();
      var deep = _controller.SdtData.CalTestDepth();
      // With Maximum 256, the largest value a user can scroll to is 257 - LargeChange, so the
      // position is scaled into that range. Example: depth 8200, LargeChange 128 and a last depth
      // of 4.1 give 4.1 / 8.2 * 129 = 64.5, truncated to 64.
      vScrollBar.Value = (int)(testLast/(deep*0.001f)*(257 - vScrollBar.LargeChange));
    }

    private void RegisterEvent()
    {
      for ( var i = 0; i < _sectCount; ++i ) {
        _listWavelist[i].PotClickEvent += SDTListWave_PotClickEvent;
      }
    }

    //发送异常横线单击事件
    private void SDTListWave_PotClickEvent( object sender, PotClickEventArgs e )
    {
      if ( PotClickEvent != null )
        PotClickEvent( this, new PotClickEventArgs( e.SectNo ) );
    }

    private void SDTMultiWavesView_Resize( object sender, EventArgs e )
    {
      resize();
    }

    public void resize()
    {
      // Repeats the layout from Init but leaves Maximum and the event wiring as they are.
      Focus();
      //当控件为隐藏时不响应Resize事件
      if ( !Visible )
        return;

      if ( _controller == null || _sectCount == 0 )
        return;

      //重新计算SDTListWave的宽度及位置
      if (_controller.SdtData.CalTestDepth() <= _fixShowPileLen * 1000)
      {
        vScrollBar.Visible = false;
        _minWidth = Width / _sectCount;
      }
      else
      {
        vScrollBar.Visible = true;
        _minWidth = (Width - vScrollBar.Width) / _sectCount;
        vScrollBar.LargeChange = System.Convert.ToInt32((_fixShowPileLen * 1000) / (float)_controller.SdtData.CalTestDepth() * 256);
      }
      for (var i = 0; i < _sectCount; ++i)
      {
        _listWavelist[i].Width = _minWidth;
        _listWavelist[i].Height = Height;
        _listWavelist[i].Location = new System.Drawing.Point(_listWavelist[i].Width * i, 0);

        if ( _controller.UIParam.ShowSectType == 0 || _controller.UIParam.ShowSectType == 1 ) {
          _listWavelist[i].CurSectNo = i;
        } else {
          _listWavelist[i].CurSectNo = i + 2;
        }
        _listWavelist[i].Repaint();
      }
    }

    /// <summary>
    /// 此类的滚动滚轮事件
    /// </summary>
    /// <param name="val"></param>
    public void DefectScroll_VScroll(int val)
    {
      // The value must lie between the bar's Minimum and Maximum, or the scroll bar throws.
      vScrollBar.Value = val;
    }
  }
}
