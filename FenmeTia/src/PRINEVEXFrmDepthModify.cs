/*
 * Dialog that renumbers every section's point depths as an even series from a start depth, after
 * saving an undo state. It then resets the selected depths in the controller and in every section
 * status to that start. The start defaults to the first point of the first section, shown in
 * metres, and the gap comes from the controller in millimetres.
 */
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 深度修正：按首点深度(m)与测点间距(mm)重排各截面测点的深度，选中深度回到首点
    /// </summary>
    public class PRINEVEXFrmDepthModify : PRINEVEXFrmFields
    {
        private readonly TextBox _start, _gap;

        public PRINEVEXFrmDepthModify(ref object ctrl) : base("深度修正", ref ctrl)
        {
            // Requires at least one section with at least one point; point depths are in
            // millimetres, so they are divided by 1000 for display in metres.
            _start = AddText("首点深度(m)", (_controller.ListSectData[0].Points[0].SourDepth / 1000f).ToString("F3"));
            _gap = AddText("测点间距(mm)", _controller.Gap.ToString("F0"));
        }

        protected override bool Apply()
        {
            if (!ReadNumber(_start, out var start) || !ReadNumber(_gap, out var gap))
                return false;
            if (gap <= 0)
            {
                MessageBox.Show("测点间距必须大于0！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Called only after validation passes, so an invalid entry adds no undo step.
            _controller.SaveOperate();
            _controller.Gap = gap;
            foreach (var sect in _controller.ListSectData)
                for (var j = 0; j < sect.Points.Count; j++)
                    sect.Points[j].SourDepth = (float)System.Math.Round(start * 1000f) + j * gap;
            _controller.SelectDepths.Clear();
            // Selected depths are added in metres, the unit of the start field, while point depths
            // stay in millimetres.
            _controller.SelectDepths.Add(start);
            foreach (var status in _controller.allSectDepths)
            {
                status.SelectDepths.Clear();
                status.SelectDepths.Add(start);
            }
            return true;
        }
    }
}
