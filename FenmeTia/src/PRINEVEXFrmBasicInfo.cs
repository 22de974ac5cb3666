/*
 * Dialog that edits the controller's current job information and the report lock flags. The
 * constructor fills each row from JobInfo and each lock box from LockedParam. Apply checks the
 * hole number and the five numeric fields before writing anything, so a failed check leaves
 * JobInfo unchanged. It then copies every field back and records each lock state together with the
 * value just saved. For test type and standard, the drop-down position is the stored code.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace FenmeTia
{
    /// <summary>
    /// 基本信息：编辑工程信息，及报告中锁定使用的工程名称、检测人员、检测单位、检测日期、成孔日期
    /// </summary>
    public class PRINEVEXFrmBasicInfo : PRINEVEXFrmFields
    {
        private readonly TextBox _prjName, _namber, _holeDepth, _pileD, _pileD2, _topElevation, _bottomElevation;
        private readonly TextBox _company, _person, _prjAddress, _projector, _construction, _builder, _attorney, _supervisor, _certificate, _contract, _serialNo, _deviceNo;
        private readonly ComboBox _testType, _standard;
        private readonly DateTimePicker _buildingDate, _testTime;
        private readonly CheckBox _lockPrjName, _lockPerson, _lockCompany, _lockTestTime, _lockBuildingDate;

        /// <summary>
        /// The base constructor has already set _controller from ctrl; rows appear on screen in the
        /// order they are added below.
        /// </summary>
        public PRINEVEXFrmBasicInfo(ref object ctrl) : base("基本信息", ref ctrl)
        {
            var job = _controller.PrjCfg.JobInfo;
            var locked = _controller.LockedParam;
            _prjName = AddRow("工程名称", new TextBox { Text = job.PrjName }, _lockPrjName = Lock(locked.PrjName));
            _namber = AddText("孔号", job.Namber);
            _testType = AddRow("检测类型", List(new TestType().ht, job.TestType));
            // Numbers are shown with two decimals, so a stored 12.3456 is saved back as 12.35
            // after Apply even if the user does not touch it.
            _holeDepth = AddText("设计孔深(m)", job.HoleDepth.ToString("F2"));
            _pileD = AddText("设计孔径(m)", job.PileD.ToString("F2"));
            _pileD2 = AddText("设计槽宽(m)", job.PileD2.ToString("F2"));
            _topElevation = AddText("孔口标高(m)", job.TopElevation.ToString("F2"));
            _bottomElevation = AddText("孔底标高(m)", job.BottomElevation.ToString("F2"));
            // Valid keeps the picker from receiving a date below its minimum, such as
            // DateTime.MinValue from an unset field.
            _buildingDate = AddRow("成孔日期", new DateTimePicker { Value = Valid(job.BuildingDate), Format = DateTimePickerFormat.Short }, _lockBuildingDate = Lock(locked.BuildingDate));
            _testTime = AddRow("检测日期", new DateTimePicker { Value = Valid(job.TestTime), Format = DateTimePickerFormat.Custom, CustomFormat = ConstantVal.TimeLong }, _lockTestTime = Lock(locked.TestDate));
            _standard = AddRow("规范", List(new StandardNameList().ht, job.Standard));
            _company = AddRow("检测单位", new TextBox { Text = job.Company }, _lockCompany = Lock(locked.Company));
            _person = AddRow("检测人员", new TextBox { Text = job.Person }, _lockPerson = Lock(locked.Tester));
            _prjAddress = AddText("工程地点", job.PrjAddress);
            _builder = AddText("建设单位", job.Builder);
            _projector = AddText("设计单位", job.Projector);
            _construction = AddText("施工单位", job.Construction);
            _supervisor = AddText("监理单位", job.Supervisor);
            _attorney = AddText("委托单位", job.Attorney);
            _certificate = AddText("证书编号", job.Certificate);
            _contract = AddText("合同编号", job.Contract);
            _serialNo = AddText("流水号", job.SerialNo);
            _deviceNo = AddText("仪器编号", job.DeviceNo);
        }

        private static CheckBox Lock(CSdtLockedItem item)
        {
            // The box starts from the stored lock flag; Apply reads it back through Set.
            return new CheckBox { Text = "锁定", Checked = item.islock, AutoSize = true };
        }

        private static DateTime Valid(DateTime t)
        {
            // DateTimePicker rejects values below MinimumDateTime, so such dates are shown as
            // today and would be saved as today on Apply.
            return t < DateTimePicker.MinimumDateTime ? DateTime.Today : t;
        }

        /// <summary>
        /// 下拉列表按编号排列，编号即选项位置
        /// </summary>
        private static ComboBox List(System.Collections.Hashtable ht, int selected)
        {
            var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            // Keys must be ints; they are added in ascending order, so with keys 0 to n-1 each
            // item's index equals its code.
            foreach (var key in ht.Keys.Cast<int>().OrderBy(k => k))
                box.Items.Add(ht[key]);
            // An out-of-range code shows the first item: for example 5 with three standards, and
            // Apply would then save 0.
            box.SelectedIndex = selected >= 0 && selected < box.Items.Count ? selected : 0;
            return box;
        }

        protected override bool Apply()
        {
            if (string.IsNullOrWhiteSpace(_namber.Text))
            {
                MessageBox.Show("孔号不能为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Short-circuiting stops at the first bad field; ReadNumber has already warned and
            // focused that box, and nothing has been written yet.
            if (!ReadNumber(_holeDepth, out var holeDepth) || !ReadNumber(_pileD, out var pileD) || !ReadNumber(_pileD2, out var pileD2)
                || !ReadNumber(_topElevation, out var top) || !ReadNumber(_bottomElevation, out var bottom))
                return false;
            var job = _controller.PrjCfg.JobInfo;
            job.PrjName = _prjName.Text;
            // Only the hole number is trimmed; the other texts are saved exactly as typed.
            job.Namber = _namber.Text.Trim();
            job.TestType = _testType.SelectedIndex;
            job.HoleDepth = holeDepth;
            job.PileD = pileD;
            job.PileD2 = pileD2;
            job.TopElevation = top;
            job.BottomElevation = bottom;
            // The building date keeps only the date part; the test time keeps hours to seconds,
            // matching its picker format.
            job.BuildingDate = _buildingDate.Value.Date;
            job.TestTime = _testTime.Value;
            job.Standard = _standard.SelectedIndex;
            job.Company = _company.Text;
            job.Person = _person.Text;
            job.PrjAddress = _prjAddress.Text;
            job.Builder = _builder.Text;
            job.Projector = _projector.Text;
            job.Construction = _construction.Text;
            job.Supervisor = _supervisor.Text;
            job.Attorney = _attorney.Text;
            job.Certificate = _certificate.Text;
            job.Contract = _contract.Text;
            job.SerialNo = _serialNo.Text;
            job.DeviceNo = _deviceNo.Text;

            var locked = _controller.LockedParam;
            // Runs after the job fields are written, so each locked item captures the value just
            // applied; the two dates go in as DateTime.
            Set(locked.PrjName, _lockPrjName, job.PrjName);
            Set(locked.Tester, _lockPerson, job.Person);
            Set(locked.Company, _lockCompany, job.Company);
            Set(locked.TestDate, _lockTestTime, job.TestTime);
            Set(locked.BuildingDate, _lockBuildingDate, job.BuildingDate);
            return true;
        }

        private static void Set(CSdtLockedItem item, CheckBox box, object value)
        {
            // Unchecking clears only the flag; Item keeps the last locked value.
            item.islock = box.Checked;
            if (box.Checked)
                item.Item = value;
        }
    }
}
