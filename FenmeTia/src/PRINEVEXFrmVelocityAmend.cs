using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 声速修正：编辑声速(m/s)，测距、孔径随之重新计算
    /// </summary>
    public class PRINEVEXFrmVelocityAmend : PRINEVEXFrmFields
    {
        private readonly TextBox _aVelocity, _wVelocity, _velocity;

        public PRINEVEXFrmVelocityAmend(ref object ctrl) : base("声速修正", ref ctrl)
        {
            var sound = _controller.PrjCfg.SoundVelocityInfo;
            _aVelocity = AddText("A声速(m/s)", sound.ASoundVelocity.ToString("F2"));
            _wVelocity = AddText("W声速(m/s)", sound.WSoundVelocity.ToString("F2"));
            _velocity = AddText("声速(m/s)", sound.SoundVelocity.ToString("F2"));
        }

        protected override bool Apply()
        {
            if (!ReadNumber(_aVelocity, out var a) || !ReadNumber(_wVelocity, out var w) || !ReadNumber(_velocity, out var v))
                return false;
            _controller.SaveOperate();
            var sound = _controller.PrjCfg.SoundVelocityInfo;
            sound.ASoundVelocity = a;
            sound.WSoundVelocity = w;
            sound.SoundVelocity = v;
            return true;
        }
    }
}
