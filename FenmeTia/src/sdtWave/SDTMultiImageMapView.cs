/*
 * Hosts one SDTImageMap per displayed section side by side and splits the control's width evenly
 * among them. Init rebuilds the maps from the controller: ShowSectType 0 shows every section in
 * ListSectData, 1 shows sections 0 and 1, and 2 shows sections 2 and 3. Mouse moves and clicks
 * from any map are passed on to all maps so they stay in step, and a click is then raised again to
 * the owner. A loading indicator opened in Init is closed once every map has reported its grey
 * result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenmeTia.sdtCommun;

namespace FenmeTia.sdtWave
{
  public partial class SDTMultiImageMapView : UserControl
  {
    public class CtrlSizeEventArgs : EventArgs
    {
      public CtrlSizeEventArgs():base()
      {
      }
    };

    public delegate void CtrlSizeEventHandler(object sender, CtrlSizeEventArgs e);
    public event CtrlSizeEventHandler ResizeEvent = null;
    public event MouseClickEventHandler MouseClickEvent = null;

    private CSDTController _controller;
    private List<SDTImageMap> _imageMaplist;
    /// <summary>
    /// Number of maps built by the last Init; every loop indexes _imageMaplist up to this count.
    /// </summary>
    private int _sectCount;
    /// <summary>
    /// Set once all maps have reported for the current Init, after which further reports are
    /// ignored.
    /// </summary>
    bool _isLoadFinished;
    /// <summary>
    /// Reports counted so far for the current Init, compared against _sectCount.
    /// </summary>
    private int _loadFinishedNum;

    public SDTMultiImageMapView()
    {
      InitializeComponent();

      _imageMaplist = new List<SDTImageMap>();
    }

    /// <summary>
    /// 控件初始化
    /// </summary>
    /// <param name="ctrl"></param>
    public void Init( ref object ctrl )
    {
      // The indicator stays up until SDTMultiImageMapView_DrawGreyResult has counted one report per
      // map.
      LoadingCircular.Instance.ShowLoadingCircular();

      // The cast throws if ctrl holds some other type; only null reaches the early return below.
      _controller = (CSDTController) ctrl;

      if ( _controller == null )
        return;

      Visible = true;
      Dock = DockStyle.Fill;
      // Both counters are reset before the new maps exist, so the first report from the new set
      // counts as one.
      _loadFinishedNum = 0;
      _isLoadFinished = false;

      //清空SDTImageMap队列
      // The old maps are unhooked, so none of their reports counts for this Init, and released.
      foreach ( var old in _imageMaplist ) {
        old.MouseMoveEvent -= SDTMultiImageMapView_MouseMove;
        old.MouseClickEvent -= SDTMultiImageMapView_MouseClick;
        old.DrawGreyResultEvent -= SDTMultiImageMapView_DrawGreyResult;
        old.Dispose();
      }
      _imageMaplist.Clear();
      ImageMapPane.Controls.Clear();

      //创建SDTImageMap队列
      if ( _controller.UIParam.ShowSectType == 0 ) {
        _sectCount = _controller.ListSectData.Count;
        for ( var i = 0; i < _sectCount; i++ ) {
          var ctrlImgMap = new SDTImageMap();
          ctrlImgMap.Init( ref ctrl, i );
          ctrlImgMap.Cursor = Cursors.Default;
          _imageMaplist.Add( ctrlImgMap );

          ImageMapPane.Controls.Add( ctrlImgMap );
        }
      } else if ( _controller.UIParam.ShowSectType == 1 )//主斜
      {
        _sectCount = 2;
        for ( var i = 0; i < _sectCount; i++ ) {
          var ctrlImgMap = new SDTImageMap();
          ctrlImgMap.Init( ref ctrl, i );
          ctrlImgMap.Cursor = Cursors.Default;
          _imageMaplist.Add( ctrlImgMap );

          ImageMapPane.Controls.Add( ctrlImgMap );
        }
      } else if ( _controller.UIParam.ShowSectType == 2 )//次斜
      {
        _sectCount = 2;
        for ( var i = 0; i < _sectCount; i ++ ) {
          var ctrlImgMap = new SDTImageMap();
          // Map i shows section i + 2, so the two maps show sections 2 and 3.
          ctrlImgMap.Init( ref ctrl, i + 2 );
          ctrlImgMap.Cursor = Cursors.Default;
          _imageMaplist.Add( ctrlImgMap );

          ImageMapPane.Controls.Add( ctrlImgMap );
        }
      }

      // RegisterEvent walks only the first _sectCount entries, so it must run after the list is
      // filled.
      RegisterEvent();
      // With no maps no report comes, so the indicator is closed here.
      if ( _sectCount == 0 )
        LoadingCircular.Instance.CloseLoadingCircular();

      //重新计算SDTImageMap的宽度及位置
      for ( var j = 0; j < _sectCount; j ++ ) {
        // Integer division gives equal widths: at 229 pixels with three maps each is 76 wide,
        // placed at x = 0, 76 and 152, leaving one pixel unused on the right.
        _imageMaplist[j].Width = Width / _sectCount;
        _imageMaplist[j].Height = Height;
        _imageMaplist[j].Location = new System.Drawing.Point( _imageMaplist[j].Width * j, 0 );

        // The section number is set to match the one passed to Init above, then each map repaints
        // at its new size.
        if ( _controller.UIParam.ShowSectType == 0 || _controller.UIParam.ShowSectType == 1 ) {
          _imageMaplist[j].CurSectNo = j;
        } else {
          _imageMaplist[j].CurSectNo = j + 2;
        }
        _imageMaplist[j].Repaint();
      }
    }

    private void SDTMultiImageMapView_Resize( object sender, EventArgs e )
    {
    }

    /// <summary>
    /// 绘制按桩异常横线,线条由桩坐标按比例换算
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void RefreshInfoArea( object sender, PotClickEventArgs e )
    {
      // A pot click refreshes each map's analysis info and then repaints the whole map.
      for ( var i = 0; i < _sectCount; i++ ) {
        _imageMaplist[i].setAnaInfo();
        _imageMaplist[i].Repaint();
      }
    }

    public void RefreshInfoArea( object sender, MouseClickEventArgs e )
    {
      // A mouse click only redraws the depth line after the analysis info is refreshed, not the
      // whole map.
      for ( var i = 0; i < _sectCount; i ++ ) {
        _imageMaplist[i].setAnaInfo();
        _imageMaplist[i].DrawDepthLine();
      }
    }
    public void Repaint()
    {
      for ( var i = 0; i < _sectCount; i ++ ) {
        _imageMaplist[i].setAnaInfo();
        _imageMaplist[i].Repaint();
      }
    }

    //窗口Resize事件
    private void FormResizeEvent( object sender, CtrlSizeEventArgs e )
    {
      SDTMultiImageMapView_Resize( sender, e );
    }


    /// <summary>
    /// 鼠标移动事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SDTMultiImageMapView_MouseMove( object sender, MouseMoveEventArgs e )
    {
      for ( var i = 0; i < _sectCount; ++i ) {
        // The section and position come from the map under the mouse, so every map draws its cross
        // line against that map's coordinates.
        _imageMaplist[i].DrawCrossLine( e.curSectNo, e.xPos, e.yPos );
      }
    }

    private void SDTMultiImageMapView_MouseClick( object sender, MouseClickEventArgs e )
    {
      for ( var i = 0; i < _sectCount; ++i ) {
        _imageMaplist[i].setAnaInfo();
        _imageMaplist[i].DrawDepthLine();
      }
      // The click is raised again with this control as sender, keeping the original EvtInfo.
      if ( MouseClickEvent != null )
        MouseClickEvent( this, new MouseClickEventArgs( e.EvtInfo ) );
    }

    private void SDTMultiImageMapView_DrawGreyResult( int result )
    {
      if ( !_isLoadFinished )
      {
        _loadFinishedNum++;
        // With two maps, the second report closes the indicator and resets the count; reports
        // after that change nothing until Init clears _isLoadFinished.
        if ( _loadFinishedNum == _sectCount )
        {
          _loadFinishedNum = 0;
          _isLoadFinished = true;
          LoadingCircular.Instance.CloseLoadingCircular();
        }
      }
    }

    private void RegisterEvent()
    {
      for ( var i = 0; i < _sectCount; ++i ) {
        _imageMaplist[i].MouseMoveEvent += SDTMultiImageMapView_MouseMove;
        _imageMaplist[i].MouseClickEvent += SDTMultiImageMapView_MouseClick;
        _imageMaplist[i].DrawGreyResultEvent += SDTMultiImageMapView_DrawGreyResult;
      }

      // ResizeEvent is routed to the Resize handler through FormResizeEvent.
      ResizeEvent += FormResizeEvent;
    }
  }
}
