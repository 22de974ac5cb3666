/*
 * Wraps the standard open and save dialogs and remembers a folder for each id. LastFolders is
 * static, so every instance created with the same id opens in the folder last chosen by any of
 * them. Before the dialog shows, each filter pattern is paired with its lowercase form. After OK
 * on a save, the extension is forced to the uppercase extension of the first pattern in the first
 * filter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 打开/保存文件对话框：按编号记住上次的目录；过滤条件不区分大小写；保存的文件扩展名统一为大写
    /// </summary>
    public class CusSaveOpen
    {
        private static readonly Dictionary<int, string> LastFolders = new Dictionary<int, string>();
        private readonly int _id;
        private readonly bool _isSave;

        public CusSaveOpen(int id, bool isSave)
        {
            _id = id;
            _isSave = isSave;
        }

        public string Filter { get; set; } = "";
        public int FilterIndex { get; set; } = 1;
        public bool RestoreDirectory { get; set; }
        public string FileName { get; set; }

        public DialogResult ShowDialog()
        {
            using (FileDialog dialog = _isSave ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                // 每个"*.EXT"同时匹配小写的"*.ext"
                var parts = Filter.Split('|');
                // Odd positions after the split are the pattern parts: "Data|*.SDT" becomes
                // "Data|*.SDT;*.sdt", and Distinct leaves an already lowercase pattern single.
                for (var i = 1; i < parts.Length; i += 2)
                    parts[i] = string.Join(";", parts[i].Split(';').Select(p => p.Trim()).SelectMany(p => new[] { p, p.ToLower() }).Distinct());
                dialog.Filter = string.Join("|", parts);
                // Limits the index to the number of filter pairs; an empty Filter splits into one
                // part, giving 0.
                dialog.FilterIndex = System.Math.Min(FilterIndex, parts.Length / 2);
                dialog.RestoreDirectory = RestoreDirectory;
                dialog.FileName = FileName ?? "";
                if (LastFolders.TryGetValue(_id, out var folder))
                    dialog.InitialDirectory = folder;
                var result = dialog.ShowDialog();
                if (result != DialogResult.OK)
                    return result;
                FileName = dialog.FileName;
                if (_isSave)
                {
                    // The first filter's first pattern is used whichever filter the user picked;
                    // with no pattern part, the typed name's own extension is uppercased instead.
                    var ext = parts.Length > 1 ? Path.GetExtension(parts[1].Split(';')[0]).ToUpper() : "";
                    FileName = Path.ChangeExtension(FileName, ext == "" ? Path.GetExtension(FileName).ToUpper() : ext);
                }
                // Stored only after OK, so cancelling keeps the previously remembered folder.
                LastFolders[_id] = Path.GetDirectoryName(FileName);
                return result;
            }
        }
    }
}
