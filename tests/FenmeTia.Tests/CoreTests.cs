/*
 * Exercises CSDTController end to end against files that SdtFiles writes. It covers loading .SDT
 * and .SDS, saving beside the file or to a given path, automatic first-arrival picking, undo and
 * redo, copying, pasting and deleting points, local settings read through BinaryFormatter,
 * file-name sorting and clamping of picked times. Each test writes its own file into a new
 * temporary folder, so no test depends on another's files. AssertSameData is the shared check that
 * a loaded controller matches a CSdtFileData point for point. The expected numbers elsewhere come
 * from the SdtFiles constants: interval 0.5, 400 samples and an onset of 150 plus 10 per section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using FenmeTia;
using FenmeTia.Algorithm;
using Xunit;

namespace FenmeTia.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Compares section names, then each point's depth, saved pick index and samples.
        /// BackupData must also equal the loaded Data, so a newly opened controller starts with an
        /// unedited copy of every wave.
        /// </summary>
        private static void AssertSameData(CSdtFileData expected, CSDTController ctrl)
        {
            Assert.Equal(expected.SectData.Count, ctrl.ListSectData.Count);
            for (var s = 0; s < expected.SectData.Count; s++)
            {
                Assert.Equal(expected.SectData[s].SectInfo.SectName, ctrl.ListSectData[s].SectInfo.SectName);
                Assert.Equal(expected.SectData[s].Points.Count, ctrl.ListSectData[s].Points.Count);
                for (var p = 0; p < expected.SectData[s].Points.Count; p++)
                {
                    var e = expected.SectData[s].Points[p];
                    var a = ctrl.ListSectData[s].Points[p];
                    Assert.Equal(e.SourDepth, a.SourDepth);
                    Assert.Equal(e.FirstTimeIndex, a.FirstTimeIndex);
                    Assert.Equal(e.Data, a.Data);
                    Assert.Equal(e.Data, a.BackupData);
                }
            }
        }

        [Theory]
        [InlineData(".SDT")]
        [InlineData(".SDS")]
        public void OpenFileGivesWhatWasSaved(string ext)
        {
            var path = SdtFiles.Write(ext);
            var ctrl = new CSDTController(path);

            AssertSameData(SdtFiles.Build(), ctrl);
            // Build writes negative samples because the sine swings below zero, so this checks
            // that the sign survives reading.
            Assert.Contains(ctrl.ListSectData[0].Points[0].Data, v => v < 0);
            var job = ctrl.PrjCfg.JobInfo;
            Assert.Equal("测试工程", job.PrjName);
            Assert.Equal("ZK-1", job.Namber);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), job.TestTime);
            Assert.Equal(new DateTime(2024, 5, 1), job.BuildingDate);
            Assert.Equal(100, ctrl.Gap);
            Assert.Equal(4, ctrl.PrjCfg.SectInfoList.Count);
            // The section's SectInfo must be the same object as the SectInfoList entry, not an
            // equal copy, so an edit through either one is seen by both.
            Assert.Same(ctrl.ListSectData[2].SectInfo, ctrl.PrjCfg.SectInfoList[2]);
            // The first arrival time follows from the saved index: Delay + index * interval.
            var pt = ctrl.ListSectData[1].Points[3];
            // Build saves index 7 for every point, so with an interval of 0.5 the expected time is
            // Delay + 3.5.
            Assert.Equal(pt.Delay + 7 * SdtFiles.Interval, pt.FirstTime, 3);
            // The default selection is the first point, whose SourDepth of 100 appears here as
            // 0.1. CalTestDepth reports the deepest of the ten points, 10 × 100 = 1000.
            Assert.Equal(new[] { 0.1f }, ctrl.SelectDepths);
            Assert.Equal(1000f, ctrl.SdtData.CalTestDepth());
        }

        [Fact]
        public void SaveWritesSdsBesideTheFileAndSaveAsWritesThePathGiven()
        {
            var path = SdtFiles.Write(".SDT");
            var ctrl = new CSDTController(path);
            // .SDT keeps Delay as 501, so 501 + 33 × 0.5 maps back to index 33 for section 2,
            // point 4.
            ctrl.SetFirstTime(2, 4, 501f + 33 * SdtFiles.Interval);

            // An empty path saves an .SDS in the opened file's folder under the name ZK-1, as the
            // next lines expect.
            Assert.True(ctrl.SaveFile(""));
            var sds = Path.Combine(Path.GetDirectoryName(path), "ZK-1.SDS");
            Assert.True(File.Exists(sds));
            var reread = new CSDTController(sds);
            Assert.Equal(33, reread.ListSectData[2].Points[4].FirstTimeIndex);

            var other = Path.Combine(SdtFiles.NewDir(), "ZK-2.SDT");
            Assert.True(ctrl.SaveFile(other));
            // The copy saved to the new path must hold the same data as the .SDS just reread,
            // including the edit.
            AssertSameData(reread.SdtData.SdtFileData, new CSDTController(other));

            // The extension's case does not matter.
            var lower = Path.Combine(SdtFiles.NewDir(), "ZK-3.sdt");
            Assert.True(ctrl.SaveFile(lower));
            Assert.True(File.Exists(lower));
        }

        [Fact]
        public void AutoJudgeAllSectionsPicksTheOnsetOfEveryWave()
        {
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            // Judges every point of every section, not only the selected one.
            ctrl.JudgeWave(2);

            for (var s = 0; s < 4; s++)
                foreach (var pt in ctrl.ListSectData[s].Points)
                {
                    // Samples are zero up to and including OnsetOf(s), and the first non-zero
                    // sample (about 29) is at OnsetOf(s) + 1, so a pick within two samples of the
                    // onset is accepted.
                    Assert.InRange(pt.FirstTimeIndex, SdtFiles.OnsetOf(s), SdtFiles.OnsetOf(s) + 2);
                    // The first peak of sin(0.3 n) lies near n = 5, so the amplitude pick must
                    // fall strictly between the arrival and ten samples after it.
                    Assert.True(pt.FirstAmpIndex > pt.FirstTimeIndex && pt.FirstAmpIndex < pt.FirstTimeIndex + 10);
                    Assert.Equal(pt.Delay + pt.FirstTimeIndex * pt.SampleInterval, pt.FirstTime, 2);
                }
        }

        [Fact]
        public void PickersGiveATimeForWavesThatRingToTheEndOrStartLoud()
        {
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            // Section 1 with depth 0.4 selects the point at index 3 (SourDepth 400), the one
            // fetched below.
            ctrl.CurSectNo = 1;
            ctrl.SelectDepths.Clear();
            ctrl.SelectDepths.Add(0.4f);
            var pt = ctrl.ListSectData[1].Points[3];

            // Silent, then peaks every 20 samples, each 10% above the last, up to the last sample:
            // the first arrival is the last peak, since none jumps by more than 60%.
            pt.Data.Clear();
            // With a period of 20 samples the peaks fall at 155, 175, … 395, and 395 is the last
            // peak before sample 399.
            pt.Data.AddRange(Enumerable.Range(0, SdtFiles.Length).Select(i => i < 150 ? 0f : (float)(10 * Math.Pow(1.1, (i - 150) / 20.0) * Math.Sin((i - 150) * Math.PI / 10))));
            ctrl.JudgeWave(10);
            Assert.Equal(395, pt.FirstAmpIndex);

            // Loud from the first sample, with the highest peak at 100: no quiet window at all.
            pt.Data.Clear();
            // Sample 100 is raised to 80, above the ±50 sine. The expected pick at 205 = 5 + 20 ×
            // 10 is an ordinary positive peak of the sine, not that loudest sample.
            pt.Data.AddRange(Enumerable.Range(0, SdtFiles.Length).Select(i => i == 100 ? 80f : (float)(50 * Math.Sin(i * Math.PI / 10))));
            ctrl.JudgeWave(30);
            Assert.Equal(205, pt.FirstAmpIndex);
        }

        [Fact]
        public void JudgeCurrentPointPicksOnlyTheSelectedPoint()
        {
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            ctrl.CurSectNo = 1;
            ctrl.SelectDepths.Clear();
            ctrl.SelectDepths.Add(0.4f);
            // Here JudgeWave(0) changes only the current point. Its neighbour in the same section
            // and the same index in section 0 keep the saved index 7.
            ctrl.JudgeWave(0);

            Assert.Equal(3, ctrl.CurPointIdx);
            Assert.InRange(ctrl.ListSectData[1].Points[3].FirstTimeIndex, SdtFiles.OnsetOf(1), SdtFiles.OnsetOf(1) + 2);
            Assert.Equal(7, ctrl.ListSectData[1].Points[2].FirstTimeIndex);
            Assert.Equal(7, ctrl.ListSectData[0].Points[3].FirstTimeIndex);
        }

        [Fact]
        public void UndoAndRedoAnEdit()
        {
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            // SaveOperate records the state before the edit, and UndoOperate brings that state
            // back.
            ctrl.SaveOperate();
            ctrl.JudgeWave(2);
            var judged = ctrl.ListSectData[0].Points[0].FirstTimeIndex;
            // 7 is the index Build saves, so a different value shows that JudgeWave moved it.
            Assert.NotEqual(7, judged);

            ctrl.UndoOperate();
            Assert.Equal(7, ctrl.ListSectData[0].Points[0].FirstTimeIndex);
            ctrl.RedoOperate();
            Assert.Equal(judged, ctrl.ListSectData[0].Points[0].FirstTimeIndex);
            // With both stacks used up, further calls change nothing.
            ctrl.RedoOperate();
            Assert.Equal(judged, ctrl.ListSectData[0].Points[0].FirstTimeIndex);

            // A new edit after an undo leaves nothing to redo.
            ctrl.UndoOperate();
            ctrl.SaveOperate();
            // Delay + 30 × 0.5 maps to index 30, and the RedoOperate that follows must not restore
            // the judged index over it.
            ctrl.SetFirstTime(0, 0, ctrl.ListSectData[0].Points[0].Delay + 30 * SdtFiles.Interval);
            ctrl.RedoOperate();
            Assert.Equal(30, ctrl.ListSectData[0].Points[0].FirstTimeIndex);
        }

        [Fact]
        public void PasteGoesToTheEndItsDepthBelongsToAndDeleteOfNoPointChangesNothing()
        {
            // Points kept deepest first, as the depth shifts of insert and delete expect.
            var data = SdtFiles.Build();
            foreach (var sect in data.SectData)
                sect.Points.Reverse();
            var path = Path.Combine(SdtFiles.NewDir(), "ZK-1.SDS");
            // Saved through CSdtFileData directly, so the reversed point order reaches the file.
            data.SaveFile(path);
            var ctrl = new CSDTController(path);
            var points = ctrl.ListSectData[0].Points;

            // Copies the point at depth 500 of section 0; each paste below inserts one copy of it.
            ctrl.CopyOperate(0, new List<float> { 500 });
            // Depth 50 is shallower than every point, so the copy lands last, after 100, and the
            // first point stays at 1000.
            ctrl.PastePointData(0, 50, 1);
            Assert.Equal(new[] { 1000f, 50f }, new[] { points.First().SourDepth, points.Last().SourDepth });
            // 1100 is deeper than every point, so this copy lands first, which brings the count to
            // 12.
            ctrl.PastePointData(0, 1100, 1);
            Assert.Equal(new[] { 1100f, 50f }, new[] { points.First().SourDepth, points.Last().SourDepth });
            Assert.Equal(12, points.Count);

            var depths = points.Select(p => p.SourDepth).ToArray();
            var hole = ctrl.PrjCfg.JobInfo.HoleDepth;
            // No point sits at 250, so the depths stay as they were and HoleDepth keeps its value.
            ctrl.DeletePointData(0, new List<float> { 250 });
            Assert.Equal(depths, points.Select(p => p.SourDepth));
            Assert.Equal(hole, ctrl.PrjCfg.JobInfo.HoleDepth);
            // Removing the point at 300 leaves 11 points and lowers HoleDepth by 0.1 from the 1.2
            // that Build set.
            ctrl.DeletePointData(0, new List<float> { 300 });
            Assert.Equal(11, points.Count);
            Assert.Equal(hole - 0.1f, ctrl.PrjCfg.JobInfo.HoleDepth, 4);
        }

        [Fact]
        public void LocalSettingsAreSavedBesideTheFileAndReadByTheNextController()
        {
            var path = SdtFiles.Write(".SDS");
            var ctrl = new CSDTController(path);
            ctrl.UIParam.FJudgeLiminalVal = 12;
            ctrl.UIParam.ViewType = 2;
            // SaveFile also writes the local settings, which the next controller opened on the
            // same path reads.
            ctrl.SaveFile("");

            var next = new CSDTController(path);
            Assert.Equal(12, next.UIParam.FJudgeLiminalVal);
            Assert.Equal(2, next.UIParam.ViewType);
        }

        [Fact]
        public void LocalSettingsHoldingTypesOutsideTheSettingsAreSetAsideForTheDefaults()
        {
            var path = SdtFiles.Write(".SDS");
            // sdt.cfg in the data file's folder is where the controller reads local settings from.
            // It is written here with BinaryFormatter.
            var file = Path.Combine(Path.GetDirectoryName(path), "sdt.cfg");
            var cfg = new CSDTLocalCfg();
            cfg.UIParam.FJudgeLiminalVal = 12;
            // Strings and DateTime values held in LockedParam items are read back as they were
            // saved.
            cfg.LockedParam.Tester.Item = "张三";
            cfg.LockedParam.TestDate.Item = new DateTime(2024, 5, 6);
            using (var fs = File.Create(file))
                new BinaryFormatter().Serialize(fs, cfg);
            var ctrl = new CSDTController(path);
            Assert.Equal(12, ctrl.UIParam.FJudgeLiminalVal);
            Assert.Equal("张三", ctrl.LockedParam.Tester.Item);
            Assert.Equal(new DateTime(2024, 5, 6), ctrl.LockedParam.TestDate.Item);

            // A List<string> in an item is not accepted. The whole file is set aside,
            // FJudgeLiminalVal falls back to its default of 5, and the file is deleted.
            cfg.LockedParam.Tester.Item = new List<string> { "张三" };
            using (var fs = File.Create(file))
                new BinaryFormatter().Serialize(fs, cfg);
            Assert.Equal(5, new CSDTController(path).UIParam.FJudgeLiminalVal);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void FileNamesSortByTheirNumbersAndWhatFollows()
        {
            // stringSort returns indices in sorted order. ZK1a (index 1) comes before ZK1b (index
            // 0) by the text after the number. ZK2, ZK9, ZK10 sort by numeric value rather than by
            // character, giving 1, 2, 0.
            Assert.Equal(new[] { 1, 0 }, CSDTAlgorithm.stringSort(new[] { "ZK1b.SDT", "ZK1a.SDT" }));
            Assert.Equal(new[] { 1, 2, 0 }, CSDTAlgorithm.stringSort(new[] { "ZK10.SDT", "ZK2.SDT", "ZK9.SDT" }));
        }

        [Fact]
        public void DelayKeepsTwoDecimalsInSdsAndNoneInSdt()
        {
            // Build uses a delay of 500.6: .SDS keeps it, while .SDT rounds it to 501.
            Assert.Equal(500.6f, new CSDTController(SdtFiles.Write(".SDS")).ListSectData[0].Points[0].Delay, 3);
            Assert.Equal(501f, new CSDTController(SdtFiles.Write(".SDT")).ListSectData[0].Points[0].Delay);
        }

        [Fact]
        public void FileOfNeitherRootReadsNothingAndCannotBeOpened()
        {
            var path = Path.Combine(SdtFiles.NewDir(), "bad.SDS");
            // The root element "other" is neither of the roots the reader accepts.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?><other><sects/></other>");

            Assert.Empty(new CSDTData(path).SdtFileData.SectData);
            // The data object loads with no sections, but the controller fails on it.
            Assert.ThrowsAny<Exception>(() => new CSDTController(path));
        }

        [Fact]
        public void PickedTimesAreClampedToTheWaveAndTurnedIntoIndices()
        {
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            var pt = ctrl.ListSectData[0].Points[0];

            // 20.2 / 0.5 = 40.4 becomes index 40, and FirstTime is then recomputed from that index
            // as Delay + 20.
            ctrl.SetFirstTime(0, 0, pt.Delay + 20.2f);
            Assert.Equal(40, pt.FirstTimeIndex);
            Assert.Equal(pt.Delay + 20f, pt.FirstTime, 3);

            // 10000 lies past the wave and clamps to the last sample, 399. Below, -5 lies before
            // the start and clamps to 0.
            ctrl.SetFirstTime(0, 0, 10000f);
            Assert.Equal(SdtFiles.Length - 1, pt.FirstTimeIndex);
            ctrl.SetFirstTime(0, 0, -5f);
            Assert.Equal(0, pt.FirstTimeIndex);

            // An index outside the data has no time.
            Assert.False(ctrl.SetFirstTime(0, SdtFiles.Points, 1f));
            Assert.Equal(0, Algorithm.CSDTAlgorithm.getTime(pt, SdtFiles.Length));
        }
    }
}
