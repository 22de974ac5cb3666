using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 另存为：输入新的孔号，文件保存在原文件所在目录，名为"孔号+原扩展名"
    /// </summary>
    public class PRINEVEXFrmSelectFile : Form
    {
        private readonly string _curFilePath;
        private readonly ListView _fileList;
        private readonly TextBox _pileNo = new TextBox { Location = new Point(80, 16), Width = 200 };
        private string _newPath = "";

        public PRINEVEXFrmSelectFile(string curFilePath, ListView lv)
        {
            _curFilePath = curFilePath;
            _fileList = lv;
            Text = "另存为";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 90);
            _pileNo.Text = Path.GetFileNameWithoutExtension(curFilePath);
            var ok = new Button { Text = "确定", Location = new Point(124, 52) };
            var cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(205, 52) };
            ok.Click += (s, e) =>
            {
                if (Check())
                    DialogResult = DialogResult.OK;
            };
            Controls.Add(new Label { Text = "新孔号:", Location = new Point(12, 19), AutoSize = true });
            Controls.Add(_pileNo);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private bool Check()
        {
            var pileNo = _pileNo.Text.Trim();
            string error = null;
            if (pileNo == "")
                error = "孔号不能为空！";
            else if (pileNo.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || pileNo.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                error = "孔号不能含有 \\ / : * ? \" < > | 等字符！";
            else
            {
                var name = pileNo + Path.GetExtension(_curFilePath).ToUpper();
                var path = Path.Combine(Path.GetDirectoryName(_curFilePath), name);
                if (File.Exists(path) || _fileList.Items.Cast<ListViewItem>().Any(i => string.Equals(i.Text, name, StringComparison.OrdinalIgnoreCase)))
                    error = "文件" + name + "已存在！";
                else
                    _newPath = path;
            }
            if (error == null)
                return true;
            MessageBox.Show(error, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        public string GetNewPileNO()
        {
            return _pileNo.Text.Trim();
        }

        public string GetNewPath()
        {
            return _newPath;
        }
    }
}
