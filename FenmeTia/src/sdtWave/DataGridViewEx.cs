using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FenmeTia.sdtWave
{
    /// <summary>
    /// 带合并表头的表格：AddSpanHeader在若干列上方加一行共同的表头，各列标题画在其下
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        private readonly Dictionary<int, KeyValuePair<int, string>> _spanHeaders = new Dictionary<int, KeyValuePair<int, string>>();
        private List<string> _mergeColumnNames = new List<string>();

        /// <summary>
        /// 合并列名(资源中没有时为空)
        /// </summary>
        public List<string> MergeColumnNames
        {
            get => _mergeColumnNames;
            set => _mergeColumnNames = value ?? new List<string>();
        }

        /// <summary>
        /// 合并表头背景色
        /// </summary>
        public Color MergeColumnHeaderBackColor { get; set; } = SystemColors.Control;

        /// <summary>
        /// 在colIndex起的colCount列上方加合并表头text
        /// </summary>
        public void AddSpanHeader(int colIndex, int colCount, string text)
        {
            _spanHeaders[colIndex] = new KeyValuePair<int, string>(colCount, text);
            Invalidate();
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.RowIndex != -1 || e.ColumnIndex < 0)
                return;
            foreach (var span in _spanHeaders)
            {
                int first = span.Key, last = span.Key + span.Value.Key - 1;
                if (e.ColumnIndex < first || e.ColumnIndex > last)
                    continue;
                var top = e.CellBounds;
                top.Height /= 2;
                var bottom = new Rectangle(top.X, top.Bottom, top.Width, e.CellBounds.Height - top.Height);
                // 合并表头横跨各列：由本列向左、向右累加各列宽度
                for (var c = e.ColumnIndex - 1; c >= first; c--)
                    top.X -= Columns[c].Width;
                top.Width = 0;
                for (var c = first; c <= last; c++)
                    top.Width += Columns[c].Width;

                e.PaintBackground(e.CellBounds, false);
                var g = e.Graphics;
                var clip = g.Clip;
                g.SetClip(e.CellBounds);
                using (var back = new SolidBrush(MergeColumnHeaderBackColor))
                using (var pen = new Pen(GridColor))
                using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                using (var fore = new SolidBrush(e.CellStyle.ForeColor))
                {
                    g.FillRectangle(back, top);
                    g.DrawLine(pen, top.Left, top.Bottom - 1, top.Right, top.Bottom - 1);
                    g.DrawString(span.Value.Value, e.CellStyle.Font, fore, top, sf);
                    g.DrawString(Columns[e.ColumnIndex].HeaderText, e.CellStyle.Font, fore, bottom, sf);
                }
                g.Clip = clip;
                e.Handled = true;
                return;
            }
        }
    }
}
