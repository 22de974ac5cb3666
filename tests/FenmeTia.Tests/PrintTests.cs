/*
 * Drives the print setup form end to end: each test builds the form with every view checked, then
 * prints to a preview, sends pages to a PDF queue, or exports bitmaps. Results are checked by
 * counting dark pixels in page regions or by reading the files written. PrintSetup deletes
 * report.cfg first, so every test starts from the built-in layout and the view types it passes.
 * Dialogs the form opens are answered through ModalAnswers: handlers queued on Forms act on the
 * dialog, paths queued on Files are taken as the chosen file, and Messages collects the texts
 * shown.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FenmeTia.sdtForm;
using FenmeTia.sdtReport;
using Xunit;

namespace FenmeTia.Tests
{
    public class PrintTests
    {
        /// <summary>The print setup as the main window builds it, with every view chosen.</summary>
        private static PRINEVEXFrmPrint PrintSetup(string file, int waveViewType = 0, int greyViewType = 0)
        {
            // Start from the built-in layout, not one that another test saved.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "report.cfg");   // the path the report code reads
            var ctrl = new CSDTController(file);
            ctrl.JudgeWave(2);
            // The form constructor takes the controller by ref as an object, so it is boxed into a
            // local first.
            object obj = ctrl;
            var frm = new PRINEVEXFrmPrint(ref obj);
            // The form is shown before any control is set, so the settings are made on a live
            // form.
            frm.Show();
            // Index 0 selects the first table head, whose table the preview test looks for between
            // y 110 and 210.
            Views.Get<ComboBox>(frm, "cbTableHeadName").SelectedIndex = 0;
            foreach (var box in new[] { "chkExportWaveList", "chkExportDataTable", "chkExportGreyScale", "cbPrintHeader", "cbPrintPageNum" })
                Views.Get<CheckBox>(frm, box).Checked = true;
            Views.Get<TextBox>(frm, "txtHeaderData").Text = "页眉文字";
            Views.Get<ComboBox>(frm, "cbViewType").SelectedIndex = waveViewType;
            Views.Get<ComboBox>(frm, "cbGreyType").SelectedIndex = greyViewType;
            return frm;
        }

        /// <summary>
        /// Counts the pixels that Views.Dark accepts inside area, with the right and bottom edges
        /// excluded. An area reaching past the bitmap makes GetPixel throw, so every region is kept
        /// within the 794 by 1123 page.
        /// </summary>
        private static int DarkIn(Bitmap page, Rectangle area)
        {
            var n = 0;
            for (var x = area.Left; x < area.Right; x++)
                for (var y = area.Top; y < area.Bottom; y++)
                    if (Views.Dark(page.GetPixel(x, y)))
                        n++;
            return n;
        }

        [Fact]
        public void PrintPreviewShowsAnA4PagePerViewWithTitleHeaderAndPageNumber()
        {
            // Both arrays are filled inside the dialog handler and checked after the form is
            // disposed. If no preview opened they stay null, and the asserts below then throw.
            PreviewPageInfo[] pages = null, printedAfterWheel = null;
            using (var answers = new ModalAnswers())
            using (var frm = PrintSetup(SdtFiles.Write(".SDS")))
            {
                // PrintFunc(false) opens a preview dialog. This handler renders the dialog's
                // document twice through PreviewPrintController, which draws each page into an
                // image instead of sending it to a printer.
                answers.Forms.Enqueue(preview =>
                {
                    var doc = ((PrintPreviewDialog)preview).Document;
                    var controller = new PreviewPrintController();
                    doc.PrintController = controller;
                    doc.Print();
                    pages = controller.GetPreviewPageInfo();
                    // Turning the preview's pages with the wheel, then printing from the preview,
                    // still prints from the first page.
                    typeof(Control).GetMethod("OnMouseWheel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(((PrintPreviewDialog)preview).PrintPreviewControl, new object[] { new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120) });
                    // A wheel delta of -120 is one notch down, which moves the preview from page 0
                    // to page 1 of the three.
                    Assert.Equal(1, ((PrintPreviewDialog)preview).PrintPreviewControl.StartPage);
                    controller = new PreviewPrintController();
                    doc.PrintController = controller;
                    doc.Print();
                    printedAfterWheel = controller.GetPreviewPageInfo();
                    preview.Close();
                });
                frm.PrintFunc(false);
                Assert.Empty(answers.Messages);
            }
            Assert.Equal(3, pages.Length);
            Assert.Equal(3, printedAfterWheel.Length);
            // Equal dark counts on both first pages show that the second print began at page one,
            // not at the page the wheel turned to.
            Assert.Equal(DarkIn((Bitmap)pages[0].Image, new Rectangle(0, 0, 794, 1123)), DarkIn((Bitmap)printedAfterWheel[0].Image, new Rectangle(0, 0, 794, 1123)));
            foreach (var page in pages.Select(p => (Bitmap)p.Image))
            {
                // 794 by 1123 pixels is A4 at 96 dpi: 8.27 in × 96 ≈ 794 and 11.69 in × 96 ≈ 1123.
                Assert.Equal(new Size(794, 1123), page.Size);
                // Each band is checked only for a minimum of ink, so text can shift a little
                // within it without failing the test.
                Assert.InRange(DarkIn(page, new Rectangle(300, 55, 200, 20)), 20, int.MaxValue);   // header
                Assert.InRange(DarkIn(page, new Rectangle(300, 75, 200, 30)), 50, int.MaxValue);   // title
                Assert.InRange(DarkIn(page, new Rectangle(90, 110, 600, 100)), 500, int.MaxValue); // head table
                Assert.InRange(DarkIn(page, new Rectangle(380, 1050, 40, 30)), 5, int.MaxValue);   // page number
            }
        }

        [Fact]
        public void PrintSendsThePagesToThePdfQueue()
        {
            // cups-pdf writes into the PDF folder of the printing user's home as the system knows it.
            var pdfDir = Path.Combine(Environment.UserName == "root" ? "/root" : Environment.GetEnvironmentVariable("HOME"), "PDF");
            // PDFs already in the folder are remembered, so only a file made by this run counts.
            var before = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf") : new string[0];
            using (var answers = new ModalAnswers())
            using (var frm = PrintSetup(SdtFiles.Write(".SDS")))
            {
                // The print dialog is accepted as it opens, so the pages go to its default
                // printer, which this test expects to be the PDF queue.
                answers.Forms.Enqueue(dialog => dialog.AcceptButton.PerformClick());
                frm.PrintFunc(true);
                Assert.Empty(answers.Messages);
            }
            string[] added = new string[0];
            // Polls for up to 120 × 250 ms = 30 s. Only new PDFs over 10000 bytes count, so a
            // small or empty file in the folder is not taken as the output.
            for (var i = 0; i < 120 && added.Length == 0; i++)
            {
                Thread.Sleep(250);
                if (Directory.Exists(pdfDir))
                    added = Directory.GetFiles(pdfDir, "*.pdf").Except(before).Where(f => new FileInfo(f).Length > 10000).ToArray();
            }
            var pdf = Assert.Single(added);
            Thread.Sleep(500);
            // Every PDF file begins with the %PDF marker. The file is over 10000 bytes, so taking
            // 8 characters cannot run past its end.
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 8));
        }

        [Fact]
        public void ExportPicturesWritesOneBitmapPerPageAndViewsSplitByDepthPerPage()
        {
            // A fresh folder, so the file list below holds only this export's pages.
            var dir = SdtFiles.NewDir();
            using (var answers = new ModalAnswers())
            // 119 points, 11.9 m: wave list at 5 m a page, grey image at 10 m, table at 38 rows.
            using (var frm = PrintSetup(SdtFiles.Write(".SDS", points: 119), 1, 2))
            {
                // The chosen path gives the base name zk1. Each page is written beside it as the
                // base, then the view name, then " - " and a number.
                answers.Files.Enqueue(Path.Combine(dir, "zk1.bmp"));
                Assert.True(frm.ExportPicMode());
                Assert.Equal(new[] { "导出图片成功" }, answers.Messages);
            }
            var names = Pages(dir).Select(Path.GetFileName).ToArray();
            // Page counts for the 11.9 m file: the wave list needs 3 pages at 5 m each, the table
            // needs 4 (119 / 38 rounds up), and the grey image needs 2 at 10 m each. Numbering
            // runs on across the views from 1 to 9.
            Assert.Equal(new[]
            {
                "zk1波列图 - 1.bmp", "zk1波列图 - 2.bmp", "zk1波列图 - 3.bmp",
                "zk1数据表 - 4.bmp", "zk1数据表 - 5.bmp", "zk1数据表 - 6.bmp", "zk1数据表 - 7.bmp",
                "zk1影像图 - 8.bmp", "zk1影像图 - 9.bmp"
            }, names);
            using (var page = new Bitmap(Path.Combine(dir, names[0])))
            {
                Assert.Equal(new Size(794, 1123), page.Size);
                // BMP files start with the two bytes BM.
                Assert.Equal("BM", File.ReadAllText(Path.Combine(dir, names[0])).Substring(0, 2));
            }
        }

        /// <summary>
        /// Sorts by the number after the last dash, so page 10 follows page 9 rather than page 1.
        /// int.Parse accepts the space left before the number, and a file without such a number
        /// makes it throw.
        /// </summary>
        private static string[] Pages(string dir) =>
            Directory.GetFiles(dir).OrderBy(n => int.Parse(n.Split('-').Last().Split('.')[0])).ToArray();

        [Fact]
        public void OneReportExportsTheSamePicturesAgain()
        {
            using (var answers = new ModalAnswers())
            using (var frm = PrintSetup(SdtFiles.Write(".SDS", points: 119), 1, 2))
            {
                answers.Files.Enqueue(Path.Combine(SdtFiles.NewDir(), "zk1.bmp"));
                Assert.True(frm.ExportPicMode());
                // The report is built from the form's _layoutArgs only after an export through the
                // form has run.
                var report = new CSDTReport(Views.Get<CReportLayoutArgs>(frm, "_layoutArgs"), frm.Ctrller);
                var first = SdtFiles.NewDir();
                var second = SdtFiles.NewDir();
                Assert.True(report.ExportPicMode1(Path.Combine(first, "zk1")));
                Assert.True(report.ExportPicMode1(Path.Combine(second, "zk1")));
                Assert.NotEmpty(Pages(first));
                // Two exports from one report into separate folders must match byte for byte, so
                // the second run draws the same pages as the first. Pages orders both lists by
                // number, so the files pair up.
                Assert.Equal(Pages(first).Select(File.ReadAllBytes), Pages(second).Select(File.ReadAllBytes));
            }
        }
    }
}
