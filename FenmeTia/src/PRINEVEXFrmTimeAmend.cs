using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 时间修正：各截面的声时修正值(us)与数字滤波，确定后按原始波形重新修正
    /// </summary>
    public class PRINEVEXFrmTimeAmend : PRINEVEXFrmFields
    {
        private readonly List<TextBox> _amends = new List<TextBox>();
        private readonly CheckBox _isLf, _isHf;
        private readonly TextBox _lfVal, _hfVal;

        public PRINEVEXFrmTimeAmend(ref object ctrl) : base("时间修正", ref ctrl)
        {
            var infos = _controller.ListSectInfo;
            for (var i = 0; i < infos.Count; i++)
                _amends.Add(AddText(infos[i].SectName + "剖面修正值(us)", _controller.TimeAmend[i].ToString()));
            var filter = _controller.DigitalFilter;
            _lfVal = AddRow("低通滤波(Hz)", new TextBox { Text = filter.LfVal.ToString() }, _isLf = new CheckBox { Text = "启用", Checked = filter.IsLf, AutoSize = true });
            _hfVal = AddRow("高通滤波(Hz)", new TextBox { Text = filter.HfVal.ToString() }, _isHf = new CheckBox { Text = "启用", Checked = filter.IsHf, AutoSize = true });
        }

        protected override bool Apply()
        {
            var amends = new float[_amends.Count];
            for (var i = 0; i < amends.Length; i++)
                if (!ReadNumber(_amends[i], out amends[i]))
                    return false;
            if (!ReadNumber(_lfVal, out var lf) || !ReadNumber(_hfVal, out var hf))
                return false;
            _controller.SaveOperate();
            var last = _controller.TimeAmend.ToList();
            amends.CopyTo(_controller.TimeAmend, 0);
            var filter = _controller.DigitalFilter;
            filter.IsLf = _isLf.Checked;
            filter.LfVal = (int)lf;
            filter.IsHf = _isHf.Checked;
            filter.HfVal = (int)hf;
            _controller.ModifyWave(last);
            return true;
        }
    }
}
