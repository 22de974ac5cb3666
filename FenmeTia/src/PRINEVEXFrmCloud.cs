/*
 * Lets the user enter a device code, checks it with a cloud server, then lists the device's
 * projects in a combo box and each project's files in a checkable list view. Checked files can be
 * downloaded to a chosen folder or deleted on the server. Four request helpers each build a form
 * body, post it through serverAPI to the base URL plus an endpoint name, and read the JSON reply,
 * whose "code" field decides success. They report failure through an out string instead of
 * throwing. The download counters are shared: btnLoadFile_Click starts each download, and the
 * DownloadFileEvent handlers advance progress and end the batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace FenmeTia
{
    /// <summary>
    /// Cloud-drive dialog. It checks a device code, lists that device's projects and their
    /// operating-condition files, and downloads or deletes the checked files. Download progress
    /// arrives through the static ServiceAPI.DownloadFileEvent event.
    /// </summary>
    public class PRINEVEXFrmCloud : Form
    {
        /// <summary>
        /// Set once from the constructor argument. It supplies the local config that holds the
        /// saved device code, and the method that writes that config to disk after a login finds
        /// projects.
        /// </summary>
        CSDTController _controller;
        
        /// <summary>
        /// An expression-bodied property, so the setting is read again on every request. Endpoint
        /// names are appended by plain string concatenation, so the base must end with a separator.
        /// </summary>
        static string c_server_url => CSDTGlobal.Setting("CloudServerUrl", @"http://cloud.example:9526/file/");
        /// <summary>
        /// Each endpoint name is posted to by one helper: projectList by loadPrjList, fileList by
        /// loadFileList, checkMacId by checkMacId, and delete by deleteFile.
        /// </summary>
        const string c_server_prj = "projectList";
        const string c_server_file = "fileList";
        const string c_check_id = "checkMacId";
        const string c_server_delete = "delete";
        /// <summary>
        /// Sent as fileType in both the project-list and the file-list requests, so both requests
        /// ask for the same file type.
        /// </summary>
        const string c_server_file_tag = "7";//工况文件
        /// <summary>
        /// Created once per form and shared by all four request helpers. ExecuteCommand returns the
        /// reply string directly, so each request holds the UI thread until the server answers.
        /// </summary>
        ExecuteServerAPI serverAPI = ServerAPIFactory.CreateServerAPI();
        /// <summary>
        /// Download progress state, shared between the download loop and the event handlers.
        /// resetLoadInfo returns it to zero before each batch and after a whole batch has finished.
        /// </summary>
        string _curLoadFileName = "";
        /// <summary>
        /// Set by the START event and used as the divisor for DOWNLOADING progress. It stays zero
        /// until a START arrives.
        /// </summary>
        int _curFileSize = 0;
        /// <summary>
        /// The last computed percentage for the current file. It is used only to build the label
        /// text.
        /// </summary>
        float percent = 0f;

        /// <summary>
        /// The number of files in the current batch. downFileEnd compares the completed count with
        /// it to detect the end of the batch.
        /// </summary>
        int _totalSelectFile = 0;
        /// <summary>
        /// Counts the END events in the current batch. It also drives progressBar.Value in the
        /// progress handlers.
        /// </summary>
        int _totalloadSuccess = 0;
        CSdtUIParam _config;

        /// <summary>
        /// The last code the server accepted, or the saved code loaded in the constructor. List,
        /// refresh and delete requests use this field rather than the text box, so an edited code
        /// has no effect until a login succeeds with it.
        /// </summary>
        string _devNo ="" ;

        /// <summary>
        /// Stays null because InitializeComponent adds nothing to it. Dispose disposes it only when
        /// it is non-null.
        /// </summary>
        private IContainer components = null;
        private Button btnDelete;
        private CheckBox cbxReverse;
        private CheckBox cbxSelectAll;
        private Label label4;
        private Label lblSuccesCount;
        private Label lblCurFileName;
        private Label label3;
        private ProgressBar progressBar;
        private ColumnHeader colFileName;
        private ColumnHeader colCreateTime;
        private Button btnRefresh;
        private ComboBox cbxProject;
        private Button btnLoadFile;
        private Label label2;
        private ListView lvFileList;
        private TextBox tbxDevNo;
        private Button btnLogin;
        private Label label1;


        /// <summary>
        /// Both setters write to some of the same controls, so whichever is set last decides
        /// whether they are enabled. Loading does not touch btnRefresh.
        /// </summary>
        public bool Loading
        {
            get { return _loading; }
            set
            {
                _loading = value;
                // The status labels and bar are visible only during a batch. Outside a batch they
                // keep their last text, hidden.
                label3.Visible = _loading;
                lblCurFileName.Visible = _loading;
                lblSuccesCount.Visible = _loading;
                progressBar.Visible = _loading;
                btnLoadFile.Enabled = !_loading;
                lvFileList.Enabled = !_loading;              
                cbxProject.Enabled = !_loading;
                btnDelete.Enabled = !_loading;
            }
        }
        bool _loading;

        public bool Login
        {
            get { return _login; }
            set
            {
                _login = value;
                //UI状态
                btnRefresh.Enabled = _login;
                cbxProject.Enabled = _login;             
                lvFileList.Enabled = _login;
                btnLoadFile.Enabled = _login;
                btnDelete.Enabled = _login;
            }
        }
        bool _login = false;

        /// <summary>
        /// ctrl must hold a CSDTController; the cast throws InvalidCastException otherwise.
        /// </summary>
        public PRINEVEXFrmCloud(ref object ctrl)
        {           
            InitializeComponent();

            // Login is set after Loading. Loading = false enables the list, combo and buttons, and
            // Login = false then disables them again until a login succeeds.
            Loading = false;
            Login = false;
            _controller = (CSDTController)ctrl;

            //列表排序
            lvFileList.ListViewItemSorter = new ListViewColumnSorter();

            //设备云盘码
            _devNo = _controller.LocalCfg.UIParam.CloudDevNo;

            // A non-empty saved code changes the text and raises tbxDevNo_TextChanged, which sets
            // Login = false again. The saved code is only displayed, and it is not checked until
            // the user logs in.
            tbxDevNo.Text = _devNo;
        }

        private void PRINEVEXFrmCloud_Load(object sender, EventArgs e)
        {
             // The event is static and keeps a reference to this form. It is removed in
             // FormClosed, so a closed form is not kept alive or called back.
             ServiceAPI.DownloadFileEvent += ServiceAPI_DownloadFileEvent;
        }

        //关闭时注销event
        private void PRINEVEXFrmCloud_FormClosed(object sender, FormClosedEventArgs e)
        {
            ServiceAPI.DownloadFileEvent -= ServiceAPI_DownloadFileEvent;
        }

        /// <summary>
        /// Clears all counters and the current file name. It does not touch Loading or the
        /// controls, so callers set Loading themselves.
        /// </summary>
        private void resetLoadInfo()
        {
            _curLoadFileName = "";
            percent = 0f;
            _totalSelectFile = 0;
            _totalloadSuccess = 0;
            _curFileSize = 0;
        }

        /// <summary>
        /// Every branch writes to controls directly, so this handler must run on the UI thread.
        /// </summary>
        private void ServiceAPI_DownloadFileEvent(DownloadFileState state, string info)
        {
            switch (state)
            {
                case DownloadFileState.ERROR:
                    downFileError(info);
                    break;
                case DownloadFileState.START:
                    downFileStart(info);
                    break;
                case DownloadFileState.DOWNLOADING:
                    downFileLoading(info);
                    break;
                case DownloadFileState.END:
                    downFileEnd(info);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// info must be a whole-number string, because int.Parse throws on anything else.
        /// DOWNLOADING info likewise goes through float.Parse.
        /// </summary>
        private void downFileStart(string info)
        {
            // START carries the file size. DOWNLOADING percentages are computed against it.
            _curFileSize = int.Parse(info);
            // The bar counts files, not bytes. The percentage for the current file is shown in
            // lblCurFileName.
            progressBar.Maximum = _totalSelectFile;
        }

        private void downFileLoading(string info)
        {
            
            progressBar.Value = _totalloadSuccess ;

            // Bytes received over file size, as a float. For example, 512 of 2048 gives 25%.
            percent = float.Parse(info) / _curFileSize * 100f;

            // The cast truncates rather than rounds. For example, file a.dat at 25.9 percent shows
            // "a.dat   25%".
            lblCurFileName.Text = _curLoadFileName + "   " + ((int)percent).ToString() + "%"; 
        }

        private void downFileEnd(string info)
        {
            // Each END counts one finished file. With 3 files the label reads 1/3, 2/3 and 3/3,
            // and at 3/3 the counters reset and the controls are enabled again.
            _totalloadSuccess++;
            progressBar.Value = _totalloadSuccess;
            lblSuccesCount.Text = string.Format("{0}/{1}",_totalloadSuccess, _totalSelectFile);

            //下载完成
            if (_totalloadSuccess == _totalSelectFile)
            {
                resetLoadInfo();
                Loading = false;
            }      
        }

        private void downFileError(string info)
        {
            // One error ends the batch view and re-enables the controls. The info text is not
            // shown.
            Loading = false;
            // Only the bar is reset here. The counters keep their values until the next batch
            // calls resetLoadInfo.
            progressBar.Value = 0;
        }

        /************************************************************************/
        /* SECTION:接口
        /************************************************************************/
        private bool checkMacId(string macId, out string errorStr)
        {
            // Code "0" means the device is registered and "-1" means it is unknown. Any other code
            // passes the server's msg on. A missing field, a body that is not an object, or a
            // network failure throws, and the exception message becomes errorStr.
            bool ret = false;

            // The code is URL-escaped, so characters such as & or = cannot split the form body
            // into extra fields.
            String httpBodyData = string.Format("macId={0}", Uri.EscapeDataString(macId));

            List<String> headers = new List<string>();
            // All four helpers send this same single header string along with the body.
            headers.Add("charset=UTF-8");

            errorStr = "";
           
            try
            {
                String result = serverAPI.ExecuteCommand(c_server_url+ c_check_id, headers, httpBodyData);

                // A body that deserializes to null takes the branch below.
                JObject json = (JObject)JsonConvert.DeserializeObject(result);

                //相应包解析异常
                if (json == null)
                {
                    errorStr = "数据包解析异常";
                    return false;
                }

                // The comparison uses the string form of code, so both a numeric 0 and a string
                // "0" count as success.
                if (json["code"].ToString() == "0")
                {                
                    ret = true;                  
                }
                //云盘码未注册
                else if (json["code"].ToString() == "-1")
                {
                    errorStr = "设备码不存在!";
                }
                //未知错误
                else
                {
                    errorStr = json["msg"].ToString(); 
                }

            }
            catch (Exception e)
            {
                errorStr = e.Message;
                return false;
            }
            return ret;
        }

       
        /// <summary>
        /// Callers detect failure by a non-empty errorStr, not by an empty list. A list with no
        /// projects is a valid success.
        /// </summary>
        private List<String> loadPrjList(string devNo, out string errorStr)
        {
            String httpBodyData = string.Format("macId={0}&fileType={1}", Uri.EscapeDataString(devNo), c_server_file_tag);

            List<String> headers = new List<string>();
            List<String> prjList = new List<string>();

            headers.Add("charset=UTF-8");

            errorStr = "";

            try
            {
                String result = serverAPI.ExecuteCommand(c_server_url+c_server_prj, headers, httpBodyData);

                JObject json = (JObject)JsonConvert.DeserializeObject(result);

                //相应包解析异常
                if (json == null)
                {
                    errorStr = "数据包解析异常";
                    return prjList;
                }

                if (json["code"].ToString() == "0")
                {

                    //提取json数据中  "data"对应的值
                    if (json["data"] != null)
                    {
                        // Each entry needs a "project" field. For example, data
                        // [{"project":"A"},{"project":"B"}] yields ["A","B"]. Server order is kept
                        // and duplicates are not removed, so the combo box can show a name twice.
                        JToken[] datajson = json["data"].ToArray();
                        for (int i = 0; i < datajson.Length; i++)
                        {
                            prjList.Add(datajson[i]["project"].ToString());
                        }
                    }

                }
                else
                {
                    errorStr = json["msg"].ToString();
                }

                return prjList;
            }
            catch (Exception e)
            {
                errorStr = e.Message;
                // If parsing fails partway through, the projects read so far are returned together
                // with errorStr.
                return prjList;
            }

        }       
        
        private List<SDTFileInfo> loadFileList(string devNo, string prjName, out string errorStr)
        {
            // One request with page 1 and size 9999 fetches the whole list. Files past 9999 are
            // not listed.
            int page = 1;
            int pageCount = 9999;

            // The project name is escaped as well, since it comes from the server and may hold any
            // character.
            String httpBodyData = string.Format("macId={0}&project={1}&pageIndex={2}&pageSize={3}&fileType={4}", 
                Uri.EscapeDataString(devNo), Uri.EscapeDataString(prjName), page, pageCount, c_server_file_tag);

            List<String> headers = new List<string>();
            List<SDTFileInfo> fileList = new List<SDTFileInfo>();

            headers.Add("charset=UTF-8");

            errorStr = "";

            try
            {
                String result = serverAPI.ExecuteCommand(c_server_url + c_server_file, headers, httpBodyData);

                JObject json = (JObject)JsonConvert.DeserializeObject(result);

                //相应包解析异常
                if (json == null)
                {
                    errorStr = "数据包解析异常";
                    return fileList;
                }
                if (json["code"].ToString() == "0")
                {
                    //提取json数据中  "data"对应的值
                    if (json["data"] != null)
                    {

                        // The file entries sit under data.list. If "list" is missing, the
                        // exception is caught below and reported through errorStr.
                        JToken[] datajson = json["data"]["list"].ToArray();
                        for (int i = 0; i < datajson.Length; i++)
                        {
                            // Each entry is turned back into JSON text and read into SDTFileInfo
                            // by JsonHelp. The list view later uses its name, updateTime, id and
                            // url.
                            string fileInfo = datajson[i].ToString();
                            SDTFileInfo info = new SDTFileInfo();
                            info = JsonHelp.DeserializeObject<SDTFileInfo>(fileInfo);
                            fileList.Add(info);
                        }                       
                    }
                }
                else
                {
                    errorStr = json["msg"].ToString();
                }

                return fileList;
            }
            catch (Exception e)
            {
                errorStr = e.Message;
                return fileList;
            }
        }

        /// <summary>
        /// Success is signalled only by errorStr staying empty.
        /// </summary>
        private void deleteFile(Int32 id , out string errorStr)
        {
            List<String> headers = new List<string>();

            headers.Add("charset=UTF-8");

            // id is an integer, so it needs no escaping.
            String httpBodyData = string.Format("id={0}", id);

            errorStr = "";

            try 
	        {	        
		        String result = serverAPI.ExecuteCommand(c_server_url + c_server_delete, headers, httpBodyData);

                JObject json = (JObject)JsonConvert.DeserializeObject(result);

                //相应包解析异常
                if (json == null)
                {
                    errorStr = "数据包解析异常";
                    return;
                }

                // Any code other than "0" is a failure and is reported with the server's msg.
                if (json["code"].ToString() != "0")
                {

                    errorStr = json["msg"].ToString();       

                    return;
                }

	        }
	        catch (Exception e)
	        {
		
                errorStr = e.Message;
	        }
        }
        /************************************************************************/             

        //登陆
        private void btnLogin_Click(object sender, EventArgs e)
        {
            string errorStr = "";
            string devNo = tbxDevNo.Text;

            // If either box was checked, clearing it runs its handler on the current list before
            // the list is replaced.
            cbxSelectAll.Checked = false;
            cbxReverse.Checked = false;

            // An empty code is ignored, with no message and no change to Login.
            if (string.IsNullOrEmpty(devNo))
                return;

            //检查设备码
            if (!checkMacId(devNo, out errorStr))
            {
                // A rejected code clears Login. _devNo and the config keep the previous code.
                Login = false;
                MessageBox.Show(errorStr);
                return;
            }

            // The code is taken and stored in the config only after the server accepts it. It is
            // written to disk only once at least one project is found.
            _devNo = devNo;

            //记录
            _controller.LocalCfg.UIParam.CloudDevNo = _devNo;

            List<string> prjList = loadPrjList(devNo, out errorStr);

            // On a list error, Login is left as it was and nothing is written to disk, although
            // the config in memory already holds the new code.
            if (!string.IsNullOrEmpty(errorStr))
            {
                MessageBox.Show(errorStr);
                return;           
            }

            Login = true;
            cbxProject.Items.Clear();

            for (int j=0;j<prjList.Count;j++)
            {
                cbxProject.Items.Add(prjList[j]);
            }

            //判断是否有项目文件
            if (cbxProject.Items.Count == 0)
            {
                // With no projects, Login is turned off, so the list and buttons stay disabled and
                // the config is not saved to disk.
                Login = false;
                MessageBox.Show("当前设备未找到工程文件！");
            }
            else
            {
                // Items.Clear reset the selection to -1, so this always raises
                // SelectedIndexChanged, which loads the file list.
                cbxProject.SelectedIndex = 0;
                //保存本地配置文件
                _controller.SaveLocalCfg(SDTConstant.LocalCfgFile);
            }
        }

        private void cbxProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            string errorStr = "";
            string prjName = cbxProject.SelectedItem.ToString();

            // Uses the accepted code in _devNo. On an error the message is shown, and the list is
            // still cleared and refilled with whatever was parsed.
            List<SDTFileInfo> fileList = loadFileList(_devNo, prjName, out errorStr);
            if (!string.IsNullOrEmpty(errorStr))
                MessageBox.Show(errorStr);

            // BeginUpdate and EndUpdate hold back repainting until all items are added.
            lvFileList.BeginUpdate();
            lvFileList.Items.Clear();

            for (int j = 0; j < fileList.Count; j++)
            {
                ListViewItem itemFile = new ListViewItem();

                itemFile.Text = fileList[j].name;
                // Tag keeps the whole SDTFileInfo, so download and delete can read url and id from
                // a checked item.
                itemFile.Tag = fileList[j];

                lvFileList.Items.Add(itemFile);

                // The subitem fills the second column, the creation time. The item text is the
                // first column.
                itemFile.SubItems.Add(fileList[j].updateTime);
            }
            lvFileList.EndUpdate();
        }

        private void lvFileList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        //刷新文件目录
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            cbxSelectAll.Checked = false;
            cbxReverse.Checked = false;

            // Login = true below enables it again. On a list error, Login = false keeps it
            // disabled until the next successful login.
            btnRefresh.Enabled = false;

            string errorStr = "";

            // Uses the accepted code in _devNo, not the text box.
            List<string> prjList = loadPrjList(_devNo, out errorStr);

            if (!string.IsNullOrEmpty(errorStr))
            {
                MessageBox.Show(errorStr);
                Login = false;
                return;
            }

            Login = true;
            cbxProject.Items.Clear();

            for (int j = 0; j < prjList.Count; j++)
            {
                cbxProject.Items.Add(prjList[j]);
            }
            //判断是否有项目文件
            if (cbxProject.Items.Count == 0)
            {
                MessageBox.Show("当前设备未找到工程文件！");
                return;
            }

            // This also raises cbxProject_SelectedIndexChanged.
            cbxProject.SelectedIndex = 0;

            string prjName = cbxProject.SelectedItem.ToString();

            // The list is refilled from this call's result, replacing what the
            // SelectedIndexChanged handler added. errorStr from this request is not shown.
            List<SDTFileInfo> fileList = loadFileList(_devNo, prjName, out errorStr);

            lvFileList.BeginUpdate();
            lvFileList.Items.Clear();

            for (int j = 0; j < fileList.Count; j++)
            {
                ListViewItem itemFile = new ListViewItem();
                itemFile.Text = fileList[j].name;
                itemFile.Tag = fileList[j];
                lvFileList.Items.Add(itemFile);
                itemFile.SubItems.Add(fileList[j].updateTime);              
            }
            lvFileList.EndUpdate();

            btnRefresh.Enabled = true;

        }

        private void tbxDevNo_TextChanged(object sender, EventArgs e)
        {
            // A changed code is used only once the server accepts it at the next login.
            Login = false;
        }

        /// <summary>
        /// Changes only the items currently listed. Items loaded later start unchecked.
        /// </summary>
        private void cbxSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            if (cbxSelectAll.Checked)
            {
                for (int i = 0; i < lvFileList.Items.Count; i++)
                {
                    lvFileList.Items[i].Checked = true;
                }
            }
            else
            {
                for (int i = 0; i < lvFileList.Items.Count; i++)
                {
                    lvFileList.Items[i].Checked = false;
                }
            }
        }

        /// <summary>
        /// Runs on every change of the box, on or off, and flips each item's check. The box's own
        /// state does not tell whether the list is inverted.
        /// </summary>
        private void cbxReverse_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < lvFileList.Items.Count; i++)
            {
                lvFileList.Items[i].Checked = !lvFileList.Items[i].Checked;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The confirmation is asked first, so it appears even when nothing is checked.
            if (MessageBox.Show("是否确定删除选中文件？", "提示", 
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            if (lvFileList.CheckedItems.Count == 0)
                return;

            string errorStr = "";

            // The total is fixed here for the label and bar, before items start leaving
            // CheckedItems.
            int selectCount = lvFileList.CheckedItems.Count;

            progressBar.Maximum = selectCount;
            progressBar.Value = 0;
            Loading = true;

            //选中的删除
            for (int i = selectCount - 1; i >= 0; i--)
            {
                // Going from the last checked index down keeps the lower indices valid while items
                // are removed. With 3 checked, i runs 2, 1, 0 and the label shows 1/3, 2/3, 3/3.
                ListViewItem item = lvFileList.CheckedItems[i];

                SDTFileInfo info = item.Tag as SDTFileInfo;

                // An item without SDTFileInfo is skipped and stays in the list, neither counted
                // nor removed.
                if (info != null)
                {
                    lblCurFileName.Text = info.name;

                    int id = info.id;

                    //调用删除接口
                    deleteFile(id, out errorStr);

                    //提示
                    if (!string.IsNullOrEmpty(errorStr))
                    {
                        // The first failure stops the batch. Files already deleted are gone from
                        // the list, and the rest stay checked.
                        MessageBox.Show(errorStr);
                        Loading = false;
                        lvFileList.EndUpdate();
                        return;
                    }

                    //设置界面信息
                    lblSuccesCount.Text = string.Format("{0}/{1}", (selectCount - i).ToString(), selectCount);
                    progressBar.Value += 1;
                    // Removing the item also drops it from CheckedItems, which the descending
                    // index depends on.
                    lvFileList.Items.Remove(item);
                    //界面刷新
                    Application.DoEvents();
                }

            }
            //重置界面
            progressBar.Value = progressBar.Maximum;
            Loading = false;

            // Once the list is empty, login runs again so the project list is reloaded from the
            // server.
            if (lvFileList.Items.Count == 0)
            {
                // The login handler reads the code from the text box, not _devNo, and also clears
                // both check boxes.
                btnLogin_Click(null, null);
            }
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            if (lvFileList.CheckedItems.Count == 0)
                return;
            //选择目录
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.Description = "下载到";
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                //目录
                string defaultDir = folderDlg.SelectedPath;

                //获取文件信息
                FileInfo file = new FileInfo(defaultDir);
                //创建目录
                if ((file.Attributes & FileAttributes.Directory) != 0)
                {
                    if (!Directory.Exists(defaultDir))
                    {
                        Directory.CreateDirectory(defaultDir);
                    }
                } 

                else
                {
                    // A selected path that is not a directory is replaced by its parent folder,
                    // which is created if needed.
                    if (!Directory.Exists(file.Directory.FullName))
                    {
                        Directory.CreateDirectory(file.Directory.FullName);
                    }
                    defaultDir = file.Directory.FullName;
                }

                string proj = cbxProject.SelectedItem.ToString();
                // Files are saved in a subfolder named after the selected project. For example,
                // D:\out with project P gives D:\out\P\, and file a.dat becomes D:\out\P\a.dat.
                string baseDir = defaultDir;
                //文件保存路径
                defaultDir = Path.Combine(defaultDir, proj) + Path.DirectorySeparatorChar;

                // The project name comes from the server. A name with ".." or a rooted path would
                // resolve outside the chosen folder, so the download is refused.
                if (!isInsideFolder(baseDir, defaultDir))
                {
                    MessageBox.Show("工程名无效：" + proj);
                    return;
                }

                if (!Directory.Exists(defaultDir))
                    Directory.CreateDirectory(defaultDir);

                List<ListViewItem> loadItems = new List<ListViewItem>();
                foreach (ListViewItem itemFile in lvFileList.CheckedItems)
                {
                    SDTFileInfo info = itemFile.Tag as SDTFileInfo;
                    // Files whose names resolve outside the project folder are silently left out.
                    // Items without file info are kept here and skipped in the loop below.
                    if (info != null && !isInsideFolder(defaultDir, defaultDir + info.name))
                        continue;
                    loadItems.Add(itemFile);
                }

                // If nothing is left after filtering, the method returns without touching Loading
                // or the counters.
                if (loadItems.Count == 0)
                    return;

                // Only the kept items are counted, because downFileEnd ends the batch when the END
                // count equals this value.
                resetLoadInfo();
                _totalSelectFile = loadItems.Count;
                lblSuccesCount.Text = string.Format("{0}/{1}", _totalloadSuccess, _totalSelectFile);
                // The list, combo and buttons stay disabled until downFileEnd reaches the total or
                // an ERROR arrives.
                Loading = true;
                foreach (ListViewItem itemFile in loadItems)
                {
                    SDTFileInfo info = itemFile.Tag as SDTFileInfo;
                    if (info!=null)
                    {
                        _curLoadFileName = info.name;
                        // Plain concatenation works here because defaultDir ends with a separator.
                        String fileName = defaultDir + info.name;

                        // Progress for this file comes back through DownloadFileEvent. The
                        // DOWNLOADING label shows _curLoadFileName, which names the most recently
                        // started file.
                        ServiceAPI.DownloadFile(info.url, fileName);                        
                        // Pauses the UI thread between download starts. Ten files block it for
                        // about one second.
                        Thread.Sleep(100);  
                    }
                }
                //文件夹选中
                System.Diagnostics.Process.Start(CSDTGlobal.FileManager, (Environment.OSVersion.Platform == PlatformID.Unix ? "" : "/select,") + defaultDir);
            }
        }     

        /// <summary>
        /// True only when path resolves to a location under baseDir. The separator added to root
        /// stops "D:\out" from matching "D:\outer\x". "D:\out\..\x" resolves to "D:\x" and is
        /// rejected. The comparison ignores case, as Windows paths do, and a path that cannot be
        /// resolved counts as outside.
        /// </summary>
        private static bool isInsideFolder(string baseDir, string path)
        {
            try
            {
                // Trailing separators are trimmed and exactly one is added back. For example,
                // D:\out and D:\out\ both give D:\out\.
                string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    + Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Catches GetFullPath failures, such as an empty path or invalid characters.
                return false;
            }
        }

        /// <summary>
        /// Disposes the designer-held components only when called from Dispose, not from a
        /// finalizer, then lets Form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires every event handler used above, including
        /// Load and FormClosed. The constructor calls it first because the Loading and Login
        /// setters touch these controls.
        /// </summary>
        private void InitializeComponent()
        {
            btnDelete = new Button();
            cbxReverse = new CheckBox();
            cbxSelectAll = new CheckBox();
            label4 = new Label();
            lblSuccesCount = new Label();
            lblCurFileName = new Label();
            label3 = new Label();
            progressBar = new ProgressBar();
            colFileName = new ColumnHeader();
            colCreateTime = new ColumnHeader();
            btnRefresh = new Button();
            cbxProject = new ComboBox();
            btnLoadFile = new Button();
            label2 = new Label();
            lvFileList = new ListView();
            tbxDevNo = new TextBox();
            btnLogin = new Button();
            label1 = new Label();
            SuspendLayout();
            // 
            // btnDelete
            // 
            btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnDelete.ImeMode = ImeMode.NoControl;
            btnDelete.Location = new Point(215, 568);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(87, 37);
            btnDelete.TabIndex = 48;
            btnDelete.Text = "删除";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += btnDelete_Click;
            // 
            // cbxReverse
            // 
            cbxReverse.AutoSize = true;
            cbxReverse.ForeColor = Color.Blue;
            cbxReverse.ImeMode = ImeMode.NoControl;
            cbxReverse.Location = new Point(127, 113);
            cbxReverse.Name = "cbxReverse";
            cbxReverse.Size = new Size(48, 16);
            cbxReverse.TabIndex = 47;
            cbxReverse.Text = "反选";
            cbxReverse.UseVisualStyleBackColor = true;
            cbxReverse.CheckedChanged += cbxReverse_CheckedChanged;
            // 
            // cbxSelectAll
            // 
            cbxSelectAll.AutoSize = true;
            cbxSelectAll.ForeColor = Color.Blue;
            cbxSelectAll.ImeMode = ImeMode.NoControl;
            cbxSelectAll.Location = new Point(13, 113);
            cbxSelectAll.Name = "cbxSelectAll";
            cbxSelectAll.Size = new Size(108, 16);
            cbxSelectAll.TabIndex = 46;
            cbxSelectAll.Text = "全选（全取消）";
            cbxSelectAll.UseVisualStyleBackColor = true;
            cbxSelectAll.CheckedChanged += cbxSelectAll_CheckedChanged;
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label4.Font = new Font("宋体", 9f, FontStyle.Italic);
            label4.ImeMode = ImeMode.NoControl;
            label4.Location = new Point(13, 51);
            label4.Name = "label4";
            label4.Size = new Size(289, 12);
            label4.TabIndex = 45;
            label4.Text = "(设备云盘码在采集端中查看)";
            label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblSuccesCount
            // 
            lblSuccesCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lblSuccesCount.AutoSize = true;
            lblSuccesCount.ImeMode = ImeMode.NoControl;
            lblSuccesCount.Location = new Point(186, 582);
            lblSuccesCount.Name = "lblSuccesCount";
            lblSuccesCount.Size = new Size(23, 12);
            lblSuccesCount.TabIndex = 44;
            lblSuccesCount.Text = "0/0";
            lblSuccesCount.Visible = false;
            // 
            // lblCurFileName
            // 
            lblCurFileName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblCurFileName.AutoSize = true;
            lblCurFileName.ImeMode = ImeMode.NoControl;
            lblCurFileName.Location = new Point(60, 558);
            lblCurFileName.Name = "lblCurFileName";
            lblCurFileName.Size = new Size(23, 12);
            lblCurFileName.TabIndex = 43;
            lblCurFileName.Text = "...";
            lblCurFileName.Visible = false;
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label3.AutoSize = true;
            label3.ImeMode = ImeMode.NoControl;
            label3.Location = new Point(13, 558);
            label3.Name = "label3";
            label3.Size = new Size(41, 12);
            label3.TabIndex = 42;
            label3.Text = "文件：";
            label3.Visible = false;
            // 
            // progressBar
            // 
            progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.ImeMode = ImeMode.NoControl;
            progressBar.Location = new Point(13, 575);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(167, 26);
            progressBar.TabIndex = 41;
            progressBar.Visible = false;
            // 
            // colFileName
            // 
            colFileName.Text = "文件名";
            colFileName.Width = 172;
            // 
            // colCreateTime
            // 
            colCreateTime.Text = "创建时间";
            colCreateTime.Width = 188;
            // 
            // btnRefresh
            // 
            btnRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRefresh.ImeMode = ImeMode.NoControl;
            btnRefresh.Location = new Point(308, 67);
            btnRefresh.Name = "btnRefresh";
            btnRefresh.Size = new Size(87, 39);
            btnRefresh.TabIndex = 40;
            btnRefresh.Text = "刷新";
            btnRefresh.UseVisualStyleBackColor = true;
            btnRefresh.Click += btnRefresh_Click;
            // 
            // cbxProject
            // 
            cbxProject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbxProject.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxProject.Font = new Font("宋体", 12f);
            cbxProject.FormattingEnabled = true;
            cbxProject.ItemHeight = 16;
            cbxProject.Location = new Point(90, 78);
            cbxProject.Name = "cbxProject";
            cbxProject.Size = new Size(212, 24);
            cbxProject.TabIndex = 39;
            cbxProject.SelectedIndexChanged += cbxProject_SelectedIndexChanged;
            // 
            // btnLoadFile
            // 
            btnLoadFile.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnLoadFile.ImeMode = ImeMode.NoControl;
            btnLoadFile.Location = new Point(308, 568);
            btnLoadFile.Name = "btnLoadFile";
            btnLoadFile.Size = new Size(87, 37);
            btnLoadFile.TabIndex = 37;
            btnLoadFile.Text = "下载";
            btnLoadFile.UseVisualStyleBackColor = true;
            btnLoadFile.Click += btnLoadFile_Click;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ImeMode = ImeMode.NoControl;
            label2.Location = new Point(11, 85);
            label2.Name = "label2";
            label2.Size = new Size(47, 12);
            label2.TabIndex = 38;
            label2.Text = "工程名:";
            // 
            // lvFileList
            // 
            lvFileList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvFileList.CheckBoxes = true;
            lvFileList.Columns.AddRange(new ColumnHeader[] { colFileName, colCreateTime });
            lvFileList.FullRowSelect = true;
            lvFileList.GridLines = true;
            lvFileList.Location = new Point(13, 132);
            lvFileList.Name = "lvFileList";
            lvFileList.Size = new Size(382, 412);
            lvFileList.TabIndex = 33;
            lvFileList.UseCompatibleStateImageBehavior = false;
            lvFileList.View = View.Details;
            lvFileList.SelectedIndexChanged += lvFileList_SelectedIndexChanged;
            // 
            // tbxDevNo
            // 
            tbxDevNo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tbxDevNo.Font = new Font("宋体", 12f);
            tbxDevNo.Location = new Point(90, 20);
            tbxDevNo.Name = "tbxDevNo";
            tbxDevNo.Size = new Size(212, 26);
            tbxDevNo.TabIndex = 36;
            tbxDevNo.TextChanged += tbxDevNo_TextChanged;
            // 
            // btnLogin
            // 
            btnLogin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnLogin.ImeMode = ImeMode.NoControl;
            btnLogin.Location = new Point(308, 9);
            btnLogin.Name = "btnLogin";
            btnLogin.Size = new Size(87, 39);
            btnLogin.TabIndex = 35;
            btnLogin.Text = "登陆";
            btnLogin.UseVisualStyleBackColor = true;
            btnLogin.Click += btnLogin_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ImeMode = ImeMode.NoControl;
            label1.Location = new Point(13, 27);
            label1.Name = "label1";
            label1.Size = new Size(71, 12);
            label1.TabIndex = 34;
            label1.Text = "设备云盘码:";
            // 
            // PRINEVEXFrmCloud
            // 
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(406, 615);
            Controls.Add(btnDelete);
            Controls.Add(cbxReverse);
            Controls.Add(cbxSelectAll);
            Controls.Add(label4);
            Controls.Add(lblSuccesCount);
            Controls.Add(lblCurFileName);
            Controls.Add(label3);
            Controls.Add(progressBar);
            Controls.Add(btnRefresh);
            Controls.Add(cbxProject);
            Controls.Add(btnLoadFile);
            Controls.Add(label2);
            Controls.Add(lvFileList);
            Controls.Add(tbxDevNo);
            Controls.Add(btnLogin);
            Controls.Add(label1);
            Name = "PRINEVEXFrmCloud";
            StartPosition = FormStartPosition.CenterParent;
            Text = "云盘文件";
            FormClosed += PRINEVEXFrmCloud_FormClosed;
            Load += PRINEVEXFrmCloud_Load;
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
