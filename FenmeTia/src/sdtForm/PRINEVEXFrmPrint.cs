/*
 * Runs the report settings dialog: the constructor reads the layout file into the controls and
 * writes the result straight back. Every OK, print, export and head save then goes through
 * updateLayoutFile. That method validates the controls, builds a CSDTReport from them and saves
 * its LayoutArgs. Table heads are held in _tableHeadList, index-aligned with the names in
 * cbTableHeadName. Selecting a head fills a grid of twelve text boxes, and dragging field buttons
 * onto the grid or double-clicking a box edits it. During validation, checkTabHead rewrites the
 * selected head from the grid, taking each value from the controller's project settings, locked
 * values or loaded data, so a saved head always matches the screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FenmeTia.sdtReport;
using System.IO;
using FenmeTia.sdtImageViewer;
using FenmeTia.sdtForm;
using System.Globalization;
using System.Diagnostics;

namespace FenmeTia.sdtForm
{
    /// <summary>
    /// Report settings dialog. It loads the saved layout, lets table-head fields be placed by drag
    /// and drop, and saves the layout again before every print or export.
    /// </summary>
    public class PRINEVEXFrmPrint : Form
    {
        /// <summary>
        /// Set once in the constructor and used only when refreshLayoutFile turns stored margins
        /// into box values.
        /// </summary>
        float _ratio;
        /// <summary>
        /// Replaced by ReadReportLayout through its out parameter and again by every
        /// updateLayoutFile call. The print and export methods read it only after updateLayoutFile
        /// succeeds, so they use the layout that was just built.
        /// </summary>
        CReportLayoutArgs _layoutArgs = null;
        /// <summary>
        /// The Tag of the button being dragged, parsed to an int. It is copied into the Tag of the
        /// box it lands on, and -1 marks the custom button.
        /// </summary>
        int _curFieldIndex = 0;
        /// <summary>
        /// Every read and save in this dialog uses this one file name.
        /// </summary>
        const string _cfgfileName = "report.cfg";
        /// <summary>
        /// Set on MouseDown of a field button or the custom button. textBox_DragDrop reads it to
        /// disable the button after a drop.
        /// </summary>
        Button _curButton;
        List<CheckBox> _checkBoxList = new List<CheckBox>();
        /// <summary>
        /// Entry i must stay the head named by cbTableHeadName.Items[i]. Every add and remove
        /// updates both at the same index.
        /// </summary>
        public List<SReportTableHead> _tableHeadList;//表头
        /// <summary>
        /// Supplies the loaded data, the project settings and locked values used as table-head
        /// values, and the file info copied into each saved layout. The print and export methods
        /// check it and its SdtData for null before going on.
        /// </summary>
        public CSDTController Ctrller= null;

        

        /// <summary>
        /// ctrl must hold a CSDTController, or the cast throws. updateLayoutFile reads its file
        /// info, so the controller is needed already during construction.
        /// </summary>
        public PRINEVEXFrmPrint(ref object ctrl)
        {
            // The controls must exist before any code below sets their values or selections.
            InitializeComponent();
            Ctrller = (CSDTController)ctrl;
          
            // Stands in until refreshLayoutFile replaces it through ReadReportLayout's out
            // parameter.
            _layoutArgs = new CReportLayoutArgs();
            // A graphics object made for this form reports the screen's vertical resolution, and
            // it is disposed as soon as the ratio is computed.
            Graphics g = this.CreateGraphics();

            // Pixels per millimetre on this screen, DpiY divided by 25.4. At 96 dpi that is 960 /
            // 254, about 3.78.
            _ratio = g.DpiY * 10.0f / 254.0f;
            g.Dispose();
            initSelectSect();
            // Must run before refreshLayoutFile, which overwrites these selections whenever the
            // read succeeds.
            loadDefCfg();
          
            
            // Load first, then save straight back, so the file holds what the dialog now shows,
            // including defaults when no file could be read. If validation fails here, its message
            // appears before the dialog opens and nothing is written.
            refreshLayoutFile(_cfgfileName);
            updateLayoutFile(_cfgfileName);//生成打印设置和加载打印设置区别是打印参数的值和之前运行时候的参数不一致
        }
        private void initSelectSect()
        {

            if(Ctrller?.SdtData==null)
                return;
            
        }

        /// <summary>
        /// These indexes survive only when no layout file is read. A successful read overwrites
        /// them, or clears them for hidden parts.
        /// </summary>
        void loadDefCfg()
        {
            // Index 3 is the fourth entry of each list. cbPageNumsStyle has exactly four entries,
            // so its last one is chosen, and the other lists have nine or more.
            cbHeaderSize.SelectedIndex = 3;
            cbTitleSize.SelectedIndex = 3;
            cbFieldSize.SelectedIndex = 3;
            cbFooterSize.SelectedIndex = 3;
            cbPageNumsStyle.SelectedIndex = 3;
            


        }

        /// <summary>
        /// Copies a loaded layout into the controls part by part, and ends by rebuilding the
        /// table-head list and selecting the saved head.
        /// </summary>
        void refreshLayoutFile(string fileName)
        {
            //从文件获取报表相关配置
            if (!CSDTReport.ReadReportLayout(out _layoutArgs, fileName))
            {
                // On a failed read only the table heads are rebuilt, with the first built-in
                // selected. The other controls keep their defaults.
                loadTabHead(null, 0);
                return;
            }

            // The show flags drive the checkboxes. The text and size of a hidden part are cleared,
            // so validateLayoutInput only fills in sizes for the parts that are shown.
            cbPrintHeader.Checked = _layoutArgs.Header.Show;
            if (cbPrintHeader.Checked)
            {
                txtHeaderData.Text = _layoutArgs.Header.Text;
                // Setting Text on this drop-down list selects the entry with the same text as the
                // stored size.
                cbHeaderSize.Text = _layoutArgs.Header.Size.ToString();
            }
            else
            {
                txtHeaderData.Text = "";
                // -1 leaves the list with no selection, so its Text reads as empty until
                // validation picks entry 0.
                cbHeaderSize.SelectedIndex = -1;
            }

            // The body size is restored whether or not any optional part is shown.
            cbFieldSize.Text = _layoutArgs.Layout.BodySize.ToString();

            cbPrintFooter.Checked = _layoutArgs.Footer.Show;
            if (cbPrintFooter.Checked)
            {
                txtFooterData.Text = _layoutArgs.Footer.Text;
                cbFooterSize.Text = _layoutArgs.Footer.Size.ToString();
            }
            else
            {
                txtFooterData.Text = "";
                cbFooterSize.SelectedIndex = -1;
            }

            // Title text and size are always restored, since the title has no show flag.
            txtTitleData.Text = _layoutArgs.Title.Text;
            cbTitleSize.Text = _layoutArgs.Title.Size.ToString();
            // Stored margins are divided by _ratio and rounded for display: at 96 dpi a stored
            // 75.6 shows as 20. The result must lie within the box's range, or the assignment
            // throws.
            numMarginLeft.Value = (int)Math.Round(_layoutArgs.MarginLeft / _ratio);
            numMarginRight.Value = (int)Math.Round(_layoutArgs.MarginRight / _ratio);
            numMarginTop.Value = (int)Math.Round(_layoutArgs.MarginTop / _ratio);
            numMarginBottom.Value = (int)Math.Round(_layoutArgs.MarginBottom / _ratio);

            cbPrintPageNum.Checked = _layoutArgs.PageNum.Show;
            if (cbPrintPageNum.Checked)
            {
                // The saved style must be 0 to 3, the four entries of cbPageNumsStyle, or
                // SelectedIndex throws.
                cbPageNumsStyle.SelectedIndex = _layoutArgs.PageNum.Style;
            }
            else
            {
                cbPageNumsStyle.SelectedIndex = -1;
            }

            //加载表头
            loadTabHead(_layoutArgs.tableHead, _layoutArgs.tabIdx);
 
            //波列图 数据表 影像图 孔壁线
            chkExportWaveList.Checked = _layoutArgs.dataWaveList.show;
            chkExportGreyScale.Checked = _layoutArgs.dataGreyScale.show;
            chkHoleWallLine.Checked = _layoutArgs.dataHoleWall.show;
            chkExportDataTable.Checked = _layoutArgs.dataTable.show;
            //出图选项
            if (_layoutArgs.option.sectPrintMode == 0)
            {
                radBtnSectPrint0.Checked = true;
            }
            else if (_layoutArgs.option.sectPrintMode == 1)
            {
                radBtnSectPrint1.Checked = true;
            }
            else
            {
                radBtnSectPrint2.Checked = true;
            }

            //波列图显示类型
            cbViewType.SelectedIndex = _layoutArgs.WaveViewTypeIndex;
            //影像图显示类型
            cbGreyType.SelectedIndex = _layoutArgs.GreyViewTypeIndex;


        }

        /// <summary>
        /// Validates, builds a fresh layout from the controls, makes it the current _layoutArgs and
        /// writes it to fileName. False means either validation failed, with nothing changed, or
        /// the save failed after _layoutArgs was already replaced.
        /// </summary>
        bool updateLayoutFile(string fileName)
        {
            //验证输入
            if(!validateLayoutInput())
            {
                return false;
            }

            // The box values go to the report as shown; no _ratio conversion happens on this side.
            int marginLeft = Convert.ToInt32(numMarginLeft.Value);
            int marginRight = Convert.ToInt32(numMarginRight.Value);
            int marginTop = Convert.ToInt32(numMarginTop.Value);
            int marginBottom = Convert.ToInt32(numMarginBottom.Value);

            // Parsing relies on validateLayoutInput, which has just given every empty size list a
            // selection.
            int fieldSize = Convert.ToInt32(cbFieldSize.Text);
            int titleSize = Convert.ToInt32(cbTitleSize.Text);
            // Line spacing is fixed; the dialog has no control for it.
            int lineSpacing = 3;
            // The page size is passed as 210 by 297, which is A4 in millimetres, followed by the
            // four margins, title size, body size and line spacing.
            CSDTReport report = new CSDTReport(210, 297
                
                                                    , marginLeft
                                                    , marginRight
                                                    , marginTop
                                                    , marginBottom
                                                    , titleSize
                                                    , fieldSize
                                                    , lineSpacing);


            // These three are reused for the header, footer and title below.
            string text;
            int fontSize;
            ETextAlign align;

            bool showHeader = cbPrintHeader.Checked;
            if (showHeader)
            {
                text = txtHeaderData.Text;
                fontSize = Convert.ToInt32(cbHeaderSize.Text);
                // A shown header, footer or page number is always centred. The hidden versions
                // pass Left only to fill the argument.
                align = ETextAlign.Center;
                report.AppendReportHeader(text, align, fontSize, showHeader);
            }
            else
            {
                // A hidden header is still appended, with empty text and size 0, so the layout
                // carries a header entry with Show false.
                report.AppendReportHeader("", ETextAlign.Left, 0, showHeader);
            }

            bool showFooter = cbPrintFooter.Checked;
            if (showFooter)
            {
                text = txtFooterData.Text;
                fontSize = Convert.ToInt32(cbFooterSize.Text);
                align = ETextAlign.Center;
                report.AppendReportFooter(text, align, fontSize, showFooter);
            }
            else
            {
                report.AppendReportFooter("", ETextAlign.Left, 0, showFooter);
            }

            text = txtTitleData.Text;
            fontSize = Convert.ToInt32(cbTitleSize.Text);
            // The title is always appended, even when its text is empty.
            report.AppendReportTitle(text, fontSize);

            bool showPageNum = cbPrintPageNum.Checked;
            if (showPageNum)
            {
                align = ETextAlign.Center;
                // After validation a shown page number always has a style, so SelectedIndex is 0
                // to 3 here.
                report.AppendReportPageNum(align, cbPageNumsStyle.SelectedIndex, showPageNum);
            }
            else
            {
                report.AppendReportPageNum(ETextAlign.Left, 0, showPageNum);
            }

            // Saved so the same head is selected when the dialog opens again.
            report.LayoutArgs.tabIdx = cbTableHeadName.SelectedIndex;
            // The list object itself is stored, not a copy, so after this the saved layout and
            // _tableHeadList share the same head entries.
            report.LayoutArgs.tableHead = _tableHeadList;
 
            //波列图 数据表 影像图 孔壁线
            report.LayoutArgs.dataSummary = new CSDTSummaryTable();
            report.LayoutArgs.dataWaveList = new CSDTWaveList();
            report.LayoutArgs.dataTable = new CSDTDataTable();
            report.LayoutArgs.dataGreyScale = new CSdtGreyScale();
            report.LayoutArgs.dataGreyScale.show = chkExportGreyScale.Checked;
            report.LayoutArgs.dataHoleWall = new CSdtHoleWallLine();
            report.LayoutArgs.dataHoleWall.show = chkHoleWallLine.Checked;
            report.LayoutArgs.dataTable.show = chkExportDataTable.Checked;
            report.LayoutArgs.dataWaveList.show = chkExportWaveList.Checked;

            // The two display-type indexes are saved as they are, including -1 when a list has no
            // selection.
            report.LayoutArgs.WaveViewTypeIndex = cbViewType.SelectedIndex;
            report.LayoutArgs.GreyViewTypeIndex = cbGreyType.SelectedIndex;

            //出图选项
            report.LayoutArgs.option = new CSDTOption();
            // Device lock, software name and file type come from the controller into every saved
            // layout, so Ctrller must be set before this runs.
            report.LayoutArgs.option.deviceLock = Ctrller._deviceLock;
            report.LayoutArgs.option.SoftName = this.Ctrller.FileInfo.SoftName;
            report.LayoutArgs.option.FileType = this.Ctrller.FileInfo.FileType;
            // If no radio button is checked, sectPrintMode keeps whatever CSDTOption starts with.
            if (this.radBtnSectPrint0.Checked)
            {
                report.LayoutArgs.option.sectPrintMode = 0;
            }
            else if (this.radBtnSectPrint1.Checked)
            {
                report.LayoutArgs.option.sectPrintMode =1;
            }
            else if (this.radBtnSectPrint2.Checked)
            {
                report.LayoutArgs.option.sectPrintMode = 2;
            }
           
           

            _layoutArgs = report.LayoutArgs;
            return CSDTReport.SaveReportLayout(report.LayoutArgs, fileName);
        }

        /// <summary>
        /// Besides checking, this rewrites headItem and headItemVal of the selected table head from
        /// the twelve boxes. Every save, print and export therefore also stores whatever is on
        /// screen. Blank size boxes get their first entry, so the Convert.ToInt32 calls in
        /// updateLayoutFile always receive a number.
        /// </summary>
        bool validateLayoutInput()
        {
            //标题字体大小
            if (string.IsNullOrEmpty(cbTitleSize.Text))
            {
                // An empty Text on these drop-down lists means nothing is selected, and index 0
                // picks the first entry.
                cbTitleSize.SelectedIndex = 0;
            }

            //正文字体大小
            if (string.IsNullOrEmpty(cbFieldSize.Text))
            {
                cbFieldSize.SelectedIndex = 0;
            }

            //页眉字体大小
            if (cbPrintHeader.Checked)
            {
                // Header, footer and page-number sizes are filled only when shown, because
                // updateLayoutFile reads them only in that case.
                if (cbHeaderSize.Text == "")
                {
                    cbHeaderSize.SelectedIndex = 0;
                }
            }

            //页脚字体大小
            if (cbPrintFooter.Checked)
            {
                if (cbFooterSize.Text == "")
                {
                    cbFooterSize.SelectedIndex = 0;
                }
            }

            //页码格式
            if (cbPrintPageNum.Checked)
            {
                if (cbPageNumsStyle.Text == "")
                {
                    cbPageNumsStyle.SelectedIndex = 0;
                }
            }
            // At least one of wave list, data table, grey-scale image or hole-wall line must be
            // chosen.
            if (!chkExportGreyScale.Checked && !chkExportDataTable.Checked && !chkExportWaveList.Checked&& !chkHoleWallLine.Checked)
            {
                MessageBox.Show("波列图 数据表 影像图 孔壁线必须选择一个",
                                "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            //表头
            if (cbTableHeadName.Items.Count == 0)
            {
                MessageBox.Show("请创建一个表头",
                                "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            // Needs a selected head: with items present and SelectedIndex -1, the indexer throws.
            List<List<string>> headItemVal = _tableHeadList[cbTableHeadName.SelectedIndex].headItemVal;
            List<List<string>> headItem = _tableHeadList[cbTableHeadName.SelectedIndex].headItem;
            // Called for its side effect as well as its result. When it returns false every box
            // was blank, and the selected head's rows have been left empty.
            bool isCheck = checkTabHead(headItem, headItemVal);
            if (!isCheck)
            {
                MessageBox.Show("表头内容不能为空",
                               "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }



            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // On failure the reason has already been shown by validation, or the save returned
            // false, and the dialog stays open.
            if (!updateLayoutFile(_cfgfileName))
            {
                return;
            }
            // The dialog closes only after the settings validate and save; otherwise it stays
            // open.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// btnExit also carries DialogResult.Cancel from InitializeComponent and is the
        /// CancelButton. Cancelling saves nothing beyond what earlier actions already wrote.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Requires loaded data. The settings are validated and saved before every print, so
        /// printing also stores the dialog state. isPreview goes to Output unchanged.
        /// </summary>
        public void PrintFunc(bool isPreview)
        {
            // The null-conditional check stops both when there is no controller and when no data
            // is loaded.
            if (Ctrller?.SdtData==null)
            {
                MessageBox.Show("请先加载数据后，再进行打印操作！",
                    "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Validation messages are shown inside, so this just returns on failure.
            if (!updateLayoutFile(_cfgfileName))
                return;

            CSDTController ctrl = this.Ctrller;
            object absPeaks = ctrl;
            // CSDTReport receives the controller as a plain object, along with the layout that was
            // just saved.
            CSDTReport report = new CSDTReport(_layoutArgs, absPeaks);
            report.Output(isPreview);
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            PrintFunc(false);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {

            PrintFunc(true);
        }

        private void btnExportWord_Click(object sender, EventArgs e)
        {
           
            ExportWordMode1();//导出WORD
        }

        private void btnExportBmp_Click(object sender, EventArgs e)
        {
            ExportPicMode();//导出图片
        }
       

        /// <summary>
        /// Runs on MouseDown. It remembers the button and its Tag, the field index or -1 for the
        /// custom button, and starts the drag with the button text. DoDragDrop returns only after
        /// the drop, so textBox_DragDrop sees _curButton and _curFieldIndex set.
        /// </summary>
        private void btnRes_DragDrop(object sender, MouseEventArgs e)
        {
            _curButton = (Button)sender;
            // Tags are strings such as "14" or "-1", so they are parsed to int before being
            // stored.
            _curFieldIndex = Convert.ToInt32(_curButton.Tag);

            _curButton.DoDragDrop(_curButton.Text, DragDropEffects.Copy);
        }

        private void textBox_DragDrop(object sender, DragEventArgs e)
        {
            // All twelve grid boxes share this handler, and sender tells which one got the drop.
            TextBox tb = (TextBox)sender;
            // A filled box takes no drop; it must be cleared by double-click first.
            if (!string.IsNullOrEmpty(tb.Text))
            {
                return;
            }

            //目标TextBox允许drop
            e.Effect = DragDropEffects.Copy;

            //当drop动作发生做什么.文本框附值
            tb.Text = (string)e.Data.GetData(DataFormats.Text);

            //记住拖动到的项目
            tb.Tag = _curFieldIndex;

            //使用过的禁用
            _curButton.Enabled = false;

            //处理自定义项目
            if (_curButton == btnResCustom)
            {
                // The custom button asks for a name and a value. Cancelling empties the box and
                // resets its Tag to 0, meaning empty. Either way the button is enabled again,
                // since it can fill several boxes.
                PRINEVEXFrmReportInput frm = new PRINEVEXFrmReportInput("自定义表项",
                    "项目名:", "项目值:");
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Name and value are joined with a colon, the separator checkTabHead splits
                    // on. Name "A" and value "B" give "A:B".
                    tb.Text = frm.text1 + ":" + frm.text2;
                }
                else
                {
                    tb.Clear();
                    tb.Tag = 0;
                }
                _curButton.Enabled = true;
            }
        }

        private void textBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TextBox tb = (TextBox)sender;

            // Re-enables the button whose text matches the box; a custom "name:value" box matches
            // none. Tag 0 marks the box as empty again.
            foreach (Button item in gbFields.Controls)
            {
                if (item.Text.Equals(tb.Text))
                {
                    item.Enabled = true;
                }
            }

            // Tag 0 here matches what cbTableHeadName_SelectedIndexChanged sets on a blank box.
            tb.Clear();
            tb.Tag = 0;
        }

        private void textBox_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any drag on entry, including onto a filled box. textBox_DragDrop does the
            // emptiness check.
            e.Effect = DragDropEffects.Copy;
        }

        private void btnNewTabHead_Click(object sender, EventArgs e)
        {
            // Only one prompt is used. The second label is empty and its answer is ignored.
            PRINEVEXFrmReportInput frm = new PRINEVEXFrmReportInput("新建表名", "表名:", "");
            if (frm.ShowDialog() == DialogResult.OK)
            {
                int i = 0;
                // An existing name is selected instead of being added again. Breaking out leaves i
                // below Count, so the add below is skipped.
                for ( i = 0; i < cbTableHeadName.Items.Count; i++)
                {
                    if (cbTableHeadName.Items[i].ToString() == frm.text1)
                    {
                        cbTableHeadName.SelectedIndex = i;
                        break;
                    }
                }
                if (i == cbTableHeadName.Items.Count)//不存在相同的表头
                {
                    cbTableHeadName.Items.Add(frm.text1);
                    // The new head gets only its name here. Its rows are filled from the grid by
                    // the next validation or head save.
                    SReportTableHead t = new SReportTableHead();
                    t.tableName = frm.text1;
                    _tableHeadList.Add(t);
                    // Selecting last fires SelectedIndexChanged only after the new entry exists in
                    // both lists, so the handler's index into _tableHeadList is valid.
                    cbTableHeadName.SelectedIndex = cbTableHeadName.Items.Count - 1;
                }
            }
        }

        private void btnDelTabHead_Click(object sender, EventArgs e)
        {
            // Requires a selected head, because SelectedItem is dereferenced. Built-in heads are
            // recognised by name alone.
            string tabHeadName = this.cbTableHeadName.SelectedItem.ToString();
            if (tabHeadName.Equals("默认格式") || tabHeadName.Equals("其他格式"))
            {
                MessageBox.Show(tabHeadName+ " 不能删除",
                                "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            int index = this.cbTableHeadName.SelectedIndex;
            // Moving the selection to the first built-in before removing keeps
            // SelectedIndexChanged on a valid entry. The built-ins sit at 0 and 1, so the deleted
            // index is at least 2 and the change always fires. Removing the same index from both
            // lists keeps them aligned.
            this.cbTableHeadName.SelectedIndex = 0;
            _tableHeadList.RemoveAt(index);
            cbTableHeadName.Items.RemoveAt(index);
        }


        /// <summary>
        /// 表头 默认是 表头1 和 表头2 其他可以添加
        /// </summary>
        /// <param name="tabHeadList"></param>
        void loadTabHead(List<SReportTableHead> tabHeadList,int index)
        {
            // Starts a new list on every call and always puts the two built-in heads first, at
            // indexes 0 and 1. Only headItem, the name rows, is set on them here.
            _tableHeadList = new List<SReportTableHead>();
            SReportTableHead tabHead = new SReportTableHead();
            tabHead.tableName = "默认格式";
            // Name rows of two, two, two and three, which fit the grid of four rows of three
            // boxes.
            List<List<string>> headItem = new List<List<string>>();
            List<string> item = new List<string>();
            item.Add("工程名称");
            item.Add("孔号");
            headItem.Add(item);
            item = new List<string>();
            item.Add("检测单位");
            item.Add("仪器型号");
            headItem.Add(item);
            item = new List<string>();
            item.Add("检测人员");
            item.Add("检测日期");
            headItem.Add(item);
            item = new List<string>();
            item.Add("设计孔深");
            item.Add("设计孔径");
            item.Add("孔口标高");
            headItem.Add(item);
            tabHead.headItem = headItem;
            _tableHeadList.Add(tabHead);


            tabHead = new SReportTableHead();
            tabHead.tableName = "其他格式";
            // Name rows of two, three, three and three.
            headItem = new List<List<string>>();
            item = new List<string>();
            item.Add("工程名称");
            item.Add("检测单位");
            headItem.Add(item);
            item = new List<string>();
            item.Add("规范");
            item.Add("仪器型号");
            item.Add("孔号");
            headItem.Add(item);
            item = new List<string>();
            item.Add("设计孔深");
            item.Add("设计孔径");
            item.Add("检测类型");
            headItem.Add(item);
            item = new List<string>();
            item.Add("灌注日期");
            item.Add("检测日期");
            item.Add("检测深度");
            headItem.Add(item);
            tabHead.headItem = headItem;
            _tableHeadList.Add(tabHead);

            // Saved heads that carry a built-in name are dropped. The built-in layouts defined
            // above therefore always replace whatever was saved under those names.
            if (tabHeadList != null)
            {
                for (int i = 0; i < _tableHeadList.Count; i++)
                {
                    // Walks backwards so RemoveAt does not skip the element after a removed one.
                    // The removals also change the list passed in, which is the loaded
                    // _layoutArgs.tableHead.
                    for (int j = tabHeadList.Count - 1; j >= 0; j--)
                    {
                        if (tabHeadList[j].tableName.Equals(_tableHeadList[i].tableName))
                        {
                            tabHeadList.RemoveAt(j);
                        }
                        else
                        {
                            if (ConstantVal.MulLan == "en")
                            {
                                if (tabHeadList[j].tableName.Equals("其他格式") || tabHeadList[j].tableName.Equals("默认格式"))
                                {
                                    tabHeadList.RemoveAt(j);
                                }
                            }
                            else
                            {
                                if (tabHeadList[j].tableName.Equals("Default format") || tabHeadList[j].tableName.Equals("High-speed format"))
                                {
                                    tabHeadList.RemoveAt(j);
                                }
                            }
                        }
                    }
                }
                // The saved heads that remain follow the built-ins in their saved order.
                _tableHeadList.AddRange(tabHeadList);
            }
            // Items are appended without clearing. This runs once per dialog, from the constructor
            // through refreshLayoutFile.
            for (int j = 0; j < _tableHeadList.Count; j++)
            {
                // cbTableHeadName receives the names in list order, which keeps entry i of the
                // list in line with item i of the combo box.
                cbTableHeadName.Items.Add(_tableHeadList[j].tableName);
            }
            // Setting the index fires cbTableHeadName_SelectedIndexChanged, which fills the boxes.
            // The saved tabIdx must be -1 or within the list, or this throws.
            cbTableHeadName.SelectedIndex = index;

        }
        /// <summary>
        /// Rebuilds the selected head from the grid. The first argument receives the name rows and
        /// the second the value rows, and each value is looked up from Ctrller by the name before
        /// any colon.
        /// </summary>
        bool checkTabHead(List<List<string>> tabItemStr,List<List<string>> tabHeadStr)
        {
            // Boxes are grouped by row, then column. Row i, column j lines up with headItem[i][j]
            // as cbTableHeadName_SelectedIndexChanged fills the boxes.
            List<List<TextBox>> headlisttext = new List<List<TextBox>>();
            List<TextBox> textlist = new List<TextBox>();
            textlist.Add(txtField11);
            textlist.Add(txtField12);
            textlist.Add(txtField13);
            headlisttext.Add(textlist);

            textlist = new List<TextBox>();
            textlist.Add(txtField21);
            textlist.Add(txtField22);
            textlist.Add(txtField23);
            headlisttext.Add(textlist);

            textlist = new List<TextBox>();
            textlist.Add(txtField31);
            textlist.Add(txtField32);
            textlist.Add(txtField33);
            headlisttext.Add(textlist);

            textlist = new List<TextBox>();
            textlist.Add(txtField41);
            textlist.Add(txtField42);
            textlist.Add(txtField43);
            headlisttext.Add(textlist);



            // Both lists belong to the selected entry of _tableHeadList, so clearing and refilling
            // them changes that entry in place. It is the same list object that updateLayoutFile
            // puts into the saved layout.
            tabItemStr.Clear();
            tabHeadStr.Clear();
            int checkIndex = 0;
            for (int i = 0; i < headlisttext.Count; i++)
            {
                textlist = headlisttext[i];
                List<string> oneHeadstr = new List<string>();
                List<string> oneHeadItem = new List<string>();
                for (int j = 0; j < textlist.Count; j++)
                {
                    string curtext = textlist[j].Text;
                    // Blank boxes are skipped, so names in a row shift left: a row reading blank,
                    // A, B is stored as A, B.
                    if (curtext.Length == 0)
                    {
                        continue;
                    }
                    checkIndex++;//判断是否存在
                    curtext = textlist[j].Text;

                    // Custom items are kept as "name:value". The part before the first colon is
                    // the name that is matched below.
                    string[] items = curtext.Split(':');
                    oneHeadItem.Add(items[0]);
                    if (items[0] == "孔号")
                    {
                        // For every recognised name, the name row keeps the name and the value row
                        // gets a value from the project settings, locked values or loaded data.
                        oneHeadstr.Add(Ctrller.PrjCfg.JobInfo.Namber);
                    }
                    else if (items[0] == "设计孔径")
                    {
                        string PileD = "";
                        // TestType 0 prints one size, otherwise two. Values are scaled by 1000, so
                        // 0.8 gives "800mm" and 0.8 with 1.2 gives "800*1200mm".
                        if (Ctrller.PrjCfg.JobInfo.TestType == 0)
                        {
                            PileD = String.Format("{0:F0}mm", Ctrller.PrjCfg.JobInfo.PileD * 1000.0f);
                        }
                        else
                        {
                            PileD = String.Format("{0:F0}*{1:F0}mm", Ctrller.PrjCfg.JobInfo.PileD * 1000.0f, Ctrller.PrjCfg.JobInfo.PileD2 * 1000.0f);

                        }
                        oneHeadstr.Add(PileD);
                    }
                    else if (items[0] == "设计孔深")
                    {
                        // Two decimals plus "m": 25.5 gives "25.50m".
                        oneHeadstr.Add(Ctrller.PrjCfg.JobInfo.HoleDepth.ToString("F2") + "m");
                    }
                    else if (items[0] == "检测深度")
                    {
                        // CalTestDepth is scaled by 0.001, so 25500 gives "25.50m".
                        oneHeadstr.Add((Ctrller.SdtData.CalTestDepth() * 0.001f).ToString("F2") + "m");
                    }
                    else if (items[0] == "检测日期")
                    {
                        string TestDate;
                        // A locked test date is used in place of the project setting, printed as
                        // yyyy年MM月dd日.
                        if (Ctrller.LockedParam.TestDate.islock)
                            TestDate = ((DateTime)Ctrller.LockedParam.TestDate.Item).ToString("yyyy年MM月dd日");
                        else
                            TestDate = Ctrller.PrjCfg.JobInfo.TestTime.ToString("yyyy年MM月dd日");
                        oneHeadstr.Add(TestDate);
                    }
                    else if (items[0] == "成孔日期")
                    {
                        DateTime Date0 = DateTime.ParseExact("1970-12-31", ConstantVal.TimeShort, CultureInfo.CurrentCulture);
                        string BuildingDate;
                        if (Ctrller.LockedParam.TestDate.islock)
                        {
                            DateTime time2 = (DateTime)Ctrller.LockedParam.BuildingDate.Item;
                            time2 = time2.AddMonths(-1);
                            BuildingDate = time2.ToString("yyyy年MM月dd日");
                        }
                        else
                        {
                            DateTime time2 = Ctrller.PrjCfg.JobInfo.BuildingDate.AddMonths(-1);
                            BuildingDate = time2.ToString("yyyy年MM月dd日");
                        }
                        oneHeadstr.Add(BuildingDate);
                    }
                    else if (items[0] == "规范")
                    {
                        // Standard is used as a key into the hashtable of standard names. A
                        // missing key gives null, and the cast passes null on as the value.
                        StandardNameList standnamelist = new StandardNameList();
                        int Standard = Ctrller.PrjCfg.JobInfo.Standard;
                        string standardstr = (string)standnamelist.ht[Standard];
                        oneHeadstr.Add(standardstr);
                    }
                    else if (items[0] == "检测类型")
                    {
                        // TestType 0 gives the first label and any other value the second, the
                        // same split used for the bore size above.
                        if (Ctrller.PrjCfg.JobInfo.TestType == 0)
                        {
                            oneHeadstr.Add("成孔检测");
                        }
                        else
                        {
                            oneHeadstr.Add("成槽检测");
                        }
                    }
                    else if (items[0] == "孔口标高")
                    {
                        string strinfo;
                        // Two decimals plus "m": an elevation of 12.3 gives "12.30m".
                        strinfo = Ctrller.PrjCfg.JobInfo.TopElevation.ToString("F2") + "m";
                        oneHeadstr.Add(strinfo);
                    }
                    else if (items[0] == "孔底标高")
                    {
                        string strinfo;
                        strinfo = Ctrller.PrjCfg.JobInfo.BottomElevation.ToString("F2") + "m";
                        oneHeadstr.Add(strinfo);
                    }
                    else if (items[0] == "仪器型号")
                    {
                        // The instrument model is a fixed string and is not read from the
                        // settings.
                        oneHeadstr.Add( "PRINEVEX");
                    }
                    else if (items[0] == "检测人员")
                    {
                        string strinfo;
                        if (Ctrller.LockedParam.PrjName.islock)
                            strinfo = (string)Ctrller.LockedParam.Tester.Item;
                        else
                            strinfo = Ctrller.PrjCfg.JobInfo.Person;

                        oneHeadstr.Add(strinfo);
                    }
                    else if (items[0] == "工程名称")
                    {
                        string strinfo;
                        // A locked project name replaces the one in the project settings.
                        if (Ctrller.LockedParam.PrjName.islock)
                            strinfo = (string)Ctrller.LockedParam.PrjName.Item;
                        else
                            strinfo = Ctrller.PrjCfg.JobInfo.PrjName;
                        oneHeadstr.Add(strinfo);
                    }
                    else if (items[0] == "检测单位")
                    {
                        string strinfo;
                        if (Ctrller.LockedParam.PrjName.islock)
                            strinfo = (string)Ctrller.LockedParam.Company.Item;
                        else
                            strinfo = Ctrller.PrjCfg.JobInfo.Company;

                        oneHeadstr.Add(strinfo);
                    }
                    else if (items[0] == "施工单位")
                    {
                        // Copied directly from the project settings, with no locked alternative.
                        oneHeadstr.Add(Ctrller.PrjCfg.JobInfo.Construction);
                    }
                    else
                    {
                        // Any other name is a custom item, and its value is the second part:
                        // "A:B:C" gives value "B". A name with no colon adds a name but no value,
                        // so the name and value rows can differ in length.
                        if (items.Length > 1)
                        {
                            string str1 = items[1];
                            oneHeadstr.Add(str1);
                        }
                    }
                }
                // A row is kept only if it produced at least one value, so blank rows collapse.
                // With row 2 empty, row 3 is stored second and reloads into the second row of
                // boxes.
                if (oneHeadstr.Count > 0)
                {
                    // Names and values are added as a pair, so both lists keep the same number of
                    // rows.
                    tabItemStr.Add(oneHeadItem);
                    tabHeadStr.Add(oneHeadstr);
                }
            }
            // checkIndex counts the non-empty boxes, so this fails only when all twelve are blank.
            if (checkIndex == 0)
                return false;
            return true;
        }

        private void cbTableHeadName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reads the selected head, so the index must be valid; -1 would throw on the indexer.
            int cbindex = cbTableHeadName.SelectedIndex;
            List<List<string>> headItem = _tableHeadList[cbindex].headItem;
            List<List<string>> headItemVal = _tableHeadList[cbindex].headItemVal;
            // The boxes are grouped the same way as in checkTabHead, so stored rows and columns
            // land in the same boxes.
            List<List<TextBox>> headlisttext = new List<List<TextBox>>();

            List<TextBox> textlist = new List<TextBox>();
            textlist.Add(txtField11);
            textlist.Add(txtField12);
            textlist.Add(txtField13);
            headlisttext.Add(textlist);

            textlist = new List<TextBox>();
            textlist.Add(txtField21);
            textlist.Add(txtField22);
            textlist.Add(txtField23);
            headlisttext.Add(textlist);

            textlist = new List<TextBox>();
            textlist.Add(txtField31);
            textlist.Add(txtField32);
            textlist.Add(txtField33);
            headlisttext.Add(textlist);

            textlist = new List<TextBox>();
            textlist.Add(txtField41);
            textlist.Add(txtField42);
            textlist.Add(txtField43);
            headlisttext.Add(textlist);


            //相当于复位先
            foreach (Button item in gbFields.Controls)
            {
                item.Enabled = true;
            }
            for (int i = 0; i < headlisttext.Count; i++)
            {
                for (int j = 0; j < headlisttext[i].Count; j++)
                {
                    headlisttext[i][j].Clear();
                    headlisttext[i][j].Tag = 0;
                    headlisttext[i][j].Enabled = true;
                }
            }
            //设置相应参数

            for (int i = 0; i < headItem.Count; i++)
            {
                List<string> lsitem = headItem[i];
                for (int j = 0; j < lsitem.Count; j++)
                {
                    int check=0;
                    // A name that matches a field button fills the box with that name and copies
                    // the button's Tag. The button is disabled so the same field cannot be placed
                    // twice.
                    foreach (Button item in gbFields.Controls)
                    {
                        if (item.Text.Equals(lsitem[j]))
                        {

                            headlisttext[i][j].Text = lsitem[j];
                            headlisttext[i][j].Tag = item.Tag;
                            item.Enabled = false;
                            check = 1;
                            break;
                        }
                    }
                    // Names with no matching button are custom items. They show as "name:value"
                    // when a value exists at the same row and column, and they are tagged -1.
                    if (check != 1)
                    {
                        // A value is read only from the same row and column as its name, which is
                        // how checkTabHead stores it.
                        if ((headItemVal.Count > i) && (headItemVal[i].Count > j))
                        {
                            headlisttext[i][j].Text = lsitem[j] + ":" + headItemVal[i][j];
                        }
                        else
                            headlisttext[i][j].Text = lsitem[j];

                        headlisttext[i][j].Tag = -1;
                    }
                }
            }
            //设置默认
            string tabHeadName = this.cbTableHeadName.SelectedItem.ToString();
            // The two built-in heads are read-only here: every field button and box is disabled.
            // btnDelTabHead refuses to remove them.
            if (tabHeadName.Equals("默认格式")||tabHeadName.Equals("其他格式"))
            {
                foreach (Button item in gbFields.Controls)
                {
                    
                        item.Enabled = false;
                   
                }
                for (int i = 0; i < headlisttext.Count; i++)
                {
                    for (int j = 0; j < headlisttext[i].Count; j++)
                    {
                        headlisttext[i][j].Enabled = false;
                    }
                }
            }
            
        }

        private void btnSaveTabHead_Click(object sender, EventArgs e)
        {
            //保存自定义的表头
            List<List<string>> headItemVal = _tableHeadList[cbTableHeadName.SelectedIndex].headItemVal;
            List<List<string>> headItem = _tableHeadList[cbTableHeadName.SelectedIndex].headItem;
            // updateLayoutFile validates again and rebuilds the head from the same boxes, giving
            // the same result.
            bool isCheck = checkTabHead(headItem, headItemVal);
            if (!isCheck)
            {
                MessageBox.Show("表头内容不能为空",
                               "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return ;
            }
            else
            {
                // Saves the whole layout, not just the head. If validation fails inside, its own
                // message appears first, followed by the failure message below.
                if (!updateLayoutFile(_cfgfileName))
                {
                    MessageBox.Show("保存表头失败",
                                                        "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return ;
                }
                MessageBox.Show("保存表头成功",
                                                      "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return ;
            }

        }

        public bool ExportExcelMode1()
        {
            //是否操作过
            if (Ctrller?.SdtData == null)
            {
                MessageBox.Show("请先加载数据后，再导出Excel",
                    "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // The save dialog opens in the data file's folder, with the data file's name as the
            // suggested name.
            SaveFileDialog open = new SaveFileDialog();
            open.InitialDirectory = Path.GetDirectoryName(Ctrller.CurFileName);

            // Splitting on a backslash takes the last part of the path as the file name.
            string[] paths = this.Ctrller.CurFileName.Split('\\');
            string filename = paths[paths.Length - 1];//获取文件名
            // Drops the extension. With no dot, LastIndexOf gives -1 and Remove throws.
            open.FileName = filename.Remove(filename.LastIndexOf(".", StringComparison.Ordinal));//默认打开文件名
            open.Filter = "保存Excel文件(*.xls)|*.xls";
            if (open.ShowDialog() == DialogResult.Cancel)
                return false;

            string fileName = open.FileName;

            //更新打印参数设置和打印效果有关系
            if (!updateLayoutFile(_cfgfileName))
            {
                MessageBox.Show("请先检查打印设置 再导出Excel",
                   "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }



            Object absPeaks1 = Ctrller;
            CSDTReport report = new CSDTReport(_layoutArgs, absPeaks1);
            bool isExport = true;
           
            if (isExport)
            {
                MessageBox.Show("打印到Excel表格成功",
                                "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return isExport;
        }



        //从report里面copy 两个方法
        public bool ExportWordMode1()
        {
            //是否操作过
            if (Ctrller?.SdtData == null)
            {
                MessageBox.Show("请先加载数据后，再导出Word",
                    "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            SaveFileDialog open = new SaveFileDialog();
            open.InitialDirectory = Path.GetDirectoryName(Ctrller.CurFileName);

            // Splitting on the platform separator takes the last part of the path as the file
            // name.
            string[] paths = this.Ctrller.CurFileName.Split(Path.DirectorySeparatorChar);
            string filename = paths[paths.Length - 1];//获取文件名
            // The default name is the data file name without its extension. CurFileName must
            // contain a dot, or Substring gets a negative length and throws.
            open.FileName = filename.Substring(0, filename.LastIndexOf('.'));//默认打开文件名
            open.Filter = "保存Word文件(*.docx)|*.docx";
                if (open.ShowDialog() == DialogResult.Cancel)
                return false;

            string fileName = open.FileName;

            //更新打印参数设置和打印效果有关系
            if (!updateLayoutFile(_cfgfileName))
            {
                MessageBox.Show("请先检查打印设置，再导出Word",
                   "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;

            }
         
            // The report receives the result of CSDTGlobal.Clone on the controller, not the live
            // controller that the other methods pass.
            CSDTController ctrl = CSDTGlobal.Clone<CSDTController>(this.Ctrller);
            object absPeaks = ctrl;
            CSDTReport report = new CSDTReport(_layoutArgs, absPeaks);//里面的数据是一个引用如果调用的BUtton时候进行失效了就不存在了
            // Success shows a message. Failure returns false without one.
            bool isExport = report.ExportWordMode1(true, fileName, 0);
            if (isExport)
            {
                MessageBox.Show("打印到Word成功",
                                "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return isExport;
        }
        /// <summary>
        /// Batch form: no data check and no file dialog. The caller supplies the data files and the
        /// document path, and only the settings are validated here.
        /// </summary>
        public bool ExportWordDefaultMode(string[] dataFileNames,string docFileName)
        {
             //更新打印参数设置和打印效果有关系
            if (!updateLayoutFile(_cfgfileName))
            {
                MessageBox.Show("请先检查打印设置，再导出Word",
                   "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;

            }

            // This form passes the live controller, not a clone.
            Object absPeaks1 = Ctrller;
            CSDTReport report = new CSDTReport(_layoutArgs, absPeaks1);//里面的数据是一个引用如果调用的BUtton时候进行失效了就不存在了
            bool isExport = report.ExportWordMode(true, dataFileNames, docFileName);
            return isExport;
        }
        /// <summary>
        /// Asks for a BMP or EMF name, warns about files it may overwrite, saves the settings,
        /// exports, then opens the folder in Explorer.
        /// </summary>
        public bool ExportPicMode()
        {
            //是否操作过
            if (Ctrller?.SdtData == null)
            {
                MessageBox.Show("请先加载数据后，再导出图片！",
                    "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            SaveFileDialog open = new SaveFileDialog();
            open.InitialDirectory = Path.GetDirectoryName(Ctrller.CurFileName);

            string[] paths = this.Ctrller.CurFileName.Split(Path.DirectorySeparatorChar);
            string filename = paths[paths.Length - 1];//获取文件名
            // The file name needs an extension here too, or Remove gets -1 and throws.
            open.FileName = filename.Remove(filename.LastIndexOf(".", StringComparison.Ordinal));//默认打开文件名
            open.Filter = "保存BMP图片文件(*.bmp)|*.bmp|保存EMF图片文件(*.emf)|*.emf";

            if (open.ShowDialog() == DialogResult.Cancel)
                return false;

            string fileName = open.FileName;
            // Read before any further checks, because it selects both the extension used for
            // matching and the export method.
            int index = open.FilterIndex;
            string filter = ".bmp";
            // FilterIndex counts from 1, so 2 is the EMF entry.
            if (index == 2)
            {
                filter = ".emf";
            }
            // Both extensions are four characters, so this strips a matching one to leave a base
            // name: "C:\out\hole1.bmp" becomes "C:\out\hole1".
            if (Path.GetExtension(fileName) == filter)
            {
                fileName = fileName.Substring(0, fileName.Length - 4);
            }

            //查询存在的相关文件
            string[] paths1 = Directory.GetFiles(Path.GetDirectoryName(fileName), "*"+filter);
            List<string> existFileList = new List<string>();
            foreach (string n in paths1)
            {
                string pn = n.Substring(0, n.Length - 4);
                // Any file of the chosen type whose path without extension contains the base is
                // listed. For the base above, that includes "hole1.bmp" and "hole1_2.bmp".
                if (pn.IndexOf(fileName) > -1)
                    existFileList.Add(Path.GetFileName(n));
            }
            if (existFileList.Count > 0)
            {
                string strinfo = "";
                for (int j = 0; j < existFileList.Count; j++)
                {
                    strinfo += existFileList[j];
                    if (j == existFileList.Count - 1)
                        break;
                    else { strinfo += "、"; }
                }
                
                // Names are joined with "、". Answering No stops before anything is written.
                strinfo = "可能覆盖" + "\n" + strinfo + "\n是否继续";
                // Shown only when at least one match was found.
                if (MessageBox.Show( strinfo,"提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
            }

            //更新打印参数设置和打印效果有关系
            if (!updateLayoutFile(_cfgfileName))
            {
                MessageBox.Show("请先检查打印设置，再导出图片",
                   "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            CSDTController ctrl = this.Ctrller;
            object absPeaks = ctrl;
            CSDTReport report = new CSDTReport(_layoutArgs, absPeaks);
            bool isExport = false;
            // EMF goes to ExportPicModel2, anything else to ExportPicMode1.
            if (index == 2)
            {
                isExport = report.ExportPicModel2(fileName);
            }
            else
            {
                isExport = report.ExportPicMode1(fileName);
            }


           
            if (isExport)
            {
                // CSDTGlobal.FileManager names the program to start, and the export folder is its
                // only argument.
                ProcessStartInfo pi = new ProcessStartInfo(CSDTGlobal.FileManager);
                // Quoted so a folder path with spaces reaches Explorer as one argument.
                pi.Arguments = "\"" + Path.GetDirectoryName(fileName) + "\"";
                Process.Start(pi);
                MessageBox.Show("导出图片成功",
                            "完成", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return isExport;
        }

        private GroupBox groupBox8;
        private GroupBox groupBox9;
        private ComboBox cbFooterSize;
        private Label label10;
        private TextBox txtFooterData;
        private Label label12;
        private CheckBox cbPrintFooter;
        private GroupBox groupBox11;
        private ComboBox cbTitleSize;
        private TextBox txtTitleData;
        private Label label16;
        private Label label17;
        private GroupBox groupBox12;
        private TextBox txtHeaderData;
        private ComboBox cbHeaderSize;
        private Label label19;
        private Label label20;
        private CheckBox cbPrintHeader;
        private GroupBox groupBox13;
        private ComboBox cbPageNumsStyle;
        private Label label21;
        private CheckBox cbPrintPageNum;
        private GroupBox groupBox14;
        /// <summary>
        /// The four margin boxes start at 20 in the designer. Their limits come from the form's
        /// resources.
        /// </summary>
        private NumericUpDown numMarginBottom;
        private Label label24;
        private NumericUpDown numMarginTop;
        private Label label23;
        private NumericUpDown numMarginRight;
        private Label label25;
        private NumericUpDown numMarginLeft;
        private Label label26;
        private GroupBox groupBox2;
        private GroupBox gbTabHead;
        /// <summary>
        /// Lists the head names in _tableHeadList order. Its SelectedIndexChanged handler fills the
        /// grid.
        /// </summary>
        private ComboBox cbTableHeadName;
        private Button btnDelTabHead;
        private Button btnSaveTabHead;
        private Button btnNewTabHead;
        /// <summary>
        /// The twelve txtField boxes form the head grid, named by row and then column. They are
        /// read-only, accept drops and clear on double-click.
        /// </summary>
        private TextBox txtField43;
        private TextBox txtField42;
        private TextBox txtField41;
        /// <summary>
        /// Must hold only Buttons, because several loops cast every child to Button.
        /// </summary>
        private GroupBox gbFields;
        private Button btnRes14;
        /// <summary>
        /// The field buttons carry Tags "1" to "14". On MouseDown each one starts a drag, and its
        /// Tag reaches the box it is dropped on.
        /// </summary>
        private Button btnRes1;
        private Button btnRes2;
        private Button btnRes3;
        private Button btnRes4;
        private Button btnRes5;
        private Button btnRes6;
        private Button btnRes7;
        private Button btnRes8;
        private Button btnRes9;
        private Button btnRes10;
        private Button btnRes11;
        private Button btnRes12;
        private Button btnRes13;
        private Label label7;
        private TextBox txtField33;
        private TextBox txtField32;
        private TextBox txtField31;
        private TextBox txtField22;
        /// <summary>
        /// Lives in gbTabHead, not gbFields, so the loops that enable or disable field buttons
        /// never touch it.
        /// </summary>
        private Button btnResCustom;
        private TextBox txtField21;
        private TextBox txtField12;
        private TextBox txtField23;
        private TextBox txtField13;
        private TextBox txtField11;
        private ComboBox cbFieldSize;
        private Label label15;
        /// <summary>
        /// The three radio buttons share groupBox2, so checking one clears the others. Their order
        /// gives section print modes 0, 1 and 2.
        /// </summary>
        private RadioButton radBtnSectPrint2;
        private RadioButton radBtnSectPrint1;
        private RadioButton radBtnSectPrint0;
        /// <summary>
        /// Grey scale, data table and hole-wall line start checked in the designer, and the wave
        /// list starts unchecked. A successful layout read overwrites all four.
        /// </summary>
        private CheckBox chkExportGreyScale;
        private Button btnExit;
        private Button btnOk;
        private GroupBox groupBox4;
        private CheckBox chkExportWaveList;
        private GroupBox groupBox3;
        private CheckBox chkExportDataTable;
        private GroupBox groupBox1;
        private ComboBox cbViewType;
        private Label label5;
        private Label label1;
        private ComboBox cbGreyType;
        private Label label2;
        private CheckBox chkHoleWallLine;
        /// <summary>
        /// InitializeComponent never assigns it, so Dispose skips it and only the base disposal
        /// runs.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Frees the component container when it exists, then lets the base form dispose its
        /// controls.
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
        /// Builds every control, loading texts, positions and list entries from the form's
        /// resources. It wires each grid box to the drop, drag-enter and double-click handlers,
        /// wires every field button and the custom button to btnRes_DragDrop on MouseDown, and
        /// makes btnOk and btnExit the accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PRINEVEXFrmPrint));
            this.groupBox8 = new GroupBox();
            this.groupBox9 = new GroupBox();
            this.cbFooterSize = new ComboBox();
            this.label10 = new Label();
            this.txtFooterData = new TextBox();
            this.label12 = new Label();
            this.cbPrintFooter = new CheckBox();
            this.groupBox11 = new GroupBox();
            this.cbTitleSize = new ComboBox();
            this.txtTitleData = new TextBox();
            this.label16 = new Label();
            this.label17 = new Label();
            this.groupBox12 = new GroupBox();
            this.txtHeaderData = new TextBox();
            this.cbHeaderSize = new ComboBox();
            this.label19 = new Label();
            this.label20 = new Label();
            this.cbPrintHeader = new CheckBox();
            this.groupBox13 = new GroupBox();
            this.cbPageNumsStyle = new ComboBox();
            this.label21 = new Label();
            this.cbPrintPageNum = new CheckBox();
            this.groupBox14 = new GroupBox();
            this.numMarginBottom = new NumericUpDown();
            this.label24 = new Label();
            this.numMarginTop = new NumericUpDown();
            this.label23 = new Label();
            this.numMarginRight = new NumericUpDown();
            this.label25 = new Label();
            this.numMarginLeft = new NumericUpDown();
            this.label26 = new Label();
            this.groupBox2 = new GroupBox();
            this.label1 = new Label();
            this.groupBox4 = new GroupBox();
            this.cbViewType = new ComboBox();
            this.label5 = new Label();
            this.chkExportWaveList = new CheckBox();
            this.radBtnSectPrint2 = new RadioButton();
            this.radBtnSectPrint0 = new RadioButton();
            this.radBtnSectPrint1 = new RadioButton();
            this.groupBox3 = new GroupBox();
            this.chkExportDataTable = new CheckBox();
            this.groupBox1 = new GroupBox();
            this.cbGreyType = new ComboBox();
            this.label2 = new Label();
            this.chkExportGreyScale = new CheckBox();
            this.gbTabHead = new GroupBox();
            this.cbTableHeadName = new ComboBox();
            this.btnDelTabHead = new Button();
            this.btnSaveTabHead = new Button();
            this.btnNewTabHead = new Button();
            this.txtField43 = new TextBox();
            this.txtField42 = new TextBox();
            this.txtField41 = new TextBox();
            this.gbFields = new GroupBox();
            this.btnRes14 = new Button();
            this.btnRes1 = new Button();
            this.btnRes2 = new Button();
            this.btnRes3 = new Button();
            this.btnRes4 = new Button();
            this.btnRes5 = new Button();
            this.btnRes6 = new Button();
            this.btnRes7 = new Button();
            this.btnRes8 = new Button();
            this.btnRes9 = new Button();
            this.btnRes10 = new Button();
            this.btnRes11 = new Button();
            this.btnRes12 = new Button();
            this.btnRes13 = new Button();
            this.label7 = new Label();
            this.txtField33 = new TextBox();
            this.txtField32 = new TextBox();
            this.txtField31 = new TextBox();
            this.txtField22 = new TextBox();
            this.btnResCustom = new Button();
            this.txtField21 = new TextBox();
            this.txtField12 = new TextBox();
            this.txtField23 = new TextBox();
            this.txtField13 = new TextBox();
            this.txtField11 = new TextBox();
            this.cbFieldSize = new ComboBox();
            this.label15 = new Label();
            this.btnExit = new Button();
            this.btnOk = new Button();
            this.chkHoleWallLine = new CheckBox();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox14.SuspendLayout();
            ((ISupportInitialize)(this.numMarginBottom)).BeginInit();
            ((ISupportInitialize)(this.numMarginTop)).BeginInit();
            ((ISupportInitialize)(this.numMarginRight)).BeginInit();
            ((ISupportInitialize)(this.numMarginLeft)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbTabHead.SuspendLayout();
            this.gbFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.groupBox9);
            this.groupBox8.Controls.Add(this.groupBox11);
            this.groupBox8.Controls.Add(this.groupBox12);
            this.groupBox8.Controls.Add(this.groupBox13);
            this.groupBox8.Controls.Add(this.groupBox14);
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.cbFooterSize);
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.txtFooterData);
            this.groupBox9.Controls.Add(this.label12);
            this.groupBox9.Controls.Add(this.cbPrintFooter);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // cbFooterSize
            // 
            this.cbFooterSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFooterSize.FormattingEnabled = true;
            this.cbFooterSize.Items.AddRange(new object[] {
            resources.GetString("cbFooterSize.Items"),
            resources.GetString("cbFooterSize.Items1"),
            resources.GetString("cbFooterSize.Items2"),
            resources.GetString("cbFooterSize.Items3"),
            resources.GetString("cbFooterSize.Items4"),
            resources.GetString("cbFooterSize.Items5"),
            resources.GetString("cbFooterSize.Items6"),
            resources.GetString("cbFooterSize.Items7"),
            resources.GetString("cbFooterSize.Items8")});
            resources.ApplyResources(this.cbFooterSize, "cbFooterSize");
            this.cbFooterSize.Name = "cbFooterSize";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // txtFooterData
            // 
            resources.ApplyResources(this.txtFooterData, "txtFooterData");
            this.txtFooterData.Name = "txtFooterData";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cbPrintFooter
            // 
            resources.ApplyResources(this.cbPrintFooter, "cbPrintFooter");
            this.cbPrintFooter.Name = "cbPrintFooter";
            this.cbPrintFooter.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.cbTitleSize);
            this.groupBox11.Controls.Add(this.txtTitleData);
            this.groupBox11.Controls.Add(this.label16);
            this.groupBox11.Controls.Add(this.label17);
            resources.ApplyResources(this.groupBox11, "groupBox11");
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.TabStop = false;
            // 
            // cbTitleSize
            // 
            this.cbTitleSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTitleSize.FormattingEnabled = true;
            this.cbTitleSize.Items.AddRange(new object[] {
            resources.GetString("cbTitleSize.Items"),
            resources.GetString("cbTitleSize.Items1"),
            resources.GetString("cbTitleSize.Items2"),
            resources.GetString("cbTitleSize.Items3"),
            resources.GetString("cbTitleSize.Items4"),
            resources.GetString("cbTitleSize.Items5"),
            resources.GetString("cbTitleSize.Items6"),
            resources.GetString("cbTitleSize.Items7"),
            resources.GetString("cbTitleSize.Items8"),
            resources.GetString("cbTitleSize.Items9"),
            resources.GetString("cbTitleSize.Items10"),
            resources.GetString("cbTitleSize.Items11"),
            resources.GetString("cbTitleSize.Items12")});
            resources.ApplyResources(this.cbTitleSize, "cbTitleSize");
            this.cbTitleSize.Name = "cbTitleSize";
            // 
            // txtTitleData
            // 
            resources.ApplyResources(this.txtTitleData, "txtTitleData");
            this.txtTitleData.Name = "txtTitleData";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.txtHeaderData);
            this.groupBox12.Controls.Add(this.cbHeaderSize);
            this.groupBox12.Controls.Add(this.label19);
            this.groupBox12.Controls.Add(this.label20);
            this.groupBox12.Controls.Add(this.cbPrintHeader);
            resources.ApplyResources(this.groupBox12, "groupBox12");
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.TabStop = false;
            // 
            // txtHeaderData
            // 
            resources.ApplyResources(this.txtHeaderData, "txtHeaderData");
            this.txtHeaderData.Name = "txtHeaderData";
            // 
            // cbHeaderSize
            // 
            this.cbHeaderSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbHeaderSize.FormattingEnabled = true;
            this.cbHeaderSize.Items.AddRange(new object[] {
            resources.GetString("cbHeaderSize.Items"),
            resources.GetString("cbHeaderSize.Items1"),
            resources.GetString("cbHeaderSize.Items2"),
            resources.GetString("cbHeaderSize.Items3"),
            resources.GetString("cbHeaderSize.Items4"),
            resources.GetString("cbHeaderSize.Items5"),
            resources.GetString("cbHeaderSize.Items6"),
            resources.GetString("cbHeaderSize.Items7"),
            resources.GetString("cbHeaderSize.Items8")});
            resources.ApplyResources(this.cbHeaderSize, "cbHeaderSize");
            this.cbHeaderSize.Name = "cbHeaderSize";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // cbPrintHeader
            // 
            resources.ApplyResources(this.cbPrintHeader, "cbPrintHeader");
            this.cbPrintHeader.Name = "cbPrintHeader";
            this.cbPrintHeader.UseVisualStyleBackColor = true;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.cbPageNumsStyle);
            this.groupBox13.Controls.Add(this.label21);
            this.groupBox13.Controls.Add(this.cbPrintPageNum);
            resources.ApplyResources(this.groupBox13, "groupBox13");
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.TabStop = false;
            // 
            // cbPageNumsStyle
            // 
            this.cbPageNumsStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPageNumsStyle.FormattingEnabled = true;
            this.cbPageNumsStyle.Items.AddRange(new object[] {
            resources.GetString("cbPageNumsStyle.Items"),
            resources.GetString("cbPageNumsStyle.Items1"),
            resources.GetString("cbPageNumsStyle.Items2"),
            resources.GetString("cbPageNumsStyle.Items3")});
            resources.ApplyResources(this.cbPageNumsStyle, "cbPageNumsStyle");
            this.cbPageNumsStyle.Name = "cbPageNumsStyle";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // cbPrintPageNum
            // 
            resources.ApplyResources(this.cbPrintPageNum, "cbPrintPageNum");
            this.cbPrintPageNum.Name = "cbPrintPageNum";
            this.cbPrintPageNum.UseVisualStyleBackColor = true;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.numMarginBottom);
            this.groupBox14.Controls.Add(this.label24);
            this.groupBox14.Controls.Add(this.numMarginTop);
            this.groupBox14.Controls.Add(this.label23);
            this.groupBox14.Controls.Add(this.numMarginRight);
            this.groupBox14.Controls.Add(this.label25);
            this.groupBox14.Controls.Add(this.numMarginLeft);
            this.groupBox14.Controls.Add(this.label26);
            resources.ApplyResources(this.groupBox14, "groupBox14");
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.TabStop = false;
            // 
            // numMarginBottom
            // 
            resources.ApplyResources(this.numMarginBottom, "numMarginBottom");
            this.numMarginBottom.Name = "numMarginBottom";
            this.numMarginBottom.Value = 20m;
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // numMarginTop
            // 
            resources.ApplyResources(this.numMarginTop, "numMarginTop");
            this.numMarginTop.Name = "numMarginTop";
            this.numMarginTop.Value = 20m;
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // numMarginRight
            // 
            resources.ApplyResources(this.numMarginRight, "numMarginRight");
            this.numMarginRight.Name = "numMarginRight";
            this.numMarginRight.Value = 20m;
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // numMarginLeft
            // 
            resources.ApplyResources(this.numMarginLeft, "numMarginLeft");
            this.numMarginLeft.Name = "numMarginLeft";
            this.numMarginLeft.Value = 20m;
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.radBtnSectPrint2);
            this.groupBox2.Controls.Add(this.radBtnSectPrint0);
            this.groupBox2.Controls.Add(this.radBtnSectPrint1);
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cbViewType);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.chkExportWaveList);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // cbViewType
            // 
            this.cbViewType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbViewType.FormattingEnabled = true;
            this.cbViewType.Items.AddRange(new object[] {
            resources.GetString("cbViewType.Items"),
            resources.GetString("cbViewType.Items1"),
            resources.GetString("cbViewType.Items2"),
            resources.GetString("cbViewType.Items3"),
            resources.GetString("cbViewType.Items4")});
            resources.ApplyResources(this.cbViewType, "cbViewType");
            this.cbViewType.Name = "cbViewType";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // chkExportWaveList
            // 
            resources.ApplyResources(this.chkExportWaveList, "chkExportWaveList");
            this.chkExportWaveList.Name = "chkExportWaveList";
            this.chkExportWaveList.UseVisualStyleBackColor = true;
            // 
            // radBtnSectPrint2
            // 
            resources.ApplyResources(this.radBtnSectPrint2, "radBtnSectPrint2");
            this.radBtnSectPrint2.Name = "radBtnSectPrint2";
            this.radBtnSectPrint2.TabStop = true;
            this.radBtnSectPrint2.UseVisualStyleBackColor = true;
            // 
            // radBtnSectPrint0
            // 
            resources.ApplyResources(this.radBtnSectPrint0, "radBtnSectPrint0");
            this.radBtnSectPrint0.Name = "radBtnSectPrint0";
            this.radBtnSectPrint0.TabStop = true;
            this.radBtnSectPrint0.UseVisualStyleBackColor = true;
            // 
            // radBtnSectPrint1
            // 
            resources.ApplyResources(this.radBtnSectPrint1, "radBtnSectPrint1");
            this.radBtnSectPrint1.Name = "radBtnSectPrint1";
            this.radBtnSectPrint1.TabStop = true;
            this.radBtnSectPrint1.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkExportDataTable);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // chkExportDataTable
            // 
            resources.ApplyResources(this.chkExportDataTable, "chkExportDataTable");
            this.chkExportDataTable.Checked = true;
            this.chkExportDataTable.CheckState = CheckState.Checked;
            this.chkExportDataTable.Name = "chkExportDataTable";
            this.chkExportDataTable.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkHoleWallLine);
            this.groupBox1.Controls.Add(this.cbGreyType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.chkExportGreyScale);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cbGreyType
            // 
            this.cbGreyType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbGreyType.FormattingEnabled = true;
            this.cbGreyType.Items.AddRange(new object[] {
            resources.GetString("cbGreyType.Items"),
            resources.GetString("cbGreyType.Items1"),
            resources.GetString("cbGreyType.Items2"),
            resources.GetString("cbGreyType.Items3"),
            resources.GetString("cbGreyType.Items4")});
            resources.ApplyResources(this.cbGreyType, "cbGreyType");
            this.cbGreyType.Name = "cbGreyType";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // chkExportGreyScale
            // 
            resources.ApplyResources(this.chkExportGreyScale, "chkExportGreyScale");
            this.chkExportGreyScale.Checked = true;
            this.chkExportGreyScale.CheckState = CheckState.Checked;
            this.chkExportGreyScale.Name = "chkExportGreyScale";
            this.chkExportGreyScale.UseVisualStyleBackColor = true;
            // 
            // gbTabHead
            // 
            this.gbTabHead.Controls.Add(this.cbTableHeadName);
            this.gbTabHead.Controls.Add(this.btnDelTabHead);
            this.gbTabHead.Controls.Add(this.btnSaveTabHead);
            this.gbTabHead.Controls.Add(this.btnNewTabHead);
            this.gbTabHead.Controls.Add(this.txtField43);
            this.gbTabHead.Controls.Add(this.txtField42);
            this.gbTabHead.Controls.Add(this.txtField41);
            this.gbTabHead.Controls.Add(this.gbFields);
            this.gbTabHead.Controls.Add(this.label7);
            this.gbTabHead.Controls.Add(this.txtField33);
            this.gbTabHead.Controls.Add(this.txtField32);
            this.gbTabHead.Controls.Add(this.txtField31);
            this.gbTabHead.Controls.Add(this.txtField22);
            this.gbTabHead.Controls.Add(this.btnResCustom);
            this.gbTabHead.Controls.Add(this.txtField21);
            this.gbTabHead.Controls.Add(this.txtField12);
            this.gbTabHead.Controls.Add(this.txtField23);
            this.gbTabHead.Controls.Add(this.txtField13);
            this.gbTabHead.Controls.Add(this.txtField11);
            this.gbTabHead.Controls.Add(this.cbFieldSize);
            this.gbTabHead.Controls.Add(this.label15);
            resources.ApplyResources(this.gbTabHead, "gbTabHead");
            this.gbTabHead.Name = "gbTabHead";
            this.gbTabHead.TabStop = false;
            // 
            // cbTableHeadName
            // 
            this.cbTableHeadName.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbTableHeadName, "cbTableHeadName");
            this.cbTableHeadName.FormattingEnabled = true;
            this.cbTableHeadName.Name = "cbTableHeadName";
            this.cbTableHeadName.SelectedIndexChanged += new EventHandler(this.cbTableHeadName_SelectedIndexChanged);
            // 
            // btnDelTabHead
            // 
            resources.ApplyResources(this.btnDelTabHead, "btnDelTabHead");
            this.btnDelTabHead.Name = "btnDelTabHead";
            this.btnDelTabHead.UseVisualStyleBackColor = true;
            this.btnDelTabHead.Click += new EventHandler(this.btnDelTabHead_Click);
            // 
            // btnSaveTabHead
            // 
            resources.ApplyResources(this.btnSaveTabHead, "btnSaveTabHead");
            this.btnSaveTabHead.Name = "btnSaveTabHead";
            this.btnSaveTabHead.UseVisualStyleBackColor = true;
            this.btnSaveTabHead.Click += new EventHandler(this.btnSaveTabHead_Click);
            // 
            // btnNewTabHead
            // 
            resources.ApplyResources(this.btnNewTabHead, "btnNewTabHead");
            this.btnNewTabHead.Name = "btnNewTabHead";
            this.btnNewTabHead.UseVisualStyleBackColor = true;
            this.btnNewTabHead.Click += new EventHandler(this.btnNewTabHead_Click);
            // 
            // txtField43
            // 
            this.txtField43.AllowDrop = true;
            this.txtField43.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField43.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField43, "txtField43");
            this.txtField43.Name = "txtField43";
            this.txtField43.ReadOnly = true;
            this.txtField43.TabStop = false;
            this.txtField43.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField43.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField43.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField42
            // 
            this.txtField42.AllowDrop = true;
            this.txtField42.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField42.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField42, "txtField42");
            this.txtField42.Name = "txtField42";
            this.txtField42.ReadOnly = true;
            this.txtField42.TabStop = false;
            this.txtField42.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField42.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField42.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField41
            // 
            this.txtField41.AllowDrop = true;
            this.txtField41.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField41.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField41, "txtField41");
            this.txtField41.Name = "txtField41";
            this.txtField41.ReadOnly = true;
            this.txtField41.TabStop = false;
            this.txtField41.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField41.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField41.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // gbFields
            // 
            this.gbFields.Controls.Add(this.btnRes14);
            this.gbFields.Controls.Add(this.btnRes1);
            this.gbFields.Controls.Add(this.btnRes2);
            this.gbFields.Controls.Add(this.btnRes3);
            this.gbFields.Controls.Add(this.btnRes4);
            this.gbFields.Controls.Add(this.btnRes5);
            this.gbFields.Controls.Add(this.btnRes6);
            this.gbFields.Controls.Add(this.btnRes7);
            this.gbFields.Controls.Add(this.btnRes8);
            this.gbFields.Controls.Add(this.btnRes9);
            this.gbFields.Controls.Add(this.btnRes10);
            this.gbFields.Controls.Add(this.btnRes11);
            this.gbFields.Controls.Add(this.btnRes12);
            this.gbFields.Controls.Add(this.btnRes13);
            resources.ApplyResources(this.gbFields, "gbFields");
            this.gbFields.Name = "gbFields";
            this.gbFields.TabStop = false;
            // 
            // btnRes14
            // 
            resources.ApplyResources(this.btnRes14, "btnRes14");
            this.btnRes14.Name = "btnRes14";
            this.btnRes14.TabStop = false;
            this.btnRes14.Tag = "14";
            this.btnRes14.UseVisualStyleBackColor = true;
            this.btnRes14.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes1
            // 
            resources.ApplyResources(this.btnRes1, "btnRes1");
            this.btnRes1.Name = "btnRes1";
            this.btnRes1.TabStop = false;
            this.btnRes1.Tag = "1";
            this.btnRes1.UseVisualStyleBackColor = true;
            this.btnRes1.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes2
            // 
            resources.ApplyResources(this.btnRes2, "btnRes2");
            this.btnRes2.Name = "btnRes2";
            this.btnRes2.TabStop = false;
            this.btnRes2.Tag = "2";
            this.btnRes2.UseVisualStyleBackColor = true;
            this.btnRes2.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes3
            // 
            resources.ApplyResources(this.btnRes3, "btnRes3");
            this.btnRes3.Name = "btnRes3";
            this.btnRes3.TabStop = false;
            this.btnRes3.Tag = "3";
            this.btnRes3.UseVisualStyleBackColor = true;
            this.btnRes3.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes4
            // 
            resources.ApplyResources(this.btnRes4, "btnRes4");
            this.btnRes4.Name = "btnRes4";
            this.btnRes4.TabStop = false;
            this.btnRes4.Tag = "4";
            this.btnRes4.UseVisualStyleBackColor = true;
            this.btnRes4.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes5
            // 
            resources.ApplyResources(this.btnRes5, "btnRes5");
            this.btnRes5.Name = "btnRes5";
            this.btnRes5.TabStop = false;
            this.btnRes5.Tag = "5";
            this.btnRes5.UseVisualStyleBackColor = true;
            this.btnRes5.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes6
            // 
            resources.ApplyResources(this.btnRes6, "btnRes6");
            this.btnRes6.Name = "btnRes6";
            this.btnRes6.TabStop = false;
            this.btnRes6.Tag = "6";
            this.btnRes6.UseVisualStyleBackColor = true;
            this.btnRes6.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes7
            // 
            resources.ApplyResources(this.btnRes7, "btnRes7");
            this.btnRes7.Name = "btnRes7";
            this.btnRes7.TabStop = false;
            this.btnRes7.Tag = "7";
            this.btnRes7.UseVisualStyleBackColor = true;
            this.btnRes7.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes8
            // 
            resources.ApplyResources(this.btnRes8, "btnRes8");
            this.btnRes8.Name = "btnRes8";
            this.btnRes8.TabStop = false;
            this.btnRes8.Tag = "8";
            this.btnRes8.UseVisualStyleBackColor = true;
            this.btnRes8.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes9
            // 
            resources.ApplyResources(this.btnRes9, "btnRes9");
            this.btnRes9.Name = "btnRes9";
            this.btnRes9.TabStop = false;
            this.btnRes9.Tag = "9";
            this.btnRes9.UseVisualStyleBackColor = true;
            this.btnRes9.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes10
            // 
            resources.ApplyResources(this.btnRes10, "btnRes10");
            this.btnRes10.Name = "btnRes10";
            this.btnRes10.TabStop = false;
            this.btnRes10.Tag = "10";
            this.btnRes10.UseVisualStyleBackColor = true;
            this.btnRes10.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes11
            // 
            resources.ApplyResources(this.btnRes11, "btnRes11");
            this.btnRes11.Name = "btnRes11";
            this.btnRes11.TabStop = false;
            this.btnRes11.Tag = "11";
            this.btnRes11.UseVisualStyleBackColor = true;
            this.btnRes11.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes12
            // 
            resources.ApplyResources(this.btnRes12, "btnRes12");
            this.btnRes12.Name = "btnRes12";
            this.btnRes12.TabStop = false;
            this.btnRes12.Tag = "12";
            this.btnRes12.UseVisualStyleBackColor = true;
            this.btnRes12.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // btnRes13
            // 
            resources.ApplyResources(this.btnRes13, "btnRes13");
            this.btnRes13.Name = "btnRes13";
            this.btnRes13.TabStop = false;
            this.btnRes13.Tag = "13";
            this.btnRes13.UseVisualStyleBackColor = true;
            this.btnRes13.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtField33
            // 
            this.txtField33.AllowDrop = true;
            this.txtField33.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField33.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField33, "txtField33");
            this.txtField33.Name = "txtField33";
            this.txtField33.ReadOnly = true;
            this.txtField33.TabStop = false;
            this.txtField33.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField33.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField33.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField32
            // 
            this.txtField32.AllowDrop = true;
            this.txtField32.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField32.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField32, "txtField32");
            this.txtField32.Name = "txtField32";
            this.txtField32.ReadOnly = true;
            this.txtField32.TabStop = false;
            this.txtField32.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField32.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField32.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField31
            // 
            this.txtField31.AllowDrop = true;
            this.txtField31.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField31.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField31, "txtField31");
            this.txtField31.Name = "txtField31";
            this.txtField31.ReadOnly = true;
            this.txtField31.TabStop = false;
            this.txtField31.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField31.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField31.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField22
            // 
            this.txtField22.AllowDrop = true;
            this.txtField22.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField22.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField22, "txtField22");
            this.txtField22.Name = "txtField22";
            this.txtField22.ReadOnly = true;
            this.txtField22.TabStop = false;
            this.txtField22.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField22.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField22.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // btnResCustom
            // 
            resources.ApplyResources(this.btnResCustom, "btnResCustom");
            this.btnResCustom.Name = "btnResCustom";
            this.btnResCustom.Tag = "-1";
            this.btnResCustom.UseVisualStyleBackColor = true;
            this.btnResCustom.MouseDown += new MouseEventHandler(this.btnRes_DragDrop);
            // 
            // txtField21
            // 
            this.txtField21.AllowDrop = true;
            this.txtField21.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField21.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField21, "txtField21");
            this.txtField21.Name = "txtField21";
            this.txtField21.ReadOnly = true;
            this.txtField21.TabStop = false;
            this.txtField21.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField21.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField21.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField12
            // 
            this.txtField12.AllowDrop = true;
            this.txtField12.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField12.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField12, "txtField12");
            this.txtField12.Name = "txtField12";
            this.txtField12.ReadOnly = true;
            this.txtField12.TabStop = false;
            this.txtField12.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField12.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField12.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField23
            // 
            this.txtField23.AllowDrop = true;
            this.txtField23.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField23.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField23, "txtField23");
            this.txtField23.Name = "txtField23";
            this.txtField23.ReadOnly = true;
            this.txtField23.TabStop = false;
            this.txtField23.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField23.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField23.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField13
            // 
            this.txtField13.AllowDrop = true;
            this.txtField13.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField13.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField13, "txtField13");
            this.txtField13.Name = "txtField13";
            this.txtField13.ReadOnly = true;
            this.txtField13.TabStop = false;
            this.txtField13.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField13.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField13.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // txtField11
            // 
            this.txtField11.AllowDrop = true;
            this.txtField11.BackColor = Color.FromArgb(255, 255, 192);
            this.txtField11.Cursor = Cursors.SizeAll;
            resources.ApplyResources(this.txtField11, "txtField11");
            this.txtField11.Name = "txtField11";
            this.txtField11.ReadOnly = true;
            this.txtField11.TabStop = false;
            this.txtField11.DragDrop += new DragEventHandler(this.textBox_DragDrop);
            this.txtField11.DragEnter += new DragEventHandler(this.textBox_DragEnter);
            this.txtField11.MouseDoubleClick += new MouseEventHandler(this.textBox_MouseDoubleClick);
            // 
            // cbFieldSize
            // 
            this.cbFieldSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFieldSize.FormattingEnabled = true;
            this.cbFieldSize.Items.AddRange(new object[] {
            resources.GetString("cbFieldSize.Items"),
            resources.GetString("cbFieldSize.Items1"),
            resources.GetString("cbFieldSize.Items2"),
            resources.GetString("cbFieldSize.Items3"),
            resources.GetString("cbFieldSize.Items4"),
            resources.GetString("cbFieldSize.Items5"),
            resources.GetString("cbFieldSize.Items6"),
            resources.GetString("cbFieldSize.Items7"),
            resources.GetString("cbFieldSize.Items8"),
            resources.GetString("cbFieldSize.Items9"),
            resources.GetString("cbFieldSize.Items10")});
            resources.ApplyResources(this.cbFieldSize, "cbFieldSize");
            this.cbFieldSize.Name = "cbFieldSize";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // chkHoleWallLine
            // 
            resources.ApplyResources(this.chkHoleWallLine, "chkHoleWallLine");
            this.chkHoleWallLine.Checked = true;
            this.chkHoleWallLine.CheckState = CheckState.Checked;
            this.chkHoleWallLine.Name = "chkHoleWallLine";
            this.chkHoleWallLine.UseVisualStyleBackColor = true;
            // 
            // PRINEVEXFrmPrint
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.gbTabHead);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox8);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PRINEVEXFrmPrint";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox8.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            ((ISupportInitialize)(this.numMarginBottom)).EndInit();
            ((ISupportInitialize)(this.numMarginTop)).EndInit();
            ((ISupportInitialize)(this.numMarginRight)).EndInit();
            ((ISupportInitialize)(this.numMarginLeft)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbTabHead.ResumeLayout(false);
            this.gbTabHead.PerformLayout();
            this.gbFields.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
