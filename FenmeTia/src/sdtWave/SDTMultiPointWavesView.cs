/*
 * Lays out one SDTPointWave per displayed section across the control, using the same section
 * choice as the other multi-section views: all sections, sections 0 and 1, or sections 2 and 3.
 * Init rebuilds the waves and then raises ResizeEvent, whose handler, attached by RegisterEvent,
 * sizes and numbers them; the same layout runs on every Resize while the control is visible. Pot
 * clicks from any wave are raised again as this control's PotClickEvent, and click info is pushed
 * into every wave.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenmeTia.sdtWave
{
  public partial class SDTMultiPointWavesView : UserControl
  {
    public class CtrlSizeEventArgs : EventArgs
    {
      public CtrlSizeEventArgs():base()
      {
      }
    };

    public delegate void CtrlSizeEventHandler(object sender, CtrlSizeEventArgs e);
    public event CtrlSizeEventHandler ResizeEvent = null;
    public event PotClickEventHandler PotClickEvent = null;

    private CSDTController _controller;
    private List<SDTPointWave> _pointWavelist;
    private int _sectCount;

    public SDTMultiPointWavesView()
    {
      InitializeComponent();

      _pointWavelist = new List<SDTPointWave>();
    }

    /// <summary>
    /// 控件初始化
    /// </summary>
    /// <param name="ctrl"></param>
    public void Init( ref object ctrl )
    {
      _controller = (CSDTController) ctrl;

      if ( _controller == null )
        return;

      //清空SDTPointWave队列
      _pointWavelist.Clear();

      PointWavePane.Controls.Clear();

      //重新创建SDTPointWave队列
      if ( _controller.UIParam.ShowSectType == 0 ) {
        _sectCount = _controller.ListSectData.Count;
      } else if ( _controller.UIParam.ShowSectType == 1 || _controller.UIParam.ShowSectType == 2 ) {
        _sectCount = 2;
      }
      // For ShowSectType 2, wave i is initialised with section i + 2, so the waves show sections 2
      // and 3.
      for ( var i = 0; i < _sectCount; i++ ) {
        var ctrlListWave = new SDTPointWave();
        if ( _controller.UIParam.ShowSectType == 0 || _controller.UIParam.ShowSectType == 1 ) {
          ctrlListWave.Init( ref ctrl, i );
        } else {
          ctrlListWave.Init( ref ctrl, i + 2 );
        }
        ctrlListWave.Cursor = Cursors.Default;
        _pointWavelist.Add( ctrlListWave );

        PointWavePane.Controls.Add( ctrlListWave );
      }

      // RegisterEvent must run before ResizeEvent is raised, because it attaches FormResizeEvent,
      // which does the layout.
      RegisterEvent();

      //重新计算SDTPointWave的宽度及位置
      if (ResizeEvent!=null)
      {
        ResizeEvent( this, new CtrlSizeEventArgs() );
      }
    }


    public void Repaint()
    {
      for (var i=0; i<_sectCount;++i)
      {
        _pointWavelist[i].setAnaInfo();
        _pointWavelist[i].Repaint();
      }
    }

    public void sRepaint(int sectNo)
    {

      // In ShowSectType 2 the waves hold sections 2 and 3 at indices 0 and 1, so the section
      // number is taken modulo 2: section 3 maps to index 1.
      if ( _controller.UIParam.ShowSectType == 2 )
        sectNo = sectNo % 2;

      // A fresh AnaInfo is passed here rather than any click info.
      AnaInfo  anaInfo = new AnaInfo();
      _pointWavelist[sectNo].RefreshInfoArea( ref anaInfo );
    }

    

    private void SDTMultiPointWavesView_Resize( object sender, EventArgs e )
    {
      Focus();

      //当控件为隐藏时不响应Resize事件
      if ( !Visible )
        return;

      // Returns before Init has run or when there are no waves, which also keeps the division by
      // _sectCount below from dividing by zero.
      if ( _controller == null || _sectCount == 0 )
        return;

      //重新计算SDTPointWave的宽度及位置
      for ( var i = 0; i < _sectCount; ++i ) {
        // Each wave gets Width / _sectCount pixels; at 346 wide with two waves that is 173 each,
        // at x = 0 and 173.
        _pointWavelist[i].Width = Width / _sectCount;
        _pointWavelist[i].Height = Height;
        _pointWavelist[i].Location = new System.Drawing.Point( _pointWavelist[i].Width * i, 0 );
        if ( _controller.UIParam.ShowSectType == 0 || _controller.UIParam.ShowSectType == 1 ) {
          _pointWavelist[i].CurSectNo = i;
        } else {
          _pointWavelist[i].CurSectNo = i + 2;
        }
        _pointWavelist[i].Repaint();
      }
    }

    /// <summary>
    /// 显示鼠标点悬跳刷新波形区波头显示
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void RefreshInfoArea( object sender, MouseClickEventArgs e )
    {
      for ( var i = 0; i < _sectCount; i++ ) {
        // The same EvtInfo is passed by reference to every wave in turn.
        _pointWavelist[i].RefreshInfoArea( ref e.EvtInfo );
      }
    }

    //发送异常横线单击事件
    private void SDTPointWave_PotClickEvent( object sender, PotClickEventArgs e )
    {
      // Only the section number is carried over into the new arguments.
      if ( PotClickEvent != null )
        PotClickEvent( this, new PotClickEventArgs( e.SectNo ) );
    }

    //窗口Resize事件
    private void FormResizeEvent( object sender, CtrlSizeEventArgs e )
    {
      SDTMultiPointWavesView_Resize( sender, e );
    }

    private void RegisterEvent()
    {
      for ( var i = 0; i < _sectCount; ++i ) {
        _pointWavelist[i].PotClickEvent += SDTPointWave_PotClickEvent;
      }

      ResizeEvent += FormResizeEvent;
    }
  }
}
