/*
 * The main window of a borehole test data analysis tool: it opens raw (.SDT) and judged (.SDS)
 * files, shows their sections in several linked views, and lets the user save, print, export and
 * correct the data. Every file load goes through LoadFile. LoadFile builds a new CSDTController in
 * Ctrller, and LoadDataFormUpdate then refreshes the recent-file list, the project combo, the pile
 * file list, the info panel and each custom view. Each view receives the same controller as an
 * object passed by ref, so they all work on one shared model. Click events from one view are
 * routed through Main_* handlers that update Ctrller.CurSectNo or the selected depths and refresh
 * the other views. Most handlers dereference Ctrller without a null check, so they assume a file
 * was loaded first. Saves report success or failure through a timed BackgroundWorker that animates
 * the status-bar progress bar.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using FenmeTia.sdtForm;
using FenmeTia.sdtWave;
using System.Collections.Generic;
using System.ComponentModel;

namespace FenmeTia
{
    public partial class PRINEVEXMain : Form
    {
        /// <summary>
        /// 操作成孔数据的主控授权变量
        /// </summary>
        public CSDTController Ctrller;

        /// <summary>
        /// 数据保存时的状态条后台异步控制器
        /// </summary>
        BackgroundWorker _bgwSaveStatus;

        /// <summary>
        /// 当前打开的文件名
        /// </summary>
        private string _curFileName = "";

        /// <summary>
        /// After each load this list is rebuilt from the recent-files text file by
        /// LoadRecentFileList, so between loads it holds that file's lines rather than an in-memory
        /// history.
        /// </summary>
        List<string> _openFileList = new List<string>(); //主备打开过的文件列表
        
        /// <summary>
        /// Full directory paths, kept index-parallel with cmbPrjList.Items: initProjList appends to
        /// both together, and cmbPrjList_SelectedIndexChanged removes from both at the same index.
        /// </summary>
        List<string> _openProjectList = new List<string>(); //记录所有打开过的文件的路径，当切换工程的时候防止工程名重复

        /// <summary>
        /// 记录打开过得文件列表
        /// </summary>
        private string _recentFilesFile = "recentFiles.txt";

        /// <summary>
        /// TableLayoutPanel里面不同的panel的排布方式
        /// </summary>
        private int showMode = 2; //2:灰度+表格+成孔图像; 4:成孔图像 + 分析波形 + 判径曲线

        /// <summary>
        /// Exposes the pile file list so other forms can read or replace it; the rename dialog is
        /// handed the same control directly.
        /// </summary>
        public ListView LvPileList
        {
            get { return lvPileList; }
            set { lvPileList = value; }
        }

        /// <summary>
        /// An empty filename means nothing is opened yet; PRINEVEXMain_Load still passes the stored
        /// name to LoadFile. Any other name only presets which file-type checkboxes are ticked.
        /// </summary>
        public PRINEVEXMain(string filename)
        {
            InitializeComponent();
            
            // Control.DoubleBuffered is protected, so it is switched on through reflection to
            // reduce flicker when the list is repopulated item by item in loadPileFiles.
            lvPileList.GetType()
               .GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
               .SetValue(lvPileList, true, null);
            // A sorter is installed up front; tsMenuSort_Click later replaces it with a new
            // instance that carries an explicit order.
            lvPileList.ListViewItemSorter = new ListViewColumnSorter();

            // Must run after InitializeComponent, because it subscribes to events on the custom
            // view controls that InitializeComponent creates.
            RegisterEvent();

            //初始化保存，运行状态后台控制器
            _bgwSaveStatus = new BackgroundWorker();
            // ReportProgress throws unless WorkerReportsProgress is true, and bgwSaveStatus_DoWork
            // calls it on every step.
            _bgwSaveStatus.WorkerSupportsCancellation = true;
            _bgwSaveStatus.WorkerReportsProgress = true;
            _bgwSaveStatus.DoWork += bgwSaveStatus_DoWork;
            _bgwSaveStatus.ProgressChanged += bgwSaveStatus_ProgressChanged;
            _bgwSaveStatus.RunWorkerCompleted += bgwSaveStatus_RunWorkerCompleted;

            // Kept so PRINEVEXMain_Load can open this file once the form is shown.
            _curFileName = filename;
            if (_curFileName != "")
            {
                bool isSdt = System.IO.Path.GetExtension(filename).ToLower().Equals(".sdt");
                bool isSds = Path.GetExtension(filename).ToLower().Equals(".sds");
            
                cbxFileTypeSDT.Checked = isSdt;
                cbxFileTypeSDS.Checked = isSds;
            }
        }

        /// <summary>
        /// Opens a file chosen in the custom open dialog. A cancelled dialog changes nothing.
        /// </summary>
        private void tsmOpen_Click(object sender, EventArgs e)
        {
            CusSaveOpen cusform = new CusSaveOpen(0, false);
            cusform.Filter = "成孔文件|*.SDT; *.SDS|成孔原始文件|*.SDT|成孔判读文件|*.SDS";
            if (cusform.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            string filename = cusform.FileName;
            statusBarInfo.Text = string.Format("{0} {1}", "当前工程位置：", cusform.FileName);

            bool isSdt = System.IO.Path.GetExtension(filename).ToLower().Equals(".sdt");
            bool isSds = Path.GetExtension(filename).ToLower().Equals(".sds");
            
            cbxFileTypeSDT.Checked = isSdt;
            cbxFileTypeSDS.Checked = isSds;

            // Both types end up checked whatever the extension was. Each change of Checked raises
            // cbxFileType_CheckedChanged, which reloads the pile list of the selected project
            // before LoadFile runs.
            cbxFileTypeSDT.Checked = true;
            cbxFileTypeSDS.Checked = true;

            LoadFile(filename);
        }

        /// <summary>
        /// 显示云平台上的工程
        /// </summary>
        private void tsmiOpenCloud_Click(object sender, EventArgs e)
        {
            // Dialogs and views take the controller as an object by ref; the local copy exists
            // only to satisfy that signature.
            object obj = this.Ctrller;
            PRINEVEXFrmCloud frmCloud = new PRINEVEXFrmCloud(ref obj);
            frmCloud.ShowDialog();

        }

        /// <summary>
        /// 读取成孔SDT数据文件，并更新界面
        /// </summary>
        private void LoadFile(string filename)
        {
            // A failure anywhere in construction or UI refresh is shown in a message box and
            // leaves Ctrller null, so the toolbar update at the end disables the data buttons.
            try
            {
                // The previous controller is closed and dropped before the new file is read, so
                // two files are never held at once.
                if (Ctrller?.SdtData != null) 
                {
                    //打开新文件输入之前先释放内存
                    Ctrller.CloseFile();
                    Ctrller = null; 
                }
                Ctrller = new CSDTController(filename);
                // The UI is refreshed only when the controller actually produced data; otherwise
                // the new controller stays but the views keep their old content.
                if (Ctrller.SdtData != null)
                {
                    LoadDataFormUpdate(null, null);
                    this.ReLayout();
                }
            }
            catch (Exception ex)
            {
                // The controller is cleared here only if it had data, so a controller that failed
                // before loading data is left in place.
                MessageBox.Show("文件打开异常" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if(Ctrller?.SdtData!=null) 
                { 
                    Ctrller.SdtData = null; 
                    Ctrller= null; 
                }
            }
            // Runs on success and on failure, so the toolbar always matches whether Ctrller holds
            // data.
            UpdateToolsButtonState();
        }

        /// <summary>
        /// Enables the toolbar buttons that need a loaded file. Menu items are handled separately,
        /// in the DropDownOpening handlers, each time a menu opens.
        /// </summary>
        private void UpdateToolsButtonState()
        {
            bool isfileopened = Ctrller?.SdtData != null;
            this.tsbSave.Enabled = isfileopened;
            this.tsbSaveAs.Enabled = isfileopened;
            this.tsbUndo.Enabled = isfileopened;
            this.tsbRedo.Enabled = isfileopened;
            this.tsbAutoJudge.Enabled = isfileopened;
            this.tsbWaveList.Enabled = isfileopened;
            this.tsb3DModel.Enabled = isfileopened;
            this.tmbPrintSetup.Enabled = isfileopened;
            this.tsbPrintPreview.Enabled = isfileopened;
            this.tsbPrintToWrod.Enabled = isfileopened;
            this.tsbData.Enabled = isfileopened;
            this.tsbColorMap.Enabled = isfileopened;
        }

        /// <summary>
        /// 界面重新布局，两个列表视图与 一个波形视图 之间的显示模式
        /// </summary>
        private void ReLayout()
        {
            // ViewType picks which one of the three centre views is visible: 0 shows the
            // multi-wave list, 1 the data table, and 2 or any other value the image map. The
            // point-waves and analyser views are not touched here.
            switch (Ctrller.UIParam.ViewType)
            {
                case 0://波形 + 界面一
                    this.sdtMultiImageMapView.Hide();
                    this.sdtMultiWavesView.Show();
                    this.sdtDataTable.Hide();
                    break;
                case 1://表格 + 界面一
                    this.sdtMultiImageMapView.Hide();
                    this.sdtMultiWavesView.Hide();
                    this.sdtDataTable.Show();
                    break;
                case 2://灰度 + 界面一
                    this.sdtMultiImageMapView.Show();
                    this.sdtMultiWavesView.Hide();
                    this.sdtDataTable.Hide();
                    break;
                default://灰度 + 界面一
                    this.sdtMultiImageMapView.Show();
                    this.sdtMultiWavesView.Hide();
                    this.sdtDataTable.Hide();
                    break;
            }
        }

        /// <summary>
        /// 界面UI根据打开的文件进行更同步
        /// </summary>
        public void LoadDataFormUpdate(object sender, EventArgs e)
        {
            // Requires Ctrller to be non-null with section data loaded. The steps run in a fixed
            // order: recent files, window title, start depths, project list, info panel, then the
            // view Init calls that read those depths.
            Ctrller.SelectDepths = new List<float>();
            object obj = this.Ctrller;

            //最近文件更新
            _openFileList.Insert(0, Ctrller?.CurFileName);
            // The current file was just inserted at the front, so it becomes the first recent
            // entry. The list is then deduplicated, written to disk and read back, which replaces
            // _openFileList with the file's contents.
            UpdateRecentFileList();
            LoadRecentFileList();

            //主标题更新
            string[] splitted = Ctrller?.CurFileName.Split(Path.DirectorySeparatorChar);
            // The window title shows only the last path segment; for example, "D:\site\P12.SDT"
            // gives "P12.SDT".
            this.Text = "PRINEVEX 成孔测试仪数据分析软件 - " + splitted[splitted.Length - 1];

            //管理波形位置更新
            int iCurSect = Ctrller.CurSectNo;
            // Scrolling is enabled only when the wave spacing factor is above 1.
            Ctrller.UIParam.NeedScroll = Ctrller.UIParam.IListWaveSpacingFactor > 1;
            Ctrller.SelectDepths.Clear();
            // The first point's SourDepth is scaled by 0.001 to give the starting depth; a
            // SourDepth of 1200 becomes 1.2.
            Ctrller.SelectDepths.Add(Ctrller.ListSectData[iCurSect].Points[0].SourDepth*0.001f);//remember 起始判径深度

            //四向波形判读深度
            for (int i = 0; i < 4; i++)
            {
                // Exactly four section depth slots are seeded, each from the first point of its
                // own section, so ListSectData must hold at least four sections.
                Ctrller.allSectDepths[i].SelectDepths.Clear();
                Ctrller.allSectDepths[i].SelectDepths.Add(Ctrller.ListSectData[i].Points[0].SourDepth*0.001f);//remember 起始判径深度
            }
 
            //项目文件列表更新
            initProjList(Ctrller.CurFileName);

            //工程信息加载
            ProjectInfoLoad();

            //所有波形控件重新加载
            sdtMultiPointWavesView.Init(ref obj);
            // Every view gets the same controller reference, so a selection made in one view is
            // visible to the others through the shared model.
            sdtMultiWavesView.Init(ref obj);

            sdtAnalyserWave.Init(ref obj);
            sdtMultiImageMapView.Init(ref obj);

            //表格UI的另外处理
            sdtDataTable.SummaryDataSourceTable = null;
            // The summary source is cleared before Init, so the table starts without the previous
            // file's summary.
            sdtDataTable.Init(ref obj);

        }

        /// <summary>
        /// 更新ToolStripMenuItem tsmRecentFiles中的子元素mru_FileNames子元素
        /// </summary>
        private void UpdateRecentFileList()
        {
            // Keeps the first occurrence of each path and stops at five entries. For example, [a,
            // b, a, c, d, e, f] becomes [a, b, c, d, e].
            string tmpFile;
            List<string> _resultFileList = new List<string>();
            for (int i = 0; i < _openFileList.Count; i++)
            {
                tmpFile = _openFileList[i];
                int idIndex = -1;
                idIndex = _resultFileList.IndexOf(tmpFile);
                if (idIndex == -1) { _resultFileList.Add(tmpFile); }
                if (_resultFileList.Count >= 5) { break; }
            }
            // With nothing to write, the existing file is left untouched.
            if (_resultFileList.Count == 0) { return; }
            // The file is deleted and rewritten in full, so the order on disk is exactly the
            // deduplicated order.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + _recentFilesFile);
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + _recentFilesFile, FileMode.OpenOrCreate);
            StreamWriter buffWriter = new StreamWriter(fs);
            for (int i = 0; i < _resultFileList.Count; i++)
            {
                buffWriter.WriteLine(_resultFileList[i]);
            }
            buffWriter.Close();
            fs.Close();
        }

        private void LoadRecentFileList()
        {
            // Rebuilds both _openFileList and the Recent Files submenu from the text file next to
            // the executable.
            _openFileList.Clear();
            string tmpFile;
            // OpenOrCreate creates an empty file on first run, so reading never fails just because
            // the file is missing.
            FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + _recentFilesFile, FileMode.OpenOrCreate);
            StreamReader buffReader = new StreamReader(fs);
            tmpFile = buffReader.ReadLine();
            while (tmpFile != null)
            {
                if (tmpFile.Length != 0) { _openFileList.Add(tmpFile); }
                tmpFile = buffReader.ReadLine();
            }

            tsmRecentFiles.DropDownItems.Clear();
            for (int i = 0; i < _openFileList.Count; i++)
            {
                var FInfo = new System.IO.FileInfo(_openFileList[i]);
                // Paths that no longer exist stay in _openFileList but get no menu item.
                if (!File.Exists(FInfo.FullName)) { continue; }
                var tsmFileName = new ToolStripMenuItem();
                tsmFileName.Click += openRecentFile_Click;
                tsmFileName.Text = FInfo.FullName;
                tsmRecentFiles.DropDownItems.Add(tsmFileName);
            }

            buffReader.Close();
            fs.Close();
        }

        private void openRecentFile_Click(object sender, EventArgs e)
        {
            // The clicked item's text is its full path. The file is loaded only if that exact
            // string is still in _openFileList.
            string recentFile = "";
            ToolStripMenuItem clickedItem = (ToolStripMenuItem)sender;
            recentFile = clickedItem.Text;
            foreach (string filePath in _openFileList)
            {
                if (filePath.Equals(recentFile))
                {
                    statusBarInfo.Text = string.Format("当前工程位置：{0}", recentFile);

                    bool isSdt = System.IO.Path.GetExtension(recentFile).ToLower().Equals(".sdt");
                    bool isSds = Path.GetExtension(recentFile).ToLower().Equals(".sds");

                    cbxFileTypeSDT.Checked = isSdt;
                    cbxFileTypeSDS.Checked = isSds;

                    LoadFile(recentFile);
                    // Pile list items carry their full path in Tag, so the reloaded file is found
                    // by string equality and highlighted.
                    for (int i = 0; i < lvPileList.Items.Count; i++)
                    {
                        if ((string)lvPileList.Items[i].Tag == recentFile)
                        {
                            lvPileList.Items[i].BackColor = Color.FromName("MenuHighlight");
                            lvPileList.Items[i].EnsureVisible();
                            break;
                        };
                    }
                    break;
                }
            }
        }

        private void ChangeListShowMode()
        {
            // ViewType 0 and 1 re-initialise the same three views; 2 also re-initialises the
            // analyser. Any other value skips all Init calls, but ReLayout still runs.
            object obj = this.Ctrller;
            switch (Ctrller.UIParam.ViewType)
            {
                case 0:
                    sdtMultiPointWavesView.Init(ref obj);
                    sdtMultiImageMapView.Init(ref obj);
                    sdtMultiWavesView.Init(ref obj);
                    break;
                case 1:
                    sdtMultiPointWavesView.Init(ref obj);
                    sdtMultiImageMapView.Init(ref obj);
                    sdtMultiWavesView.Init(ref obj);
                    break;
                case 2:
                    sdtMultiPointWavesView.Init(ref obj);
                    sdtMultiImageMapView.Init(ref obj);
                    sdtMultiWavesView.Init(ref obj);
                    sdtAnalyserWave.Init(ref obj);
                    break;
            }
            ReLayout();
        }

        /// <summary>
        /// 主界面时上角的文件类型和目录
        /// </summary>
        private void ProjectInfoLoad()
        {
            gbHoleLoad(); //桩孔信息
        }

        /// <summary>
        /// gbPile里面加载当前数据文件的内容
        /// </summary>
        private void gbHoleLoad()
        {
            // Fills the read-only info panel from the controller's project configuration. It does
            // nothing when no data is loaded.
            if (Ctrller?.SdtData == null) { return; }
            CSdtPrjCfg sdtPrjInfo = Ctrller.PrjCfg;
            this.txtProjName.Text = sdtPrjInfo.JobInfo.PrjName;
            this.txtNamber.Text = sdtPrjInfo.JobInfo.Namber;

            TestType typ = new TestType();
            this.cbTestType.Items.Clear();
            for (int i = 0; i < typ.ht.Count; i++)
            {
                string typeName = typ.ht[i].ToString();
                this.cbTestType.Items.Add( (string)typ.ht[i] );
            }
            // The combo is refilled from TestType.ht by index 0..Count-1, so JobInfo.TestType must
            // be a valid index into that list.
            this.cbTestType.SelectedIndex = sdtPrjInfo.JobInfo.TestType;

            this.txtDesignHoleDepth.Text = sdtPrjInfo.JobInfo.HoleDepth.ToString("F2");
            this.txtDesignAperture.Text = sdtPrjInfo.JobInfo.PileD.ToString("F2");
            this.txtOrificeElevation.Text = sdtPrjInfo.JobInfo.TopElevation.ToString();

            // The detected depth is the last point of the current section scaled by 0.001; a
            // SourDepth of 25340 shows as "25.34".
            string strDetectDepth = (Ctrller.CurSectData.Points[Ctrller.CurSectData.Points.Count - 1].SourDepth * 0.001).ToString("F2");
            this.txtDetectDepth.Text = strDetectDepth;
            this.txtHoleDate.Text = sdtPrjInfo.JobInfo.BuildingDate.ToString();
            this.txtTestDate.Text = sdtPrjInfo.JobInfo.TestTime.ToString();

           
            StandardNameList standardList = new StandardNameList();
            // The standard name is looked up in StandardNameList.ht using the stored Standard
            // value as the key.
            this.txtStandard.Text = standardList.ht[sdtPrjInfo.JobInfo.Standard].ToString();
        }

        private void InvalidateAll()
        {
            // Repaints the form and then each custom view. It does not call Init, so view state
            // built during Init is kept.
            this.Refresh();
            this.sdtMultiImageMapView.Repaint();
            this.sdtMultiPointWavesView.Repaint();
            this.sdtAnalyserWave.Repaint();
            this.sdtDataTable.RepaintTable(0);
        }

        private void RegisterEvent()
        {
            // These subscriptions are what link the views together: each view raises its own click
            // event, and the Main_* handlers push the change to the other views.
            sdtMultiImageMapView.MouseClickEvent += new MouseClickEventHandler(Main_WaveClickEvent);
            sdtMultiPointWavesView.PotClickEvent += new PotClickEventHandler(Main_PotClickEvent);
            sdtAnalyserWave.MouseClickEvent += new MouseClickEventHandler(Main_AnaClickEvent);
            sdtMultiWavesView.PotClickEvent += new PotClickEventHandler(Main_WaveListClickEvent);
            sdtDataTable.TableClickEvent += new CtrlClickEventHandler(Main_TableClickEvent);
        }

        /// <summary>
        /// 鼠标点击后台数据的改变
        /// </summary>
        private void Main_WaveClickEvent(object sender, MouseClickEventArgs e)
        {
            // A click on the image map makes that section current before the other views refresh,
            // so they draw the newly chosen section.
            Ctrller.CurSectNo = e.EvtInfo.CurSect;
            sdtMultiImageMapView.Select();
            sdtMultiImageMapView.Focus(); 
            
            sdtMultiPointWavesView.RefreshInfoArea(sender, e);
            sdtDataTable.RepaintTable(0);
            // The analyser is given arguments with no info object, unlike the other views, which
            // get the original event.
            MouseClickEventArgs clickEvt = new MouseClickEventArgs(null);
            sdtAnalyserWave.RefreshInfoArea(sender, clickEvt);
        }

        /// <summary>
        /// 鼠标点击后台数据的改变
        /// </summary>
        private void Main_AnaClickEvent(object sender, MouseClickEventArgs e)
        {
            // The analyser does not change the current section; it forwards its own click info to
            // the other views and repaints the wave list.
            sdtAnalyserWave.Select();
            sdtAnalyserWave.Focus();
            sdtMultiPointWavesView.RefreshInfoArea(sender, e);
            sdtMultiImageMapView.RefreshInfoArea(sender, e);
            sdtDataTable.RepaintTable(1);
            sdtMultiWavesView.Repaint();
        }

        private void Main_PotClickEvent(object sender, PotClickEventArgs e)
        {
            // What gets refreshed depends on the layout: the table only for ViewType 1, nothing
            // extra for 0, and the image map for 2 or any other value.
            Ctrller.CurSectNo = e.SectNo;
            sdtMultiPointWavesView.Select();
            switch (Ctrller.UIParam.ViewType)
            {
                case 1:
                    sdtDataTable.RepaintTable(0);
                    break;
                case 0:
                    break;
                case 2:
                    sdtMultiImageMapView.RefreshInfoArea(sender, e);
                    break;
                default:
                    sdtMultiImageMapView.RefreshInfoArea(sender, e);
                    break;
            }

            MouseClickEventArgs clickEvt = new MouseClickEventArgs(null);
            sdtAnalyserWave.RefreshInfoArea(sender, clickEvt);

        }

        private void Main_WaveListClickEvent(object sender, PotClickEventArgs e)
        {
            // Selecting a wave in the list changes the current section and redraws only that
            // section in the point-waves view.
            Ctrller.CurSectNo = e.SectNo;
            sdtMultiWavesView.Select();
            sdtMultiPointWavesView.sRepaint(e.SectNo);
        }

        private void Main_TableClickEvent(object sender, CtrlClickEventArgs e)
        {
            sdtDataTable.Select();
            // Only the High value from the table click is carried over; the other AnaInfo fields
            // keep their defaults.
            AnaInfo ai = new AnaInfo();
            ai.High = e.EvtInfo.High;
            MouseClickEventArgs me = new MouseClickEventArgs(ai);
            sdtMultiPointWavesView.RefreshInfoArea(sender, me);
            sdtAnalyserWave.RefreshInfoArea(sender, me);
        }

        /// <summary>
        /// 更新当前的工点
        /// </summary>
        /// <param name="filename"></param>
        private void initProjList(string filename)
        {
            // The combo shows only the last folder name, for example "site3" for
            // "D:\jobs\site3\P1.SDT". Two different directories with the same last name therefore
            // share one entry.
            if (filename == "") { return; }
            string fdir = Path.GetFileName(Path.GetDirectoryName(filename));

            //判断工点是否SDT已经存在
            for (int i = 0; i < cmbPrjList.Items.Count; i++)
            {
                // When the folder is already listed, the selection is not changed, so the pile
                // list is not reloaded.
                if (fdir == this.cmbPrjList.Items[i].ToString()) { return; } //文件已经加载了
            }

            FileInfo FInfo = new FileInfo(filename);
            string fdir1 = System.IO.Path.GetDirectoryName(FInfo.FullName);
            // The full directory and the short name are appended together, which keeps
            // _openProjectList aligned with the combo indexes.
            _openProjectList.Add(fdir1);
            cmbPrjList.Items.Add(fdir);

            // Setting SelectedIndex raises cmbPrjList_SelectedIndexChanged, which loads the
            // folder's files into the pile list.
            for (int i = 0; i < cmbPrjList.Items.Count; i++)
            {
                if (fdir == cmbPrjList.Items[i].ToString())
                {
                    cmbPrjList.SelectedIndex = i;
                }
            }
        }

        private void lvPileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Both columns (0 = file name, 1 = creation time) are handed to the same sort helper;
            // clicks on other columns are ignored.
            switch (e.Column)
            {
                case 0: // 工程文件名称排序
                    ListViewSortCtrl.ListView_ColumnClick(sender, e);
                    break;
                case 1: // 工程文件创建时间排序
                    ListViewSortCtrl.ListView_ColumnClick(sender, e);
                    break;
            }
        }

        private void lvPileList_MouseClick(object sender, MouseEventArgs e)
        {
            // The context menu appears only for a right click with a selection; the position uses
            // fixed offsets from the click point.
            if ((lvPileList.SelectedItems.Count != 0) && e.Button == MouseButtons.Right)
            {
                this.contextMenuStrip.Show(new Point(e.Location.X + lvPileList.Location.X + 1, e.Location.Y + 1 + 155));           
            }
        }

        private void lvPileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler only updates highlighting and icons and raises a flag; the file itself
            // is loaded later in lvPileList_MouseUp.
            if ((lvPileList.SelectedItems.Count == 0) || cmbPrjList.SelectedIndex == -1) { return; }

            //文件目录发生了变化(换新的工程了)

            string filename = lvPileList.SelectedItems[0].Tag as string;

            //没有找到 
            if (!File.Exists(filename))
            {
                // A file that vanished from disk is removed from the list, and the handler then
                // runs again for the remaining items.
                MessageBox.Show("文件打开失败，文件已不不存在！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lvPileList.Items.Remove(lvPileList.SelectedItems[0]);
                if (lvPileList.Items.Count > 0) { lvPileList_SelectedIndexChanged(null, null); }
                return;
            }

            //刷新列表显示
            for (int i = 0; i < lvPileList.Items.Count; i++)
            {
                // Icons come from imgListPiles: 1 for the current file and 2 for other files that
                // have a same-named .SDS beside them. Files without one get no icon.
                lvPileList.Items[i].BackColor = Color.FromName("White");
                string name = lvPileList.Items[i].Tag as string;
                if (File.Exists(Path.GetDirectoryName(name) + "\\" + Path.GetFileNameWithoutExtension(name) + ".SDS"))
                {
                    if (name == filename)
                    {
                        lvPileList.Items[i].ImageIndex = 1;
                    }
                    else
                    {
                        lvPileList.Items[i].ImageIndex = 2;
                    }
                }
                else
                {
                    lvPileList.Items[i].ImageIndex = -1;
                }
            }
            // The selected row is marked last, so it always ends up highlighted with icon 1,
            // whatever the loop above assigned.
            lvPileList.SelectedItems[0].BackColor = Color.FromName("MenuHighlight");
            lvPileList.SelectedItems[0].ImageIndex = 1;

            // Loading is deferred until the mouse button is released, so only a selection made
            // with the mouse opens a file.
            lvPileListIdxChange = true; //进入切换模式
        }

        /// <summary>
        /// Set by lvPileList_SelectedIndexChanged and cleared by lvPileList_MouseUp, so a mouse-up
        /// without a new selection does nothing.
        /// </summary>
        private bool lvPileListIdxChange = false;
        private void lvPileList_MouseUp(object sender, MouseEventArgs e)
        {
            // The flag is cleared before loading, so one selection triggers exactly one load.
            if (!lvPileListIdxChange) { return; }
            lvPileListIdxChange = false;

            string filename = lvPileList.SelectedItems[0].Tag as string;
            statusBarInfo.Text = string.Format("{0} {1}", "当前工程位置：", filename);

            LoadFile(filename);
    
            // After a successful load the info panel is filled again and the controller's
            // _isbakdatashow flag is reset.
            if (Ctrller?.SdtData != null)
            {
                ProjectInfoLoad();
                Ctrller._isbakdatashow = false;
            }
        }

        private void tsMenuDeleteCurFile_Click(object sender, EventArgs e)
        {
            // Deletion needs a selected item and explicit confirmation; Cancel leaves the file on
            // disk.
            if (lvPileList.SelectedItems.Count == 0)
            {
                MessageBox.Show("请选择一个文件！");
                return;
            }

            if (MessageBox.Show("是否确定删除当前文件？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) { return;}
          
            int idx = lvPileList.SelectedItems[0].Index;
            string filename = lvPileList.Items[idx].Tag as string;
            // The item is removed from the list first and the file is then deleted from disk.
            lvPileList.Items.RemoveAt(idx);
            System.IO.File.Delete(filename);
            if (lvPileList.Items.Count > 0)
            {
                // The previous item is selected. For example, deleting index 3 selects index 2;
                // deleting index 0 gives -1, which is clamped to 0.
                int idnew = (idx - 1) % lvPileList.Items.Count;
                idnew = idnew >= 0 ? idnew : 0;
                lvPileList.Items[idnew].Selected = true;
            }

            // The project's file list is reloaded, so the analysed/total count is updated as well.
            cmbPrjList_SelectedIndexChanged(null, null);
        }

        private void tsMenuRename_Click(object sender, EventArgs e)  //剖面另存为
        {
            // Does nothing when no project is listed; otherwise it expects a selected pile item.
            if (this.cmbPrjList.Items.Count == 0) return; 

            int idx = lvPileList.SelectedItems[0].Index;  // 选择当前文件 
            string FileName = lvPileList.SelectedItems[0].Tag as string;  //当前配置文件路径
            PRINEVEXFrmSelectFile sf = new PRINEVEXFrmSelectFile(FileName,lvPileList);
            if (sf.ShowDialog() == DialogResult.OK)
            {
                this.txtNamber.Text = sf.GetNewPileNO();
                FileName = sf.GetNewPath();
                // The new number goes into the loaded controller's job info, and then the
                // controller's data is saved under the new path.
                Ctrller.PrjCfg.JobInfo.Namber = Convert.ToString(txtNamber.Text);
                // The progress worker receives 5 for success and 3 for failure;
                // bgwSaveStatus_DoWork turns that code back into a boolean.
                int status = Ctrller.SaveFile(FileName) ? 5 : 3;
                if (!_bgwSaveStatus.IsBusy) _bgwSaveStatus.RunWorkerAsync(status);
            }
            // The list is reloaded even when the dialog was cancelled.
            cmbPrjList_SelectedIndexChanged(null, null);  //强制刷新
        }

        private void tsMenuSort_Click(object sender, EventArgs e)
        {
            // Each sort entry installs a fresh sorter with its own order: the "Up" entries use
            // Descending and the "Down" entries use Ascending. The entries then route through
            // lvPileList_ColumnClick.
            ToolStripMenuItem ts = (sender as ToolStripMenuItem);
            if (ts.Name == "tsMenuSortNameUp")
            {
                ListViewColumnSorter listViewColumnSorter = new ListViewColumnSorter();
                listViewColumnSorter.Order = SortOrder.Descending;
                lvPileList.ListViewItemSorter = listViewColumnSorter;
                lvPileList_ColumnClick(lvPileList,new ColumnClickEventArgs(0));
            }
            else if (ts.Name == "tsMenuSortNameDown")
            {
                ListViewColumnSorter listViewColumnSorter = new ListViewColumnSorter();
                listViewColumnSorter.Order = SortOrder.Ascending;

                lvPileList.ListViewItemSorter = listViewColumnSorter;
                lvPileList_ColumnClick(lvPileList, new ColumnClickEventArgs(0));
            }
            else if (ts.Name == "tsMenuSortTimeUp")
            {
                ListViewColumnSorter listViewColumnSorter = new ListViewColumnSorter();
                listViewColumnSorter.Order = SortOrder.Descending;

                lvPileList.ListViewItemSorter = listViewColumnSorter;
                ListViewColumnSorter cSorter = lvPileList.ListViewItemSorter as ListViewColumnSorter;
                // The time entries also set SortColumn to 1 on the new sorter before the column-1
                // click is simulated.
                cSorter.SortColumn = 1;
                lvPileList_ColumnClick(lvPileList, new ColumnClickEventArgs(1));
            }
            else if (ts.Name == "tsMenuSortTimeDown")
            {
                ListViewColumnSorter listViewColumnSorter = new ListViewColumnSorter();
                listViewColumnSorter.Order = SortOrder.Ascending;

                lvPileList.ListViewItemSorter = listViewColumnSorter;
                ListViewColumnSorter cSorter = lvPileList.ListViewItemSorter as ListViewColumnSorter;
                cSorter.SortColumn = 1;
                lvPileList_ColumnClick(lvPileList, new ColumnClickEventArgs(1));
            }        
        }

  
        /// <summary>
        /// 工程文件列表选择事件
        /// </summary>
        private void cmbPrjList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Called directly with null arguments by many handlers to reload the list. It returns
            // early when no project is selected or when no file has been opened.
            int cmbSelIndex = this.cmbPrjList.SelectedIndex;
            if (cmbSelIndex < 0) { return; }

            //_openFileList清空了之后会得到非法值-1
            if (!(_openFileList.Count > 0)) { return; }
            // A project folder that no longer exists is removed from both parallel lists, and the
            // handler runs again for whatever remains.
            if (!Directory.Exists(_openProjectList[cmbSelIndex]))
            {
                MessageBox.Show("工程路径不存在！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _openProjectList.RemoveAt(cmbSelIndex);
                this.cmbPrjList.Items.RemoveAt(cmbSelIndex);
                lvPileList.Items.Clear();

                if (cmbPrjList.Items.Count > 0) { cmbPrjList_SelectedIndexChanged(null, null); }
                return;
            }

            string strPath = "";
            // The full path is found by matching its last segment against the combo text. The
            // first match wins, in line with how initProjList merges entries that share a name.
            for (int i = 0; i < _openProjectList.Count; i++)
            {
                int first = _openProjectList[i].LastIndexOf(Path.DirectorySeparatorChar) + 1;
                int len = _openProjectList[i].Length;
                string strtmp = _openProjectList[i].Substring(first, len - first);
                if (strtmp == cmbPrjList.Items[cmbSelIndex].ToString())
                {
                    strPath = _openProjectList[i]; break;
                }
            }

            loadPileFiles(strPath);
        }

        private void cbxFileType_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling a file-type filter reloads the current project's file list with the new
            // filter.
            cmbPrjList_SelectedIndexChanged(sender, e);
        }

        private void loadPileFiles(string filePath)
        {
            // The list and the controls that could start another load are disabled while scanning,
            // because Application.DoEvents below lets the UI handle input during the loop.
            lvPileList.Items.Clear();
            int img = 0; int fileNum = 0;
            this.cbxFileTypeSDS.Enabled = false;
            this.cbxFileTypeSDT.Enabled = false;
            this.cmbPrjList.Enabled = false;
            this.toolBar.Enabled = false;
            this.mainMenu.Enabled = false;

            List<String> lstFiles = new List<string>();
            // Only the top directory is scanned, and extensions are matched without regard to
            // case.
            String[] fileP = Directory.GetFiles(filePath,"*.*");
            foreach (string file in fileP)
            {
                bool isSdt = Path.GetExtension(file).ToLower().Equals(".sdt");
                bool isSds = Path.GetExtension(file).ToLower().Equals(".sds");
                if (isSdt || isSds) 
                { lstFiles.Add(file); }
            }

            foreach (string file in lstFiles)
            {
                // Files are filtered by the checkboxes here, so unchecking a type hides those
                // files without rescanning the disk.
                Application.DoEvents();

                bool isSdt = System.IO.Path.GetExtension(file).ToLower().Equals(".sdt");
                bool isSds = Path.GetExtension(file).ToLower().Equals(".sds");
                if(isSdt) { if (!cbxFileTypeSDT.Checked) { continue; } }
                if(isSds) { if (!cbxFileTypeSDS.Checked) { continue; } }

                FileInfo FInfo = new FileInfo(file);
                // A file counts as analysed when a same-named .SDS exists beside it, so an .SDS
                // file always counts as analysed.
                if (File.Exists(System.IO.Path.GetDirectoryName(FInfo.FullName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(FInfo.FullName) + ".SDS"))
                {
                    img = 2; //有判读后文件  （已经被分析过的）
                    fileNum++;
                }
                else
                {
                    img = -1; //无判读后文件，
                }
                
                ListViewItem item = new ListViewItem(FInfo.Name, img);
                item.Tag = FInfo.FullName;
                item.SubItems.Add(FInfo.CreationTime.ToString(ConstantVal.TimeLong));
                lvPileList.Items.Add(item);
                Application.DoEvents();
            }
            // The label reads analysed/total for the files shown, for example "3/7".
            lbAnaCnt.Text = fileNum.ToString() + "/" + lvPileList.Items.Count.ToString();

            // The row matching the loaded file is highlighted and scrolled into view.
            for (int i = 0; i < lvPileList.Items.Count; i++)
            {
                if ((string)lvPileList.Items[i].Tag == Ctrller?.CurFileName)
                {
                    lvPileList.Items[i].BackColor = Color.FromName("MenuHighlight");
                    lvPileList.Items[i].EnsureVisible();
                    break;
                }
            }

            // The controls disabled at the start are turned back on.
            this.cbxFileTypeSDS.Enabled = true;
            this.cbxFileTypeSDT.Enabled = true;
            this.cmbPrjList.Enabled = true;
            this.toolBar.Enabled = true;
            this.mainMenu.Enabled = true;
        }

        private void PRINEVEXMain_Load(object sender, EventArgs e)
        {
            // LoadFile also runs when no file was given at startup, so the toolbar starts in the
            // correct state.
            this.TopMost = false;
            LoadFile(this._curFileName);
        }

        private void PRINEVEXMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cleanup happens only when data is loaded: the recent list is saved, the file is
            // closed, and every external 3D viewer process launched by tsm3DModel_Click is killed.
            if (Ctrller != null && Ctrller.SdtData != null)
            {
                UpdateRecentFileList();

                Ctrller.CloseFile();

                //关闭所有3d-app
                string processName = "SoltaBex";//要查询的.exe程序的名字  
                // All running processes with that name are matched, not only the ones this form
                // started.
                System.Diagnostics.Process[] myPro;//创建一个进程  
                myPro = System.Diagnostics.Process.GetProcessesByName(processName);//根据进程的名字来查找进程，并把查找到的进程赋值给刚才定义的“进程”  
                
                //遍历所有的3D的任务
                foreach (System.Diagnostics.Process pro in myPro) 
                {
                    if (!pro.HasExited)
                        pro.Kill();
                }
            }
        }

        private void bgwSaveStatus_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs times+1 steps of 300 ms each. The code 5 gives 6 progress reports over about
            // 1.8 s; the code 3 gives 4 reports over about 1.2 s.
            int times = (int)e.Argument;
            for (int i = 0; i <= times; i++)
            {
                System.Threading.Thread.Sleep(300);
                _bgwSaveStatus.ReportProgress(i);
            }
            // Success is signalled only by the code 5, as passed in by the save handlers.
            e.Result = times == 5 ? true : false;
        }

        private void bgwSaveStatus_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report advances the bar by its Step; the bar's Maximum of 5 is set in the
            // designer.
            statusProgressBar.PerformStep();
        }

        private void bgwSaveStatus_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The result colours the status text blue on success and red on failure; both status
            // items are then hidden.
            if ((bool)e.Result)
            {
                this.toolStripSpace.Text = "保存成功";
                this.toolStripSpace.ForeColor = Color.Blue;
            }
            else
            {
                this.toolStripSpace.Text = "保存失败";
                this.toolStripSpace.ForeColor = Color.Red;
            }
            //停止并且时自己弄为不可见
            statusProgressBar.Visible = false;
            toolStripSpace.Visible = false;
        }

        #region 工具条和快捷事件

        private void statusBarInfo_Click(object sender, EventArgs e)
        {
            // Extracts the text between the full-width colon and the last directory separator. For
            // example, "当前工程位置：D:\jobs\P1.SDT" gives "D:\jobs\", which is opened in the configured
            // file manager.
            string curPath = this.statusBarInfo.Text;
            int stIdx = curPath.IndexOf("：", StringComparison.Ordinal) + 1;
            int len = curPath.LastIndexOf(Path.DirectorySeparatorChar) + 1;

            string goalPath = curPath.Substring(stIdx, len - stIdx);
            System.Diagnostics.Process.Start(CSDTGlobal.FileManager, goalPath);
        }

        private void tsmSave_Click(object sender, EventArgs e)
        {
            string filename = "";

            // The progress display is reset and shown before saving, so the worker starts from an
            // empty bar.
            toolStripSpace.Visible = true;
            statusProgressBar.Visible = true;
            toolStripSpace.ForeColor = Color.Black;
            toolStripSpace.Text = "进度：";
            statusProgressBar.Value = 0;

            filename = System.IO.Path.GetDirectoryName(Ctrller?.CurFileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(Ctrller?.CurFileName) + ".SDS";

            // The save is synchronous; the worker only animates the result afterwards and is
            // skipped if a previous animation is still running.
            int status = Ctrller.SaveFile("") ? 5 : 3;
            if (!_bgwSaveStatus.IsBusy)
            { _bgwSaveStatus.RunWorkerAsync(status); }

            // The list is reloaded so that a newly written .SDS shows up with its icon and in the
            // count.
            cmbPrjList_SelectedIndexChanged(null, null);  //强制刷新
        }

        private void tsbSaveAs_Click(object sender, EventArgs e)
        {
            string filename = "-1a";
            // The dialog offers only the .SDS type and suggests the current file name without its
            // extension.
            var savef = new CusSaveOpen(11, true) 
            { 
                Filter = @"成孔判读文件(*.SDS)|*.SDS", 
                FilterIndex = 2, 
                RestoreDirectory = true, 
                FileName = System.IO.Path.GetFileNameWithoutExtension(Ctrller?.CurFileName)
            };
            
            if (savef.ShowDialog() == DialogResult.OK)
            {
                statusProgressBar.Visible = true;
                toolStripSpace.Visible = true;
                toolStripSpace.ForeColor = Color.Black;
                toolStripSpace.Text = "进度：";
                statusProgressBar.Value = 0;

                filename = savef.FileName;

                // The data is saved to the chosen path, and the same 5/3 code feeds the progress
                // worker.
                int status = Ctrller.SaveFile(savef.FileName) ? 5 : 3;
                if (!_bgwSaveStatus.IsBusy)
                { _bgwSaveStatus.RunWorkerAsync(status); }

                cmbPrjList_SelectedIndexChanged(null,null);  //强制刷新
            }
        }

        private void tsbUndo_Click(object sender, EventArgs e)
        {
            // After undo the info panel and all views are refreshed, since the undo can change
            // project fields as well as wave data.
            this.Ctrller.UndoOperate();
            object obj = this.Ctrller;
            ProjectInfoLoad();
            InvalidateAll();
        }

        private void tsbRedo_Click(object sender, EventArgs e)
        {
            this.Ctrller.RedoOperate();
            object obj = this.Ctrller;
            ProjectInfoLoad();
            InvalidateAll();
        }

        private void tmsPrintSetup_Click(object sender, EventArgs e)
        {
            // The print settings dialog opens only when data is loaded.
            if (Ctrller?.SdtData != null)
            {
                object obj = this.Ctrller;
                PRINEVEXFrmPrint frmPrint = new PRINEVEXFrmPrint(ref obj);
                frmPrint.ShowDialog();
            }
        }

        private void tsmPrintPreview_Click(object sender, EventArgs e)
        {
            if (Ctrller?.SdtData == null) { return; }
            object obj = this.Ctrller;
            PRINEVEXFrmPrint frmPrint = new PRINEVEXFrmPrint(ref obj);
            // PrintFunc(false) runs the preview and PrintFunc(true) prints; the print form is
            // never shown and is disposed after the call.
            frmPrint.PrintFunc(false);
            frmPrint.Dispose();
        }

        private void tsmPrint_Click(object sender, EventArgs e)
        {
            if (Ctrller?.SdtData == null) { return; }
            object obj = this.Ctrller;
            PRINEVEXFrmPrint frmPrint = new PRINEVEXFrmPrint(ref obj);
            frmPrint.PrintFunc(true);
            frmPrint.Dispose();
        }

        private void tsmExportToWrod_Click(object sender, EventArgs e)
        {
            if (Ctrller?.SdtData == null) { return; }
            object obj = this.Ctrller;
            PRINEVEXFrmPrint frmPrint = new PRINEVEXFrmPrint(ref obj);
            // The export is done by a print form that is built but never shown.
            frmPrint.ExportWordMode1();
        }

        private void tsmExportToPic_Click(object sender, EventArgs e)
        {
            if (Ctrller?.SdtData == null) { return; }
            object obj = this.Ctrller;
            PRINEVEXFrmPrint frmPrint = new PRINEVEXFrmPrint(ref obj);
            frmPrint.ExportPicMode();
        }

        private void tsmExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void tsmXAxisDistance_Click(object sender, EventArgs e)
        {
            // Only the point-waves view is re-initialised, because it is the only view this
            // handler changes.
            Ctrller.UIParam.ShowAxisType = 0;
            object obj = this.Ctrller;
            sdtMultiPointWavesView.Init(ref obj);
        }

        private void tsmXAxisTime_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.ShowAxisType = 1;
            object obj = this.Ctrller;
            sdtMultiPointWavesView.Init(ref obj);
        }
  private void tsmXX_Click(object sender, EventArgs e)
        {
            // ShowSectType selects the section display (1 and 2 here, 0 for the double-section
            // entry); ChangeListShowMode then re-initialises the views.
            Ctrller.UIParam.ShowSectType = 1;
            this.ChangeListShowMode();      
        }

        private void tsmYY_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.ShowSectType = 2;
            this.ChangeListShowMode();
        }

        private void tsmDoubleSect_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.ShowSectType = 0;
            this.ChangeListShowMode();
        }

        private void tsmTableView_Click(object sender, EventArgs e)
        {
            // Switching to the table or the wave list only changes visibility; switching to the
            // grey map also re-initialises and repaints.
            this.Ctrller.UIParam.ViewType=1;
            ReLayout();
        }

        private void tsmGreyView_Click(object sender, EventArgs e)
        {
            Ctrller.UIParam.ViewType=2;
            ChangeListShowMode();
            InvalidateAll();
        }

        private void tsmWavesView_Click(object sender, EventArgs e)
        {
            this.Ctrller.UIParam.ViewType=0;
            ReLayout();
        }

        private void tsmBasicInfo_Click(object sender, EventArgs e)
        {
            object obj = this.Ctrller;
            PRINEVEXFrmBasicInfo frmBInfo = new PRINEVEXFrmBasicInfo(ref obj);

            // SaveOperate runs before the dialog opens, whether or not the dialog returns OK.
            Ctrller.SaveOperate();
            if (frmBInfo.ShowDialog() == DialogResult.OK)
            {
                ProjectInfoLoad();
                InvalidateAll();
            }
        }

        private void tsmSampleInfo_Click(object sender, EventArgs e)
        {
            object obj = this.Ctrller;
            PRINEVEXFrmSampleParam frmSample = new PRINEVEXFrmSampleParam(ref obj);
            frmSample.ShowDialog();
        }

        private void tsmAutoJudgeAllSect_Click(object sender, EventArgs e)
        {
            Ctrller.SaveOperate();
            // Judging all sections is preceded by SaveOperate, the same call the basic info
            // handler makes, and is followed by a full repaint.
            this.Ctrller.JudgeWave(2);
            InvalidateAll();
        }

        private void tsmCurveSmooth_Click(object sender, EventArgs e)
        {
            // The menu check mark is the source of the smoothing setting, and only the analyser is
            // repainted.
            tsmCurveSmooth.Checked = !tsmCurveSmooth.Checked;
            Ctrller.UIParam.ShowCurveSmooth = tsmCurveSmooth.Checked;
            this.sdtAnalyserWave.Repaint();
        }

        private void tsmTimeAmend_Click(object sender, EventArgs e)  //软修时间修正
        {
            object obj = this.Ctrller;
            PRINEVEXFrmTimeAmend frmDlgTimeAmend = new PRINEVEXFrmTimeAmend(ref obj);
            if(frmDlgTimeAmend.ShowDialog()==DialogResult.OK)
            {
                // After an accepted correction the standard values are recalculated first, and
                // then judging runs with the recalculated values.
                Ctrller.SdtData.CalAllStandard();
                this.Ctrller.JudgeWave(2);
                InvalidateAll();
            }
        }

        private void tsmVelocityAmend_Click(object sender, EventArgs e)   //当前速度修正
        {
            object obj = this.Ctrller;
            PRINEVEXFrmVelocityAmend frmDlgSpeedAmend = new PRINEVEXFrmVelocityAmend(ref obj);
            if (frmDlgSpeedAmend.ShowDialog() == DialogResult.OK)
            {
                Ctrller.SdtData.CalAllStandard();
                this.Ctrller.JudgeWave(2);
                InvalidateAll();
            }
        }
 private void tsmDepthAmend_Click(object sender, EventArgs e)  //深度修正
        {
            object obj = this.Ctrller;
            PRINEVEXFrmDepthModify frmDlgDepAmend = new PRINEVEXFrmDepthModify(ref obj);
            if (frmDlgDepAmend.ShowDialog() == DialogResult.OK)
            {
                // A depth correction can change the last point's depth, so the info panel is
                // refilled as well to update the detected depth.
                InvalidateAll();
                ProjectInfoLoad();
            }
        }

        private void tsmTools_DropDownOpening(object sender, EventArgs e)
        {
            // Menu items are enabled each time the menu opens, based on whether data is loaded.
            // Only direct children are toggled; nested items follow their disabled parent.
            bool isOpen = Ctrller?.SdtData != null;
            foreach (object item in tsmTools.DropDownItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null) { menuItem.Enabled = isOpen; }
            }
            // The smoothing check mark is synced with the controller's setting, and stays
            // unchecked when no file is open.
            tsmCurveSmooth.Checked = isOpen && Ctrller.UIParam.ShowCurveSmooth;
        }

        private void tsmProjectInfo_DropDownOpening(object sender, EventArgs e)
        {
            bool isOpen = Ctrller?.SdtData != null;
            // Same enable rule as the Tools menu, applied to the project info items.
            foreach (object item in tsmProjectInfo.DropDownItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null) { menuItem.Enabled = isOpen; }
            }
        }

        private void tsmView_DropDownOpening(object sender, EventArgs e)
        {
            bool isOpen = Ctrller?.SdtData != null;
            foreach (object item in tsmView.DropDownItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null) { menuItem.Enabled = isOpen; }
            }
        }

        private void tsm3DModel_Click(object sender, EventArgs e)  //三维模型显示
        {
            // Any running external 3D viewer is killed first, so only one instance shows the newly
            // written data.
            string processName = "SoltaBex";//要查询的.exe程序的名字  
            System.Diagnostics.Process[] myPro;//创建一个进程  
            myPro = System.Diagnostics.Process.GetProcessesByName(processName);//根据进程的名字来查找进程，并把查找到的进程赋值给刚才定义的“进程”  
            foreach (System.Diagnostics.Process pro in myPro) 
            {
                if (!pro.HasExited)
                    pro.Kill();
            }
            // The data file name is built from the pile number and test type, for example
            // "P12_1.txt", inside the startup folder.
            string filename = Path.Combine(Application.StartupPath, Ctrller.PrjCfg.JobInfo.Namber + "_" + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.JobInfo.TestType + ".txt");
            // A pile number containing path parts such as ".." could resolve outside the startup
            // folder; such names are refused before any file is deleted or written.
            if (!IsPathInsideFolder(Application.StartupPath, filename))
            {
                MessageBox.Show("桩号包含无效字符，无法生成三维模型文件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // An old file is deleted before the new one is written.
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
            // One line per point of the current section. Every section is indexed with the same
            // point index, so each section needs at least as many points as the current one.
            string[] wavePointLine = new string[Ctrller.CurSectData.Points.Count];
            int sectIdx = Ctrller.ListSectData.Count;
            int pointIdx = Ctrller.CurSectData.Points.Count;
            for (int i = 0; i < pointIdx; i++)
            {
                // Each line starts with the 1-based point number and the first section's depth
                // scaled by 0.001, followed by one value per section, each with a trailing comma.
                wavePointLine[i] += (i + 1) + ",";
                wavePointLine[i] += string.Format("{0}", Ctrller.ListSectData[0].Points[i].SourDepth * 0.001f) + ",";
                for (int j = 0; j < sectIdx; j++)
                {
                    var point = Ctrller.ListSectData[j].Points[i];

                    // Test mode 0 uses the ASoundVelocity setting; any other mode uses
                    // WSoundVelocity.
                    float speed = point.testMode == 0 ? Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                    // Worked example with speed 1500, Delay 20, probe diameter 50, FirstTimeIndex
                    // 100 and SampleInterval 2: outDis = 1500·20·0.5/1000 + 25 = 40, and hDis = 40
                    // + 100·2·1500·0.5/1000 = 190, written as "190".
                    float outDis = (float)((speed * point.Delay * 0.5f / 1000.0f) + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f);
                    float hDis = outDis + point.FirstTimeIndex * Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * speed * 0.5f / 1000.0f;
                    wavePointLine[i] += string.Format("{0:F0}", hDis) + ",";
                }
            }

            // The file must be complete before the viewer starts, since the viewer is given this
            // file name as its argument.
            System.IO.File.WriteAllLines(filename, wavePointLine);

            string exePath = Path.Combine(Application.StartupPath, "SoltaBex.exe");
            // The argument is quoted and relative to the working directory, which is set to the
            // startup folder below.
            string arguments = "\"" + Ctrller.PrjCfg.JobInfo.Namber + "_" + Ctrller.SdtData.SdtFileData.SdtCfg.PrjCfg.JobInfo.TestType + ".txt\"";
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(exePath, arguments);
            startInfo.WorkingDirectory = Application.StartupPath;
            process.StartInfo = startInfo;
            process.Start();  //启动程序
        }

        private static bool IsPathInsideFolder(string folder, string path)
        {
            try
            {
                // A separator is appended to the base folder so that a sibling such as "C:\app2"
                // does not pass as inside "C:\app". Any exception from resolving the path counts
                // as outside.
                string baseDir = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region FormEvents
        /// <summary> 快捷键处理 </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the pile list has focus, every key routed here is reported as handled, so the
            // arrow keys do not move the wave depth.
            var ctrl = ActiveControl;
            if (ctrl.Name == "lvPileList")
            {
                return true;
            }

            switch (keyData) 
            {
                case Keys.Up:
                    // This test is true when showMode is 0, 1 or 2. showMode starts at 2 and is
                    // not reassigned in this class, so Up and Down always step the depth.
                    if (!(showMode != 0 && showMode != 2) || showMode == 1)
                    {
                        ListWaveUpAndDown(-1);
                    }
                    break;
                case Keys.Down:
                    if (!(showMode != 0 && showMode != 2) || showMode == 1)
                    {
                        ListWaveUpAndDown(1);
                    }
                    break;
            }

            // 系统默认的处理
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ListWaveUpAndDown(int move)
        {
            // Steps the selected depth one Gap up (move -1) or down (move +1) and synchronises
            // every view to the new depth.
            float depth = 0;
            if (Ctrller?.SdtData == null) { return; }

            // Up is allowed only when the current depth is at least one Gap·0.001. Down is allowed
            // only when the new depth stays within CalTestDepth·0.001. For example, with Gap 100,
            // a depth of 0.05 cannot move up, while 0.5 moves down to 0.6 if the test depth
            // reaches 600.
            if (Ctrller.SelectDepths.Last() >= Ctrller.Gap * 0.001 && move < 0 || Ctrller.SelectDepths.Last() + move * Ctrller.Gap * 0.001f <= (Ctrller.SdtData.CalTestDepth() * 0.001) && move > 0)
            { 
                // Only the last entry of SelectDepths is used, and the list is reset to that
                // single new depth.
                depth = Ctrller.SelectDepths.Last() + move * Ctrller.Gap * 0.001f; //+1波列
                //单分析波的深度更新
                Ctrller.SelectDepths.Clear();
                Ctrller.SelectDepths.Add(depth);

                //多波形的深度更新
                for (int i = 0; i < 4; i++)
                {
                    // All four section slots get the same depth, so the multi-section views stay
                    // in step.
                    Ctrller.allSectDepths[i].SelectDepths.Clear();
                    Ctrller.allSectDepths[i].SelectDepths.Add(depth);//remember 起始判径深度
                }

                MouseClickEventArgs clickEvt = new MouseClickEventArgs(null);
                sdtMultiPointWavesView.RefreshInfoArea(null, clickEvt);
                sdtAnalyserWave.RefreshInfoArea(null, clickEvt);
                
                // Besides the point-waves and analyser views, only the view visible for the
                // current ViewType is refreshed.
                switch (Ctrller.UIParam.ViewType)
                {
                    case 1:
                        sdtDataTable.RepaintTable(1);
                        break;
                    case 0:
                        //用于重绘多波形视图
                        sdtMultiWavesView.Repaint();
                        break;
                    case 2:
                        //从波形视图移动上去的要处理
                        sdtMultiImageMapView.RefreshInfoArea(null, clickEvt);
                        break;
                }
            }
        }
  
        private void ExplorePanel_ExpandClick(object sender, EventArgs e)
        {
            // The explorer and project info panels expand and collapse together.
            if (this.ExplorePanel.Expand) { this.prjInfo.Expand = true; }
            else { this.prjInfo.Expand = false; }
        }

        private void prjInfo_ExpandClick(object sender, EventArgs e)
        {
            // The reverse link: changing the info panel changes the explorer panel to the same
            // state.
            if (this.prjInfo.Expand) { this.ExplorePanel.Expand = true; }
            else { this.ExplorePanel.Expand = false; }
        }

        private void tsmAbout_Click(object sender, EventArgs e)
        {
            PRINEVEXFrmHelp frmHelp = new PRINEVEXFrmHelp();
            frmHelp.ShowDialog();
        }

        private void tsmVersionUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // The version check compares UpdateTime in a freshly downloaded version file
                // against the local copy kept in the startup folder.
                string sPath = Application.StartupPath;
                string sServerVerListFile = sPath + "\\" + "ver_analyse.json";

                // The download address comes from the settings, with a built-in default. The file
                // is checked for existence afterwards, because the result of the download call is
                // not used.
                ServiceAPI.DownloadFile(CSDTGlobal.Setting("VersionFileUrl", @"http://tms.vendor.example/tms_jc/public/sdt/analysis/ver_analyse.json"), sServerVerListFile, null, null);//获得服务器上的版本号文件。
                if (!File.Exists(sServerVerListFile))
                {
                    MessageBox.Show("检查更新失败, 请确认网络是否正常!");//检查更新失败!
                    return ;
                }
                string serTimeStr;
                using (StreamReader sr = new StreamReader(sServerVerListFile))
                {
                    JsonTextReader reader = new JsonTextReader(sr);
                    Newtonsoft.Json.Linq.JObject jsonSever = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JToken.ReadFrom(reader);
                    // The server file must contain an UpdateTime field; a missing field throws and
                    // is reported by the catch below.
                    serTimeStr = jsonSever["UpdateTime"].ToString();
                }

                string sVerListFile = sPath + "\\" + "ver_analyse_old.json";
                // Without a local version file there is nothing to compare against, so the updater
                // executable is started straight away.
                if(!File.Exists(sVerListFile))
                {
                     //Downloader Form启动文件。启动进行升级
                    string strCmdL = Application.StartupPath + @"\FenmeTiaUpdate.exe";
                    string arg = "";
                    System.Diagnostics.Process.Start(strCmdL,arg);
                    return ;
                }
                string localTimeStr;
                using (StreamReader sr1 = new StreamReader(sVerListFile))
                {
                    JsonTextReader reader1 = new JsonTextReader(sr1);
                    Newtonsoft.Json.Linq.JObject jsonlocal = (Newtonsoft.Json.Linq.JObject)Newtonsoft.Json.Linq.JToken.ReadFrom(reader1);
                    localTimeStr = jsonlocal["UpdateTime"].ToString();
                }

                // Both times are parsed with Convert.ToDateTime, so the stored format must match
                // the current culture.
                DateTime tLocal = Convert.ToDateTime(localTimeStr);
                DateTime tSever = Convert.ToDateTime(serTimeStr);

                int timeCom = DateTime.Compare(tLocal, tSever);
                // The updater starts only when the local time is earlier than the server time;
                // equal or later times count as current.
                if (timeCom < 0)
                {
                    //Downloader Form启动文件。启动进行升级
                    string strCmdL = Application.StartupPath + @"\FenmeTiaUpdate.exe";
                    string arg = "";
                    System.Diagnostics.Process.Start(strCmdL, arg);
                }
                else
                {
                    //删除已经下载的文件
                    if (File.Exists(sServerVerListFile))
                    {
                        // The downloaded file is removed only when no update is needed; when the
                        // updater is started, the file is left in place.
                        File.Delete(sServerVerListFile);
                    }
                    MessageBox.Show("当前为最新版本！");
                }

            }
            catch (Exception er)
            {
                MessageBox.Show("检查更新失败!" + er.Message);
            }
        }

        private void tsmCloudPlatform_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a fixed web page in the default browser; a failure to start it is silently
                // ignored.
                System.Diagnostics.Process.Start("http://tms.vendor.example/tms_jc/public/index/login/login.html");
            }
            catch (Exception)
            {
            }
        }

        private void tsmContactUs_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern for the contact page: errors from starting the browser are
                // swallowed.
                System.Diagnostics.Process.Start("http://www.vendor.example/");
            }
            catch (Exception)
            {
            }
        }
     
        #endregion
    }
}
