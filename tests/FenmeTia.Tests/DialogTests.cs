/*
 * Drives each project dialog as a user would: it finds the dialog's non-public controls by field
 * name, types values into them and presses the form's accept button, then checks what reached the
 * CSDTController opened from a newly written .SDS file. Most dialogs receive that controller
 * through a ref object, so their edits land on the shared controller, and several tests then call
 * UndoOperate to show that the whole edit comes back as one step. Refused input is checked by
 * comparing the texts gathered in ModalAnswers.Messages, in the order the dialogs showed them.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FenmeTia.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Reads a member of the form by its field name, such as "_prjName" or the "_amends" list,
        /// so the tests can reach designer fields that are not public.
        /// </summary>
        private static T C<T>(Form frm, string name) => Views.Get<T>(frm, name);

        /// <summary>Shows the dialog, lets set fill it, then clicks OK; returns the result.</summary>
        private static DialogResult Ok(Form frm, System.Action set = null)
        {
            // The form is shown modeless, not with ShowDialog, so this call returns at once and
            // the test can fill the controls before clicking.
            frm.Show();
            set?.Invoke();
            ((Button)frm.AcceptButton).PerformClick();
            // The result is read before Close; a dialog that refuses its input leaves it other
            // than OK, which is what the refusal tests check.
            var result = frm.DialogResult;
            frm.Close();
            return result;
        }

        private static CSDTController Open()
        {
            // Each test gets its own controller over its own written file, so edits made in one
            // test cannot reach another.
            return new CSDTController(SdtFiles.Write(".SDS"));
        }

        [Fact]
        public void BasicInfoEditsTheJobInfoAndLocksAndCanBeUndone()
        {
            var ctrl = Open();
            object obj = ctrl;
            ctrl.SaveOperate();
            var frm = new PRINEVEXFrmBasicInfo(ref obj);
            Assert.Equal(DialogResult.OK, Ok(frm, () =>
            {
                // Only the tester's lock box is ticked, so the checks below expect the tester to
                // be locked with the typed name and the project name to stay unlocked.
                C<TextBox>(frm, "_prjName").Text = "新工程";
                C<TextBox>(frm, "_holeDepth").Text = "15.5";
                C<ComboBox>(frm, "_testType").SelectedIndex = 1;
                C<TextBox>(frm, "_person").Text = "张三";
                C<CheckBox>(frm, "_lockPerson").Checked = true;
            }));
            var job = ctrl.PrjCfg.JobInfo;
            Assert.Equal("新工程", job.PrjName);
            Assert.Equal(15.5f, job.HoleDepth);
            Assert.Equal(1, job.TestType);
            Assert.True(ctrl.LockedParam.Tester.islock);
            Assert.Equal("张三", ctrl.LockedParam.Tester.Item);
            Assert.False(ctrl.LockedParam.PrjName.islock);

            // Undo is expected to bring back the values read from the file: its project name and
            // test type 0.
            ctrl.UndoOperate();
            Assert.Equal("测试工程", ctrl.PrjCfg.JobInfo.PrjName);
            Assert.Equal(0, ctrl.PrjCfg.JobInfo.TestType);
        }

        [Fact]
        public void AFieldThatIsNotANumberKeepsTheDialogOpenAndChangesNothing()
        {
            var ctrl = Open();
            object obj = ctrl;
            // Both dialogs share one controller, and neither refusal may change it; this is
            // checked against the file's values after the block.
            using (var answers = new ModalAnswers())
            {
                var frm = new PRINEVEXFrmBasicInfo(ref obj);
                Assert.NotEqual(DialogResult.OK, Ok(frm, () =>
                {
                    C<TextBox>(frm, "_prjName").Text = "新工程";
                    C<TextBox>(frm, "_holeDepth").Text = "abc";
                }));
                var velocity = new PRINEVEXFrmVelocityAmend(ref obj);
                // An empty velocity is refused just like text that is not a number, and the
                // messages must arrive in this order: the depth field first, then the A velocity.
                Assert.NotEqual(DialogResult.OK, Ok(velocity, () => C<TextBox>(velocity, "_aVelocity").Text = ""));
                Assert.Equal(new[] { "设计孔深(m)必须是数字！", "A声速(m/s)必须是数字！" }, answers.Messages);
            }
            Assert.Equal("测试工程", ctrl.PrjCfg.JobInfo.PrjName);
            Assert.Equal(1500, ctrl.PrjCfg.SoundVelocityInfo.ASoundVelocity);
        }

        [Fact]
        public void SampleParamShowsTheSamplingAndSectionInfo()
        {
            object obj = Open();
            // The sample dialog is only built and never shown, so its list must already be filled
            // by its constructor.
            var frm = new PRINEVEXFrmSampleParam(ref obj);
            // Each row's text joins a group and a field with " - " and is keyed to its second
            // column; a duplicated row text would make ToDictionary throw.
            var rows = C<ListView>(frm, "_list").Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text);
            Assert.Equal("0.5", rows["采样信息 - 采样间隔(us)"]);
            Assert.Equal("400", rows["采样信息 - 采样长度"]);
            Assert.Equal("500.6", rows["Y'剖面 - 延时(us)"]);
            Assert.Equal("50", rows["探头信息 - 探头直径(mm)"]);
            Assert.Equal("VELDADEX-SDT", rows["文件信息 - 文件类型"]);
        }

        [Fact]
        public void TimeAmendShiftsTheSectionsWavesAndIsUndoable()
        {
            var ctrl = Open();
            object obj = ctrl;
            var frm = new PRINEVEXFrmTimeAmend(ref obj);
            // "_amends" holds one box per section, and index 0 is section X, so only X receives
            // the 10 us amend.
            Assert.Equal(DialogResult.OK, Ok(frm, () => C<System.Collections.Generic.List<TextBox>>(frm, "_amends")[0].Text = "10"));
            // The reference values already follow the shifted waves.
            var standard = ctrl.ListSectData[0].StandardJudge.StandradR;
            // What the main window does after OK.
            ctrl.SdtData.CalAllStandard();
            Assert.Equal(standard, ctrl.ListSectData[0].StandardJudge.StandradR);
            // The onsets are judged again after the shift, before they are checked below.
            ctrl.JudgeWave(2);

            Assert.Equal(10f, ctrl.TimeAmend[0]);
            // 10 us at 0.5 us a sample moves the onset of section X 20 samples earlier.
            Assert.InRange(ctrl.ListSectData[0].Points[0].FirstTimeIndex, SdtFiles.OnsetOf(0) - 20, SdtFiles.OnsetOf(0) - 18);
            // Section index 1 had no amend, so its onset stays at the file's value, give or take
            // two samples.
            Assert.InRange(ctrl.ListSectData[1].Points[0].FirstTimeIndex, SdtFiles.OnsetOf(1), SdtFiles.OnsetOf(1) + 2);

            ctrl.UndoOperate();
            Assert.Equal(0f, ctrl.TimeAmend[0]);
            // Undo brings the raw samples back exactly, compared with a freshly built data set.
            Assert.Equal(SdtFiles.Build().SectData[0].Points[0].Data, ctrl.ListSectData[0].Points[0].Data);
        }

        [Fact]
        public void VelocityAmendChangesTheDistancesAndIsUndoable()
        {
            var ctrl = Open();
            // The onsets are judged before the aperture is measured, so the values before and
            // after the change rest on the same onsets.
            ctrl.JudgeWave(2);
            var aperture = ctrl.SdtData.CalMaxAperture();
            object obj = ctrl;
            var frm = new PRINEVEXFrmVelocityAmend(ref obj);
            Assert.Equal(DialogResult.OK, Ok(frm, () => C<TextBox>(frm, "_aVelocity").Text = "3000"));

            // Doubling from 1500 to 3000 m/s turns an aperture of, for example, 450 mm into (450 -
            // 50) * 2 + 50 = 850 mm; the check below compares to zero decimal places.
            Assert.Equal(3000, ctrl.PrjCfg.SoundVelocityInfo.ASoundVelocity);
            // Every path but the probe's radius doubles with the velocity.
            Assert.Equal((aperture - 50) * 2 + 50, ctrl.SdtData.CalMaxAperture(), 0);
            ctrl.UndoOperate();
            Assert.Equal(1500, ctrl.PrjCfg.SoundVelocityInfo.ASoundVelocity);
        }

        [Fact]
        public void DepthModifyRespacesThePointsAndKeepsTheSelectionOnAPoint()
        {
            var ctrl = Open();
            object obj = ctrl;
            var frm = new PRINEVEXFrmDepthModify(ref obj);
            Assert.Equal(DialogResult.OK, Ok(frm, () =>
            {
                // Start 2.0 m becomes 2000 in SourDepth's unit, and each further point adds the 50
                // gap: 2000, 2050, 2100.
                C<TextBox>(frm, "_start").Text = "2.0";
                C<TextBox>(frm, "_gap").Text = "50";
            }));

            Assert.Equal(new[] { 2000f, 2050f, 2100f }, ctrl.ListSectData[3].Points.Take(3).Select(p => p.SourDepth));
            Assert.Equal(50, ctrl.Gap);
            Assert.Equal(2450f, ctrl.SdtData.CalTestDepth());
            // The selection on section 2 must land on a real point, index 0, and the current point
            // index follows it.
            Assert.Equal(0, ctrl.GetDepthIdx(2, ctrl.allSectDepths[2].SelectDepths));
            Assert.Equal(0, ctrl.CurPointIdx);
            ctrl.UndoOperate();
            // Undo brings back the file's first depth of 100.
            Assert.Equal(100f, ctrl.ListSectData[3].Points[0].SourDepth);
        }

        [Fact]
        public void SelectFileGivesANewPileNumberAndPathAndRefusesBadOnes()
        {
            var path = SdtFiles.Write(".SDS");
            var list = new ListView();
            list.Items.Add(new ListViewItem("ZK-7.SDS"));
            using (var answers = new ModalAnswers())
            {
                // Each bad number must leave the dialog open and add one message: an empty number,
                // a '/', which is not allowed, ZK-1, because a file of that name is in the folder,
                // and ZK-7, because the list already holds ZK-7.SDS.
                foreach (var bad in new[] { "", "ZK/2", "ZK-1", "ZK-7" })
                {
                    var refused = new PRINEVEXFrmSelectFile(path, list);
                    Assert.NotEqual(DialogResult.OK, Ok(refused, () => C<TextBox>(refused, "_pileNo").Text = bad));
                }
                Assert.Equal(4, answers.Messages.Count);
                Assert.StartsWith("孔号不能含有", answers.Messages[1]);
                Assert.Equal("文件ZK-1.SDS已存在！", answers.Messages[2]);
                Assert.Equal("文件ZK-7.SDS已存在！", answers.Messages[3]);
            }
            var frm = new PRINEVEXFrmSelectFile(path, list);
            Assert.Equal(DialogResult.OK, Ok(frm, () => C<TextBox>(frm, "_pileNo").Text = "ZK-5"));
            Assert.Equal("ZK-5", frm.GetNewPileNO());
            // The new path is the opened file's folder, joined with the pile number plus ".SDS".
            Assert.Equal(Path.Combine(Path.GetDirectoryName(path), "ZK-5.SDS"), frm.GetNewPath());

            // The main window then saves the open file there under the new number.
            var ctrl = new CSDTController(path);
            // The pile number is stored exactly as the dialog returns it, and saving and reopening
            // must keep it.
            ctrl.PrjCfg.JobInfo.Namber = frm.GetNewPileNO();
            Assert.True(ctrl.SaveFile(frm.GetNewPath()));
            Assert.Equal("ZK-5", new CSDTController(frm.GetNewPath()).PrjCfg.JobInfo.Namber);
        }

        [Fact]
        public void HelpShowsTheNameAndVersion()
        {
            // The help form must hold exactly one label, since Single throws if there are more or
            // none.
            var text = new PRINEVEXFrmHelp().Controls.OfType<Label>().Single().Text;
            Assert.Contains("PRINEVEX 成孔测试仪数据分析软件", text);
            Assert.Contains("版本 1.0.0", text);
        }
    }
}
