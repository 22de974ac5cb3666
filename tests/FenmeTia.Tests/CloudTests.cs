using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FenmeTia.Tests
{
    [Collection("cloud")]
    public class CloudTests
    {
        private readonly CloudFixture _cloud;

        public CloudTests(CloudFixture cloud)
        {
            _cloud = cloud;
        }

        private static T C<T>(Form frm, string name) => Views.Get<T>(frm, name);

        private static string[] Listed(Form frm) => C<ListView>(frm, "lvFileList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>
        /// Runs body on the cloud dialog as the main window opens it, logged in with the code,
        /// then closes the dialog as the user does.
        /// </summary>
        private static void LogIn(string code, Action<PRINEVEXFrmCloud> body)
        {
            object obj = new CSDTController("");
            var frm = new PRINEVEXFrmCloud(ref obj);
            frm.Show();
            try
            {
                C<TextBox>(frm, "tbxDevNo").Text = code;
                C<Button>(frm, "btnLogin").PerformClick();
                body(frm);
            }
            finally
            {
                frm.Close();
            }
        }

        [Fact]
        public void LogInListsTheProjectsAndTheFirstProjectsFiles()
        {
            using (var answers = new ModalAnswers())
            {
                LogIn("DEV001", frm =>
                {
                    Assert.Equal(new[] { "工程A", "工程B" }, C<ComboBox>(frm, "cbxProject").Items.Cast<string>());
                    Assert.Equal(new[] { "ZK-1.SDT", "ZK-2.SDS" }, Listed(frm));
                    Assert.Empty(answers.Messages);
                });
                LogIn("NOPE", frm =>
                {
                    Assert.Equal(new[] { "设备码不存在!" }, answers.Messages);
                    Assert.False(C<Button>(frm, "btnLoadFile").Enabled);
                });
            }
        }

        [Fact]
        public void RefreshSelectAllAndInvertSelection()
        {
            using (new ModalAnswers())
            LogIn("DEV001", frm =>
            {
                var list = C<ListView>(frm, "lvFileList");
                C<CheckBox>(frm, "cbxSelectAll").Checked = true;
                Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));
                C<CheckBox>(frm, "cbxSelectAll").Checked = false;
                list.Items[0].Checked = true;
                C<CheckBox>(frm, "cbxReverse").Checked = true;
                Assert.Equal(new[] { false, true }, list.Items.Cast<ListViewItem>().Select(i => i.Checked));

                var added = Path.Combine(_cloud.Root, "DEV001", "工程A", "ZK-3.SDT");
                File.Copy(SdtFiles.Write(".SDT"), added);
                try
                {
                    C<Button>(frm, "btnRefresh").PerformClick();
                    Assert.Equal(new[] { "ZK-1.SDT", "ZK-2.SDS", "ZK-3.SDT" }, Listed(frm));
                }
                finally
                {
                    File.Delete(added);
                }
            });
        }

        [Fact]
        public void DeleteRemovesTheCheckedFilesFromTheServerAndTheList()
        {
            var victim = Path.Combine(_cloud.Root, "DEV001", "工程B", "ZK-8.SDT");
            File.Copy(SdtFiles.Write(".SDT"), victim);
            using (var answers = new ModalAnswers())
            LogIn("DEV001", frm =>
            {
                C<ComboBox>(frm, "cbxProject").SelectedIndex = 1;
                Assert.Equal(new[] { "ZK-8.SDT", "ZK-9.SDT" }, Listed(frm));
                C<ListView>(frm, "lvFileList").Items[0].Checked = true;
                C<Button>(frm, "btnDelete").PerformClick();

                Assert.Equal(new[] { "是否确定删除选中文件？" }, answers.Messages);
                Assert.False(File.Exists(victim));
                Assert.Equal(new[] { "ZK-9.SDT" }, Listed(frm));
            });
        }

        [Fact]
        public void DownloadWritesEachCheckedFileIntoTheProjectFolder()
        {
            var folder = SdtFiles.NewDir();
            using (var answers = new ModalAnswers())
            LogIn("DEV001", frm =>
            {
                // Downloads the checked files into the folder and waits for the batch and its last reports.
                void Download()
                {
                    answers.Files.Enqueue(folder);
                    C<Button>(frm, "btnLoadFile").PerformClick();
                    for (var i = 0; i < 100 && (frm.Loading || i < 20); i++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }
                    Assert.False(frm.Loading);
                }

                C<CheckBox>(frm, "cbxSelectAll").Checked = true;
                Download();
                Assert.Equal("2/2", C<Label>(frm, "lblSuccesCount").Text);

                // A batch in which one file fails, then another batch into the same folder: it
                // counts only its own file and overwrites what was there.
                var server = Path.Combine(_cloud.Root, "DEV001", "工程A", "ZK-2.SDS");
                File.Move(server, server + ".away");
                try
                {
                    Download();
                }
                finally
                {
                    File.Move(server + ".away", server);
                }
                C<CheckBox>(frm, "cbxSelectAll").Checked = false;
                C<ListView>(frm, "lvFileList").Items.Cast<ListViewItem>().Single(i => i.Text == "ZK-2.SDS").Checked = true;
                Download();
                Assert.Equal("1/1", C<Label>(frm, "lblSuccesCount").Text);
            });
            foreach (var name in new[] { "ZK-1.SDT", "ZK-2.SDS" })
            {
                var got = Path.Combine(folder, "工程A", name);
                Assert.Equal(File.ReadAllBytes(Path.Combine(_cloud.Root, "DEV001", "工程A", name)), File.ReadAllBytes(got));
                Assert.Equal(4, new CSDTController(got).ListSectData.Count);
            }
        }

        [Fact]
        public void VersionCheckStartsTheUpdaterOrSaysItIsTheNewestOrThatTheCheckFailed()
        {
            var dir = Application.StartupPath;
            var updater = Path.Combine(dir, "FenmeTiaUpdate.exe");
            var ran = Path.Combine(SdtFiles.NewDir(), "ran");
            var local = Path.Combine(dir, "ver_analyse_old.json");
            var downloaded = Path.Combine(dir, "ver_analyse.json");
            // Stands in for the updater, another program: it only records that it was started.
            File.WriteAllText(updater, "#!/bin/sh\ntouch " + ran + "\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + updater + "\"").WaitForExit();
            try
            {
                using (var answers = new ModalAnswers())
                {
                    var main = new PRINEVEXMain("");
                    main.Show();
                    var check = Views.Get<ToolStripMenuItem>(main, "tsmVersionUpdate");

                    File.WriteAllText(local, "{\"UpdateTime\":\"2020-01-01 00:00:00\"}");
                    check.PerformClick();
                    for (var i = 0; i < 40 && !File.Exists(ran); i++)
                        Thread.Sleep(100);
                    Assert.True(File.Exists(ran));
                    Assert.Empty(answers.Messages);

                    File.WriteAllText(local, "{\"UpdateTime\":\"2030-01-02 03:04:05\"}");
                    check.PerformClick();
                    Assert.Equal(new[] { "当前为最新版本！" }, answers.Messages);
                    Assert.False(File.Exists(downloaded));

                    _cloud.Down(() => check.PerformClick());
                    Assert.Equal("检查更新失败, 请确认网络是否正常!", answers.Messages.Last());
                    main.Close();
                }
            }
            finally
            {
                foreach (var f in new[] { updater, local, downloaded })
                    File.Delete(f);
            }
        }
    }
}
