/*
 * Starts the real main window on a file or on none and drives it through its menu items, toolbar
 * buttons, check boxes, pile list and keys, reading its named controls and the controller it
 * exposes as Ctrller. Run shows the window, lets pending messages run, then always closes and
 * disposes it, so each test gets a fresh window; Click lets messages run after each command in the
 * same way. Project builds a folder of two .SDT files and one .SDS, and the file dialogs get the
 * paths queued in ModalAnswers.Files, in the order they were queued.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenmeTia.sdtWave;
using Xunit;

namespace FenmeTia.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Reads a named member of the window, such as a designer field, by its name.
        /// </summary>
        private static T C<T>(Form frm, string name) => Views.Get<T>(frm, name);

        /// <summary>FenmeTia.exe's window, started as Program.Main starts it.</summary>
        private static void Run(string file, Action<PRINEVEXMain> body)
        {
            var main = new PRINEVEXMain(file);
            main.Show();
            // DoEvents lets the messages queued while showing run before body looks at the window.
            Application.DoEvents();
            try
            {
                body(main);
            }
            finally
            {
                main.Close();
                main.Dispose();
            }
        }

        private static void Click(Form main, string item)
        {
            C<ToolStripItem>(main, item).PerformClick();
            // Work the command posts to the message queue runs before the test checks its effect.
            Application.DoEvents();
        }

        /// <summary>
        /// Gives the texts in display order; tests that do not depend on the order sort them first.
        /// </summary>
        private static string[] Listed(Form main) =>
            C<ListView>(main, "lvPileList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>A project folder with ZK-1.SDT, ZK-2.SDT and, for ZK-1, its analysed ZK-1.SDS.</summary>
        private static string Project()
        {
            var dir = SdtFiles.NewDir();
            // Each file is written with its own extension and copied in under its name, so
            // ZK-1.SDT and ZK-1.SDS share a base name.
            foreach (var name in new[] { "ZK-1.SDT", "ZK-2.SDT", "ZK-1.SDS" })
                File.Copy(SdtFiles.Write(Path.GetExtension(name)), Path.Combine(dir, name));
            return dir;
        }

        [Fact]
        public void StartsWithNoFileAndWithAFileOnTheCommandLine()
        {
            // With an empty file name there is no data yet: saving is off and opening is on.
            Run("", main =>
            {
                Assert.Null(main.Ctrller.SdtData);
                Assert.False(C<ToolStripButton>(main, "tsbSave").Enabled);
                Assert.True(C<ToolStripButton>(main, "toolSOpen").Enabled);
            });
            var dir = Project();
            Run(Path.Combine(dir, "ZK-2.SDT"), main =>
            {
                Assert.Equal("PRINEVEX 成孔测试仪数据分析软件 - ZK-2.SDT", main.Text);
                Assert.Equal(Path.GetFileName(dir), C<ComboBox>(main, "cmbPrjList").Text);
                // The pile number shown comes from the file's data, not from its name, so ZK-2.SDT
                // still shows ZK-1; the detect depth is shown with two decimals.
                Assert.Equal("ZK-1", C<TextBox>(main, "txtNamber").Text);
                Assert.Equal("1.00", C<TextBox>(main, "txtDetectDepth").Text);
                Assert.True(C<ToolStripButton>(main, "tsbSave").Enabled);
                Assert.True(C<SDTMultiWavesView>(main, "sdtMultiWavesView").Visible);
            });
        }

        [Fact]
        public void OpensFilesFromTheMenuTheRecentFilesAndTheProjectList()
        {
            var dir = Project();
            // This using has no braces and covers the whole Run call, so the queued answers stay
            // in effect until the window is closed.
            using (var answers = new ModalAnswers())
            Run("", main =>
            {
                // The queued path answers the open dialog that tsmOpen shows.
                answers.Files.Enqueue(Path.Combine(dir, "ZK-1.SDT"));
                Click(main, "tsmOpen");
                Assert.Equal(Path.Combine(dir, "ZK-1.SDT"), main.Ctrller.CurFileName);
                // Opening a file fills the pile list with every .SDT and .SDS file in its folder.
                Assert.Equal(new[] { "ZK-1.SDS", "ZK-1.SDT", "ZK-2.SDT" }, Listed(main).OrderBy(n => n));
                // ZK-1 has its .SDS beside it: two of the three files count as analysed.
                Assert.Equal("2/3", C<Label>(main, "lbAnaCnt").Text);

                // Unticking the .SDS filter hides ZK-1.SDS at once; it is ticked again before
                // sorting so all three rows take part.
                C<CheckBox>(main, "cbxFileTypeSDS").Checked = false;
                Assert.Equal(new[] { "ZK-1.SDT", "ZK-2.SDT" }, Listed(main).OrderBy(n => n));
                C<CheckBox>(main, "cbxFileTypeSDS").Checked = true;
                // Sorting compares the whole text, so upwards ZK-1.SDS comes before ZK-1.SDT
                // because S sorts before T, and downwards the order is reversed.
                Click(main, "tsMenuSortNameDown");
                Assert.Equal(new[] { "ZK-2.SDT", "ZK-1.SDT", "ZK-1.SDS" }, Listed(main));
                Click(main, "tsMenuSortNameUp");
                Assert.Equal(new[] { "ZK-1.SDS", "ZK-1.SDT", "ZK-2.SDT" }, Listed(main));

                // Selecting a file in the list and releasing the mouse opens it.
                var list = C<ListView>(main, "lvPileList");
                list.Items[2].Selected = true;
                // OnMouseUp is protected, so a left release at 5,5 is sent through reflection to
                // run the list's open-on-release handling for the third row, ZK-2.SDT.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Assert.Equal(Path.Combine(dir, "ZK-2.SDT"), main.Ctrller.CurFileName);

                // The opened file is listed under its full path in the recent files menu; Single
                // also requires that path to appear only once.
                var recent = C<ToolStripMenuItem>(main, "tsmRecentFiles").DropDownItems.Cast<ToolStripItem>().ToList();
                recent.Single(i => i.Text == Path.Combine(dir, "ZK-1.SDT")).PerformClick();
                Assert.Equal(Path.Combine(dir, "ZK-1.SDT"), main.Ctrller.CurFileName);

                list.Items.Cast<ListViewItem>().Single(i => i.Text == "ZK-2.SDT").Selected = true;
                // Deleting the selected ZK-2.SDT asks exactly one question, then the file leaves
                // both the disk and the list.
                Click(main, "tsMenuDeleteCurFile");
                Assert.False(File.Exists(Path.Combine(dir, "ZK-2.SDT")));
                Assert.DoesNotContain("ZK-2.SDT", Listed(main));
                Assert.Equal(new[] { "是否确定删除当前文件？" }, answers.Messages);
            });
        }

        [Fact]
        public void SwitchesViewsSectionsAxisAndSmoothing()
        {
            Run(SdtFiles.Write(".SDS"), main =>
            {
                // UIParam is fetched once and read after each click, so the menu items below must
                // change this same object.
                var ui = main.Ctrller.UIParam;
                // Switching to the table hides the waves view, and the waves menu item shows that
                // view again.
                Click(main, "tsmTableView");
                Assert.True(C<SDTDataTable>(main, "sdtDataTable").Visible);
                Assert.False(C<SDTMultiWavesView>(main, "sdtMultiWavesView").Visible);
                Click(main, "tsmGreyView");
                Assert.True(C<SDTMultiImageMapView>(main, "sdtMultiImageMapView").Visible);
                Click(main, "tsmWavesView");
                Assert.True(C<SDTMultiWavesView>(main, "sdtMultiWavesView").Visible);

                var points = C<SDTMultiPointWavesView>(main, "sdtMultiPointWavesView");
                // The Y-Y choice sets section type 2 and puts sections 2 and 3 in the point view;
                // the double view then holds four point waves.
                Click(main, "tsmYY");
                Assert.Equal(2, ui.ShowSectType);
                Assert.Equal(new[] { 2, 3 }, Views.Get<List<SDTPointWave>>(points, "_pointWavelist").Select(p => p.CurSectNo));
                Click(main, "tsmDoubleSect");
                Assert.Equal(4, Views.Get<List<SDTPointWave>>(points, "_pointWavelist").Count);
                // Axis type 1 is time and 0 is distance.
                Click(main, "tsmXAxisTime");
                Assert.Equal(1, ui.ShowAxisType);
                Click(main, "tsmXAxisDistance");
                Assert.Equal(0, ui.ShowAxisType);
                Click(main, "tsmCurveSmooth");
                Assert.True(ui.ShowCurveSmooth);
            });
        }

        [Fact]
        public void UpAndDownKeysMoveTheSelectedDepthInEveryView()
        {
            Run(SdtFiles.Write(".SDS"), main =>
            {
                // The waves view is made active, and the protected ProcessCmdKey is called through
                // reflection, as the window would call it for a key press.
                main.ActiveControl = C<Control>(main, "sdtMultiWavesView");
                var key = typeof(PRINEVEXMain).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance);
                var msg = new Message();
                key.Invoke(main, new object[] { msg, Keys.Down });
                key.Invoke(main, new object[] { msg, Keys.Down });
                key.Invoke(main, new object[] { msg, Keys.Up });
                // Down, Down, Up nets one step, from index 0 to 1, whose depth is 0.2 m, in the
                // controller and in every section's selection.
                Assert.Equal(0.2f, main.Ctrller.SelectDepths.Last(), 3);
                Assert.All(main.Ctrller.allSectDepths, s => Assert.Equal(0.2f, s.SelectDepths.Last(), 3));
                Assert.Equal(1, main.Ctrller.CurPointIdx);
            });
        }

        [Fact]
        public void AFileThatFailsToOpenLeavesTheToolsMenuAndTheKeysWithNothingToDo()
        {
            var bad = Path.Combine(SdtFiles.NewDir(), "bad.SDS");
            // The file is well-formed XML, but its root is not the one the program reads, so
            // opening it must fail.
            File.WriteAllText(bad, "<?xml version=\"1.0\" encoding=\"utf-8\"?><other><sects/></other>");
            using (var answers = new ModalAnswers())
            Run(SdtFiles.Write(".SDS"), main =>
            {
                answers.Files.Enqueue(bad);
                Click(main, "tsmOpen");
                // A failed open leaves no controller at all, and the error is shown in a single
                // message.
                Assert.Null(main.Ctrller);
                Assert.StartsWith("文件打开异常", answers.Messages.Single());

                var tools = C<ToolStripMenuItem>(main, "tsmTools");
                tools.ShowDropDown();
                // After the failure every Tools item is disabled.
                Assert.All(tools.DropDownItems.OfType<ToolStripMenuItem>(), i => Assert.False(i.Enabled));
                tools.HideDropDown();
                main.ActiveControl = C<Control>(main, "sdtMultiWavesView");
                // With no controller, a Down key must change nothing; a failure inside the handler
                // would surface here as a TargetInvocationException.
                typeof(PRINEVEXMain).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main, new object[] { new Message(), Keys.Down });
                Assert.Null(main.Ctrller);
            });
        }

        [Fact]
        public void AProjectWhoseFolderIsGoneIsDroppedFromTheProjectList()
        {
            var a = Project();
            var b = Project();
            using (var answers = new ModalAnswers())
            Run(Path.Combine(a, "ZK-2.SDT"), main =>
            {
                answers.Files.Enqueue(Path.Combine(b, "ZK-2.SDT"));
                Click(main, "tsmOpen");
                var projects = C<ComboBox>(main, "cmbPrjList");
                // Opening a file in a second folder adds that project, so the list holds both in
                // the order they were opened.
                Assert.Equal(new[] { Path.GetFileName(a), Path.GetFileName(b) }, projects.Items.Cast<object>().Select(o => o.ToString()));
                projects.SelectedIndex = 0;
                Assert.Equal(new[] { "ZK-1.SDS", "ZK-1.SDT", "ZK-2.SDT" }, Listed(main).OrderBy(n => n));

                // Index 1 is selected first so that the later change back to 0 is a real change of
                // selection, which is what runs the folder check after the first folder is
                // deleted.
                projects.SelectedIndex = 1;
                Directory.Delete(a, true);
                projects.SelectedIndex = 0;
                Assert.Equal("工程路径不存在！", answers.Messages.Single());
                // The missing folder is reported once and its entry is removed from the project
                // list.
                Assert.Equal(new[] { Path.GetFileName(b) }, projects.Items.Cast<object>().Select(o => o.ToString()));
            });
        }

        [Fact]
        public void AutoJudgeThenUndoAndRedoFromTheToolbar()
        {
            Run(SdtFiles.Write(".SDS"), main =>
            {
                Click(main, "tsbAutoJudge");
                var judged = main.Ctrller.ListSectData[0].Points[0].FirstTimeIndex;
                Assert.InRange(judged, SdtFiles.OnsetOf(0), SdtFiles.OnsetOf(0) + 2);
                Click(main, "tsbUndo");
                // 7 is the onset stored in the file before judging; undo brings it back and redo
                // brings back the judged index.
                Assert.Equal(7, main.Ctrller.ListSectData[0].Points[0].FirstTimeIndex);
                Click(main, "tsbRedo");
                Assert.Equal(judged, main.Ctrller.ListSectData[0].Points[0].FirstTimeIndex);
            });
        }

        [Fact]
        public void SaveWritesTheSdsBesideTheFileAndSaveAsWhereChosen()
        {
            var dir = Project();
            // With ZK-1.SDS gone, none of the two .SDT files in the list counts as analysed.
            File.Delete(Path.Combine(dir, "ZK-1.SDS"));
            using (var answers = new ModalAnswers())
            Run(Path.Combine(dir, "ZK-1.SDT"), main =>
            {
                Assert.Equal("0/2", C<Label>(main, "lbAnaCnt").Text);
                Click(main, "tsbAutoJudge");
                Click(main, "tsbSave");
                Assert.True(File.Exists(Path.Combine(dir, "ZK-1.SDS")));
                // Started on an .SDT, the list shows the .SDT files: ZK-1 is now analysed.
                Assert.Equal("1/2", C<Label>(main, "lbAnaCnt").Text);

                // The save dialog is answered with a name that has no extension, and the file is
                // expected under that name plus ".SDS".
                answers.Files.Enqueue(Path.Combine(dir, "ZK-1-copy"));
                Click(main, "tsbSaveAs");
                var copy = new CSDTController(Path.Combine(dir, "ZK-1-copy.SDS"));
                // The copy must hold the same judged onsets as the window's data.
                Assert.Equal(main.Ctrller.ListSectData[1].Points[4].FirstTimeIndex, copy.ListSectData[1].Points[4].FirstTimeIndex);
            });
        }

        [Fact]
        public void AFileGoneFromTheListShowsItsMessage()
        {
            var dir = Project();
            using (var answers = new ModalAnswers())
            Run(Path.Combine(dir, "ZK-1.SDT"), main =>
            {
                // The file disappears while the window is open; merely selecting its row tries to
                // open it, shows one message and drops the row.
                File.Delete(Path.Combine(dir, "ZK-2.SDT"));
                C<ListView>(main, "lvPileList").Items.Cast<ListViewItem>().Single(i => i.Text == "ZK-2.SDT").Selected = true;
                Assert.Equal(new[] { "文件打开失败，文件已不不存在！" }, answers.Messages);
                Assert.DoesNotContain("ZK-2.SDT", Listed(main));
            });
        }

        [Fact]
        public void TheMenusOpenTheDialogsAndReports()
        {
            using (var answers = new ModalAnswers())
            Run(SdtFiles.Write(".SDS"), main =>
            {
                // The single-section menu holds X-X and then Y-Y, in that order.
                var single = C<ToolStripMenuItem>(main, "单剖面ToolStripMenuItem");
                Assert.Equal("单剖面", single.Text);
                Assert.Equal(new[] { "X-X", "Y-Y" }, single.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                Assert.Equal("帮助文档", C<ToolStripMenuItem>(main, "帮助文档ToolStripMenuItem").Text);
                var opened = new List<string>();
                var items = new[] { "tsmBasicInfo", "tsmSampleInfo", "tsmTimeAmend", "tsmVelocityAmend", "tsmDepthAmend", "tmsPrintSetup", "tsmPrintPreview", "tsmiOpenCloud", "tsmAbout" };
                foreach (var item in items)
                {
                    // Each queued handler takes the next form the window opens, records its type
                    // and closes it, so every item's dialog is met in turn and no message may be
                    // shown.
                    answers.Forms.Enqueue(f =>
                    {
                        opened.Add(f.GetType().Name);
                        f.Close();
                    });
                    Click(main, item);
                }
                Assert.Equal(new[] { "PRINEVEXFrmBasicInfo", "PRINEVEXFrmSampleParam", "PRINEVEXFrmTimeAmend", "PRINEVEXFrmVelocityAmend",
                    "PRINEVEXFrmDepthModify", "PRINEVEXFrmPrint", "printPreviewDlg", "PRINEVEXFrmCloud", "PRINEVEXFrmHelp" }, opened);
                Assert.Empty(answers.Messages);
            });
        }
    }
}
