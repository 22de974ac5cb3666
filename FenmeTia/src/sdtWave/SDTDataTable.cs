/*
 * Shows a read-only grid with one row per measuring point: a sequence number, the depth, one
 * computed distance for each section, an aperture and a verticality value. Init stores the
 * controller, builds the eight grid columns and then fills the rows, reusing a cached DataTable if
 * one already exists. RepaintTable always rebuilds that cache from the controller, then selects
 * the row matching the last selected depth and sets the scroll position. A cell click writes that
 * row's depth into the controller's selection lists and raises TableClickEvent. RowEnter saves the
 * first visible row so a later repaint can scroll back to it, except while isRefresh is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FenmeTia.sdtWave;

namespace FenmeTia.sdtWave {
    public partial class SDTDataTable : UserControl {
        /// <summary>
        /// Set by Init; every data read in this control goes through it, and the refresh and click
        /// code expect it to be non-null.
        /// </summary>
        public CSDTController _controller;

        /// <summary>
        /// Raised from the cell click handler with an AnaInfo that carries the clicked row index
        /// and its depth in metres.
        /// </summary>
        public event CtrlClickEventHandler TableClickEvent;

        /// <summary>
        /// 表头文本（多行）
        /// </summary>
        public List<string> lstTableSummaryHeaderText = null;

        /// <summary>
        /// 控件表格总表数据
        /// </summary>
        public DataTable SummaryDataSourceTable = null;

        /// <summary>
        /// First visible row index, saved by RowEnter and restored by RepaintTable when type is 0.
        /// </summary>
        int _curFirstRowIndex = 0;
        /// <summary>
        /// True while RepaintTable clears and re-adds rows, so RowEnter does not overwrite the
        /// saved scroll position during that time.
        /// </summary>
        bool isRefresh = false;
        #region "控件事件"
        /// <summary>
        /// 构造函数
        /// </summary>
        public SDTDataTable() {
            InitializeComponent();

        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="ctrl"></param>
        public void Init(ref object ctrl) {
            // Throws InvalidCastException if ctrl is not a CSDTController; the ref parameter is
            // only read, never reassigned.
            _controller = (CSDTController)ctrl;
            // resetTable does nothing if the cast produced null, so the grid stays without
            // columns.
            resetTable();
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 重设表格
        /// </summary>
        private void resetTable() {
            if (_controller == null)
                return;
            InitTableSummaryFormat();
            // The Windows version check only writes a console message and does not change the
            // table.
            Version sysVer = System.Environment.OSVersion.Version;
            Version ver8 = new Version("6.2");

            if (sysVer.CompareTo(ver8) >= 0) {
                System.Console.WriteLine("当前系统是WIN8及以上版本系统。");
            } else {
                System.Console.WriteLine("当前系统不是WIN8及以上版本系统。");
            }
            // Columns must exist before rows are filled, because refreshTableData writes cells by
            // column index 0 to 7.
            refreshTableData();
        }
        #endregion


        public void InitTableSummaryFormat() {
            Font f = new System.Drawing.Font("微软雅黑", 9F);
            dataGridViewEx.Font = f;
            // Clearing first lets this method run more than once without duplicating columns.
            dataGridViewEx.Columns.Clear();
            //列
            lstTableSummaryHeaderText = new List<string>();

            // Column order is sequence, depth, X, X', Y, Y', aperture, verticality; these indices
            // 0 to 7 match the DataRow indices written in refreshTableData and RepaintTable.
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();

            col.Name = "ColSeq";
            col.HeaderText = "序号";
            col.DefaultCellStyle.BackColor = SystemColors.Control;
            col.Width = 120;
            dataGridViewEx.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.Name = "Depth";
            col.HeaderText = "深度(m)";
            col.Width = 120;
            dataGridViewEx.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.Name = "X";
            col.HeaderText = "X";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewEx.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.Name = "X1";
            col.HeaderText = "X'";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewEx.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.Name = "Y";
            col.HeaderText = "Y";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewEx.Columns.Add(col);
            col = new DataGridViewTextBoxColumn();
            col.Name = "Y1";
            col.HeaderText = "Y'";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewEx.Columns.Add(col);

            // Added after the four distance columns (indices 2 to 5) exist, giving them a shared
            // header with the distance unit.
            dataGridViewEx.AddSpanHeader(2, 4, "测距(mm)");
            col = new DataGridViewTextBoxColumn();
            col.Name = "aperture";
            col.HeaderText = "孔径(mm)";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewEx.Columns.Add(col);
            col = new System.Windows.Forms.DataGridViewTextBoxColumn();
            col.Name = "verticality";
            col.HeaderText = "垂直度(%)";
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewEx.Columns.Add(col);

            // Every column added above is a DataGridViewTextBoxColumn, so the casts here do not
            // yield null.
            foreach (var item in dataGridViewEx.Columns) {
                (item as DataGridViewTextBoxColumn).SortMode = DataGridViewColumnSortMode.NotSortable;
                (item as DataGridViewTextBoxColumn).DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }

            dataGridViewEx.ColumnHeadersHeight = 50;
        }

        // 表格显示数据
        private void refreshTableData() {
            // 一定要在判空之后
            if (_controller == null || _controller.ListSectData[_controller.CurSectNo].Points.Count == 0)
                return;
            // Rows are cleared only after the guard passes, so an empty current section leaves the
            // old rows on screen.
            dataGridViewEx.Rows.Clear();
            // 构建后面的测点数据，而标签数据不用更改

            if (SummaryDataSourceTable == null) {
                // Only the first call builds the cache; later calls take the else branch and copy
                // the cached rows without recomputing.
                SummaryDataSourceTable = new DataTable();
                DataColumn DataCol = new DataColumn("col1");
                DataColumn DataCol2 = new DataColumn("col2");
                DataColumn DataCol3 = new DataColumn("col3");
                DataColumn DataCol4 = new DataColumn("col4");
                DataColumn DataCol5 = new DataColumn("col5");
                DataColumn DataCol6 = new DataColumn("col6");
                DataColumn DataCol7 = new DataColumn("col7");
                DataColumn DataCol8 = new DataColumn("col8");
                SummaryDataSourceTable.Columns.Add(DataCol);
                SummaryDataSourceTable.Columns.Add(DataCol2);
                SummaryDataSourceTable.Columns.Add(DataCol3);
                SummaryDataSourceTable.Columns.Add(DataCol4);
                SummaryDataSourceTable.Columns.Add(DataCol5);
                SummaryDataSourceTable.Columns.Add(DataCol6);
                SummaryDataSourceTable.Columns.Add(DataCol7);
                SummaryDataSourceTable.Columns.Add(DataCol8);
                float depth = 0;
                // One distance column per section: with 4 sections, distances fill dr[2] to dr[5],
                // aperture goes to dr[6] and verticality to dr[7].
                int dataColumnsCount = _controller.ListSectData.Count;
                // The loop count comes from the current section, but every section is indexed with
                // i, so each section needs at least that many points.
                for (int i = 0, count = _controller.CurSectData.Points.Count; i < count; i++) {
                    DataRow dr = SummaryDataSourceTable.NewRow();
                    dr[0] = i + 1;
                    for (int j = 0; j < dataColumnsCount; ++j) {
                        CSdtPointData pointData = _controller.ListSectData[j].Points[i];
                        // testMode 0 selects ASoundVelocity; any other value selects
                        // WSoundVelocity.
                        float curSoundVelocity = pointData.testMode == 0 ? _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                        // Half the velocity times Delay, divided by 1000, plus half the probe
                        // diameter.
                        float dis = curSoundVelocity * pointData.Delay * 0.5f / 1000 + _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                        // Adds FirstTimeIndex samples of travel the same way; for example velocity
                        // 1500, Delay 20, diameter 50, FirstTimeIndex 100 and SampleInterval 2
                        // give 15 + 25 + 150 = 190, shown as "190".
                        float distance = dis + pointData.FirstTimeIndex * _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * curSoundVelocity * 0.5f / 1000;
                        // Overwritten for each section, so the depth column, aperture and
                        // verticality use the last section's depth; SourDepth 12500 shows as
                        // "12.50".
                        depth = pointData.SourDepth * 0.001F;
                        dr[1] = String.Format("{0:F2}", depth);
                        dr[2 + j] = String.Format("{0:F0}", distance);
                    }
                    // Aperture is computed by SdtData for this row's depth and shown with no
                    // decimals.
                    dr[2 + dataColumnsCount] = String.Format("{0:F0}", _controller.SdtData.CalAperture(depth));
                    // Verticality is taken between the depth of the first section's first point
                    // and this row's depth.
                    dr[2 + dataColumnsCount + 1] = _controller.SdtData.calcVerticality(_controller.ListSectData[0].Points[0].SourDepth * 0.001F, depth).ToString("F2");
                    SummaryDataSourceTable.Rows.Add(dr);
                    // A grid row is added for each data row, so grid row i always mirrors
                    // SummaryDataSourceTable row i.
                    dataGridViewEx.Rows.Add();
                    dataGridViewEx[0, i].Value = dr[0];
                    dataGridViewEx[1, i].Value = dr[1];
                    dataGridViewEx[2, i].Value = dr[2];
                    dataGridViewEx[3, i].Value = dr[3];
                    dataGridViewEx[4, i].Value = dr[4];
                    dataGridViewEx[5, i].Value = dr[5];
                    dataGridViewEx[6, i].Value = dr[6];
                    dataGridViewEx[7, i].Value = dr[7];
                }
            } else {
                // Reuses cached rows, so the cache must hold at least as many rows as the current
                // section has points; RepaintTable is the path that recomputes them.
                for (int i = 0, count = _controller.CurSectData.Points.Count; i < count; i++) {
                    DataRow dr = SummaryDataSourceTable.Rows[i];
                    dataGridViewEx.Rows.Add();
                    dataGridViewEx[0, i].Value = dr[0];
                    dataGridViewEx[1, i].Value = dr[1];
                    dataGridViewEx[2, i].Value = dr[2];
                    dataGridViewEx[3, i].Value = dr[3];
                    dataGridViewEx[4, i].Value = dr[4];
                    dataGridViewEx[5, i].Value = dr[5];
                    dataGridViewEx[6, i].Value = dr[6];
                    dataGridViewEx[7, i].Value = dr[7];
                }
            }
        }

        /// <summary>
        /// type 0 scrolls back to the saved first row, type 1 centres the selected row, and any
        /// other value leaves the scroll position unchanged. Unlike refreshTableData, nothing here
        /// checks for a null controller or an empty section.
        /// </summary>
        public void RepaintTable(int type = 0) {
            // Blocks RowEnter from replacing _curFirstRowIndex while rows are being cleared and
            // added.
            isRefresh = true;
            dataGridViewEx.Rows.Clear();
            // 构建后面的测点数据，而标签数据不用更改

            SummaryDataSourceTable = new DataTable();
            // Builds the same eight-column cache and rows as the first branch of refreshTableData,
            // replacing any earlier cache.
            DataColumn DataCol = new DataColumn("col1");
            DataColumn DataCol2 = new DataColumn("col2");
            DataColumn DataCol3 = new DataColumn("col3");
            DataColumn DataCol4 = new DataColumn("col4");
            DataColumn DataCol5 = new DataColumn("col5");
            DataColumn DataCol6 = new DataColumn("col6");
            DataColumn DataCol7 = new DataColumn("col7");
            DataColumn DataCol8 = new DataColumn("col8");
            SummaryDataSourceTable.Columns.Add(DataCol);
            SummaryDataSourceTable.Columns.Add(DataCol2);
            SummaryDataSourceTable.Columns.Add(DataCol3);
            SummaryDataSourceTable.Columns.Add(DataCol4);
            SummaryDataSourceTable.Columns.Add(DataCol5);
            SummaryDataSourceTable.Columns.Add(DataCol6);
            SummaryDataSourceTable.Columns.Add(DataCol7);
            SummaryDataSourceTable.Columns.Add(DataCol8);
            float depth = 0;
            int dataColumnsCount = _controller.ListSectData.Count;
            for (int i = 0, count = _controller.CurSectData.Points.Count; i < count; i++) {
                DataRow dr = SummaryDataSourceTable.NewRow();
                dr[0] = i + 1;
                for (int j = 0; j < dataColumnsCount; ++j) {
                    CSdtPointData pointData = _controller.ListSectData[j].Points[i];
                    float curSoundVelocity = pointData.testMode == 0 ? _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                    float dis = curSoundVelocity * pointData.Delay * 0.5f / 1000 + _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                    float distance = dis + pointData.FirstTimeIndex * _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * curSoundVelocity * 0.5f / 1000;
                    depth = pointData.SourDepth * 0.001F;
                    dr[1] = String.Format("{0:F2}", depth);
                    dr[2 + j] = String.Format("{0:F0}", distance);
                }
                dr[2 + dataColumnsCount] = String.Format("{0:F0}", _controller.SdtData.CalAperture(depth));
                dr[2 + dataColumnsCount + 1] = _controller.SdtData.calcVerticality(_controller.ListSectData[0].Points[0].SourDepth * 0.001F, depth).ToString("F2");
                SummaryDataSourceTable.Rows.Add(dr);
                dataGridViewEx.Rows.Add();
                dataGridViewEx[0, i].Value = dr[0];
                dataGridViewEx[1, i].Value = dr[1];
                dataGridViewEx[2, i].Value = dr[2];
                dataGridViewEx[3, i].Value = dr[3];
                dataGridViewEx[4, i].Value = dr[4];
                dataGridViewEx[5, i].Value = dr[5];
                dataGridViewEx[6, i].Value = dr[6];
                dataGridViewEx[7, i].Value = dr[7];
            }
            // Cleared only after all rows are rebuilt, before the selection and scroll changes.
            isRefresh = false;
            if (_controller.SelectDepths.Count > 0) {
                // FindTableIndex also deselects rows while it searches, so only the matched row
                // ends up selected.
                int rowIndex = FindTableIndex(_controller.SelectDepths.Last());
                if (rowIndex >= 0) {
                    dataGridViewEx.Rows[rowIndex].Selected = true;
                    if (type == 0) {
                        dataGridViewEx.FirstDisplayedScrollingRowIndex = _curFirstRowIndex;
                    } else if (type == 1) {
                        // With 20 rows visible this is 10; a selected row 25 gives first row 15,
                        // and row 4 is clamped to 0.
                        int displayCnt = dataGridViewEx.DisplayedRowCount(false) / 2;
                        dataGridViewEx.FirstDisplayedScrollingRowIndex = rowIndex - displayCnt >= 0 ? rowIndex - displayCnt : 0;
                    }

                    System.Console.WriteLine("_curFirstRowIndex = {0}", _curFirstRowIndex);
                }
            }
        }

        /// <summary>
        /// Returns the first row whose depth cell d satisfies d - gap/2000 &lt;= clickDepth &lt; d
        /// + gap/2000, or -1 if none does. With gap 100, a row showing 12.50 matches depths from
        /// 12.45 up to but not including 12.55. Rows after the match keep their selection state.
        /// </summary>
        private int FindTableIndex(float clickDepth) {
            float gap = _controller.Gap;
            for (int i = 0; i < dataGridViewEx.Rows.Count; ++i) {
                dataGridViewEx.Rows[i].Selected = false;
                if (clickDepth >= Convert.ToSingle(dataGridViewEx[1, i].Value) - gap / 1000 / 2 && clickDepth < Convert.ToSingle(dataGridViewEx[1, i].Value) + gap / 1000 / 2) {
                    return i;
                }
            }
            return -1;
        }

        private void dataGridViewEx_CellClick(object sender, DataGridViewCellEventArgs e) {
            // A header click gives RowIndex -1, which is sent as depth 0.
            AnaInfo m_anaInfo = new AnaInfo();
            m_anaInfo.TableRowIndex = e.RowIndex;
            if (m_anaInfo.TableRowIndex >= 0) {
                // Grid row i is assumed to match point i of the current section, which holds
                // because rows are added in point order.
                CSdtPointData curPoint = _controller.ListSectData[_controller.CurSectNo].Points[m_anaInfo.TableRowIndex];
                m_anaInfo.High = curPoint.SourDepth * 0.001f;
            } else {
                m_anaInfo.High = 0;
            }
            _controller.SelectDepths.Clear();
            _controller.SelectDepths.Add(m_anaInfo.High);
            // Exactly four entries of allSectDepths are updated, so that list needs at least four
            // items.
            for (int i = 0; i < 4; ++i) {
                _controller.allSectDepths[i].SelectDepths.Clear();
                _controller.allSectDepths[i].SelectDepths.Add(m_anaInfo.High);
            }
            // Raised after the selection lists are updated, so handlers already see the new depth.
            TableClickEvent?.Invoke(this, new CtrlClickEventArgs(m_anaInfo));
        }

        /// <summary>
        /// Selects the row under the pointer for any mouse button; header presses (row -1) are
        /// ignored.
        /// </summary>
        private void dataGridViewEx_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.RowIndex < 0) {
                return;
            }
            DataGridViewRow r = dataGridViewEx.Rows[e.RowIndex];
            r.Selected = true;
        }

        /// <summary>
        /// Skipped during RepaintTable so that row changes caused by rebuilding the rows do not
        /// replace the saved scroll position.
        /// </summary>
        private void dataGridViewEx_RowEnter(object sender, DataGridViewCellEventArgs e) {
            if (isRefresh)
                return;
            _curFirstRowIndex = dataGridViewEx.FirstDisplayedScrollingRowIndex;
        }

    }
}
