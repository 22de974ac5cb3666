/*
 * Read-only listing of the controller's sampling, section, probe, sound velocity and file
 * information in a two-column list, each row labelled "group - name". Sampling comes first, then
 * one block per section named after its SectName. Probe, sound velocity and file details follow,
 * ending with the device number from the job info. Values are plain ToString output, so integer
 * codes such as the test method appear as numbers, not names.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 采样参数：只读显示采样、截面、探头、声速与文件信息
    /// </summary>
    public class PRINEVEXFrmSampleParam : Form
    {
        private readonly ListView _list = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true, GridLines = true };

        public PRINEVEXFrmSampleParam(ref object ctrl)
        {
            var controller = (CSDTController)ctrl;
            Text = "采样参数";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 520);
            _list.Columns.Add("参数", 200);
            _list.Columns.Add("值", 190);

            var prj = controller.PrjCfg;
            var sample = prj.SampleInfo;
            Add("采样信息", "测点间距(mm)", sample.Gap);
            Add("采样信息", "测试方式", sample.TestMethod);
            Add("采样信息", "采样间隔(us)", sample.SampleInterval);
            Add("采样信息", "采样长度", sample.SampleLength);
            Add("采样信息", "脉冲宽度", sample.PulseWidth);
            Add("采样信息", "脉冲电压", sample.PluseVoltage);
            Add("采样信息", "检测项目", sample.TestItem);
            Add("采样信息", "判读方式", sample.JudgeType);
            // One block of seven rows per section, in list order.
            foreach (var sect in controller.ListSectData)
            {
                var info = sect.SectInfo;
                var group = info.SectName + "剖面";
                Add(group, "延时(us)", info.Delay);
                Add(group, "增益", info.Gain);
                Add(group, "噪声", info.Noise);
                Add(group, "采样长度", info.SampleLength);
                Add(group, "延时距离", info.DelayDistance);
                Add(group, "判读方式", info.JudgeType);
                Add(group, "判读门限", info.JudgeLiminalVal);
            }
            Add("探头信息", "电缆系数", prj.ProbeInfo.CableFactor);
            Add("探头信息", "探头直径(mm)", prj.ProbeInfo.ProbeDiameter);
            Add("探头信息", "盲区", prj.ProbeInfo.BlindArea);
            Add("声速信息", "环境", prj.SoundVelocityInfo.Environment);
            Add("声速信息", "声速(m/s)", prj.SoundVelocityInfo.SoundVelocity);
            Add("声速信息", "A声速(m/s)", prj.SoundVelocityInfo.ASoundVelocity);
            Add("声速信息", "W声速(m/s)", prj.SoundVelocityInfo.WSoundVelocity);
            var file = controller.FileInfo;
            Add("文件信息", "文件类型", file.FileType);
            Add("文件信息", "文件版本", file.FileVer);
            Add("文件信息", "软件名称", file.SoftName);
            Add("文件信息", "软件版本", file.SoftVersion);
            Add("文件信息", "FPGA版本", file.FpgaVersion);
            Add("文件信息", "仪器编号", prj.JobInfo.DeviceNo);

            // The list fills whatever space the bottom-docked button leaves; the single button
            // answers both Enter and Escape.
            var close = new Button { Text = "关闭", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_list);
            Controls.Add(close);
            AcceptButton = CancelButton = close;
        }

        private void Add(string group, string name, object value)
        {
            // Null values show as empty text; numbers use default ToString, so 0.5f shows as 0.5.
            _list.Items.Add(new ListViewItem(new[] { group + " - " + name, value?.ToString() ?? "" }));
        }
    }
}
