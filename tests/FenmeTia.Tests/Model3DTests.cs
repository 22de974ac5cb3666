/*
 * Checks the 3D model from end to end: the main window's 3D command must write a model text file
 * beside the program and start SoltaBex.exe on it, and SoltaBex itself, run under mono, is judged
 * from screen captures. ModelOnScreen finds the model's wall by colour on a capture of the primary
 * screen, WithSolta starts SoltaBex on a generated 40-point file and waits until enough wall is
 * drawn, and Xdotool sends real mouse input between captures. The extern alias reaches SoltaBex's
 * ModelData and Program through the solta assembly reference.
 */
extern alias solta;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ModelData = solta::Chart3D.ModelData;
using Xunit;

namespace FenmeTia.Tests
{
    public class Model3DTests
    {
        /// <summary>The model's light blue wall: where it lies on the screen, as left, right, count, top, bottom.</summary>
        private static int[] ModelOnScreen()
        {
            var screen = Screen.PrimaryScreen.Bounds;
            using (var bmp = new Bitmap(screen.Width, screen.Height))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.CopyFromScreen(0, 0, 0, 0, screen.Size);
                // The bounds start out of range, so a screen with no match returns int.MaxValue
                // and -1 for the bounds and a count of 0.
                int left = int.MaxValue, right = -1, count = 0, top = int.MaxValue, bottom = -1;
                // Every second pixel is sampled in both directions, so the count is about a
                // quarter of the matching area.
                for (var x = 0; x < bmp.Width; x += 2)
                    for (var y = 0; y < bmp.Height; y += 2)
                    {
                        var c = bmp.GetPixel(x, y);
                        // A pixel counts when its blue and green are high and its red is middling;
                        // a red of 200 or more, as in white, fails.
                        if (c.B > 200 && c.G > 180 && c.R > 130 && c.R < 200)
                        {
                            left = Math.Min(left, x);
                            right = Math.Max(right, x);
                            top = Math.Min(top, y);
                            bottom = Math.Max(bottom, y);
                            count++;
                        }
                    }
                return new[] { left, right, count, top, bottom };
            }
        }

        private static void Xdotool(string args)
        {
            // The call waits for xdotool to finish and then 300 ms more, so the window can redraw
            // before the next capture.
            Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }).WaitForExit();
            Thread.Sleep(300);
        }

        [Fact]
        public void TheMainWindowsCommandWritesTheModelFileAndStartsSoltaBesideItself()
        {
            var dir = Application.StartupPath;
            var fake = Path.Combine(dir, "SoltaBex.exe");
            var model = Path.Combine(dir, "ZK-1_0.txt");
            var started = Path.Combine(SdtFiles.NewDir(), "started");
            // Stands in for SoltaBex.exe beside the program: it records its folder and argument.
            File.WriteAllText(fake, "#!/bin/sh\necho \"$PWD|$1\" > " + started + "\n");
            Process.Start("chmod", "+x \"" + fake + "\"").WaitForExit();
            try
            {
                var main = new PRINEVEXMain(SdtFiles.Write(".SDS"));
                main.Show();
                main.Ctrller.JudgeWave(2);
                Views.Get<ToolStripMenuItem>(main, "tsm3DModel").PerformClick();
                // The loop polls up to 40 times at 100 ms, four seconds in all, for the started
                // file to appear.
                for (var i = 0; i < 40 && !File.Exists(started); i++)
                    Thread.Sleep(100);
                main.Close();

                // The process must run in the program's folder, with the bare model file name as
                // its argument.
                Assert.Equal(dir + "|ZK-1_0.txt", File.ReadAllText(started).Trim());
                var data = new ModelData(model);
                Assert.Equal(SdtFiles.Points, data.data.Count);
                Assert.Equal(0.3f, data.data[2].depth, 3);
                // Wall distances in mm per section, X first: section X' lies 10 samples further.
                Assert.Equal(main.Ctrller.ListSectData[0].Points.Count, data.data.Count);
                Assert.InRange(data.data[0].x1Range - data.data[0].xRange, 3, 5);
            }
            finally
            {
                // Both files sit in the program's folder, so they are deleted even when an
                // assertion fails.
                File.Delete(fake);
                File.Delete(model);
            }
        }

        /// <summary>
        /// Runs body while SoltaBex shows a model of 40 points step metres apart, once its wall is
        /// drawn; body gets the process and where the wall lies.
        /// </summary>
        private static void WithSolta(double step, Action<Process, int[]> body)
        {
            var file = Path.Combine(SdtFiles.NewDir(), "ZK-1_0.txt");
            // Each line holds i, the depth i * step, then four more values, the first rising and
            // the last falling; i = 1 at step 0.1 gives "1,0.100,451,460,430,454,".
            File.WriteAllLines(file, Enumerable.Range(1, 40).Select(i => $"{i},{i * step:F3},{450 + i},{460},{430},{455 - i},"));
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SoltaBex.exe");
            using (var solta = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{file}\"") { UseShellExecute = false }))
                try
                {
                    int[] drawn = null;
                    // The loop takes up to 60 captures 250 ms apart, fifteen seconds, until at
                    // least 1000 sampled pixels of wall colour appear.
                    for (var i = 0; i < 60 && (drawn == null || drawn[2] < 1000); i++)
                    {
                        Thread.Sleep(250);
                        drawn = ModelOnScreen();
                    }
                    Assert.InRange(drawn[2], 1000, int.MaxValue);
                    body(solta, drawn);
                }
                finally
                {
                    // Kill ends SoltaBex even when body fails, so its window cannot spoil the next
                    // test's captures.
                    solta.Kill();
                }
        }

        [Fact]
        public void SoltaBexDrawsTheModelAndTheWheelZoomsAndDragRotates()
        {
            WithSolta(0.1, (solta, drawn) =>
            {
                var middle = (drawn[0] + drawn[1]) / 2;
                // Ten wheel-down clicks over the model's middle must shrink its width to at most
                // three quarters, while at least one column stays visible.
                Xdotool($"mousemove {middle} 400");
                for (var i = 0; i < 10; i++)
                    Xdotool("click 5");
                var zoomed = ModelOnScreen();
                Assert.InRange(zoomed[1] - zoomed[0], 1, (drawn[1] - drawn[0]) * 3 / 4);

                // A left-button drag of 120 pixels to the right must change where the wall lies or
                // how much of it shows.
                Xdotool($"mousemove {middle} 400 mousedown 1 mousemove {middle + 40} 400 mousemove {middle + 80} 400 mousemove {middle + 120} 400 mouseup 1");
                var turned = ModelOnScreen();
                Assert.NotEqual(zoomed, turned);
                Assert.False(solta.HasExited);
            });
        }

        /// <summary>Dark pixels left of SoltaBex's model, where its depth ruler stands.</summary>
        private static int RulerInk(double step)
        {
            var ink = 0;
            WithSolta(step, (solta, drawn) =>
            {
                // The extra half second allows the ruler to finish drawing after the wall.
                Thread.Sleep(500);
                var screen = Screen.PrimaryScreen.Bounds;
                using (var bmp = new Bitmap(screen.Width, screen.Height))
                {
                    using (var g = Graphics.FromImage(bmp))
                        g.CopyFromScreen(0, 0, 0, 0, screen.Size);
                    // The band runs from 200 to 40 pixels left of the wall and 20 pixels past its
                    // top and bottom; Math.Max keeps x on the screen when the wall is near the
                    // left edge.
                    for (var x = Math.Max(0, drawn[0] - 200); x < drawn[0] - 40; x++)
                        for (var y = drawn[3] - 20; y < drawn[4] + 20; y++)
                            if (Views.Dark(bmp.GetPixel(x, y)))
                                ink++;
                }
            });
            return ink;
        }

        [Fact]
        public void SoltaBexRulesADepthThatIsNotARoundNumberAsOneThatIs()
        {
            // At step 0.1, the 40 points reach exactly 4 m, the round case the next check compares
            // against.
            var round = RulerInk(0.1);
            Assert.InRange(round, 300, int.MaxValue);
            // 4.321 m: ticks and labels down the ruler as for 4 m, not the zero mark alone.
            Assert.InRange(RulerInk(0.108025), round * 3 / 4, round * 4 / 3);
        }

        [Fact]
        public void AFileSoltaBexCannotReadShowsItsMessage()
        {
            var file = Path.Combine(SdtFiles.NewDir(), "bad_0.txt");
            // The third field is not a number, so SoltaBex cannot read the file.
            File.WriteAllText(file, "1,0.1,abc\n");
            // Program.Main is not public, so it is found and called through reflection, with the
            // file as its only argument, and must show one message naming that file.
            var main = typeof(ModelData).Assembly.GetType("SoltaBex.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            using (var answers = new ModalAnswers())
            {
                main.Invoke(null, new object[] { new[] { file } });
                Assert.StartsWith("三维模型文件读取失败：" + file, answers.Messages.Single());
            }
        }
    }
}
