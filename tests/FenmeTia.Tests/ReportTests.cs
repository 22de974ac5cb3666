/*
 * Checks the print setup form's own work: its edits are saved and shown again when it reopens, OK
 * is refused when no view is chosen, and the Word export writes one titled section per view.
 * OpenPrintSetup only boxes the controller and shows the form. Unlike the setup in PrintTests, it
 * leaves report.cfg alone, so only the first test, which deletes that file itself, fixes the
 * layout it starts from. Dialogs are answered and messages collected through ModalAnswers, and C
 * shortens the lookup of a named control.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using FenmeTia.sdtForm;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace FenmeTia.Tests
{
    public class ReportTests
    {
        private static PRINEVEXFrmPrint OpenPrintSetup(CSDTController ctrl)
        {
            object obj = ctrl;
            var frm = new PRINEVEXFrmPrint(ref obj);
            frm.Show();
            return frm;
        }

        private static T C<T>(Form frm, string name) => Views.Get<T>(frm, name);

        [Fact]
        public void PrintSetupSavesItsEditsAndShowsThemWhenOpenedAgain()
        {
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "report.cfg");   // the path the report code reads
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            using (var answers = new ModalAnswers())
            using (var frm = OpenPrintSetup(ctrl))
            {
                C<TextBox>(frm, "txtTitleData").Text = "成孔检测报告";
                C<ComboBox>(frm, "cbTitleSize").Text = "24";
                C<CheckBox>(frm, "cbPrintHeader").Checked = true;
                C<TextBox>(frm, "txtHeaderData").Text = "页眉文字";
                C<NumericUpDown>(frm, "numMarginLeft").Value = 25;
                C<CheckBox>(frm, "chkExportWaveList").Checked = true;
                // btnNewTabHead opens an input dialog. This handler types the head name into the
                // dialog's first text box and accepts it.
                answers.Forms.Enqueue(input =>
                {
                    input.Controls.OfType<TextBox>().First().Text = "我的表头";
                    input.AcceptButton.PerformClick();
                });
                C<Button>(frm, "btnNewTabHead").PerformClick();
                // The count after the first add is kept to show that the second add below changes
                // nothing.
                var heads = C<ComboBox>(frm, "cbTableHeadName").Items.Count;
                // A name that is there already selects that head instead of adding another.
                C<ComboBox>(frm, "cbTableHeadName").SelectedIndex = 0;
                answers.Forms.Enqueue(input =>
                {
                    input.Controls.OfType<TextBox>().First().Text = "我的表头";
                    input.AcceptButton.PerformClick();
                });
                C<Button>(frm, "btnNewTabHead").PerformClick();
                Assert.Equal(heads, C<ComboBox>(frm, "cbTableHeadName").Items.Count);
                Assert.Equal("我的表头", C<ComboBox>(frm, "cbTableHeadName").Text);
                // The field is edited after the head is chosen, and the reopened form must show it
                // again under that head.
                C<TextBox>(frm, "txtField11").Text = "孔号";
                // OK must close with DialogResult.OK and show no message. Whatever btnOk keeps
                // must outlive this form, because the second form reads it back.
                C<Button>(frm, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Empty(answers.Messages);
            }
            // A new form on the same controller must show every value set above, including the
            // head name entered through the dialog.
            using (var frm = OpenPrintSetup(ctrl))
            {
                Assert.Equal("成孔检测报告", C<TextBox>(frm, "txtTitleData").Text);
                Assert.Equal("24", C<ComboBox>(frm, "cbTitleSize").Text);
                Assert.Equal("页眉文字", C<TextBox>(frm, "txtHeaderData").Text);
                Assert.Equal(25, C<NumericUpDown>(frm, "numMarginLeft").Value);
                Assert.True(C<CheckBox>(frm, "chkExportWaveList").Checked);
                Assert.Equal("我的表头", C<ComboBox>(frm, "cbTableHeadName").Text);
                Assert.Equal("孔号", C<TextBox>(frm, "txtField11").Text);
            }
        }

        [Fact]
        public void PrintSetupRefusesALayoutWithNoContent()
        {
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            using (var answers = new ModalAnswers())
            using (var frm = OpenPrintSetup(ctrl))
            {
                // All four content choices are cleared, the hole-wall line included, so no layout
                // saved by an earlier test can leave one checked.
                foreach (var box in new[] { "chkExportWaveList", "chkExportDataTable", "chkExportGreyScale", "chkHoleWallLine" })
                    C<CheckBox>(frm, box).Checked = false;
                C<Button>(frm, "btnOk").PerformClick();
                // The refused OK leaves DialogResult at anything but OK, and exactly this one
                // message is shown.
                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                Assert.Equal(new[] { "波列图 数据表 影像图 孔壁线必须选择一个" }, answers.Messages);
            }
        }

        [Fact]
        public void ExportWordWritesATitledPagePerViewInItsHeadTable()
        {
            var ctrl = new CSDTController(SdtFiles.Write(".SDS"));
            ctrl.JudgeWave(2);
            var docx = Path.Combine(SdtFiles.NewDir(), "report.docx");
            using (var answers = new ModalAnswers())
            using (var frm = OpenPrintSetup(ctrl))
            {
                C<ComboBox>(frm, "cbTableHeadName").SelectedIndex = 0;
                foreach (var box in new[] { "chkExportWaveList", "chkExportDataTable", "chkExportGreyScale", "cbPrintHeader", "cbPrintFooter", "cbPrintPageNum" })
                    C<CheckBox>(frm, box).Checked = true;
                C<TextBox>(frm, "txtTitleData").Text = "成孔";
                C<TextBox>(frm, "txtHeaderData").Text = "页眉文字";
                C<TextBox>(frm, "txtFooterData").Text = "页脚文字";
                // This path is taken as the one chosen in the save dialog that ExportWordMode1
                // opens.
                answers.Files.Enqueue(docx);

                Assert.True(frm.ExportWordMode1());
                Assert.Equal(new[] { "打印到Word成功" }, answers.Messages);
            }
            using (var doc = WordprocessingDocument.Open(docx, false))
            {
                var body = doc.MainDocumentPart.Document.Body;
                // Empty paragraphs are dropped, leaving only the page titles, each made of the
                // title text followed by the view name.
                var titles = body.Elements<W.Paragraph>().Select(p => p.InnerText).Where(t => t != "").ToArray();
                Assert.Equal(new[] { "成孔波列图", "成孔数据表", "成孔影像图" }, titles);
                var tables = body.Elements<W.Table>().ToList();
                Assert.Equal(3, tables.Count);
                foreach (var table in tables)
                {
                    // Every view's page repeats the head table with its fields and holds exactly
                    // one picture; a Blip is the reference to one embedded image.
                    Assert.Contains("孔号：ZK-1", table.InnerText);
                    Assert.Contains("设计孔径：800mm", table.InnerText);
                    Assert.Single(table.Descendants<DocumentFormat.OpenXml.Drawing.Blip>());
                }
                // One section per view: each page after the first starts a new section.
                Assert.Equal(3, body.Descendants<W.SectionProperties>().Count());
                // A single header part and a single footer part serve all three sections.
                Assert.Equal("页眉文字", doc.MainDocumentPart.HeaderParts.Single().Header.InnerText);
                var footer = doc.MainDocumentPart.FooterParts.Single().Footer;
                Assert.StartsWith("页脚文字", footer.InnerText);
                // The footer carries its text and then a PAGE field, which Word fills with the
                // page number.
                Assert.Contains(footer.Descendants<W.SimpleField>(), f => f.Instruction.Value.Trim() == "PAGE");
            }
        }
    }
}
