namespace FenmeTia
{
    partial class PRINEVEXMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PRINEVEXMain));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.tsmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tmsPrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmExportToWrod = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExportToPic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiOpenCloud = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmWavesView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmGreyView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTableView = new System.Windows.Forms.ToolStripMenuItem();
            this.单剖面ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmXX = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmYY = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDoubleSect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmXAxis = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmXAxisDistance = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmXAxisTime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmProjectInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBasicInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSampleInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAutoJudgeAllSect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCurveSmooth = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmTimeAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVelocityAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDepthAmend = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm3DModel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmVersionUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助文档ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCloudPlatform = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmContactUs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.toolSOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.tsbRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbData = new System.Windows.Forms.ToolStripButton();
            this.tsbColorMap = new System.Windows.Forms.ToolStripButton();
            this.tsbWaveList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAutoJudge = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tmbPrintSetup = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintPreview = new System.Windows.Forms.ToolStripButton();
            this.tsbPrintToWrod = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb3DModel = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusBarInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSpace = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.ExplorePanel = new BSE.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.cbxFileTypeSDS = new System.Windows.Forms.CheckBox();
            this.cbxFileTypeSDT = new System.Windows.Forms.CheckBox();
            this.lbAnaCnt = new System.Windows.Forms.Label();
            this.cmbPrjList = new System.Windows.Forms.ComboBox();
            this.lvPileList = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imgListPiles = new System.Windows.Forms.ImageList(this.components);
            this.label25 = new System.Windows.Forms.Label();
            this.prjInfo = new BSE.Windows.Forms.Panel();
            this.gbPile = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtStandard = new System.Windows.Forms.TextBox();
            this.txtTestDate = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtHoleDate = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtDesignHoleDepth = new System.Windows.Forms.TextBox();
            this.cbTestType = new System.Windows.Forms.ComboBox();
            this.txtProjName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtDetectDepth = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtNamber = new System.Windows.Forms.TextBox();
            this.txtDesignAperture = new System.Windows.Forms.TextBox();
            this.txtOrificeElevation = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.wave = new BSE.Windows.Forms.Panel();
            this.sdtMultiWavesView = new FenmeTia.sdtWave.SDTMultiWavesView();
            this.sdtDataTable = new FenmeTia.sdtWave.SDTDataTable();
            this.sdtMultiImageMapView = new FenmeTia.sdtWave.SDTMultiImageMapView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.sdtMultiPointWavesView = new FenmeTia.sdtWave.SDTMultiPointWavesView();
            this.anaWaveS = new BSE.Windows.Forms.Panel();
            this.sdtAnalyserWave = new FenmeTia.sdtWave.SDTAnalyserWave();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuDeleteCurFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuSortNameUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuSortNameDown = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuSortTimeUp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuSortTimeDown = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.ExplorePanel.SuspendLayout();
            this.prjInfo.SuspendLayout();
            this.gbPile.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.wave.SuspendLayout();
            this.anaWaveS.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFile,
            this.tsmView,
            this.tsmProjectInfo,
            this.tsmTools,
            this.tsmHelp});
            resources.ApplyResources(this.mainMenu, "mainMenu");
            this.mainMenu.Name = "mainMenu";
            // 
            // tsmFile
            // 
            this.tsmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmOpen,
            this.tsmSave,
            this.tsmSaveAs,
            this.toolStripSeparator1,
            this.tmsPrintSetup,
            this.tsmPrintPreview,
            this.tsmPrint,
            this.toolStripSeparator2,
            this.tsmExportToWrod,
            this.tsmExportToPic,
            this.toolStripSeparator3,
            this.tsmRecentFiles,
            this.toolStripSeparator4,
            this.tsmiOpenCloud,
            this.tsmExit});
            this.tsmFile.Name = "tsmFile";
            resources.ApplyResources(this.tsmFile, "tsmFile");
            // 
            // tsmOpen
            // 
            this.tsmOpen.Name = "tsmOpen";
            resources.ApplyResources(this.tsmOpen, "tsmOpen");
            this.tsmOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsmSave
            // 
            this.tsmSave.Name = "tsmSave";
            resources.ApplyResources(this.tsmSave, "tsmSave");
            this.tsmSave.Click += new System.EventHandler(this.tsmSave_Click);
            // 
            // tsmSaveAs
            // 
            this.tsmSaveAs.Name = "tsmSaveAs";
            resources.ApplyResources(this.tsmSaveAs, "tsmSaveAs");
            this.tsmSaveAs.Click += new System.EventHandler(this.tsbSaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tmsPrintSetup
            // 
            this.tmsPrintSetup.Name = "tmsPrintSetup";
            resources.ApplyResources(this.tmsPrintSetup, "tmsPrintSetup");
            this.tmsPrintSetup.Click += new System.EventHandler(this.tmsPrintSetup_Click);
            // 
            // tsmPrintPreview
            // 
            this.tsmPrintPreview.Name = "tsmPrintPreview";
            resources.ApplyResources(this.tsmPrintPreview, "tsmPrintPreview");
            this.tsmPrintPreview.Click += new System.EventHandler(this.tsmPrintPreview_Click);
            // 
            // tsmPrint
            // 
            this.tsmPrint.Name = "tsmPrint";
            resources.ApplyResources(this.tsmPrint, "tsmPrint");
            this.tsmPrint.Click += new System.EventHandler(this.tsmPrint_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmExportToWrod
            // 
            this.tsmExportToWrod.Name = "tsmExportToWrod";
            resources.ApplyResources(this.tsmExportToWrod, "tsmExportToWrod");
            this.tsmExportToWrod.Click += new System.EventHandler(this.tsmExportToWrod_Click);
            // 
            // tsmExportToPic
            // 
            this.tsmExportToPic.Name = "tsmExportToPic";
            resources.ApplyResources(this.tsmExportToPic, "tsmExportToPic");
            this.tsmExportToPic.Click += new System.EventHandler(this.tsmExportToPic_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmRecentFiles
            // 
            this.tsmRecentFiles.Name = "tsmRecentFiles";
            resources.ApplyResources(this.tsmRecentFiles, "tsmRecentFiles");
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmiOpenCloud
            // 
            this.tsmiOpenCloud.Name = "tsmiOpenCloud";
            resources.ApplyResources(this.tsmiOpenCloud, "tsmiOpenCloud");
            this.tsmiOpenCloud.Click += new System.EventHandler(this.tsmiOpenCloud_Click);
            // 
            // tsmExit
            // 
            this.tsmExit.Name = "tsmExit";
            resources.ApplyResources(this.tsmExit, "tsmExit");
            this.tsmExit.Click += new System.EventHandler(this.tsmExit_Click);
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmWavesView,
            this.tsmGreyView,
            this.tsmTableView,
            this.单剖面ToolStripMenuItem,
            this.tsmDoubleSect,
            this.tsmXAxis});
            this.tsmView.Name = "tsmView";
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.DropDownOpening += new System.EventHandler(this.tsmView_DropDownOpening);
            // 
            // tsmWavesView
            // 
            this.tsmWavesView.Name = "tsmWavesView";
            resources.ApplyResources(this.tsmWavesView, "tsmWavesView");
            this.tsmWavesView.Click += new System.EventHandler(this.tsmWavesView_Click);
            // 
            // tsmGreyView
            // 
            this.tsmGreyView.Name = "tsmGreyView";
            resources.ApplyResources(this.tsmGreyView, "tsmGreyView");
            this.tsmGreyView.Click += new System.EventHandler(this.tsmGreyView_Click);
            // 
            // tsmTableView
            // 
            this.tsmTableView.Name = "tsmTableView";
            resources.ApplyResources(this.tsmTableView, "tsmTableView");
            this.tsmTableView.Click += new System.EventHandler(this.tsmTableView_Click);
            // 
            // 单剖面ToolStripMenuItem
            // 
            this.单剖面ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmXX,
            this.tsmYY});
            this.单剖面ToolStripMenuItem.Name = "单剖面ToolStripMenuItem";
            resources.ApplyResources(this.单剖面ToolStripMenuItem, "单剖面ToolStripMenuItem");
            // 
            // tsmXX
            // 
            this.tsmXX.Name = "tsmXX";
            resources.ApplyResources(this.tsmXX, "tsmXX");
            this.tsmXX.Click += new System.EventHandler(this.tsmXX_Click);
            // 
            // tsmYY
            // 
            this.tsmYY.Name = "tsmYY";
            resources.ApplyResources(this.tsmYY, "tsmYY");
            this.tsmYY.Click += new System.EventHandler(this.tsmYY_Click);
            // 
            // tsmDoubleSect
            // 
            this.tsmDoubleSect.Name = "tsmDoubleSect";
            resources.ApplyResources(this.tsmDoubleSect, "tsmDoubleSect");
            this.tsmDoubleSect.Click += new System.EventHandler(this.tsmDoubleSect_Click);
            // 
            // tsmXAxis
            // 
            this.tsmXAxis.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmXAxisDistance,
            this.tsmXAxisTime});
            this.tsmXAxis.Name = "tsmXAxis";
            resources.ApplyResources(this.tsmXAxis, "tsmXAxis");
            // 
            // tsmXAxisDistance
            // 
            this.tsmXAxisDistance.Name = "tsmXAxisDistance";
            resources.ApplyResources(this.tsmXAxisDistance, "tsmXAxisDistance");
            this.tsmXAxisDistance.Click += new System.EventHandler(this.tsmXAxisDistance_Click);
            // 
            // tsmXAxisTime
            // 
            this.tsmXAxisTime.Name = "tsmXAxisTime";
            resources.ApplyResources(this.tsmXAxisTime, "tsmXAxisTime");
            this.tsmXAxisTime.Click += new System.EventHandler(this.tsmXAxisTime_Click);
            // 
            // tsmProjectInfo
            // 
            this.tsmProjectInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmBasicInfo,
            this.tsmSampleInfo});
            this.tsmProjectInfo.Name = "tsmProjectInfo";
            resources.ApplyResources(this.tsmProjectInfo, "tsmProjectInfo");
            this.tsmProjectInfo.DropDownOpening += new System.EventHandler(this.tsmProjectInfo_DropDownOpening);
            // 
            // tsmBasicInfo
            // 
            this.tsmBasicInfo.Name = "tsmBasicInfo";
            resources.ApplyResources(this.tsmBasicInfo, "tsmBasicInfo");
            this.tsmBasicInfo.Click += new System.EventHandler(this.tsmBasicInfo_Click);
            // 
            // tsmSampleInfo
            // 
            this.tsmSampleInfo.Name = "tsmSampleInfo";
            resources.ApplyResources(this.tsmSampleInfo, "tsmSampleInfo");
            this.tsmSampleInfo.Click += new System.EventHandler(this.tsmSampleInfo_Click);
            // 
            // tsmTools
            // 
            this.tsmTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAutoJudgeAllSect,
            this.tsmCurveSmooth,
            this.tsmTimeAmend,
            this.tsmVelocityAmend,
            this.tsmDepthAmend,
            this.tsm3DModel});
            this.tsmTools.Name = "tsmTools";
            resources.ApplyResources(this.tsmTools, "tsmTools");
            this.tsmTools.DropDownOpening += new System.EventHandler(this.tsmTools_DropDownOpening);
            // 
            // tsmAutoJudgeAllSect
            // 
            this.tsmAutoJudgeAllSect.Name = "tsmAutoJudgeAllSect";
            resources.ApplyResources(this.tsmAutoJudgeAllSect, "tsmAutoJudgeAllSect");
            this.tsmAutoJudgeAllSect.Click += new System.EventHandler(this.tsmAutoJudgeAllSect_Click);
            // 
            // tsmCurveSmooth
            // 
            this.tsmCurveSmooth.Name = "tsmCurveSmooth";
            resources.ApplyResources(this.tsmCurveSmooth, "tsmCurveSmooth");
            this.tsmCurveSmooth.Click += new System.EventHandler(this.tsmCurveSmooth_Click);
            // 
            // tsmTimeAmend
            // 
            this.tsmTimeAmend.Name = "tsmTimeAmend";
            resources.ApplyResources(this.tsmTimeAmend, "tsmTimeAmend");
            this.tsmTimeAmend.Click += new System.EventHandler(this.tsmTimeAmend_Click);
            // 
            // tsmVelocityAmend
            // 
            this.tsmVelocityAmend.Name = "tsmVelocityAmend";
            resources.ApplyResources(this.tsmVelocityAmend, "tsmVelocityAmend");
            this.tsmVelocityAmend.Click += new System.EventHandler(this.tsmVelocityAmend_Click);
            // 
            // tsmDepthAmend
            // 
            this.tsmDepthAmend.Name = "tsmDepthAmend";
            resources.ApplyResources(this.tsmDepthAmend, "tsmDepthAmend");
            this.tsmDepthAmend.Click += new System.EventHandler(this.tsmDepthAmend_Click);
            // 
            // tsm3DModel
            // 
            this.tsm3DModel.Name = "tsm3DModel";
            resources.ApplyResources(this.tsm3DModel, "tsm3DModel");
            this.tsm3DModel.Click += new System.EventHandler(this.tsm3DModel_Click);
            // 
            // tsmHelp
            // 
            this.tsmHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAbout,
            this.tsmVersionUpdate,
            this.帮助文档ToolStripMenuItem,
            this.tsmCloudPlatform,
            this.tsmContactUs});
            this.tsmHelp.Name = "tsmHelp";
            resources.ApplyResources(this.tsmHelp, "tsmHelp");
            // 
            // tsmAbout
            // 
            this.tsmAbout.Name = "tsmAbout";
            resources.ApplyResources(this.tsmAbout, "tsmAbout");
            this.tsmAbout.Click += new System.EventHandler(this.tsmAbout_Click);
            // 
            // tsmVersionUpdate
            // 
            this.tsmVersionUpdate.Name = "tsmVersionUpdate";
            resources.ApplyResources(this.tsmVersionUpdate, "tsmVersionUpdate");
            this.tsmVersionUpdate.Click += new System.EventHandler(this.tsmVersionUpdate_Click);
            // 
            // 帮助文档ToolStripMenuItem
            // 
            this.帮助文档ToolStripMenuItem.Name = "帮助文档ToolStripMenuItem";
            resources.ApplyResources(this.帮助文档ToolStripMenuItem, "帮助文档ToolStripMenuItem");
            // 
            // tsmCloudPlatform
            // 
            this.tsmCloudPlatform.Name = "tsmCloudPlatform";
            resources.ApplyResources(this.tsmCloudPlatform, "tsmCloudPlatform");
            this.tsmCloudPlatform.Click += new System.EventHandler(this.tsmCloudPlatform_Click);
            // 
            // tsmContactUs
            // 
            this.tsmContactUs.Name = "tsmContactUs";
            resources.ApplyResources(this.tsmContactUs, "tsmContactUs");
            this.tsmContactUs.Click += new System.EventHandler(this.tsmContactUs_Click);
            // 
            // toolBar
            // 
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSOpen,
            this.tsbSave,
            this.tsbSaveAs,
            this.toolStripSeparator5,
            this.tsbUndo,
            this.tsbRedo,
            this.toolStripSeparator6,
            this.tsbData,
            this.tsbColorMap,
            this.tsbWaveList,
            this.toolStripSeparator7,
            this.tsbAutoJudge,
            this.toolStripSeparator8,
            this.tmbPrintSetup,
            this.tsbPrintPreview,
            this.tsbPrintToWrod,
            this.toolStripSeparator9,
            this.tsb3DModel});
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Name = "toolBar";
            // 
            // toolSOpen
            // 
            this.toolSOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSOpen.Image = global::FenmeTia.Properties.Resources.打开;
            resources.ApplyResources(this.toolSOpen, "toolSOpen");
            this.toolSOpen.Name = "toolSOpen";
            this.toolSOpen.Click += new System.EventHandler(this.tsmOpen_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = global::FenmeTia.Properties.Resources.保存判据文件;
            resources.ApplyResources(this.tsbSave, "tsbSave");
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Click += new System.EventHandler(this.tsmSave_Click);
            // 
            // tsbSaveAs
            // 
            this.tsbSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSaveAs.Image = global::FenmeTia.Properties.Resources.保存结果文件;
            resources.ApplyResources(this.tsbSaveAs, "tsbSaveAs");
            this.tsbSaveAs.Name = "tsbSaveAs";
            this.tsbSaveAs.Click += new System.EventHandler(this.tsbSaveAs_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbUndo
            // 
            this.tsbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUndo.Image = global::FenmeTia.Properties.Resources.撤销;
            resources.ApplyResources(this.tsbUndo, "tsbUndo");
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsbRedo
            // 
            this.tsbRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRedo.Image = global::FenmeTia.Properties.Resources.恢复;
            resources.ApplyResources(this.tsbRedo, "tsbRedo");
            this.tsbRedo.Name = "tsbRedo";
            this.tsbRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsbData
            // 
            this.tsbData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbData.Image = global::FenmeTia.Properties.Resources.波列数据表切换;
            resources.ApplyResources(this.tsbData, "tsbData");
            this.tsbData.Name = "tsbData";
            this.tsbData.Click += new System.EventHandler(this.tsmTableView_Click);
            // 
            // tsbColorMap
            // 
            this.tsbColorMap.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbColorMap.Image = global::FenmeTia.Properties.Resources.显示灰度波列;
            resources.ApplyResources(this.tsbColorMap, "tsbColorMap");
            this.tsbColorMap.Name = "tsbColorMap";
            this.tsbColorMap.Click += new System.EventHandler(this.tsmGreyView_Click);
            // 
            // tsbWaveList
            // 
            this.tsbWaveList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbWaveList.Image = global::FenmeTia.Properties.Resources.显示曲线波列;
            resources.ApplyResources(this.tsbWaveList, "tsbWaveList");
            this.tsbWaveList.Name = "tsbWaveList";
            this.tsbWaveList.Click += new System.EventHandler(this.tsmWavesView_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // tsbAutoJudge
            // 
            this.tsbAutoJudge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAutoJudge.Image = global::FenmeTia.Properties.Resources.自动判读;
            resources.ApplyResources(this.tsbAutoJudge, "tsbAutoJudge");
            this.tsbAutoJudge.Name = "tsbAutoJudge";
            this.tsbAutoJudge.Click += new System.EventHandler(this.tsmAutoJudgeAllSect_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // tmbPrintSetup
            // 
            this.tmbPrintSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tmbPrintSetup.Image = global::FenmeTia.Properties.Resources.显示参数设置;
            resources.ApplyResources(this.tmbPrintSetup, "tmbPrintSetup");
            this.tmbPrintSetup.Name = "tmbPrintSetup";
            this.tmbPrintSetup.Click += new System.EventHandler(this.tmsPrintSetup_Click);
            // 
            // tsbPrintPreview
            // 
            this.tsbPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintPreview.Image = global::FenmeTia.Properties.Resources.打印所有;
            resources.ApplyResources(this.tsbPrintPreview, "tsbPrintPreview");
            this.tsbPrintPreview.Name = "tsbPrintPreview";
            this.tsbPrintPreview.Click += new System.EventHandler(this.tsmPrintPreview_Click);
            // 
            // tsbPrintToWrod
            // 
            this.tsbPrintToWrod.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrintToWrod.Image = global::FenmeTia.Properties.Resources.打印;
            resources.ApplyResources(this.tsbPrintToWrod, "tsbPrintToWrod");
            this.tsbPrintToWrod.Name = "tsbPrintToWrod";
            this.tsbPrintToWrod.Click += new System.EventHandler(this.tsmPrint_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // tsb3DModel
            // 
            this.tsb3DModel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb3DModel.Image = global::FenmeTia.Properties.Resources.剖面切换;
            resources.ApplyResources(this.tsb3DModel, "tsb3DModel");
            this.tsb3DModel.Name = "tsb3DModel";
            this.tsb3DModel.Click += new System.EventHandler(this.tsm3DModel_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarInfo,
            this.toolStripSpace,
            this.statusProgressBar});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // statusBarInfo
            // 
            this.statusBarInfo.ForeColor = System.Drawing.Color.Black;
            this.statusBarInfo.Name = "statusBarInfo";
            resources.ApplyResources(this.statusBarInfo, "statusBarInfo");
            this.statusBarInfo.Spring = true;
            this.statusBarInfo.Click += new System.EventHandler(this.statusBarInfo_Click);
            // 
            // toolStripSpace
            // 
            this.toolStripSpace.Name = "toolStripSpace";
            resources.ApplyResources(this.toolStripSpace, "toolStripSpace");
            this.toolStripSpace.Spring = true;
            // 
            // statusProgressBar
            // 
            resources.ApplyResources(this.statusProgressBar, "statusProgressBar");
            this.statusProgressBar.Maximum = 5;
            this.statusProgressBar.Name = "statusProgressBar";
            this.statusProgressBar.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.statusProgressBar.Tag = "";
            // 
            // ExplorePanel
            // 
            this.ExplorePanel.AssociatedSplitter = null;
            this.ExplorePanel.BackColor = System.Drawing.Color.Transparent;
            this.ExplorePanel.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.ExplorePanel.CaptionHeight = 27;
            this.ExplorePanel.Controls.Add(this.label19);
            this.ExplorePanel.Controls.Add(this.cbxFileTypeSDS);
            this.ExplorePanel.Controls.Add(this.cbxFileTypeSDT);
            this.ExplorePanel.Controls.Add(this.lbAnaCnt);
            this.ExplorePanel.Controls.Add(this.cmbPrjList);
            this.ExplorePanel.Controls.Add(this.lvPileList);
            this.ExplorePanel.Controls.Add(this.label25);
            this.ExplorePanel.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.ExplorePanel.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.ExplorePanel.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.ExplorePanel.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.ExplorePanel.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.ExplorePanel.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.ExplorePanel.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.ExplorePanel.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.ExplorePanel.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.ExplorePanel, "ExplorePanel");
            this.ExplorePanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ExplorePanel.Image = null;
            this.ExplorePanel.Name = "ExplorePanel";
            this.ExplorePanel.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.ExplorePanel.ShowExpandIcon = true;
            this.ExplorePanel.ShowTransparentBackground = false;
            this.ExplorePanel.ToolTipTextCloseIcon = null;
            this.ExplorePanel.ToolTipTextExpandIconPanelCollapsed = null;
            this.ExplorePanel.ToolTipTextExpandIconPanelExpanded = null;
            this.ExplorePanel.ExpandClick += new System.EventHandler<System.EventArgs>(this.ExplorePanel_ExpandClick);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // cbxFileTypeSDS
            // 
            resources.ApplyResources(this.cbxFileTypeSDS, "cbxFileTypeSDS");
            this.cbxFileTypeSDS.Checked = true;
            this.cbxFileTypeSDS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxFileTypeSDS.Name = "cbxFileTypeSDS";
            this.cbxFileTypeSDS.UseVisualStyleBackColor = true;
            this.cbxFileTypeSDS.CheckedChanged += new System.EventHandler(this.cbxFileType_CheckedChanged);
            // 
            // cbxFileTypeSDT
            // 
            resources.ApplyResources(this.cbxFileTypeSDT, "cbxFileTypeSDT");
            this.cbxFileTypeSDT.Checked = true;
            this.cbxFileTypeSDT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxFileTypeSDT.Name = "cbxFileTypeSDT";
            this.cbxFileTypeSDT.UseVisualStyleBackColor = true;
            this.cbxFileTypeSDT.CheckedChanged += new System.EventHandler(this.cbxFileType_CheckedChanged);
            // 
            // lbAnaCnt
            // 
            resources.ApplyResources(this.lbAnaCnt, "lbAnaCnt");
            this.lbAnaCnt.Name = "lbAnaCnt";
            this.lbAnaCnt.Tag = "已分析文件/总文件";
            // 
            // cmbPrjList
            // 
            resources.ApplyResources(this.cmbPrjList, "cmbPrjList");
            this.cmbPrjList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrjList.FormattingEnabled = true;
            this.cmbPrjList.Name = "cmbPrjList";
            this.cmbPrjList.SelectedIndexChanged += new System.EventHandler(this.cmbPrjList_SelectedIndexChanged);
            // 
            // lvPileList
            // 
            this.lvPileList.BackColor = System.Drawing.SystemColors.Window;
            this.lvPileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader1});
            resources.ApplyResources(this.lvPileList, "lvPileList");
            this.lvPileList.FullRowSelect = true;
            this.lvPileList.GridLines = true;
            this.lvPileList.MultiSelect = false;
            this.lvPileList.Name = "lvPileList";
            this.lvPileList.SmallImageList = this.imgListPiles;
            this.lvPileList.UseCompatibleStateImageBehavior = false;
            this.lvPileList.View = System.Windows.Forms.View.Details;
            this.lvPileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPileList_ColumnClick);
            this.lvPileList.SelectedIndexChanged += new System.EventHandler(this.lvPileList_SelectedIndexChanged);
            this.lvPileList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvPileList_MouseClick);
            this.lvPileList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvPileList_MouseUp);
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // imgListPiles
            // 
            this.imgListPiles.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListPiles.ImageStream")));
            this.imgListPiles.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListPiles.Images.SetKeyName(0, "newfile.png");
            this.imgListPiles.Images.SetKeyName(1, "editfile.png");
            this.imgListPiles.Images.SetKeyName(2, "okfile.png");
            this.imgListPiles.Images.SetKeyName(3, "axisLength.png");
            this.imgListPiles.Images.SetKeyName(4, "axisTime.png");
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // prjInfo
            // 
            this.prjInfo.AssociatedSplitter = null;
            this.prjInfo.BackColor = System.Drawing.Color.Transparent;
            this.prjInfo.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.prjInfo.CaptionHeight = 27;
            this.prjInfo.Controls.Add(this.gbPile);
            this.prjInfo.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.prjInfo.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.prjInfo.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.prjInfo.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.prjInfo.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.prjInfo.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.prjInfo.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.prjInfo.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.prjInfo.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.prjInfo.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.prjInfo, "prjInfo");
            this.prjInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.prjInfo.Image = null;
            this.prjInfo.Name = "prjInfo";
            this.prjInfo.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.prjInfo.ShowExpandIcon = true;
            this.prjInfo.ShowTransparentBackground = false;
            this.prjInfo.ToolTipTextCloseIcon = null;
            this.prjInfo.ToolTipTextExpandIconPanelCollapsed = null;
            this.prjInfo.ToolTipTextExpandIconPanelExpanded = null;
            this.prjInfo.ExpandClick += new System.EventHandler<System.EventArgs>(this.prjInfo_ExpandClick);
            // 
            // gbPile
            // 
            this.gbPile.Controls.Add(this.panel1);
            resources.ApplyResources(this.gbPile, "gbPile");
            this.gbPile.Name = "gbPile";
            this.gbPile.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.txtStandard);
            this.panel1.Controls.Add(this.txtTestDate);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.txtHoleDate);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.txtDesignHoleDepth);
            this.panel1.Controls.Add(this.cbTestType);
            this.panel1.Controls.Add(this.txtProjName);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtDetectDepth);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.txtNamber);
            this.panel1.Controls.Add(this.txtDesignAperture);
            this.panel1.Controls.Add(this.txtOrificeElevation);
            this.panel1.Name = "panel1";
            // 
            // txtStandard
            // 
            this.txtStandard.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtStandard, "txtStandard");
            this.txtStandard.Name = "txtStandard";
            this.txtStandard.ReadOnly = true;
            // 
            // txtTestDate
            // 
            this.txtTestDate.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtTestDate, "txtTestDate");
            this.txtTestDate.Name = "txtTestDate";
            this.txtTestDate.ReadOnly = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // txtHoleDate
            // 
            this.txtHoleDate.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtHoleDate, "txtHoleDate");
            this.txtHoleDate.Name = "txtHoleDate";
            this.txtHoleDate.ReadOnly = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // txtDesignHoleDepth
            // 
            this.txtDesignHoleDepth.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtDesignHoleDepth, "txtDesignHoleDepth");
            this.txtDesignHoleDepth.Name = "txtDesignHoleDepth";
            this.txtDesignHoleDepth.ReadOnly = true;
            // 
            // cbTestType
            // 
            this.cbTestType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbTestType, "cbTestType");
            this.cbTestType.FormattingEnabled = true;
            this.cbTestType.Name = "cbTestType";
            // 
            // txtProjName
            // 
            this.txtProjName.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtProjName, "txtProjName");
            this.txtProjName.Name = "txtProjName";
            this.txtProjName.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtDetectDepth
            // 
            this.txtDetectDepth.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtDetectDepth, "txtDetectDepth");
            this.txtDetectDepth.Name = "txtDetectDepth";
            this.txtDetectDepth.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtNamber
            // 
            this.txtNamber.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtNamber, "txtNamber");
            this.txtNamber.Name = "txtNamber";
            this.txtNamber.ReadOnly = true;
            // 
            // txtDesignAperture
            // 
            this.txtDesignAperture.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtDesignAperture, "txtDesignAperture");
            this.txtDesignAperture.Name = "txtDesignAperture";
            this.txtDesignAperture.ReadOnly = true;
            // 
            // txtOrificeElevation
            // 
            this.txtOrificeElevation.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtOrificeElevation, "txtOrificeElevation");
            this.txtOrificeElevation.Name = "txtOrificeElevation";
            this.txtOrificeElevation.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.ExplorePanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.prjInfo, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.wave, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.anaWaveS, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // wave
            // 
            this.wave.AssociatedSplitter = null;
            this.wave.BackColor = System.Drawing.Color.Transparent;
            this.wave.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.wave.CaptionHeight = 27;
            this.wave.Controls.Add(this.sdtMultiWavesView);
            this.wave.Controls.Add(this.sdtDataTable);
            this.wave.Controls.Add(this.sdtMultiImageMapView);
            this.wave.Controls.Add(this.splitter1);
            this.wave.Controls.Add(this.sdtMultiPointWavesView);
            this.wave.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.wave.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.wave.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.wave.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.wave.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.wave.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.wave.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.wave.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.wave.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.wave.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.wave, "wave");
            this.wave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.wave.Image = null;
            this.wave.Name = "wave";
            this.wave.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.tableLayoutPanel1.SetRowSpan(this.wave, 2);
            this.wave.ShowExpandIcon = true;
            this.wave.ShowTransparentBackground = false;
            this.wave.ToolTipTextCloseIcon = null;
            this.wave.ToolTipTextExpandIconPanelCollapsed = null;
            this.wave.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // sdtMultiWavesView
            // 
            this.sdtMultiWavesView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdtMultiWavesView.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.sdtMultiWavesView, "sdtMultiWavesView");
            this.sdtMultiWavesView.Name = "sdtMultiWavesView";
            // 
            // sdtDataTable
            // 
            this.sdtDataTable.BackColor = System.Drawing.SystemColors.ControlLightLight;
            resources.ApplyResources(this.sdtDataTable, "sdtDataTable");
            this.sdtDataTable.Name = "sdtDataTable";
            // 
            // sdtMultiImageMapView
            // 
            this.sdtMultiImageMapView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdtMultiImageMapView.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.sdtMultiImageMapView, "sdtMultiImageMapView");
            this.sdtMultiImageMapView.Name = "sdtMultiImageMapView";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // sdtMultiPointWavesView
            // 
            this.sdtMultiPointWavesView.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.sdtMultiPointWavesView.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.sdtMultiPointWavesView, "sdtMultiPointWavesView");
            this.sdtMultiPointWavesView.Name = "sdtMultiPointWavesView";
            // 
            // anaWaveS
            // 
            this.anaWaveS.AssociatedSplitter = null;
            this.anaWaveS.BackColor = System.Drawing.Color.Transparent;
            this.anaWaveS.CaptionFont = new System.Drawing.Font("微软雅黑", 11.75F, System.Drawing.FontStyle.Bold);
            this.anaWaveS.CaptionHeight = 27;
            this.anaWaveS.Controls.Add(this.sdtAnalyserWave);
            this.anaWaveS.CustomColors.BorderColor = System.Drawing.Color.FromArgb(184, 184, 184);
            this.anaWaveS.CustomColors.CaptionCloseIcon = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.CaptionExpandIcon = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.CaptionGradientBegin = System.Drawing.Color.FromArgb(252, 252, 252);
            this.anaWaveS.CustomColors.CaptionGradientEnd = System.Drawing.SystemColors.ButtonFace;
            this.anaWaveS.CustomColors.CaptionGradientMiddle = System.Drawing.Color.FromArgb(248, 248, 248);
            this.anaWaveS.CustomColors.CaptionSelectedGradientBegin = System.Drawing.Color.FromArgb(194, 224, 255);
            this.anaWaveS.CustomColors.CaptionSelectedGradientEnd = System.Drawing.Color.FromArgb(194, 224, 255);
            this.anaWaveS.CustomColors.CaptionText = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.CollapsedCaptionText = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.CustomColors.ContentGradientBegin = System.Drawing.SystemColors.ButtonFace;
            this.anaWaveS.CustomColors.ContentGradientEnd = System.Drawing.Color.FromArgb(252, 252, 252);
            this.anaWaveS.CustomColors.InnerBorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.anaWaveS, "anaWaveS");
            this.anaWaveS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.anaWaveS.Image = null;
            this.anaWaveS.Name = "anaWaveS";
            this.anaWaveS.PanelStyle = BSE.Windows.Forms.PanelStyle.Office2007;
            this.tableLayoutPanel1.SetRowSpan(this.anaWaveS, 2);
            this.anaWaveS.ShowExpandIcon = true;
            this.anaWaveS.ShowTransparentBackground = false;
            this.anaWaveS.ToolTipTextCloseIcon = null;
            this.anaWaveS.ToolTipTextExpandIconPanelCollapsed = null;
            this.anaWaveS.ToolTipTextExpandIconPanelExpanded = null;
            // 
            // sdtAnalyserWave
            // 
            this.sdtAnalyserWave.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.sdtAnalyserWave, "sdtAnalyserWave");
            this.sdtAnalyserWave.Name = "sdtAnalyserWave";
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuDeleteCurFile,
            this.tsMenuRename,
            this.tsMenuSortNameUp,
            this.tsMenuSortNameDown,
            this.tsMenuSortTimeUp,
            this.tsMenuSortTimeDown});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // tsMenuDeleteCurFile
            // 
            this.tsMenuDeleteCurFile.Name = "tsMenuDeleteCurFile";
            resources.ApplyResources(this.tsMenuDeleteCurFile, "tsMenuDeleteCurFile");
            this.tsMenuDeleteCurFile.Click += new System.EventHandler(this.tsMenuDeleteCurFile_Click);
            // 
            // tsMenuRename
            // 
            this.tsMenuRename.Name = "tsMenuRename";
            resources.ApplyResources(this.tsMenuRename, "tsMenuRename");
            this.tsMenuRename.Click += new System.EventHandler(this.tsMenuRename_Click);
            // 
            // tsMenuSortNameUp
            // 
            this.tsMenuSortNameUp.Name = "tsMenuSortNameUp";
            resources.ApplyResources(this.tsMenuSortNameUp, "tsMenuSortNameUp");
            this.tsMenuSortNameUp.Click += new System.EventHandler(this.tsMenuSort_Click);
            // 
            // tsMenuSortNameDown
            // 
            this.tsMenuSortNameDown.Name = "tsMenuSortNameDown";
            resources.ApplyResources(this.tsMenuSortNameDown, "tsMenuSortNameDown");
            this.tsMenuSortNameDown.Click += new System.EventHandler(this.tsMenuSort_Click);
            // 
            // tsMenuSortTimeUp
            // 
            this.tsMenuSortTimeUp.Name = "tsMenuSortTimeUp";
            resources.ApplyResources(this.tsMenuSortTimeUp, "tsMenuSortTimeUp");
            this.tsMenuSortTimeUp.Click += new System.EventHandler(this.tsMenuSort_Click);
            // 
            // tsMenuSortTimeDown
            // 
            this.tsMenuSortTimeDown.Name = "tsMenuSortTimeDown";
            resources.ApplyResources(this.tsMenuSortTimeDown, "tsMenuSortTimeDown");
            this.tsMenuSortTimeDown.Click += new System.EventHandler(this.tsMenuSort_Click);
            // 
            // PRINEVEXMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.mainMenu);
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenu;
            this.Name = "PRINEVEXMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PRINEVEXMain_FormClosing);
            this.Load += new System.EventHandler(this.PRINEVEXMain_Load);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ExplorePanel.ResumeLayout(false);
            this.ExplorePanel.PerformLayout();
            this.prjInfo.ResumeLayout(false);
            this.gbPile.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.wave.ResumeLayout(false);
            this.anaWaveS.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmFile;
        private System.Windows.Forms.ToolStripMenuItem tsmOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmSave;
        private System.Windows.Forms.ToolStripMenuItem tsmSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tmsPrintSetup;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem tsmPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmExportToWrod;
        private System.Windows.Forms.ToolStripMenuItem tsmExportToPic;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmRecentFiles;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem tsmExit;
        private System.Windows.Forms.ToolStripMenuItem tsmView;
        private System.Windows.Forms.ToolStripMenuItem tsmWavesView;
        private System.Windows.Forms.ToolStripMenuItem tsmGreyView;
        private System.Windows.Forms.ToolStripMenuItem tsmTableView;
        private System.Windows.Forms.ToolStripMenuItem 单剖面ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmDoubleSect;
        private System.Windows.Forms.ToolStripMenuItem tsmProjectInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmBasicInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmSampleInfo;
        private System.Windows.Forms.ToolStripMenuItem tsmTools;
        private System.Windows.Forms.ToolStripMenuItem tsmAutoJudgeAllSect;
        private System.Windows.Forms.ToolStripMenuItem tsmCurveSmooth;
        private System.Windows.Forms.ToolStripMenuItem tsmTimeAmend;
        private System.Windows.Forms.ToolStripMenuItem tsmVelocityAmend;
        private System.Windows.Forms.ToolStripMenuItem tsmDepthAmend;
        private System.Windows.Forms.ToolStripMenuItem tsm3DModel;
        private System.Windows.Forms.ToolStripMenuItem tsmHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmVersionUpdate;
        private System.Windows.Forms.ToolStripMenuItem 帮助文档ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmCloudPlatform;
        private System.Windows.Forms.ToolStripMenuItem tsmContactUs;
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton toolSOpen;
        private System.Windows.Forms.ToolStripButton tsbSave;
        private System.Windows.Forms.ToolStripButton tsbSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbUndo;
        private System.Windows.Forms.ToolStripButton tsbRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbData;
        private System.Windows.Forms.ToolStripButton tsbColorMap;
        private System.Windows.Forms.ToolStripButton tsbWaveList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbAutoJudge;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tmbPrintSetup;
        private System.Windows.Forms.ToolStripButton tsbPrintPreview;
        private System.Windows.Forms.ToolStripButton tsbPrintToWrod;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton tsb3DModel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusBarInfo;
        private System.Windows.Forms.ToolStripStatusLabel toolStripSpace;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private BSE.Windows.Forms.Panel ExplorePanel;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox cbxFileTypeSDS;
        private System.Windows.Forms.CheckBox cbxFileTypeSDT;
        private System.Windows.Forms.Label lbAnaCnt;
        private System.Windows.Forms.ComboBox cmbPrjList;
        private System.Windows.Forms.ListView lvPileList;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label label25;
        private BSE.Windows.Forms.Panel prjInfo;
        private System.Windows.Forms.GroupBox gbPile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtStandard;
        private System.Windows.Forms.TextBox txtTestDate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtHoleDate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtDesignHoleDepth;
        private System.Windows.Forms.ComboBox cbTestType;
        private System.Windows.Forms.TextBox txtProjName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtDetectDepth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtNamber;
        private System.Windows.Forms.TextBox txtDesignAperture;
        private System.Windows.Forms.TextBox txtOrificeElevation;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private BSE.Windows.Forms.Panel wave;
        private BSE.Windows.Forms.Panel anaWaveS;
        private FenmeTia.sdtWave.SDTMultiPointWavesView sdtMultiPointWavesView;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsMenuDeleteCurFile;
        private System.Windows.Forms.ToolStripMenuItem tsMenuRename;
        private System.Windows.Forms.ToolStripMenuItem tsMenuSortNameUp;
        private System.Windows.Forms.ToolStripMenuItem tsMenuSortNameDown;
        private FenmeTia.sdtWave.SDTAnalyserWave sdtAnalyserWave;
        private System.Windows.Forms.ToolStripMenuItem tsmXX;
        private System.Windows.Forms.ToolStripMenuItem tsmYY;
        private FenmeTia.sdtWave.SDTMultiImageMapView sdtMultiImageMapView;
        private FenmeTia.sdtWave.SDTDataTable sdtDataTable;
        private FenmeTia.sdtWave.SDTMultiWavesView sdtMultiWavesView;
        private System.Windows.Forms.ImageList imgListPiles;
        private System.Windows.Forms.ToolStripMenuItem tsmXAxis;
        private System.Windows.Forms.ToolStripMenuItem tsmXAxisDistance;
        private System.Windows.Forms.ToolStripMenuItem tsmXAxisTime;
        public System.Windows.Forms.ToolStripProgressBar statusProgressBar;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ToolStripMenuItem tsMenuSortTimeUp;
        private System.Windows.Forms.ToolStripMenuItem tsMenuSortTimeDown;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpenCloud;
    }
}
