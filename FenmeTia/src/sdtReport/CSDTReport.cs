/*
 * Turns borehole section test data from a CSDTController into paged reports. The output can be
 * print or preview pages, BMP or EMF images, or Word documents built with Xceed DocX. calPageCount
 * picks the sections into _sectList, computes _minDepth and fills _dataSeq with one page-kind code
 * per page (1 curve, 2 wave list, 3 data table, 4 grey image), and it resets the per-kind page
 * counters. Each output path walks _dataSeq, calls the drawing routine for the kind, then advances
 * that kind's counter, so the next page of the same kind draws the next section group or depth
 * window. The drawing routines read the shared _drawRect, which printGeneralHeader or the Word
 * helpers set beforehand. The Word paths render each page body into a temporary EMF or BMP and
 * place it in a table under the header rows, converting layout pixels to points with factors
 * derived from the screen DPI read at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using Xceed.Document.NET;
using Xceed.Words.NET;
using FenmeTia.Algorithm;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;
using BorderStyle = Xceed.Document.NET.BorderStyle;

namespace FenmeTia.sdtReport
{
    public class CSDTReport
    {
       

        /// <summary>
        /// Fixed unit relations used as references: 25.4 mm and 72 pt per inch.
        /// </summary>
        public float _mmPerInch = 25.4f;
        //（1Inch = 25.4mm = 72pt）
        public float _ptPerInch = 72f;
       
        /// <summary>
        /// Reciprocal pair: 25.4 / 72 ≈ 0.352778 mm per point and 72 / 25.4 ≈ 2.83465 points per
        /// mm.
        /// </summary>
        public float _mmPerPt = 0.352778f;
        public float _ptPerMm = 2.83465f;
        //Inch = 25.4mm = 72pt = 96*设置的缩放倍数。
        //DPI = (像素/英寸) = 96/inch
        //比例 Inch = 25.4mm = 72pt = 96像素
        //1pt =96/72=1.3333
        //pt&px：1pt=1.333px

        public float _pixelPerInch = 96f;
        /// <summary>
        /// Starts at the 96 dpi value 25.4 / 96 ≈ 0.2645 mm per pixel. initFactor overwrites this
        /// field, _pixelPerInch, _pixelPerPt and _ptPerPixel from the measured DPI before each Word
        /// export.
        /// </summary>
        public float _mmPerPixel = 0.2645f;
        //Pixels = (96/2.54) * cm 
        //(96pixels = 1inch 2.54cm )
        //新公式：
        //DPI = pixesls/inch = 96/inch
        //1mm = 3.78 pixels
        //1pixel = 0.264583mm

        public float _pixelPerPt = 1;

        /// <summary>
        /// Converts layout pixels to DocX points in setPageMargin and wordMode1EditTableHead. 0.75
        /// is 72 / 96. _factorBlod multiplies the title size when wordMode1EditTableHeadEx reserves
        /// room for the bold title.
        /// </summary>
        public float _ptPerPixel = 0.75f;
        //设置像素为pt
        public float _factorBlod = 1.5f;

        /// <summary>
        /// Paper size, margins, header, footer, title, page-number style, table-head rows, view
        /// types and the page kinds to show. Every drawing and export routine reads it, and several
        /// write to it (ViewTypeIndex, WavePerPageIndex, margins, headItemVal), so its state
        /// carries over between calls.
        /// </summary>
        public CReportLayoutArgs LayoutArgs;

        /// <summary>
        /// Index of the page being produced. For printing it is the next page
        /// printDocument_PrintPage draws, and it wraps to 0 after the last page. The Word loops set
        /// it each iteration, and the mode-8 helpers start it at -1 and pre-increment it.
        /// </summary>
        private int _curPageIndex = 0;
        /// <summary>
        /// Print objects created by the layout constructors; the preview dialog and print dialog
        /// both drive _printDoc, whose PrintPage handler draws from _dataSeq.
        /// </summary>
        private PrintDocument _printDoc;
        private printPreviewDlg _printPrevDlg;
        private PrintDialog _printDlg;
        private PageSetupDialog _pageSetDlg;
        private PageSettings _pageSetting;
        /// <summary>
        /// Total pages from the last page count; after calPageCount it equals _dataSeq.Count.
        /// </summary>
        private int _pageCount;
        /// <summary>
        /// _dataSeq[i] is the kind of page i (1 curve, 2 wave list, 3 data table, 4 grey or
        /// hole-wall image). The order is all curve pages, then wave lists, then tables, then
        /// images.
        /// </summary>
        private List<int> _dataSeq;

        /// <summary>
        /// Number of entries in _sectList, the section count used by getWavePageCnt.
        /// </summary>
        private int _sectCnt = 0;
        private int _everPageSectCnt = 3;
        /// <summary>
        /// Number of RowHeight units the printed header table occupies, whatever the number of
        /// header rows.
        /// </summary>
        private int _maxHeadRow = 4;

        /// <summary>
        /// Current page within the data-table pages and the number of table pages. calPageCount
        /// sets the count from the current section's point count.
        /// </summary>
        private int _curDataTableIndex = 0;
        private int _curDataTableCount = 0;
        /// <summary>
        /// Row slots per table page; drawDataTable uses two of them for the two-line column header,
        /// leaving 38 data rows.
        /// </summary>
        private int _everPageTableColumn = 40;
        private int _curSectItemCnt = 5;
        private float _curTabItemHeight = 0;

        /// <summary>
        /// Per-kind page counters. Each counts how many pages of its kind have been drawn, and the
        /// drawing routine derives from it which section group and which depth window the page
        /// shows.
        /// </summary>
        private int _curWaveListIndex = 0;
        private int _curGreyViewIndex = 0;
        private int _curHoleWallIndex = 0;
        private int _curAnaViewIndex = 0;
        /// <summary>
        /// Page index within its kind, set by wordMode1EditTableHeadEx from the counter that
        /// matches the datatype argument.
        /// </summary>
        private int _curAnaViewIndexTMP = 0;//目的是用于断面开启时计算

        /// <summary>
        /// Source of section data, points and job settings. The multi-file exports replace it with
        /// a new controller for each data file.
        /// </summary>
        private CSDTController _controller;
        /// <summary>
        /// Sections to draw. calPageCount stores SectNo values and the drawing loops match them
        /// against SectInfo.SectNo; the mode-8 helpers store list positions of enabled sections
        /// instead.
        /// </summary>
        private List<int> _sectList;
        /// <summary>
        /// Suffix for the page kind, appended to the printed title and to exported image file
        /// names.
        /// </summary>
        private string _headerTextSuffix;
        /// <summary>
        /// Smallest starting depth of the enabled sections, in millimetres (the drawing code
        /// multiplies it by 0.001 to get metres); 0 when showNothing is set.
        /// </summary>
        private float _minDepth;
        /// <summary>
        /// Preview zoom, cycled 1, 1.5, 2 by double clicks.
        /// </summary>
        private double _zoomFactor = 1;
        /// <summary>
        /// Vertical screen DPI measured by getDpi; feeds initFactor and the millimetre constructor.
        /// </summary>
        private float _dpi;
        /// <summary>
        /// Region for the page body. printGeneralHeader sets it below the header table when drawing
        /// full pages; the Word helpers set it to an origin-based rectangle sized to the image.
        /// </summary>
        private RectangleF _drawRect;

#region 导出图片格式报告       
        //1模式
        /// <summary>
        /// 导出图片模式1
        /// 将所有数据分页截图为图片
        /// 所有数据分别以指定文件名和_n组合成文件名存储
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ExportPicMode1(string fileName)
        {
            // Recounting first resets every page counter and rebuilds _dataSeq, so the export
            // starts from the first section group even after an earlier print or export.
            calPageCount();

            // With zoom 1 each bitmap is exactly LayoutArgs.PaperWidth × PaperHeight pixels, and
            // all margins and sizes are used unscaled.
            int zoom = 1;
            Image pic;
            Graphics graph;

            // Progress form ranges from 0 to the page count and is advanced after each saved page.
            PRINEVEXFrmProgress frmPrg = new PRINEVEXFrmProgress(0, _pageCount, 0);
            frmPrg.Show();

            for (int i = 0; i < _pageCount; i++)
            {
                // A new 24-bit bitmap per page; it is cleared to white below because a new bitmap
                // starts with no white background.
                pic = new Bitmap(LayoutArgs.PaperWidth * zoom, LayoutArgs.PaperHeight * zoom, PixelFormat.Format24bppRgb);

                graph = Graphics.FromImage(pic);
                graph.PageUnit = GraphicsUnit.Pixel;
                graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graph.Clear(Color.White);

                // The header is drawn for every kind. printGeneralHeader has to run before each
                // body routine because it sets _drawRect, which the body routines use as their
                // drawing area.
                printReportHeader(ref graph, zoom);
                // Each case draws the body for its kind and then advances that kind's counter. The
                // next page of the same kind then moves to the next section group or depth window.
                switch (_dataSeq[i])
                {
                    case 1:
                        _headerTextSuffix = "曲线图";
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        printSDTSummary(ref graph, zoom);
                        _curAnaViewIndex++;
                        break;
                    case 2:
                        _headerTextSuffix = "波列图";
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        // ViewTypeIndex has to be set before drawWaveList because getMperPage
                        // reads it to choose the metres shown per page.
                        LayoutArgs.ViewTypeIndex = LayoutArgs.WaveViewTypeIndex;
                        drawWaveList(ref graph, zoom, 0);
                        _curWaveListIndex++;
                        break;
                    case 3:
                        _headerTextSuffix = "数据表";
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        drawDataTable(ref graph, zoom);
                        _curDataTableIndex++;
                        break;
                    case 4:
                        _headerTextSuffix = "影像图";
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        LayoutArgs.ViewTypeIndex = LayoutArgs.GreyViewTypeIndex;
                        drawGreyPic(ref graph, zoom);
                        _curGreyViewIndex++;
                        break;
                }
                printReportFooter(ref graph, zoom);
                printReportPage(ref graph, i + 1, zoom);

                // File name is the given prefix, the kind suffix, " - ", the 1-based page number
                // and ".bmp". Page 3 of a curve section is "<prefix>曲线图 - 3.bmp".
                pic.Save(fileName + _headerTextSuffix + " - " + (i + 1) + ".bmp", ImageFormat.Bmp);

                // Graphics and bitmap are released each page so a long report does not keep every
                // page's bitmap in memory.
                graph.Dispose();
                pic.Dispose();

                frmPrg.SetProgressBarPos(i + 1);
                frmPrg.Update();
            }

            frmPrg.Close();
            return true;
        }

        /// <summary>
        /// 导出图片模式二
        /// 将所有数据分页存为emf
        /// 所有数据分别以指定文件名和_n组合成文件名存储
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ExportPicModel2(string fileName)
        {
            // Same page walk as ExportPicMode1, but each page is recorded as an EMF vector file
            // instead of a bitmap.
            calPageCount();

            PRINEVEXFrmProgress frmPrg = new PRINEVEXFrmProgress(0, _pageCount, 0);
            frmPrg.Show();

            for (int pageIdx = 0; pageIdx < _pageCount; pageIdx++)
            {
                int zoom = 1;
                // The bitmap only supplies a reference device context and the frame size for the
                // metafile; nothing is drawn into it.
                Image img = new Bitmap(LayoutArgs.PaperWidth * zoom, LayoutArgs.PaperHeight * zoom, PixelFormat.Format24bppRgb);
                Graphics graph;
                Metafile metafile;

                // Every case repeats the same setup. It builds the metafile from the bitmap's HDC,
                // releases the HDC, disposes the bitmap Graphics, and draws into a Graphics opened
                // on the metafile.
                switch (_dataSeq[pageIdx])
                {
                    case 1:
                        _headerTextSuffix = "曲线图";
                        graph = Graphics.FromImage(img);
                        string fname = fileName + _headerTextSuffix + " - " + (pageIdx + 1) + ".emf";

                        RectangleF rec = new RectangleF(0, 0, img.Width, img.Height);
                        // The frame rectangle in pixels matches the bitmap, so the recorded page
                        // has the paper's pixel size.
                        metafile = new Metafile(fname, graph.GetHdc(), rec, MetafileFrameUnit.Pixel);
                        // The HDC obtained from GetHdc has to be released before the Graphics is
                        // disposed or used again.
                        graph.ReleaseHdc();
                        graph.Dispose();
                        graph = Graphics.FromImage(metafile);

                        graph.Clear(Color.White);
                        printReportHeader(ref graph, zoom);
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        printSDTSummary(ref graph, zoom);
                        _curAnaViewIndex++;
                        break;
                    case 2:
                        _headerTextSuffix = "波列图";
                        graph = Graphics.FromImage(img);
                        string fname2 = fileName + _headerTextSuffix + " - " + (pageIdx + 1) + ".emf";

                        RectangleF rec2 = new RectangleF(0, 0, img.Width, img.Height);
                        metafile = new Metafile(fname2, graph.GetHdc(), rec2, MetafileFrameUnit.Pixel);
                        graph.ReleaseHdc();
                        graph.Dispose();
                        graph = Graphics.FromImage(metafile);

                        graph.Clear(Color.White);
                        printReportHeader(ref graph, zoom);
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        LayoutArgs.ViewTypeIndex = LayoutArgs.WaveViewTypeIndex;
                        drawWaveList(ref graph, zoom);
                        _curWaveListIndex++;
                        break;
                    case 3:
                        _headerTextSuffix = "数据表";
                        graph = Graphics.FromImage(img);
                        string fname3 = fileName + _headerTextSuffix + " - " + (pageIdx + 1) + ".emf";

                        RectangleF rec3 = new RectangleF(0, 0, img.Width, img.Height);
                        metafile = new Metafile(fname3, graph.GetHdc(), rec3, MetafileFrameUnit.Pixel);
                        graph.ReleaseHdc();
                        graph.Dispose();
                        graph = Graphics.FromImage(metafile);

                        graph.Clear(Color.White);
                        printReportHeader(ref graph, zoom);
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        drawDataTable(ref graph, zoom);
                        _curDataTableIndex++;
                        break;
                    case 4:
                        _headerTextSuffix = "影像图";
                        graph = Graphics.FromImage(img);
                        string fname4 = fileName + _headerTextSuffix + " - " + (pageIdx + 1) + ".emf";

                        RectangleF rec4 = new RectangleF(0, 0, img.Width, img.Height);
                        metafile = new Metafile(fname4, graph.GetHdc(), rec4, MetafileFrameUnit.Pixel);
                        graph.ReleaseHdc();
                        graph.Dispose();
                        graph = Graphics.FromImage(metafile);

                        graph.Clear(Color.White);
                        // Only the grey-image page sets pixel units and high-quality pixel offset
                        // on the metafile Graphics.
                        graph.PageUnit = GraphicsUnit.Pixel;
                        graph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        printReportHeader(ref graph, zoom);
                        printReportTitle(ref graph, zoom);
                        printGeneralHeader(ref graph, zoom);
                        LayoutArgs.ViewTypeIndex = LayoutArgs.GreyViewTypeIndex;
                        drawGreyPic(ref graph, zoom);
                        _curGreyViewIndex++;
                        break;
                    // An unknown page kind still produces a blank white EMF, named with whatever
                    // suffix the previous page left.
                    default:
                        graph = Graphics.FromImage(img);
                        string fname5 = fileName + _headerTextSuffix + " - " + (pageIdx + 1) + ".emf";

                        RectangleF rec5 = new RectangleF(0, 0, img.Width, img.Height);
                        metafile = new Metafile(fname5, graph.GetHdc(), rec5, MetafileFrameUnit.Pixel);
                        graph.ReleaseHdc();
                        graph.Dispose();
                        graph = Graphics.FromImage(metafile);

                        graph.Clear(Color.White);
                        break;
                }
                printReportFooter(ref graph, zoom);
                printReportPage(ref graph, pageIdx + 1, zoom);

                // Disposing the metafile Graphics and then the metafile completes the EMF file on
                // disk. The bitmap is disposed last.
                graph.Save();
                graph.Dispose();
                metafile.Dispose();
                img.Dispose();
                frmPrg.SetProgressBarPos(pageIdx + 1);
                frmPrg.Update();
            }
            frmPrg.Close();

            return true;
        }

#endregion
#region 导出Word格式报告


        private void initFactor(float dpi)
        {
            // Runs at the start of each Word export with _dpi from getDpi, so point conversions
            // follow the current screen scaling.
            _pixelPerInch = dpi;
            // Millimetres per pixel, points per pixel and the reverse, all derived from the
            // measured DPI. For example, at 96 dpi _ptPerPixel is 0.75.
            _mmPerPixel = 25.4f / dpi;
            // At 96 dpi this gives 1.333 pixels per point; at 120 dpi it gives 1.667 pixels per
            // point and 0.6 points per pixel.
            _pixelPerPt = dpi / 72f;
            _ptPerPixel = 72f / dpi;
        }
        //WORD新公式：
        //Inch = 25.4mm = 72pt = 96*设置的缩放倍数。 
        //DPI = (像素/英寸) = 96/inch
        //比例 Inch = 25.4mm = 72pt = 96像素
        //1pt =96/72=1.3333
        //1mm=3.7795275像素

        /// <summary>
        /// 导出word格式文档报告
        /// 导出的是测试数据报告，可选择导出测试的所有数据组
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="mode">为0时显示进度窗口</param>
        /// <returns></returns>
        public bool ExportWordMode1_Do(string fileName, int mode)
        {
            bool res = false;
            // Factors are set before any size is converted to points, and the page count is
            // rebuilt so counters start at zero.
            initFactor(_dpi);
            calPageCount();


            // The progress form is always created but shown only when mode is 0; the finally block
            // closes it either way.
            PRINEVEXFrmProgress frmPrg = new PRINEVEXFrmProgress(0, _pageCount, 0);
            if (mode == 0)
            {
                frmPrg.Show();
            }

            try
            {
                // The document is built in memory and written to fileName by Save at the end.
                DocX document = DocX.Create(fileName, DocumentTypes.Document);

                // Margins, header, footer and page-number field are set once for the whole
                // document.
                insertHeaderFooter(document);

                for (int i = 0; i < _pageCount; i++)
                {
                    _curPageIndex = i;
                    frmPrg.SetProgressBarPos(i + 1);

                    // Each case adds a title paragraph made of the layout title plus the kind
                    // suffix, then the table and image for that kind, then advances that kind's
                    // counter.
                    switch (_dataSeq[_curPageIndex])
                    {
                        case 1:
                            insertTitle(document, LayoutArgs.Title.Text.Trim() + "曲线图");
                            wordMode1PSTSummary(document);
                            _curAnaViewIndex++;
                            break;
                        case 2:
                            insertTitle(document, LayoutArgs.Title.Text.Trim() + "波列图");
                            LayoutArgs.ViewTypeIndex = LayoutArgs.WaveViewTypeIndex;
                            wordMode1WaveList(document);
                            _curWaveListIndex++;
                            break;
                        case 3:
                            insertTitle(document, LayoutArgs.Title.Text.Trim() + "数据表");
                            wordMode1DataTab(document);
                            _curDataTableIndex++;
                            break;
                        case 4:
                            insertTitle(document, LayoutArgs.Title.Text.Trim() + "影像图");
                            LayoutArgs.ViewTypeIndex = LayoutArgs.GreyViewTypeIndex;
                            wordMode1GreyPic(document);
                            _curGreyViewIndex++;
                            break;
                    }

                    // A section page break goes between pages but not after the last one, so no
                    // empty page ends the report.
                    if (i < _pageCount - 1)
                    {
                        document.InsertSectionPageBreak(true);
                    }
                }

                _curPageIndex = 0;

                // Ends the body with an empty 1 pt paragraph after the last page's table.
                document.InsertParagraph("").FontSize(1);
                document.Save();

                res = true;
              
            }
            catch (Exception e)
            {
                res = false;
                // Any failure while building or saving is shown in a message box and reported as
                // false.
                MessageBox.Show(e.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                frmPrg.Close();
            }

            // On success the file is opened with the program in CSDTGlobal.FileManager. The path
            // is quoted so a name with spaces stays one argument.
            if (res && File.Exists(fileName))
            {
                System.Diagnostics.Process.Start(CSDTGlobal.FileManager, "\"" + fileName + "\"");
            }

            return res;
        }

        /// <summary>
        /// 输出曲线图
        /// </summary>
        /// <param name="document"></param>
        /// <param name="test"></param>
        private void wordMode1PSTSummary(DocX document, bool test = false)
        {
            // Draws the curve summary into a temporary EMF sized to the space left under the
            // header rows, then hands it to wordMode1EditTableHead.
            SReportLayout Layout = LayoutArgs.Layout;

            float reportWidth = LayoutArgs.Layout.ReportWidth;
            // Body height is the report height less the title, the footer size and one RowHeight
            // per header row. Example: 1000 − 40 − 12 − 3 × 30 = 858 px.
            float reportHeight = LayoutArgs.Layout.ReportHeight - Layout.TitleHeight - LayoutArgs.Footer.Size - Layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;

            // _drawRect at the origin makes the body routine draw at the image's top-left instead
            // of at the page margins.
            _drawRect = new RectangleF(0, 0, reportWidth, reportHeight);

            Image img = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
            System.Drawing.Graphics imgGraph = System.Drawing.Graphics.FromImage(img);

            string emfFileName = createEmfPath("emf");

            // The frame is divided by the primary screen's scale factors. With ScaleX 1.25, an 800
            // px width becomes a 640 px frame.
            RectangleF rec = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
            Metafile metafile = new Metafile(emfFileName, imgGraph.GetHdc(), rec, MetafileFrameUnit.Pixel);
            imgGraph.ReleaseHdc();
            Graphics emfGraph = Graphics.FromImage(metafile);
            emfGraph.Clear(Color.White);

            emfGraph.PageUnit = GraphicsUnit.Pixel;
            emfGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            printSDTSummary(ref emfGraph, 1);

            // Thin border around the whole image, inset by one pixel.
            emfGraph.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, img.Width - 1, img.Height - 1);

            emfGraph.Save();
            emfGraph.Dispose();
            metafile.Dispose();

            imgGraph.Dispose();
            img.Dispose();
            // Bitmap and metafile handles are released and a collection is forced before the file
            // is read back into the document.
            GC.Collect();

            // Builds the header table and inserts the EMF into its last row.
            wordMode1EditTableHead(document, emfFileName, test);
        }

        /// <summary>
        /// 输出波列图
        /// </summary>
        /// <param name="document"></param>
        private void wordMode1WaveList(DocX document, bool test = false)
        {
            SReportLayout Layout = LayoutArgs.Layout;

            // Wave-list page for Word. WaveList_GreyDefinition picks vector output (0, EMF) or
            // raster output (1, BMP).
            float zoom = 1;

            float reportWidth = LayoutArgs.Layout.ReportWidth;
            float reportHeight = LayoutArgs.Layout.ReportHeight - Layout.TitleHeight - LayoutArgs.Footer.Size
                - Layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;

            _drawRect = new RectangleF(0, 0, reportWidth, reportHeight);

            Image img = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);

            string emfFileName = "";
            // The EMF branch records drawing commands into the temporary file; the BMP branch
            // draws into the bitmap and saves it.
            if (LayoutArgs.WaveList_GreyDefinition == 0)
            {
                emfFileName = createEmfPath("emf");

                Graphics imgGraph = Graphics.FromImage(img);

                RectangleF rec = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
                Metafile metafile = new Metafile(emfFileName, imgGraph.GetHdc(), rec, MetafileFrameUnit.Pixel);
                imgGraph.ReleaseHdc();
                Graphics emfGraph = Graphics.FromImage(metafile);
                emfGraph.Clear(Color.White);

                emfGraph.PageUnit = GraphicsUnit.Pixel;
                emfGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                // drawWaveList runs with its default type and zoom 1, using the _drawRect set
                // above.
                drawWaveList(ref emfGraph, zoom);

                emfGraph.Save();
                emfGraph.Dispose();
                metafile.Dispose();

                imgGraph.Dispose();
            }
            else if (LayoutArgs.WaveList_GreyDefinition == 1)
            {
                emfFileName = createEmfPath("bmp");

                Graphics imgGraph = Graphics.FromImage(img);
                // The bitmap is cleared to white before drawing, because otherwise the traces
                // would sit on the bitmap's blank background.
                imgGraph.Clear(Color.White);
                drawWaveList(ref imgGraph, zoom);
                img.Save(emfFileName);

                imgGraph.Dispose();
            }

            img.Dispose();
            GC.Collect();
            // Either file path goes to the same table builder.
            wordMode1EditTableHead(document, emfFileName, test);
        }

        /// <summary>
        /// 输出数据表
        /// </summary>
        /// <param name="document"></param>
        private void wordMode1DataTab(DocX document)
        {
            SReportLayout Layout = LayoutArgs.Layout;

            int zoom = 1;

            float reportWidth = LayoutArgs.Layout.ReportWidth;
            float reportHeight = LayoutArgs.Layout.ReportHeight - Layout.TitleHeight - LayoutArgs.Footer.Size
                - Layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;

            // Table pages use only 80% of the remaining height, so the picture row stays shorter
            // than on curve and wave pages.
            reportHeight = reportHeight * 0.8f;
            _drawRect = new RectangleF(0, 0, reportWidth * zoom, reportHeight * zoom);

            Image img = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
            Graphics imgGraph = Graphics.FromImage(img);

            string emfFileName = createEmfPath("emf");

            // Frame is one unit smaller than the scaled bitmap in each direction.
            RectangleF rec = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX - 1, _drawRect.Height / PrimaryScreen.ScaleY - 1);
            Metafile metafile = new Metafile(emfFileName, imgGraph.GetHdc(), rec, MetafileFrameUnit.Pixel);
            imgGraph.ReleaseHdc();
            Graphics emfGraph = Graphics.FromImage(metafile);
            emfGraph.Clear(Color.White);

            emfGraph.PageUnit = GraphicsUnit.Pixel;
            emfGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            // isPre false starts the table at x = 0 instead of the left margin, because the image
            // has no page margin.
            drawDataTable(ref emfGraph, zoom, false);

            emfGraph.Save();
            emfGraph.Dispose();
            metafile.Dispose();
            imgGraph.Dispose();
            img.Dispose();
            GC.Collect();

            wordMode1EditTableHead(document, emfFileName);
        }

        /// <summary>
        /// 输出影像图
        /// </summary>
        /// <param name="document"></param>
        private void wordMode1GreyPic(DocX document)
        {
            // Grey-image page for Word. Both settings produce a BMP at 80% of the remaining height
            // and differ only in pixel offset mode (high quality for 0, high speed for 1).
            SReportLayout Layout = LayoutArgs.Layout;

            float zoom = 1;

            float reportWidth = LayoutArgs.Layout.ReportWidth;
            float reportHeight = LayoutArgs.Layout.ReportHeight - Layout.TitleHeight
                - LayoutArgs.Footer.Size - Layout.RowHeight * LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem.Count;
            reportHeight = reportHeight * 0.8f;

            _drawRect = new RectangleF(0, 0, reportWidth * zoom, reportHeight * zoom);

            Image img = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);

            string emfFileName = "";
            if (LayoutArgs.WaveList_GreyDefinition == 0)
            {
                emfFileName = createEmfPath("bmp");

                Graphics imgGraph = Graphics.FromImage(img);
                imgGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                imgGraph.Clear(Color.White);
                // isPre false puts the summary table at the image's left edge instead of the page
                // margin.
                drawGreyPic(ref imgGraph, 1, false);
                img.Save(emfFileName);
                imgGraph.Dispose();
            }
            else if (LayoutArgs.WaveList_GreyDefinition == 1)
            {
                emfFileName = createEmfPath("bmp");
                Graphics imgGraph = Graphics.FromImage(img);
                imgGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
                imgGraph.Clear(Color.White);
                drawGreyPic(ref imgGraph, 1, false);
                img.Save(emfFileName);
                imgGraph.Dispose();
            }

            img.Dispose();
            GC.Collect();
            wordMode1EditTableHead(document, emfFileName);
        }

        //替换字符
        public string GetTableHeadStr(string head, string str = "")
        {
            // Maps a header label to the value shown beside it. Known labels read the controller's
            // job info, and locked parameters win when their islock flag is set. Any other label
            // returns str, the stored value.
            string dststr = "";
            if (head == "孔号")
            {
                dststr = _controller.PrjCfg.JobInfo.Namber.ToString();
            }
            else if (head == "孔径")
            {
                if (_controller.PrjCfg.JobInfo.TestType == 0)
                {
                    // Test type 0 shows one diameter and type 1 shows two, both rounded to whole
                    // millimetres. PileD 1200.4 and PileD2 800 give "1200mm" or "1200*800mm".
                    // Other types leave the value empty.
                    dststr = string.Format("{0:F0}mm", _controller.PrjCfg.JobInfo.PileD);
                }
                else if (_controller.PrjCfg.JobInfo.TestType == 1)
                {
                    dststr = string.Format("{0:F0}*{1:F0}mm", _controller.PrjCfg.JobInfo.PileD, _controller.PrjCfg.JobInfo.PileD2);
                }
            }
            else if (head == "设计深度")
            {
                // Two decimals plus metres: 35.5 becomes "35.50m".
                dststr = _controller.PrjCfg.JobInfo.HoleDepth.ToString("F2") + "m";
            }
            else if (head == "检测日期")
            {
                // A locked test date, when present, overrides the job's own test time.
                if (_controller.LockedParam.TestDate.islock)
                {
                    DateTime dubTime = (DateTime)_controller.LockedParam.TestDate.Item;
                    dststr = dubTime.ToString("yyyy年MM月dd日");
                }
                else
                {
                    dststr = _controller.PrjCfg.JobInfo.TestTime.ToString("yyyy年MM月dd日");
                }
            }
            else if (head == "灌注日期")
            {
                // The parsed starting value is replaced in both branches. The pour date shown is
                // one month before the test date, and AddMonths clamps to the month's last day, so
                // a 31st can become a 30th or earlier.
                DateTime dubTime = DateTime.ParseExact("1970-12-31", ConstantVal.TimeShort, System.Globalization.CultureInfo.CurrentCulture);
                if (_controller.LockedParam.TestDate.islock)
                {
                    DateTime testTime = (DateTime)_controller.LockedParam.TestDate.Item;
                    dubTime = testTime.AddMonths(-1);
                    dststr = dubTime.ToString("yyyy年MM月dd日");
                }
                else
                {
                    dubTime = _controller.PrjCfg.JobInfo.TestTime.AddMonths(-1);
                    dststr = dubTime.ToString("yyyy年MM月dd日");
                }
            }
            else if (head == "规范")
            {
                StandardNameList standardNameList = new StandardNameList();
                // The standard name is looked up in a new StandardNameList by JobInfo.Standard and
                // cast to string.
                int standardNO = _controller.PrjCfg.JobInfo.Standard;
                dststr = (string)standardNameList.ht[standardNO];
            }
            else if (head == "孔口标高")
            {
                dststr = _controller.PrjCfg.JobInfo.TopElevation.ToString("F2") + "m";
            }
            else if (head == "孔底标高")
            {
                dststr = _controller.PrjCfg.JobInfo.BottomElevation.ToString("F2") + "m";
            }
            else if (head == "仪器型号")
            {
                // Instrument model is a fixed text, not read from the data.
                dststr = "PRINEVEX";
            }
            else if (head == "检测人员")
            {
                // Tester, project name and company follow the same rule as the test date: the
                // locked value first, otherwise the job info.
                if (_controller.LockedParam.Tester.islock)
                {
                    dststr = (string)_controller.LockedParam.Tester.Item;
                }
                else
                {
                    dststr = _controller.PrjCfg.JobInfo.Person;
                }
            }
            else if (head == "工程名称")
            {
                if (_controller.LockedParam.PrjName.islock)
                {
                    dststr = (string)_controller.LockedParam.PrjName.Item;
                }
                else
                {
                    dststr = _controller.PrjCfg.JobInfo.PrjName;
                }
            }
            else if (head == "检测单位")
            {
                if (_controller.LockedParam.Company.islock)
                {
                    dststr = (string)_controller.LockedParam.Company.Item;
                }
                else
                {
                    dststr = _controller.PrjCfg.JobInfo.Company;
                }
            }
            else
            {
                dststr = str;
            }
            return dststr;

        }
        private void wordMode1EditTableHead(DocX document, string emfFileName, bool test = false)
        {
            // Builds a six-column table whose first rows hold the header items and whose last row
            // holds the page image. Row heights convert layout pixels to points with _ptPerPixel.
            SReportLayout Layout = LayoutArgs.Layout;

            string fontFamily = "宋体";

            List<List<string>> strHead = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem;
            List<List<string>> strHeadVal = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItemVal;

            // Values are resolved in place in headItemVal, so the filled-in strings stay in
            // LayoutArgs for later pages and for printGeneralHeader.
            for (int i = 0; i < strHead.Count; i++)
            {
                List<string> strrow = strHead[i];
                for (int j = 0; j < strrow.Count; j++)
                {
                    strHeadVal[i][j] = GetTableHeadStr(strrow[j], strHeadVal[i][j]);
                }
            }

            // One row per header row plus the picture row. Three header rows give a 4 × 6 table.
            int row = strHead.Count + 1;
            int column = 6;

            // Single black border on all inside and outside edges.
            Border b = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, System.Drawing.Color.Black);

            Table t = document.InsertTable(row, column);
            t.SetBorder(TableBorderType.InsideH, b);
            t.SetBorder(TableBorderType.InsideV, b);
            t.SetBorder(TableBorderType.Top, b);
            t.SetBorder(TableBorderType.Bottom, b);
            t.SetBorder(TableBorderType.Left, b);
            t.SetBorder(TableBorderType.Right, b);

            t.SetTableCellMargin(TableCellMarginType.left, 2);
            t.SetTableCellMargin(TableCellMarginType.right, 2);

            //计算页面大小
            double pageWidth = document.PageWidth - document.MarginLeft - document.MarginRight;
            double pageHeight = Layout.ReportHeight - Layout.TitleHeight - LayoutArgs.Footer.Size * 2;

            if (LayoutArgs.PageNum.Show)
            {
                // Leaves 22 px for the page-number line when page numbers are shown.
                pageHeight -= 22;
            }
            double pageItemHeight = Layout.RowHeight;
            for (int i = 0; i < row - 1; i++)
            {
                // Layout pixels are converted to points with _ptPerPixel = 72/dpi. For example, a 30
                // px row at 96 dpi becomes 22.5 pt.
                t.Rows[i].Height = pageItemHeight * _ptPerPixel;
                for (int k2 = 0; k2 < column; k2++)
                {
                    // Header cells are centred vertically so text sits in the middle of the fixed
                    // row height.
                    t.Rows[i].Cells[k2].VerticalAlignment = VerticalAlignment.Center;
                }
            }
            // Picture height is what the header rows leave, less 25 px, converted to points.
            // Example: 900 − 3 × 30 = 810, then (810 − 25) × 0.75 = 588.75 pt.
            double picHeight = pageHeight - (row - 1) * pageItemHeight;
            t.Rows[row - 1].Height = (picHeight - 25) * _ptPerPixel;
            // Six equal columns across the printable width.
            double cellWidth = pageWidth / column;
            for (int k1 = 0; k1 < column; k1++)
            {
                t.SetColumnWidth(k1, cellWidth);
            }
            // The picture row becomes one cell spanning all six columns.
            t.Rows[row - 1].MergeCells(0, column - 1);

            int thirdCol = column - 1;
            // Cells are merged according to the item count. One item spans 0–5, two items take 0–2
            // and 3–5, and three items take 0–1, 2–3 and 4–5. The rightmost group is merged first
            // so the lower cell indexes still point at the cells they named before merging.
            for (int m = 0; m < strHead.Count; m++)
            {
                switch (strHead[m].Count)
                {
                    case 0:
                        break;
                    case 1:
                        t.Rows[m].MergeCells(0, thirdCol);
                        break;
                    case 2:
                        t.Rows[m].MergeCells(3, thirdCol);
                        t.Rows[m].MergeCells(0, 2);
                        break;
                    case 3:
                        t.Rows[m].MergeCells(4, thirdCol);
                        t.Rows[m].MergeCells(2, 3);
                        t.Rows[m].MergeCells(0, 1);
                        break;
                }

                for (int n = 0; n < strHead[m].Count; n++)
                {
                    // Each cell shows the label, a full-width colon and the resolved value; after
                    // merging, Cells[n] is the n-th merged cell.
                    string str = strHead[m][n] + "：" + strHeadVal[m][n];

                    Paragraph p = t.Rows[m].Cells[n].Paragraphs[0];
                    p.Append(str);                        //"script"  注意，这一句一定要在下面多彩对齐和缩进语句前面才能生效
                    p.Font(fontFamily);
                    p.FontSize(Layout.BodySize);
                }
            }

            Cell c = t.Rows[row - 1].Cells[0];
            Paragraph picPara = c.Paragraphs[0];

            GC.Collect();                               //垃圾回收，释放没用的图片占用的内存资源
            // Waits for the forced collection to finish before the image file is loaded.
            GC.GetTotalMemory(true);

            // AddImage reads the temporary file from disk; the picture is then stretched to the
            // page width and the computed height, so its aspect ratio follows the cell, not the
            // source image.
            Xceed.Document.NET.Image image = document.AddImage(emfFileName);
            int imgWidth = (int)pageWidth; //曲线图宽度
            int imgHeight = (int)((picHeight - 25) * _ptPerPixel);//曲线图高度

            // A small negative first-line indent shifts the picture left inside its cell.
            picPara.IndentationFirstLine = -2.5f;
            picPara.AppendPicture(image.CreatePicture(imgHeight, (float)pageWidth));    //将装载好的图片插入到段落中

            GC.Collect();                               //垃圾回收，释放没用的图片占用的内存资源
            GC.GetTotalMemory(true);
        }

        private void wordMode1EditTableHeadEx(DocX document, string emfFileName, int datatype)
        {
            // Mode-8 variant of the table builder. Row heights come from font sizes in points and
            // the picture fills the rest of the printable page height. A seventh column is added
            // when a section map is shown.
            SReportLayout Layout = LayoutArgs.Layout;

            string fontFamily = "宋体";

            List<List<string>> strHead = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem;
            List<List<string>> strHeadVal = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItemVal;

            for (int i = 0; i < strHead.Count; i++)
            {
                List<string> strrow = strHead[i];
                for (int j = 0; j < strrow.Count; j++)
                {
                    strHeadVal[i][j] = GetTableHeadStr(strrow[j], strHeadVal[i][j]);
                }
            }

            int row = strHead.Count + 1;
            // The extra column appears when sectMap.show is on and showType is not 2; it is later
            // merged down all header rows.
            int column = (LayoutArgs.sectMap.show && LayoutArgs.sectMap.showType != 2) ? 7 : 6;

            Border b = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, System.Drawing.Color.Black);

            Table t = document.InsertTable(row, column);
            t.SetBorder(TableBorderType.InsideH, b);
            t.SetBorder(TableBorderType.InsideV, b);
            t.SetBorder(TableBorderType.Top, b);
            t.SetBorder(TableBorderType.Bottom, b);
            t.SetBorder(TableBorderType.Left, b);
            t.SetBorder(TableBorderType.Right, b);

            t.SetTableCellMargin(TableCellMarginType.left, 2);
            t.SetTableCellMargin(TableCellMarginType.right, 2);

            //计算页面大小
            double pageHeight = document.PageHeight - document.MarginTop - document.MarginBottom;
            double pageWidth = document.PageWidth - document.MarginLeft - document.MarginRight;

            // Available height in points is the document page less top and bottom margins, less
            // twice the title size.
            pageHeight -= LayoutArgs.Title.Size * 2;

            // Header rows are twice the body font size tall, and the first row is 1.5 times that.
            double pageItemHeight = Layout.BodySize * 2;

            t.Rows[0].Height = pageItemHeight * 1.5;
            for (int i = 0; i < column; i++)
            {
                t.Rows[0].Cells[i].VerticalAlignment = VerticalAlignment.Center;
            }
            for (int i = 1; i < row - 1; i++)
            {
                // The last header row gets no explicit height and sizes to its content.
                if (i != row - 2)
                {
                    t.Rows[i].Height = pageItemHeight;
                }
                for (int j = 0; j < column; j++)
                {
                    t.Rows[i].Cells[j].VerticalAlignment = VerticalAlignment.Center;
                }
            }

            // The picture row takes what is left after the header rows and the title. Example:
            // with 700 pt, body size 10 and four header rows, 700 − (3 × 20 + 30 + 15 × 1.5) =
            // 587.5 pt.
            pageHeight -= ((row - 2) * pageItemHeight + 1.5 * pageItemHeight + (LayoutArgs?.Title.Size ?? 15) * _factorBlod);
            t.Rows[row - 1].Height = pageHeight;

            double cellWidth = pageWidth / column;
            if (LayoutArgs.sectMap.show && LayoutArgs.sectMap.showType != 2)
            {
                for (int i = 0; i < (column); i++)
                {
                    t.SetColumnWidth(i, cellWidth);
                }
                // Merges the map column vertically across rows 0 to row − 2, leaving the picture
                // row separate.
                t.MergeCellsInColumn(column - 1, 0, row - 2);
            }
            else
            {
                for (int i = 0; i < column; i++)
                {
                    t.SetColumnWidth(i, cellWidth);
                }
            }
            t.Rows[row - 1].MergeCells(0, column - 1);

            Cell c = t.Rows[row - 1].Cells[0];
            Paragraph picPara = c.Paragraphs[0];

            //准备插入图片
            Xceed.Document.NET.Image image = document.AddImage(emfFileName);
            int imgWidth = (int)pageWidth; //曲线图宽度
            int imgHeight = (int)pageHeight;//曲线图高度

            // The values below locate this page among the pages of its kind. curPerPageCount is
            // the number of full pages: sections per page divided into the section count, times
            // the depth groups.
            int sectCount = _sectList.Count;                       //剖面最大数
            int WavePerPage = getWavePerPage(LayoutArgs);          //每页剖面数
            int curCount = 0;
            int curPerPageCount = 0;
            int curGroup = 0;
            switch (datatype)
            {
                case 1:
                    {
                        // Counts the pages of this kind in _dataSeq. The index below it is the
                        // page's position among those pages, or 0 once the counter reaches that
                        // count.
                        for (int i = 0; i < _dataSeq.Count; i++)
                        {
                            if (_dataSeq[i] == 1)
                            {
                                curCount++;
                            }
                        }
                        if (_curAnaViewIndex >= curCount)
                        {
                            _curAnaViewIndexTMP = 0;
                        }
                        else
                        {
                            // Because the index is below curCount in this branch, taking it modulo
                            // curCount + 1 leaves it unchanged.
                            _curAnaViewIndexTMP = _curAnaViewIndex % (curCount + 1);
                        }
                        curGroup = getSectDivide();
                        // Example: 6 sections, 4 per page and 2 depth groups give 6 / 4 × 2 = 2
                        // full pages.
                        curPerPageCount = sectCount / WavePerPage * curGroup;
                    }
                    break;
                case 2:
                    {
                        for (int i = 0; i < _dataSeq.Count; i++)
                        {
                            if (_dataSeq[i] == 2)
                            {
                                curCount++;
                            }
                        }
                        if (_curWaveListIndex >= curCount)
                        {
                            _curAnaViewIndexTMP = 0;
                        }
                        else
                        {
                            _curAnaViewIndexTMP = _curWaveListIndex % (curCount + 1);
                        }
                        curGroup = getSectDivide();
                        curPerPageCount = sectCount / WavePerPage * curGroup;
                    }
                    break;
                case 3:
                    {
                        for (int i = 0; i < _dataSeq.Count; i++)
                        {
                            if (_dataSeq[i] == 3)
                            {
                                curCount++;
                            }
                        }
                        if (_curDataTableIndex >= curCount)
                        {
                            _curAnaViewIndexTMP = 0;
                        }
                        else
                        {
                            _curAnaViewIndexTMP = _curDataTableIndex % (curCount + 1);
                        }
                        // Table pages derive the group count from the table page count instead of
                        // depth. Example: 5 table pages with 6 sections at 4 per page give 6 % 4 ≠
                        // 0, so 5 / (1 + 1) = 2.
                        if (sectCount % WavePerPage == 0)
                        {
                            curGroup = curCount / (sectCount / WavePerPage);
                        }
                        else
                        {
                            curGroup = curCount / (sectCount / WavePerPage + 1);
                        }
                        curPerPageCount = sectCount / WavePerPage * curGroup;
                    }
                    break;
                case 4:
                    {
                        for (int i = 0; i < _dataSeq.Count; i++)
                        {
                            if (_dataSeq[i] == 4)
                            {
                                curCount++;
                            }
                        }
                        if (_curGreyViewIndex >= curCount)
                        {
                            _curAnaViewIndexTMP = 0;
                        }
                        else
                        {
                            _curAnaViewIndexTMP = _curGreyViewIndex % (curCount + 1);
                        }
                        curGroup = getSectDivide();
                        curPerPageCount = sectCount / WavePerPage * curGroup;
                    }
                    break;
            }

            int curCount11 = -1;
            // Full pages carry WavePerPage sections, and later pages carry the remainder. With 6
            // sections at 4 per page, the third page holds 2, and imgWidth11 becomes 2 × imgWidth
            // / 4.
            if (_curAnaViewIndexTMP + 1 <= curPerPageCount)
            {
                curCount11 = WavePerPage;
            }
            else
            {
                curCount11 = sectCount % WavePerPage;
            }
            int imgWidth11 = curCount11 * imgWidth / WavePerPage;

            picPara.IndentationFirstLine = -2.5f;
            // The picture is placed at the computed height and the full printable width.
            picPara.AppendPicture(image.CreatePicture(imgHeight, (float)pageWidth));    //将装载好的图片插入到段落中

            // The last header column to merge into; it excludes the map column when one is
            // present.
            int n1 = (LayoutArgs.sectMap.show && LayoutArgs.sectMap.showType != 2) ? column - 2 : column - 1;
            for (int m = 0; m < strHead.Count; m++)
            {
                switch (strHead[m].Count)
                {
                    case 0:
                        break;
                    case 1:
                        t.Rows[m].MergeCells(0, n1);
                        break;
                    case 2:
                        t.Rows[m].MergeCells(3, n1);
                        t.Rows[m].MergeCells(0, 2);
                        break;
                    case 3:
                        t.Rows[m].MergeCells(4, n1);
                        t.Rows[m].MergeCells(2, 3);
                        t.Rows[m].MergeCells(0, 1);
                        break;
                }

                for (int n = 0; n < strHead[m].Count; n++)
                {
                    string str = strHead[m][n] + "：" + strHeadVal[m][n];

                    Paragraph p = t.Rows[m].Cells[n].Paragraphs[0];
                    p.Append(str);
                    p.Font(fontFamily);
                    p.FontSize(Layout.BodySize);
                }
            }
        }


        /// <summary>
        /// 支持分别输出所有数据组为word文档报告
        /// </summary>
        /// <param name="dataFileNames">数据文件名</param>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public bool ExportWordMode_Do(string[] dataFileNames, string fileName)
        {
            // Writes several data files into one document. Each file is parsed into a new
            // controller and its pages are appended in turn.
            bool res = false;
            initFactor(_dpi);

            try
            {
                DocX document = DocX.Create(fileName, DocumentTypes.Document);

                insertHeaderFooter(document);

                int i = 0;
                while (i < dataFileNames.Count())
                {
                    // A file that cannot be parsed is reported and skipped, and the export
                    // continues with the next file.
                    _controller = new CSDTController(dataFileNames[i]);
                    if (_controller == null || _controller.SdtData == null)
                    {
                        MessageBox.Show(dataFileNames[i] + "文件解析错误", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        exportWordModel_Do(document, i, fileName);
                    i++;
                }

                _curPageIndex = 0;

                document.InsertParagraph("").FontSize(1);
                document.Save();

                res = true;
            }
            catch (Exception e)
            {
                res = false;
                MessageBox.Show(e.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (res)
            {
                // On success the document is opened with its associated application.
                System.Diagnostics.Process.Start(fileName);
            }
            return res;
        }

        private bool exportWordModel_Do(DocX document, int indx, string filename)
        {
            // Appends one data file's pages to a shared document using the same per-kind dispatch
            // as ExportWordMode1_Do.
            bool ret = false;
            // Per-file page counters start again at 0, because each file's views are numbered from
            // its own first page. calPageCount resets them too.
            _curWaveListIndex = 0;
            _curGreyViewIndex = 0;
            _curHoleWallIndex = 0;
            _curAnaViewIndex = 0;

            calPageCount();
            // A file without pages adds nothing and returns false before any progress form
            // appears.
            if (_pageCount == 0)
            {
                return ret;
            }

            // Progress form shows this file's pages, with the file's 1-based position as third
            // argument.
            PRINEVEXFrmProgress frmPrg = new PRINEVEXFrmProgress(0, _pageCount, indx + 1);
            frmPrg.Show();

            for (int i = 0; i < _pageCount; i++)
            {
                _curPageIndex = i;
                switch (_dataSeq[_curPageIndex])
                {
                    case 1:
                        insertTitle(document, LayoutArgs.Title.Text.Trim() + "曲线图");
                        wordMode1PSTSummary(document);
                        _curAnaViewIndex++;
                        break;
                    case 2:
                        insertTitle(document, LayoutArgs.Title.Text.Trim() + "波列图");
                        LayoutArgs.ViewTypeIndex = LayoutArgs.WaveViewTypeIndex;
                        wordMode1WaveList(document);
                        _curWaveListIndex++;
                        break;
                    case 3:
                        insertTitle(document, LayoutArgs.Title.Text.Trim() + "数据表");
                        wordMode1DataTab(document);
                        _curDataTableIndex++;
                        break;
                    case 4:
                        insertTitle(document, LayoutArgs.Title.Text.Trim() + "影像图");
                        LayoutArgs.ViewTypeIndex = LayoutArgs.GreyViewTypeIndex;
                        wordMode1GreyPic(document);
                        _curGreyViewIndex++;
                        break;
                }

                frmPrg.SetProgressBarPos(i + 1);
            }
            frmPrg.Close();
            // The form is disposed per file because a new one is made for each file.
            frmPrg.Dispose();
            ret = true;
            return ret;
        }

        /// <summary>
        /// 单桩剖面结果表
        /// </summary>
        /// <param name="jobInfo"></param>
        /// <param name="dataFileNames"></param>
        /// <param name="docFileName"></param>
        /// <returns></returns>
        public bool ExportWordMode8_Do(CSdtJobInfo jobInfo, string[] dataFileNames, string docFileName)
        {
            // Fills the Report\Template00.docx template beside the executable. It appends curve
            // pages for every file, then wave-list pages, replaces the {…} placeholders and saves
            // under docFileName, leaving the template file unchanged.
            bool res = false;
            initFactor(_dpi);
            try
            {
                string templetName = System.Windows.Forms.Application.StartupPath + "\\Report\\Template00.docx";
                using (DocX mDocX = DocX.Load(templetName))
                {
                    // Progress steps are one per file for curves, one per file for wave lists,
                    // plus a start and an end step.
                    PRINEVEXFrmProgress frmPrg = new PRINEVEXFrmProgress(0, dataFileNames.Count() * 2 + 2, 0);
                    frmPrg.Show();
                    //计算页码需要
                    _curPageIndex = -1;
                    // 获得全局的放大倍数
                    initFactor(_dpi);
                    // 设置页边距
                    setPageMargin(mDocX);
                    List<int> intList = mDocX.FindAll("{TestResultTable}");

                    frmPrg.SetProgressBarPos(1);

                    // Total curve pages over all files, written into {CurvePageCnt}.
                    int curveCnt = 0;
                    for (int i = 0; i < dataFileNames.Count(); i++)
                    {
                        //计算页码需要
                        _curPageIndex = -1;
                        // 导入选择的数据文件
                        List<int> dataSeq = new List<int>();

                        // Each file is parsed afresh, and the shared job info is applied to it
                        // before counting pages.
                        _controller = new CSDTController(dataFileNames[i]);

                        //替换
                        {
                            _controller.PrjCfg.JobInfo.ReplacePublicParams(jobInfo);
                            //计算表格的页码数
                            calPageCount();

                            for (int k = 0; k < _dataSeq.Count; k++)
                            {
                                if (_dataSeq[k] > 2)
                                {
                                    continue;
                                }
                                dataSeq.Add(_dataSeq[k]);
                            }
                            _dataSeq = dataSeq;
                        }

                        //曲线图
                        exportWordModel8_Curve_Do(mDocX, 1, docFileName);
                        curveCnt += _pageCount;
                        _curPageIndex = -1;
                        frmPrg.SetProgressBarPos(1 + i + 1);
                    }
                    _dataSeq.Clear();

                    //波列图
                    int wavelistCnt = 0;
                    // Wave-list pages are produced only when the layout shows them; every file is
                    // parsed a second time for this pass.
                    if (LayoutArgs.dataWaveList.show)
                    {
                        for (int i = 0; i < dataFileNames.Count(); i++)
                        {
                            //计算页码需要
                            _curPageIndex = -1;
                            // 导入选择的数据文件
                            List<int> dataSeq = new List<int>();

                            _controller = new CSDTController(dataFileNames[i]);

                            //替换
                            {
                                _controller.PrjCfg.JobInfo.ReplacePublicParams(jobInfo);
                                //计算表格的页码数
                                calPageCount();

                                for (int k = 0; k < _dataSeq.Count; k++)
                                {
                                    if (_dataSeq[k] > 2)
                                    {
                                        continue;
                                    }
                                    dataSeq.Add(_dataSeq[k]);
                                }
                                _dataSeq = dataSeq;
                            }

                            //波列图
                            exportWordModel8_WaveList_Do(mDocX, 2, docFileName);
                            // Running total written into {WaveListPageCnt}.
                            wavelistCnt += _pageCount;
                            frmPrg.SetProgressBarPos(1 + dataFileNames.Count() + i + 1);
                            _curPageIndex = -1;
                        }
                    }
                    _dataSeq.Clear();
                    //末页
                    exportWordSinglePileReport8_Do(mDocX, jobInfo, dataFileNames);
                    //替换变量
                    mDocX.ReplaceText("{PrjName}", jobInfo.PrjName);
                    mDocX.ReplaceText("{PrjAddress}", jobInfo.PrjAddress);
                    mDocX.ReplaceText("{Attorney}", jobInfo.Attorney);

                    DateTime dt = _controller.LockedParam.BuildingDate.islock ?
                         (DateTime)_controller.LockedParam.BuildingDate.Item : _controller.PrjCfg.JobInfo.BuildingDate;
                    // Dates are formatted with ConstantVal.TimeShort.
                    mDocX.ReplaceText("{BuildingDate}", dt.ToString(ConstantVal.TimeShort));

                    dt = _controller.LockedParam.TestDate.islock ?
                        (DateTime)_controller.LockedParam.TestDate.Item : _controller.PrjCfg.JobInfo.TestTime;
                    mDocX.ReplaceText("{TestTime}", dt.ToString(ConstantVal.TimeShort));

                    mDocX.ReplaceText("{Company}", jobInfo.Company);
                    // {Tt} becomes the number of data files.
                    mDocX.ReplaceText("{Tt}", dataFileNames.Count().ToString());

                    mDocX.ReplaceText("{Builder}", jobInfo.Builder);
                    mDocX.ReplaceText("{Projector}", jobInfo.Projector);

                    mDocX.ReplaceText("{Construction}", jobInfo.Construction);

                    mDocX.ReplaceText("{Supervisor}", jobInfo.Supervisor);
                    // The table placeholder is removed by replacing it with an empty string.
                    mDocX.ReplaceText("{TestResultTable}", "");
                    mDocX.ReplaceText("{CurvePageCnt}", curveCnt.ToString());
                    mDocX.ReplaceText("{WaveListPageCnt}", wavelistCnt.ToString());

                    frmPrg.Close();
                    _curPageIndex = -1;
                    // Saved under a new name, so the template file stays as loaded.
                    mDocX.SaveAs(docFileName);
                }
                res = true;

            }
            catch (Exception e)
            {
                res = false;
                MessageBox.Show(e.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { }

            if (res)
            {
                System.Diagnostics.Process.Start(docFileName);
            }
            return res;
        }
        //曲线图
        private bool exportWordModel8_Curve_Do(DocX document, int indx, string filename)
        {
            // Appends curve pages for the current controller. It picks the enabled sections by
            // list position and uses the whole-depth view, so there is one depth group per section
            // set.
            bool ret = false;

            _pageCount = 0;
            //初始化
            _sectCnt = 0;
            _sectList.Clear();
            _curAnaViewIndex = 0;
            //剖面赋值
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if (_controller.ListSectInfo[i].Enable)
                {
                    _sectList.Add(i);
                }
            }
            // 初始数据剖面数
            _sectCnt = _sectList.Count;
            //排布方式
            LayoutArgs.WavePerPageIndex = 2;
            //视图比例
            LayoutArgs.ViewTypeIndex = 0;

            //计算相应剖面数和按坐标定义获得页码数
            for (int i = 0; i < getWavePageCnt(); i++)
            {
                _pageCount++;
            }
            if (_pageCount == 0)
            {
                return ret;
            }
            for (int i = 0; i < _pageCount; i++)
            {
                _curPageIndex++;
                insertTitle(document, "孔径-垂直度曲线");

                SReportLayout Layout = LayoutArgs.Layout;

                float reportWidth = LayoutArgs.Layout.ReportWidth;
                // Unlike the mode-1 pages, header rows are not subtracted here; the table builder
                // sizes the picture row from the page instead.
                float reportHeight = LayoutArgs.Layout.ReportHeight - Layout.TitleHeight - LayoutArgs.Footer.Size;
                reportHeight = reportHeight * 1;

                _drawRect = new RectangleF(0, 0, reportWidth, reportHeight);

                Image img = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
                System.Drawing.Graphics imgGraph = System.Drawing.Graphics.FromImage(img);

                string emfFileName = createEmfPath("emf");

                RectangleF rec = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
                Metafile metafile = new Metafile(emfFileName, imgGraph.GetHdc(), rec, MetafileFrameUnit.Pixel);
                imgGraph.ReleaseHdc();
                Graphics emfGraph = Graphics.FromImage(metafile);
                emfGraph.Clear(Color.White);

                emfGraph.PageUnit = GraphicsUnit.Pixel;
                emfGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                // The body is drawn into the metafile at the origin, then a thin border is added.
                printSDTSummary(ref emfGraph, 1);

                emfGraph.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, img.Width - 1, img.Height - 1);

                emfGraph.Save();
                emfGraph.Dispose();
                metafile.Dispose();
                imgGraph.Dispose();
                img.Dispose();

                // The page's table and image are built with datatype 1, then the curve counter
                // advances for the next section group.
                wordMode1EditTableHeadEx(document, emfFileName, indx);
                _curAnaViewIndex++;
            }
            ret = true;
            return ret;
        }

        //波列图
        private bool exportWordModel8_WaveList_Do(DocX document, int indx, string filename)
        {
            // Same as the curve helper, but it draws wave lists with drawWaveList type 1 and a
            // different page title.
            bool ret = false;

            _pageCount = 0;
            //初始化
            _sectCnt = 0;
            _sectList.Clear();
            _curWaveListIndex = 0;
            //剖面赋值
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                if (_controller.ListSectInfo[i].Enable)
                {
                    _sectList.Add(i);
                }
            }
            // 初始数据剖面数
            _sectCnt = _sectList.Count;
            //排布方式
            LayoutArgs.WavePerPageIndex = 2;
            //视图比例
            LayoutArgs.ViewTypeIndex = 0;

            //计算相应剖面数和按坐标定义获得页码数
            for (int i = 0; i < getWavePageCnt(); i++)
            {
                _pageCount++;
            }
            if (_pageCount == 0)
            {
                return ret;
            }
            for (int i = 0; i < _pageCount; i++)
            {
                _curPageIndex++;
                insertTitle(document, "单桩剖面实测波列图");

                SReportLayout Layout = LayoutArgs.Layout;

                float reportWidth = LayoutArgs.Layout.ReportWidth;
                float reportHeight = LayoutArgs.Layout.ReportHeight - Layout.TitleHeight - LayoutArgs.Footer.Size;
                reportHeight = reportHeight * 1;

                _drawRect = new RectangleF(0, 0, reportWidth, reportHeight);

                Image img = new Bitmap((int)_drawRect.Width, (int)_drawRect.Height, PixelFormat.Format24bppRgb);
                System.Drawing.Graphics imgGraph = System.Drawing.Graphics.FromImage(img);

                string emfFileName = createEmfPath("emf");

                RectangleF rec = new RectangleF(0, 0, _drawRect.Width / PrimaryScreen.ScaleX, _drawRect.Height / PrimaryScreen.ScaleY);
                Metafile metafile = new Metafile(emfFileName, imgGraph.GetHdc(), rec, MetafileFrameUnit.Pixel);
                imgGraph.ReleaseHdc();
                Graphics emfGraph = Graphics.FromImage(metafile);
                emfGraph.Clear(Color.White);

                emfGraph.PageUnit = GraphicsUnit.Pixel;
                emfGraph.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                // Third argument is drawWaveList's type parameter.
                drawWaveList(ref emfGraph, 1, 1);

                emfGraph.DrawRectangle(new Pen(Color.Black, 0.2f), 1, 1, img.Width - 1, img.Height - 1);

                emfGraph.Save();
                emfGraph.Dispose();
                metafile.Dispose();
                imgGraph.Dispose();
                img.Dispose();

                // Datatype 2 makes the table builder count wave-list pages.
                wordMode1EditTableHeadEx(document, emfFileName, indx);
                _curWaveListIndex++;
            }
            ret = true;
            return ret;
        }

        private bool exportWordSinglePileReport8_Do(DocX document, CSdtJobInfo jobInfo, string[] dataFileNames)
        {
            return true;

        }       
        public Bookmark get_BookMarkByName(DocX mDocX, string strMarkName)
        {
            // Returns the first bookmark with the given name, searching paragraphs in document
            // order; null when none matches.
            foreach (Paragraph p in mDocX.Paragraphs)
            {
                Bookmark mark = p.GetBookmarks().FirstOrDefault(x => x.Name == strMarkName);
                if (mark != null)
                {
                    return mark;
                }
            }
            return null;
        }

        private void insertHeaderFooter(DocX document)
        {
            // Sets margins, then writes header text, footer text and the page-number field into
            // the Odd header and footer.
            string fontFamily = "宋体";
            //页眉设置
            setPageMargin(document);
            // 设置页眉
            if (LayoutArgs.Header.Show)
            {
                document.AddHeaders();
                Paragraph header = document.Headers.Odd.Paragraphs[0];
                header.Append(LayoutArgs.Header.Text);
                header.Font(fontFamily);
                header.FontSize(LayoutArgs.Header.Size);
                header.Alignment = Alignment.center;
            }
            if (LayoutArgs.Footer.Show)
            {
                document.AddFooters();
                Footer footer = document.Footers.Odd;
                Paragraph footdoc = footer.Paragraphs[0];
                footdoc.Append(LayoutArgs.Footer.Text);
                footdoc.Font(fontFamily);
                footdoc.FontSize(LayoutArgs.Footer.Size);
                footdoc.Alignment = Alignment.center;
            }

            //页角设置
            if (LayoutArgs.PageNum.Show)
            {
                // A page number can be shown without footer text, in which case a footer is
                // created first.
                if (document.Footers.Odd == null)
                {
                    document.AddFooters();
                }
                Footer footer = document.Footers.Odd;
                Paragraph FooterPara;
                // With footer text present, the number goes into a new paragraph below it;
                // otherwise it uses the footer's first paragraph.
                if (LayoutArgs.Footer.Show)
                {
                    FooterPara = footer.InsertParagraph();
                }
                else
                {
                    FooterPara = footer.Paragraphs[0];
                }
                // Styles 0 to 3 give "n", "-n-", "第n页" and "第n页共N页" with live Word fields. Any
                // other style leaves the paragraph empty but centred.
                if (LayoutArgs.PageNum.Style == 0)
                {
                    FooterPara.AppendPageNumber(PageNumberFormat.normal);
                }
                else if (LayoutArgs.PageNum.Style == 1)
                {
                    FooterPara.Append("-");
                    FooterPara.AppendPageNumber(PageNumberFormat.normal);
                    FooterPara.Append("-");
                }
                else if (LayoutArgs.PageNum.Style == 2)
                {
                    FooterPara.Append("第");
                    FooterPara.AppendPageNumber(PageNumberFormat.normal);
                    FooterPara.Append("页");
                }
                else if (LayoutArgs.PageNum.Style == 3)
                {
                    FooterPara.Append("第");
                    FooterPara.AppendPageNumber(PageNumberFormat.normal);
                    FooterPara.Append("页");
                    FooterPara.Append("共");
                    FooterPara.AppendPageCount(PageNumberFormat.normal);
                    FooterPara.Append("页");
                }

                FooterPara.Alignment = Alignment.center;
                FooterPara.Font(fontFamily);
                // Page-number text is fixed at 11 pt whatever the footer size.
                FooterPara.FontSize(11);
            }
        }
        private void setPageMargin(DocX document)//设置页边距
        {
            // Margins stay at the document defaults when no layout is set. Example: 94 px × 0.75 =
            // 70.5 pt at 96 dpi.
            if (LayoutArgs != null)
            {
                //页边距
                document.MarginTop = LayoutArgs.MarginTop * _ptPerPixel;//DocX页边距的单位是pt;1英寸(inch)=72pt
                document.MarginBottom = LayoutArgs.MarginBottom * _ptPerPixel;
                document.MarginLeft = LayoutArgs.MarginLeft * _ptPerPixel;
                document.MarginRight = LayoutArgs.MarginRight * _ptPerPixel;
            }
        }
        private void insertTitle(DocX document, string title)
        {
            // Adds a bold, centred title paragraph. The size comes from the layout title, or 15
            // when LayoutArgs is null.
            string fontFamily = "宋";

            Paragraph title1 = document.InsertParagraph();
            title1.Append(title).
                Font(fontFamily).FontSize(LayoutArgs?.Title.Size ?? 15).
                Bold(true).Alignment = Alignment.center;
        }

#endregion

        /// <summary>
        /// 获取显示器DPI
        /// </summary>
        private void getDpi()
        {
            // A temporary panel supplies a window handle so the screen's vertical DPI can be read;
            // the panel is disposed by the using block.
            using (Panel drawingPanel = new Panel())
            {
                Graphics dc = Graphics.FromHwnd(drawingPanel.Handle);
                _dpi = dc.DpiY;
                dc.Dispose();
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="args"></param>
        public CSDTReport(CReportLayoutArgs args, object ctrl)
        {
            // Stores the layout and controller and creates the section and page lists. It measures
            // DPI, then prepares print and preview objects sized from the layout paper.
            LayoutArgs = args;

            _controller = (CSDTController)ctrl;
            _dataSeq = new List<int>();
            _sectList = new List<int>();

            getDpi();

            _printDoc = new PrintDocument();
            _printPrevDlg = new printPreviewDlg();
            _printDlg = new PrintDialog();
            _pageSetDlg = new PageSetupDialog();
            _pageSetting = new PageSettings();

            // Paper size is taken from the layout's paper width and height, and its raw kind is
            // set to A4.
            _printDoc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", LayoutArgs.PaperWidth, LayoutArgs.PaperHeight);
            _printDoc.DefaultPageSettings.PaperSize.RawKind = (int)PaperKind.A4;//this will make it the actual size         
            // Every page printed or previewed comes through printDocument_PrintPage, which draws
            // from _dataSeq.
            _printDoc.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

            _printPrevDlg.Document = _printDoc;
            // Double click cycles the preview zoom; the wheel moves through preview pages.
            _printPrevDlg.PrintPreviewControl.DoubleClick += new EventHandler(printPrewDialog_Zoom);
            _printPrevDlg.PrintPreviewControl.MouseWheel += new MouseEventHandler(printPreviewControl_MouseWheel);
        }

        public CSDTReport(object ctrl)
        {
            // Sets only the controller. LayoutArgs, the page lists and the print objects stay
            // unset in this instance.
            _controller = (CSDTController)ctrl;
        }
        public CSDTReport(int pageWidth, int pageHeight, int marginLeft, int marginRight, int marginTop, int marginBottom,
            int titleSize, int bodySize, int rows)
        {
            LayoutArgs = new CReportLayoutArgs();
            getDpi();
            // The DPI divided by 25.4 gives pixels per millimetre, so the arguments are
            // millimetres. At 96 dpi, 210 × 3.7795 ≈ 794 px.
            float factor = (float)(_dpi * 10 / 254);

            LayoutArgs.PaperWidth = Convert.ToInt32(pageWidth * factor);
            LayoutArgs.PaperHeight = Convert.ToInt32(pageHeight * factor);
            LayoutArgs.MarginLeft = Convert.ToInt32(marginLeft * factor);
            LayoutArgs.MarginRight = Convert.ToInt32(marginRight * factor);
            LayoutArgs.MarginTop = Convert.ToInt32(marginTop * factor);
            LayoutArgs.MarginBottom = Convert.ToInt32(marginBottom * factor);
            _printDoc = new PrintDocument();
            _printPrevDlg = new printPreviewDlg();
            _printDlg = new PrintDialog();
            _pageSetDlg = new PageSetupDialog();
            _pageSetting = new PageSettings();

            _printDoc.DefaultPageSettings.PaperSize = new PaperSize("PaperA4", LayoutArgs.PaperWidth, LayoutArgs.PaperHeight);
            _printDoc.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

            _printPrevDlg.Document = _printDoc;
            int reportWidth = LayoutArgs.PaperWidth - LayoutArgs.MarginLeft - LayoutArgs.MarginRight;
            int reportHeight = LayoutArgs.PaperHeight - LayoutArgs.MarginTop - LayoutArgs.MarginBottom;
            // Content area is the paper less the margins on each side, and the title and body
            // sizes and row count complete the layout.
            LayoutArgs.Layout = new SReportLayout(reportWidth, reportHeight, titleSize, bodySize, rows);
        }

        public void AppendReportTitle(string text, int size)
        {
            // These setters replace one layout part each and take effect on the next page count or
            // export.
            LayoutArgs.Title = new SReportTitle { Text = text, Size = size };
        }

        public void AppendReportHeader(string text, ETextAlign align, int size, bool show)
        {
            LayoutArgs.Header = new SReportHeaderBottom(text, align, size, show);
        }

        public void AppendReportFooter(string text, ETextAlign align, int size, bool show)
        {
            LayoutArgs.Footer = new SReportHeaderBottom(text, align, size, show);
        }

        public void AppendReportPageNum(ETextAlign align, int style, bool show)
        {
            LayoutArgs.PageNum = new SReportPageNum(align, style, show);
        }

        public void Output(bool print)
        {
            // Pages are recounted first; with none, nothing is shown or printed.
            calPageCount();
            if (_pageCount == 0)
            {
                return;
            }

            try
            {
                // Printing goes through the print dialog and prints only on OK. Otherwise a
                // maximized preview opens at the current zoom.
                if (print)
                {
                    _printDlg.Document = _printDoc;
                    DialogResult dr = _printDlg.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        _printDoc.Print();
                    }
                }
                else
                {

                    _printPrevDlg.WindowState = FormWindowState.Maximized;
                    _printPrevDlg.PrintPreviewControl.Zoom = _zoomFactor;
                    _printPrevDlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Print or preview failures are shown with the exception message.
                MessageBox.Show("打印失败！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private int getSectDivide()
        {
            // Number of depth windows each section is split into. With 0 metres per page the whole
            // depth fits on one page.
            int curDivide = 1;
            getMinDepth();
            if (getMperPage(LayoutArgs, 0) == 0)
            {
                return curDivide;
            }
            else
            {
                // Span from the minimum depth to the current section's last point, in millimetres,
                // over the page depth. Example: (32000 − 500) / 10000 = 3.15 rounds up to 4
                // windows.
                curDivide = (int)Math.Ceiling(((_controller.ListSectData[_controller.CurSectNo].Points.Last().SourDepth - _minDepth) / (1000 * getMperPage(LayoutArgs, 0))));
                return curDivide;
            }
        }

        /// <summary>
        /// 获取最小深度
        /// </summary>
        /// <returns></returns>
        private void getMinDepth()
        {
            // With showNothing set the depth axis starts at 0. Otherwise it starts at the smallest
            // first-point depth among enabled sections that have points.
            if (LayoutArgs.option.showNothing)
            {
                _minDepth = 0;
            }
            else
            {
                _minDepth = _controller.ListSectData[_controller.CurSectNo].Points[0].SourDepth;
                for (int i = 0; i < _controller.ListSectData.Count; i++)
                {
                    if (_controller.ListSectData[i].SectInfo.Enable && _controller.ListSectData[i].Points.Count() > 0)
                    {
                        _minDepth = Math.Min(_minDepth, _controller.ListSectData[i].Points[0].SourDepth);
                    }
                }
            }

        }
        /// <summary>
        /// 获取影像图数据页码数
        /// </summary>
        /// <returns></returns>
        private int getWavePageCnt()
        {
            // Pages per view kind: section pages rounded up, times depth windows. Example: 6
            // sections at 4 per page and 3 windows give 2 × 3 = 6.
            int sectCnt = _controller.ListSectInfo.Count;
            sectCnt = _sectCnt;
            int pageCnt = 0;
            pageCnt = (int)Math.Ceiling(1.0 * sectCnt / getWavePerPage(LayoutArgs));

            pageCnt *= getSectDivide();
            return pageCnt;
        }
        private void calPageCount()
        {
            // Rebuilds the page plan from scratch: counters, the minimum depth, the section list,
            // then _dataSeq kind by kind.
            _pageCount = 0;
            _dataSeq.Clear();
            _curWaveListIndex = 0;
            _curGreyViewIndex = 0;
            _curHoleWallIndex = 0;
            _curAnaViewIndex = 0;

            getMinDepth();

            //初始化
            _sectCnt = 0;
            _sectList.Clear();
            //剖面赋值
            for (int i = 0; i < _controller.ListSectInfo.Count; i++)
            {
                // Mode 0 keeps every section, mode 1 only the first two, and mode 2 all from the
                // third on. The stored value is each section's SectNo.
                if (LayoutArgs.option.sectPrintMode == 0)
                {
                    _sectList.Add(_controller.ListSectInfo[i].SectNo);
                }
                else if (LayoutArgs.option.sectPrintMode == 1)
                {
                    if (i < 2)
                    {
                        _sectList.Add(_controller.ListSectInfo[i].SectNo);
                    }
                }
                else if (LayoutArgs.option.sectPrintMode == 2)
                {                  
                    if (i >= _controller.ListSectInfo.Count)
                    {
                        continue;
                    }
                    if (i < 2)
                    {
                        continue;
                    }
                    _sectList.Add(_controller.ListSectInfo[i].SectNo);                  
                }
            }
            // 初始数据剖面数
            _sectCnt = _sectList.Count;

            //曲线图
            if (LayoutArgs.dataSummary.show)
            {
                // Curve pages are counted under whatever ViewTypeIndex is current. The wave and
                // image blocks set their own view type before counting, so ViewTypeIndex is left
                // at the last one set.
                for (int i = 0; i < getWavePageCnt(); i++)
                {
                    _pageCount++;
                    _dataSeq.Add(1);
                }
            }
            //波列图
            if (LayoutArgs.dataWaveList.show)
            {
                LayoutArgs.ViewTypeIndex = LayoutArgs.WaveViewTypeIndex;
                for (int i = 0; i < getWavePageCnt(); i++)
                {
                    _pageCount++;
                    _dataSeq.Add(2);
                }
            }
            //垂直度
            if (LayoutArgs.dataTable.show)
            {
                // Table pages depend only on the current section's point count. Example: 100
                // points give 100 / 38 + 1 = 3 pages.
                int Points = _controller.CurSectData.Points.Count;                      //总深度(point数)
                // One table page per 38 points, the 40 slots less the two header slots that
                // drawDataTable keeps. The +1 adds a page even when the count divides evenly.
                _curDataTableCount = Points / (_everPageTableColumn - 2) + 1;                 //总页数
                _curDataTableIndex = 0;
                for (int i = 0; i < _curDataTableCount; i++)
                {
                    _pageCount++;
                    _dataSeq.Add(3);
                }
            }
            //影像图
            if (LayoutArgs.dataGreyScale.show || LayoutArgs.dataHoleWall.show)
            {
                LayoutArgs.ViewTypeIndex = LayoutArgs.GreyViewTypeIndex;
                for (int i = 0; i < getWavePageCnt(); i++)
                {
                    _pageCount++;
                    _dataSeq.Add(4);
                }
            }
        }

        /// <summary>
        /// 页面设置的读取和保存
        /// </summary>
        /// <param name="layoutArgs"></param>
        /// <returns></returns>
        public static bool ReadReportLayout(out CReportLayoutArgs layoutArgs, string fname)
        {
            // Path is relative to the application base directory. A missing file returns false
            // with a null layout.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + fname;
            if (!File.Exists(filePath))
            {
                layoutArgs = null;
                return false;
            }

            try
            {
                // Reads a layout previously written by SaveReportLayout with the binary formatter;
                // read errors are shown and return false.
                IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    layoutArgs = formatter.Deserialize(stream) as CReportLayoutArgs;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取打印配置文件异常" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                layoutArgs = null;
                return false;
            }

            return true;
        }

        public static bool SaveReportLayout(CReportLayoutArgs layoutArgs, string fname)
        {
            // FileMode.Create replaces an existing file of the same name.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + fname;

            try
            {
                IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                formatter.Serialize(stream, layoutArgs);
                stream.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存打印配置文件异常" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        private string[] filenameSortByPileNo(string[] fileNames)
        {
            // Orders files by name without extension. stringSort returns the original index for
            // each sorted position, and result[i] = fileNames[refmap[i]].
            if (fileNames == null || fileNames.Length == 0)
            {
                return fileNames;
            }
            List<string> list = new List<string>();
            for (int i = 0; i < fileNames.Length; i++)
            {
                list.Add(Path.GetFileNameWithoutExtension(fileNames[i]));
            }
            int[] refmap = CSDTAlgorithm.stringSort(list.ToArray());
            List<string> list2 = new List<string>();
            for (int i = 0; i < fileNames.Length; i++)
            {
                list2.Add(fileNames[refmap[i]]);
            }
            return list2.ToArray();
        }
        /// <summary>
        /// 单桩多数据导出
        /// </summary>
        /// <param name="isDocX"></param>
        /// <param name="dataFileNames"></param>
        /// <param name="docFileName"></param>
        /// <returns></returns>
        public bool ExportWordMode(bool isDocX, string[] dataFileNames, string docFileName)
        {
            // Forwards the file list and target name; the return value is that method's result.
            return ExportWordMode_Do(dataFileNames, docFileName);
        }
        /// <summary>
        /// 单桩单数据导出
        /// </summary>
        /// <param name="isDocX"></param>
        /// <param name="filename"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public bool ExportWordMode1(bool isDocX, string filename, int mode)
        {
            // Forwards the target name and mode to the single-file export.
            return ExportWordMode1_Do(filename, mode);
        }
        /// <summary>
        /// 单桩多数据扩展导出
        /// </summary>
        /// <param name="reportModel"></param>
        /// <param name="jobInfo"></param>
        /// <param name="dataFileNames"></param>
        /// <param name="docFileName"></param>
        /// <returns></returns>
        public bool ExportWordMode8(int reportModel, CSdtJobInfo jobInfo, string[] dataFileNames, string docFileName)
        {
            // Resets both view types to whole depth and the page arrangement, then sets the
            // margins for the chosen model. Model 0 exports with 94 px on all sides, which is 70.5
            // pt at 96 dpi.
            bool retVal = false;

            LayoutArgs.WaveViewTypeIndex = 0;
            LayoutArgs.GreyViewTypeIndex = 0;
            LayoutArgs.WavePerPageIndex = 2;
            switch (reportModel)
            {
                case 0:
                    LayoutArgs.MarginLeft = 94;
                    LayoutArgs.MarginRight = 94;
                    LayoutArgs.MarginTop = 94;
                    LayoutArgs.MarginBottom = 94;
                    retVal = ExportWordMode8_Do(jobInfo, dataFileNames, docFileName);
                    break;
                case 1:
                    LayoutArgs.MarginLeft = 94;
                    LayoutArgs.MarginRight = 57;
                    LayoutArgs.MarginTop = 57;
                    LayoutArgs.MarginBottom = 57;
                    break;
            }

            return retVal;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws the page at _curPageIndex and advances. After the last page it resets the
            // counters and the index, so the next preview or print starts again at page 1.
            Graphics graph = e.Graphics;
            printPage(ref graph, _curPageIndex);
            _curPageIndex++;

            if (_curPageIndex == _pageCount)
            {
                _curDataTableIndex = 0;
                _curWaveListIndex = 0;
                _curGreyViewIndex = 0;
                _curHoleWallIndex = 0;
                _curAnaViewIndex = 0;
                _curPageIndex = 0;
                e.HasMorePages = false;
            }
            else
            {
                e.HasMorePages = true;
            }
        }

        private void printPage(ref Graphics graph, int curPageIdx)
        {
            // Same page composition as the bitmap export. The header and title come first, then
            // printGeneralHeader sets _drawRect, then the kind's body, footer and page number.
            int zoom = 1;

            printReportHeader(ref graph, zoom);
            switch (_dataSeq[curPageIdx])
            {
                case 1:
                    _headerTextSuffix = "曲线图";
                    printReportTitle(ref graph, zoom);
                    printGeneralHeader(ref graph, zoom);
                    printSDTSummary(ref graph, zoom);
                    _curAnaViewIndex++;
                    break;
                case 2:
                    _headerTextSuffix = "波列图";
                    printReportTitle(ref graph, zoom);
                    printGeneralHeader(ref graph, zoom);
                    LayoutArgs.ViewTypeIndex = LayoutArgs.WaveViewTypeIndex;
                    drawWaveList(ref graph, zoom);
                    _curWaveListIndex++;
                    break;
                case 3:
                    _headerTextSuffix = "数据表";
                    printReportTitle(ref graph, zoom);
                    printGeneralHeader(ref graph, zoom);
                    drawDataTable(ref graph, zoom);
                    _curDataTableIndex++;
                    break;
                case 4:
                    _headerTextSuffix = "影像图";
                    printReportTitle(ref graph, zoom);
                    printGeneralHeader(ref graph, zoom);
                    LayoutArgs.ViewTypeIndex = LayoutArgs.GreyViewTypeIndex;
                    drawGreyPic(ref graph, zoom);
                    _curGreyViewIndex++;
                    break;
            }
            printReportFooter(ref graph, zoom);
            printReportPage(ref graph, curPageIdx + 1, zoom);
        }

        private void printPrewDialog_Zoom(object sender, EventArgs e)
        {
            // Each double click adds 0.5, so the zoom goes 1, 1.5, 2 and back to 1. The exact
            // compare with 2.5 holds because halves are exact in binary.
            _zoomFactor += 0.5;
            if (_zoomFactor == 2.5)
            {
                _zoomFactor = 1;
            }

            _printPrevDlg.PrintPreviewControl.Zoom = _zoomFactor;
        }
        private void printPreviewControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!SystemInformation.MouseWheelPresent)
            {
                return;
            }

            // The mouse wheel moves through preview pages and wraps at both ends. It leaves
            // _curPageIndex, the page that printing draws next, alone.
            int startPage = _printPrevDlg.PrintPreviewControl.StartPage;
            // Scrolling up from the first page wraps to the last page.
            if (e.Delta > 0)
            {
                if (startPage == 0)
                {
                    startPage = this._pageCount - 1;
                }
                else
                {
                    startPage--;
                }
            }
            else
            {
                startPage++;
                if (startPage == _pageCount)
                {
                    startPage = 0;
                }
            }
            _printPrevDlg.PrintPreviewControl.StartPage = startPage;
        }

        //报表头样式
        private void printReportHeader(ref Graphics graph, int zoom)
        {
            // The header band sits just above the top margin and is the font size plus 10 px tall.
            // Size 12 with a 94 px margin spans y 72 to 94.
            int factor = zoom;

            if (!LayoutArgs.Header.Show)
            {
                return;
            }

            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center;
            // The ETextAlign value is cast straight to StringAlignment, so the two enums' numbers
            // must line up.
            fmt.Alignment = (StringAlignment)LayoutArgs.Header.Align;

            int reportHeaderHeight = (LayoutArgs.Header.Size + 10) * factor;
            RectangleF rc = new RectangleF(LayoutArgs.MarginLeft * factor, LayoutArgs.MarginTop * factor - reportHeaderHeight,
                LayoutArgs.Layout.ReportWidth * factor, reportHeaderHeight);


            graph.DrawString(LayoutArgs.Header.Text, new Font("宋体", LayoutArgs.Header.Size * factor,
                FontStyle.Regular, GraphicsUnit.Pixel),
                System.Drawing.Brushes.Black, rc, fmt);
        }
        //报表尾样式
        private void printReportFooter(ref Graphics graph, int zoom)
        {
            // Footer band starts at the bottom margin line and is the footer size plus 10 px tall.
            int factor = zoom;

            if (!LayoutArgs.Footer.Show)
            {
                return;
            }

            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = (StringAlignment)LayoutArgs.Footer.Align; //计算文字显示区域的，如果文字超出这个区域则只显示部分
            // The footer's left edge is a fifth of the margin plus report width. Example: (94 +
            // 606) / 5 = 140 px.
            RectangleF rc = new RectangleF((LayoutArgs.MarginLeft * factor + LayoutArgs.Layout.ReportWidth * factor) / 5, LayoutArgs.PaperHeight * factor - LayoutArgs.MarginBottom * factor,
                LayoutArgs.Layout.ReportWidth * factor, (LayoutArgs.Footer.Size + 10) * factor);


            graph.DrawString(LayoutArgs.Footer.Text, new Font("宋体", LayoutArgs.Footer.Size * factor,
                FontStyle.Regular, GraphicsUnit.Pixel),
                System.Drawing.Brushes.Black, rc, fmt);
        }
        //报表尾页码
        private void printReportPage(ref Graphics graph, int PageIndex, int zoom)
        {
            // Page-number text uses the same band as the footer but starts at the left margin and
            // uses the body font size.
            int factor = zoom;

            if (!LayoutArgs.PageNum.Show)
            {
                return;
            }

            String PageText = "";
            // Style 3 and any higher value fall to the default, which also prints the total page
            // count.
            switch (LayoutArgs.PageNum.Style)
            {
                case 0:
                    PageText = PageIndex.ToString();
                    break;
                case 1:
                    PageText = string.Format("-{0}-", PageIndex);
                    break;
                case 2:
                    PageText = string.Format("第 {0} 页", PageIndex);
                    break;
                default:
                    PageText = string.Format("第 {0} 页 共 {1} 页", PageIndex, _pageCount);
                    break;
            }

            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center; //调整Y轴的，可以调整文字显示区域内的文字上下位置，文字区域包含graph.DrawString中设置的文字区域
            fmt.Alignment = (StringAlignment)LayoutArgs.PageNum.Align; //计算文字显示区域的，如果文字超出这个区域则只显示部分
            RectangleF rc = new RectangleF(LayoutArgs.MarginLeft * factor, LayoutArgs.PaperHeight * factor - LayoutArgs.MarginBottom * factor,
                LayoutArgs.Layout.ReportWidth * factor, (LayoutArgs.Footer.Size + 10) * factor);

            graph.DrawString(PageText, new Font("宋体", LayoutArgs.Layout.BodySize * factor,
                FontStyle.Regular, GraphicsUnit.Pixel),
                System.Drawing.Brushes.Black, rc, fmt);
        }

        //报表小头样式
        private void printReportTitle(ref Graphics graph, int zoom)
        {
            // Title plus the current kind suffix, bold and centred in the band below the top
            // margin.
            int factor = zoom;

            StringFormat strfmt = new StringFormat();
            strfmt.Alignment = StringAlignment.Center;

            RectangleF rc = new RectangleF(LayoutArgs.MarginLeft * factor, LayoutArgs.MarginTop * factor,
                    LayoutArgs.Layout.ReportWidth * factor, LayoutArgs.Layout.TitleHeight * factor);

            graph.DrawString(LayoutArgs.Title.Text + _headerTextSuffix, new Font("宋体", LayoutArgs.Layout.TitleSize * factor,
                FontStyle.Bold, GraphicsUnit.Pixel),
                System.Drawing.Brushes.Black, rc, strfmt);
        }
        //报表基础表格
        private void printGeneralHeader(ref Graphics graph, int zoom)
        {
            // Draws the header table under the title and sets _drawRect to the area below it for
            // the page body.
            int factor = zoom;

            SReportLayout Layout = LayoutArgs.Layout;

            float reportWidth = LayoutArgs.Layout.ReportWidth * factor;
            float reportHeight = LayoutArgs.Layout.ReportHeight * factor - Layout.TitleHeight * factor - LayoutArgs.Footer.Size * factor;
            reportHeight *= factor;

            string sVal = "vae";
            float startX, startY;
            RectangleF itemCell = new RectangleF();

            Font f = new Font("宋体", Layout.BodySize * factor, FontStyle.Regular, GraphicsUnit.Pixel);
            Pen pen = new Pen(System.Drawing.Color.Black, 1 * factor);
            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = StringAlignment.Center;

            startX = LayoutArgs.MarginLeft * factor;
            startY = (LayoutArgs.MarginTop + Layout.TitleHeight);
            startY *= factor;

            graph.DrawRectangle(pen, startX, startY, reportWidth, reportHeight);

            List<List<string>> strHead = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItem;
            List<List<string>> strHeadVal = LayoutArgs.tableHead[LayoutArgs.tabIdx].headItemVal;

            // The table is always _maxHeadRow RowHeights tall, shared among the rows. Three rows
            // with RowHeight 30 each get 40 px.
            itemCell.Height = (float)(1.0 * _maxHeadRow * Layout.RowHeight * factor / strHead.Count);
            double itemWidth = 1.0 * reportWidth;
            for (int i = 0; i < strHead.Count; i++)
            {
                // Each row's items split the full width evenly, so rows with different item counts
                // get different cell widths.
                itemCell.Width = (float)(itemWidth / strHead[i].Count);
                for (int j = 0; j < strHead[i].Count; j++)
                {
                    itemCell.X = startX + j * itemCell.Width;
                    itemCell.Y = startY + i * itemCell.Height;

                    fmt.Alignment = StringAlignment.Near;

                    sVal = strHead[i][j] + "：" + strHeadVal[i][j];

                    graph.DrawString(sVal, f, System.Drawing.Brushes.Black, itemCell, fmt);
                    graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                }
            }
            // Body area starts below the four-row table and keeps the outer box's width.
            _drawRect = new RectangleF(LayoutArgs.MarginLeft * factor,
                (LayoutArgs.MarginTop + Layout.TitleHeight) * factor + Layout.RowHeight * _maxHeadRow * factor,
                reportWidth,
                reportHeight - Layout.RowHeight * _maxHeadRow * factor);

            f.Dispose();
            pen.Dispose();
            fmt.Dispose();
        }
        //曲线统计报告
        private void printSDTSummary(ref Graphics graph, int zoom)
        {
            // Lays out the curve panels: a 30 px depth column on the left and one equal-width
            // panel per section, separated by 5 px gaps.
            SReportLayout Layout = LayoutArgs.Layout;
            int factor = zoom;

            int curCount = getWavePerPage(LayoutArgs);             //每页可以打印的剖面数
            int curEachPageCount = curCount;
            Font f = new Font("宋体", Layout.BodySize * factor, FontStyle.Regular, GraphicsUnit.Pixel);
            Font f1 = new Font("宋体", 12 * factor, FontStyle.Regular, GraphicsUnit.Pixel);

            Pen pen = new Pen(System.Drawing.Color.Black, 0.1f * factor);
            System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            StringFormat fmt = new StringFormat()
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };

            StringFormat fmtMulLine = new StringFormat()
            {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Near
            };

            float arriveNoW = 30 * factor;                        //到达时标宽度
            float distributionNoW = 0 * factor;                   //分布数据宽度
            float gapW = 5 * factor;                              //剖面之间间隔
            float mapHeight = 80 * factor;                         //平面图高度
            float lineLocate = 130 * factor;                       //统计数据的含义线定位高度

            //计算各区域所占高度宽度            
            float DataPanelLYVal = _drawRect.Y + mapHeight + 10 * factor;                                        //数据区域上侧像素值
            float DataPanelLYPix = _drawRect.Height - mapHeight - lineLocate + 10 * factor;                     //数据区域投影到屏幕上的像素高度

            float DataPanelLXVal = arriveNoW;                                                   //获取图例区域左侧像索值
            // Example: width 700 with 4 sections gives (700 − 30 − 3 × 5) / 4 = 163.75 px per
            // panel.
            float DataPanelLXPix = (_drawRect.Width - arriveNoW - distributionNoW - gapW * (curEachPageCount - 1))
                / curEachPageCount;                                                             //获取图例区域投影到屏幕上的像素宽度

            float DataPanelWidth = DataPanelLXPix;                                              //数据展示区的屏幕像素宽度

            //波垂比坐标系
            float WavePixPerMeter = _controller.UIParam.VHCoordinatRange;                       //垂直方向像素数
            float SecPixPerMeter = DataPanelWidth / (WavePixPerMeter * 5);
            float CenPixPerMeter = DataPanelWidth / WavePixPerMeter;                            //中心线居中显示，水平像素数
            float mPerPage = getMperPage(LayoutArgs, 0);                                        //每页深度

            //获取总剖面数
            int sectCount = _controller.ListSectData.Count;
            sectCount = _sectList.Count;
            int eachSecDivideCount = getSectDivide();

            int eachPageCount = getWavePerPage(LayoutArgs);         //每页有几个剖面
            int restCount = sectCount / eachPageCount * eachSecDivideCount;                //剖面满页的页数
            int curCount1 = _curAnaViewIndex + 1 <= restCount ? eachPageCount : sectCount % eachPageCount; //本页的剖面数
            // On the last, partly filled page with OneSecWidthAdapt, panels widen to share the
            // width among the remaining sections only.
            if (_curAnaViewIndex + 1 > restCount && LayoutArgs.OneSecWidthAdapt)
            {
                curEachPageCount = sectCount % eachPageCount;

                DataPanelLXPix = (_drawRect.Width - arriveNoW - distributionNoW - gapW * (curEachPageCount - 1)) / curEachPageCount; //获取图例区域投影到屏幕上的像素宽度
                DataPanelWidth = DataPanelLXPix;                                                    //数据展示区的屏幕像素宽度

                //波垂比坐标系
                WavePixPerMeter = _controller.UIParam.VHCoordinatRange;                             //垂直方向像素数
                SecPixPerMeter = DataPanelWidth / (WavePixPerMeter * 5);
                CenPixPerMeter = DataPanelWidth / WavePixPerMeter;                                  //中心线居中显示，水平像素数
            }

            // First section index for this page and the start of its depth window, both from the
            // page's position among curve pages.
            int sectCnt = (_curAnaViewIndex / eachSecDivideCount) * eachPageCount;
            //深度起点
            float depthStart = (_curAnaViewIndex % eachSecDivideCount) * mPerPage + _minDepth;
            float strDataTimeHeight = 1;
        }

        private void printPSTSummary(ref Graphics graph)
        {

        }

        //数据表
        private void drawDataTable(ref Graphics graph, int zoom, bool isPre = true)
        {
            // Draws one page of the point table: an eight-column header two slots tall, then up to
            // 38 rows of distances, aperture and verticality per measuring point.
            int factor = zoom;

            SReportLayout Layout = LayoutArgs.Layout;
            float reportWidth = LayoutArgs.Layout.ReportWidth * factor;
            float reportHeight = LayoutArgs.Layout.ReportHeight * factor - Layout.TitleHeight * factor - LayoutArgs.Footer.Size * factor;
            float startX, startY;

            Font f = new Font("宋体", Layout.BodySize * factor, FontStyle.Regular, GraphicsUnit.Pixel);
            Pen pen = new Pen(System.Drawing.Color.Black, 0.01f);
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;
            System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(Color.FromArgb(0, 0, 0));
            // Full pages start at the left margin; Word images start at 0 because they carry no
            // margin.
            startX = isPre ? LayoutArgs.MarginLeft * factor : 0;
            startY = _drawRect.Y;

            int curMaxPoints = _controller.CurSectData.Points.Count;                //有多少点

            int columnCnt = 8;
            float itemWidth = reportWidth / columnCnt;
            // Row slot height is the body height over 40 slots.
            float itemHeight = _drawRect.Height / _everPageTableColumn;
            RectangleF itemCell = new RectangleF(startX, startY, itemWidth, itemHeight * 2);

            graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
            graph.DrawString("序号", f, Brushes.Black, itemCell, sf);

            itemCell.X += itemWidth;
            graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
            graph.DrawString("深度(m)", f, Brushes.Black, itemCell, sf);

            itemCell.X += itemWidth;
            // The distance heading spans four columns on the upper line; the section names sit
            // under it on the lower line.
            itemCell.Width = itemWidth * 4;
            itemCell.Height = itemCell.Height / 2;
            graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
            graph.DrawString("测距(mm)", f, Brushes.Black, itemCell, sf);

            itemCell.Y += itemCell.Height;
            itemCell.Width = itemWidth;
            for (int i = 0; i < 4; i++)
            {
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                string newValue = "";
                if (i == 0)
                {
                    newValue = "X剖面";
                }
                else if (i == 1)
                {
                    newValue = "X'剖面";
                }
                else if (i == 2)
                {
                    newValue = "Y剖面";
                }
                else if (i == 3)
                {
                    newValue = "Y'剖面";
                }
                graph.DrawString(newValue, f, Brushes.Black, itemCell, sf);

                itemCell.X += itemCell.Width;
            }

            // Moves back up to span both lines again for the aperture and verticality headings.
            itemCell.Y -= itemCell.Height;
            itemCell.Height = itemCell.Height * 2;
            graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
            graph.DrawString("孔径(mm)", f, Brushes.Black, itemCell, sf);

            itemCell.X += itemWidth;
            graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
            graph.DrawString("垂直度(%)", f, Brushes.Black, itemCell, sf);

            itemCell = new RectangleF(startX, startY + itemCell.Height, itemWidth, itemCell.Height / 2);
            int curRows = _everPageTableColumn - 2;
            // Page k covers points k × 38 up to but excluding (k + 1) × 38, and the last page runs
            // to the final point. With 100 points the pages cover 0–37, 38–75 and 76–99.
            int curMaxPoints1 = _curDataTableIndex < _curDataTableCount - 1 ? (_curDataTableIndex + 1) * curRows : curMaxPoints;

            for (int i = _curDataTableIndex * curRows; i < curMaxPoints1; i++)
            {
                //序号
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                graph.DrawString((i + 1).ToString("F0"), f, Brushes.Black, itemCell, sf);

                //深度
                itemCell.X += itemCell.Width;
                // Depth is taken from section 0 and converted from millimetres to metres.
                float depth = (float)(_controller.ListSectData[0].Points[i].SourDepth) * 0.001f;
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                graph.DrawString(depth.ToString("F2"), f, Brushes.Black, itemCell, sf);

                //剖面数据
                string[] newVal = new string[4];
                // Reads sections 0 to 3 at the same point index, one per distance column.
                for (int j = 0; j < 4; j++)
                {
                    CSdtPointData pd = _controller.ListSectData[j].Points[i];
                    // Velocity is chosen per point by test mode. The value is half of velocity ×
                    // delay / 1000, plus the probe radius, plus half of first-arrival samples ×
                    // interval × velocity / 1000. Example: 1500 and 100 give 75, plus 25, plus 200
                    // × 1 × 1500 × 0.0005 = 150, so 250.
                    float sectWavePerPage = pd.testMode == 0 ? _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                    float pointMilimeter = sectWavePerPage * pd.Delay * 0.5f / 1000f + _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                    int points = (int)(pointMilimeter + pd.FirstTimeIndex * _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval * sectWavePerPage * 0.5f * 0.001f);

                    newVal[j] = string.Format("{0:F0}", points);
                }
                itemCell.X += itemCell.Width;
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                graph.DrawString(newVal[0], f, Brushes.Black, itemCell, sf);

                itemCell.X += itemCell.Width;
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                graph.DrawString(newVal[1], f, Brushes.Black, itemCell, sf);

                itemCell.X += itemCell.Width;
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                graph.DrawString(newVal[2], f, Brushes.Black, itemCell, sf);

                itemCell.X += itemCell.Width;
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                graph.DrawString(newVal[3], f, Brushes.Black, itemCell, sf);

                //孔径
                itemCell.X += itemCell.Width;
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                // Aperture at this depth in metres, rounded to a whole number.
                graph.DrawString(string.Format("{0:F0}", (_controller.SdtData.CalAperture(depth))), f, Brushes.Black, itemCell, sf);

                //垂直度
                itemCell.X += itemCell.Width;
                graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                // Verticality from section 0's first depth down to this row's depth, two decimals.
                graph.DrawString(_controller.SdtData.calcVerticality(_controller.ListSectData[0].Points[0].SourDepth * 0.001f, depth).ToString("F2"), f, Brushes.Black, itemCell, sf);

                itemCell.X = startX;
                itemCell.Y += itemCell.Height;
            }
        }
        private void drawGreyPic(ref Graphics graph, int zoom, bool isPre = true)
        {
            // For each section on the page it draws a grey-scale image of the traces and/or a red
            // hole-wall line, a centimetre ruler above it and a frame. A depth ruler is added
            // beside the first section, and a five-item summary goes below.
            int curFactor = zoom;

            SReportLayout Layout = LayoutArgs.Layout;

            float timeUsW = LayoutArgs.Layout.ReportWidth * curFactor;
            float timeUsH = LayoutArgs.Layout.ReportHeight * curFactor - Layout.TitleHeight * curFactor - LayoutArgs.Footer.Size * curFactor;
            timeUsH *= curFactor;
            float startX, startY;
            // Sections per page, depth windows and full pages decide which sections and which
            // window this page shows.
            int row = _sectList.Count;
            int eCntOfwhole = getSectDivide();
            int sectCount1 = row * eCntOfwhole;//实际的剖面数

            int tCount1 = getWavePageCnt();

            int eachPageCount = getWavePerPage(LayoutArgs);         //每页有几个剖面
            int restCount = row / eachPageCount * eCntOfwhole;                //剖面满页的页数
            // The width divisor is the remaining section count only on a last, partly filled page
            // with OneSecWidthAdapt set.
            int curCount1 = (_curGreyViewIndex + 1 > restCount && LayoutArgs.OneSecWidthAdapt) ? row % eachPageCount : eachPageCount; //按此剖面数均分宽度

            Font f = new Font("宋体", Layout.BodySize * curFactor, FontStyle.Regular, GraphicsUnit.Pixel);   //统计区字体
            Font f1 = new Font("宋体", 10 * curFactor, FontStyle.Regular, GraphicsUnit.Pixel);        //标尺字体
            Font f2 = new Font("宋体", 12 * curFactor, FontStyle.Regular, GraphicsUnit.Pixel);

            Pen pen = new Pen(System.Drawing.Color.Black, 1 * curFactor);       //标注线
            System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(Color.Black);
            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = StringAlignment.Center;
            StringFormat m_VerticalDeviationFormat = new StringFormat();
            m_VerticalDeviationFormat.LineAlignment = StringAlignment.Center;
            m_VerticalDeviationFormat.Alignment = StringAlignment.Near;

            startX = LayoutArgs.MarginLeft * curFactor;
            startY = LayoutArgs.MarginTop * curFactor + Layout.TitleHeight * curFactor;

            float arriveNoW = 25 * curFactor;   //深度标尺宽度
            float distributionNoW = 0 * curFactor;  //分布数据宽度
            float gapW = 0 * curFactor;         //剖面之间间隔
            float mapHeight = 30 * curFactor;
            float lineLocate = 60 * curFactor;         //统计数据的含义线定位高度

            //计算各区域所占高度宽度
            float greyPicLYVal = _drawRect.Y + mapHeight;                             //数据区域上侧像素值
            float greyPicLYPix = _drawRect.Height - mapHeight - lineLocate;      //数据区域投影到屏幕上的像素高度

            float greyPicLXVal = arriveNoW;           //当前剖面左侧像素偏移
            // One equal-width column per section after the 25 px depth ruler, with no gaps.
            float greyPicLXPix = (_drawRect.Width - arriveNoW - distributionNoW - gapW * (curCount1 - 1)) / curCount1;      //获取图例区域投影到屏幕上的像素宽度

            float greyPicWidth = greyPicLXPix;      //灰度图展示区的屏幕像素宽度

            // Metres per page, and the points that fit in it at the controller's Gap spacing.
            // Example: 10 m with a 100 mm gap gives 100 points.
            float greyPixPerMeter = getMperPage(LayoutArgs, 0);                             //每页深度(m)
            int greyPicPerPage = System.Convert.ToInt32(System.Convert.ToSingle(greyPixPerMeter) / (_controller.Gap / 1000.0f));//每页的测点数
            int curCount12 = _curGreyViewIndex + 1 <= restCount ? eachPageCount : row % eachPageCount; //本页的剖面数

            // Example: 3 windows, 4 sections per page and image page 4 give sections from list
            // index 4 and window 1, starting one page depth below the minimum depth.
            int sectCnt = (_curGreyViewIndex / eCntOfwhole) * eachPageCount;
            int curRow = _curGreyViewIndex % eCntOfwhole;

            float depthStart = curRow * greyPixPerMeter + _minDepth * 0.001f;

            for (int i = sectCnt; i < sectCnt + curCount12; i++)
            {
                int sectIndx = 0;
                //获取目标剖面
                for (int k = 0; k < _controller.ListSectData.Count; k++)
                {
                    if (_controller.ListSectData[k].SectInfo.SectNo == _sectList[i])
                    {
                        sectIndx = k;
                        break;
                    }
                }
                //标题
                RectangleF strRc = new RectangleF(_drawRect.X + greyPicLXVal, _drawRect.Y, greyPicWidth, 20 * curFactor);
                graph.DrawString(_controller.GetSectName(sectIndx) + "剖面", f1, b, strRc, fmt);
                // In whole-depth view the range becomes this section's full depth from the minimum
                // depth, and every point counts.
                if (greyPixPerMeter < 1)
                {
                    greyPixPerMeter = (_controller.ListSectData[sectIndx].Points.Last().SourDepth - _minDepth)
                                                * 0.001f;
                    depthStart = _minDepth * 0.001f;
                    greyPicPerPage = _controller.ListSectData[sectIndx].Points.Count;
                }
                float gwhole_depthPerPixelInMeter = greyPixPerMeter;                        //每页有多大深度
                float gwhole_eachPointOfDepth = _controller.Gap;                            //测点深度间隔(mm)
                float gwhole_waveSpeed = _controller.SampleInterval;                        //采样间隔

                int gtotal_points = greyPicPerPage;
                int gsample_length = _controller.PrjCfg.SampleInfo.SampleLength;           //总采样点数

                // Pixels per metre of depth in the image area.
                float gpointOfDepth_perpixelsOfDepth = System.Convert.ToSingle(greyPicLYPix) / gwhole_depthPerPixelInMeter;//每米深度对应的像素

                // Horizontal scale covers 1.5 times the largest aperture, in centimetres, but at
                // least 50 cm. Example: 1200 mm gives 180 cm, so 160 px columns map 1.125 cm per
                // pixel.
                float gApertureRange = _controller.SdtData.CalMaxAperture() / 10f * 1.5f;  //孔径标尺范围(cm)
                if (gApertureRange < 50f)
                {
                    gApertureRange = 50f;
                }
                float gRectLNWidth = gApertureRange / greyPicWidth;                        //每像素对应的厘米数

                float gwhole_depth = 0f;
                float gwhole_rectYOfDepth = 0f;
                gwhole_rectYOfDepth += gwhole_depth * gpointOfDepth_perpixelsOfDepth;
                // Depth advances one point spacing per step, and the y offset by the matching
                // pixel height.
                float gwhole_depthStep = gwhole_eachPointOfDepth / 1000f;
                float gwhole_pixelStep = gwhole_depthStep * gpointOfDepth_perpixelsOfDepth;
                List<PointF> holeWallPoints = new List<PointF>();

                #region 影像画图
                // Walks down the page depth. The first step (depth 0) and depths with no point are
                // skipped, but they still advance depth and y so later rows stay aligned.
                while (gwhole_depth <= gwhole_depthPerPixelInMeter + 0.0001)
                {
                    // Depth is rounded to two decimals through text before the index lookup.
                    float curdepth = System.Convert.ToSingle((gwhole_depth + depthStart).ToString("f2"));
                    List<float> gwhole_lineTest = new List<float>();
                    int indexStart = _controller.GetDepthIdx(sectIndx, curdepth);
                    if (indexStart == -1 || gwhole_depth == 0f)
                    {
                        gwhole_rectYOfDepth += gwhole_pixelStep;
                        gwhole_depth += gwhole_depthStep;
                        continue;
                    }

                    // The trace is cloned so the normalisation below does not change the
                    // controller's point data.
                    gwhole_lineTest = CSDTGlobal.Clone<List<float>>(_controller.ListSectData[sectIndx].Points[indexStart].Data);

                    //波形归一化
                    PointClass[] marrTuble = CSDTAlgorithm.ExtrMaximumVal(gwhole_lineTest);
                    double[] dataY = new double[gwhole_lineTest.Count];
                    double[] dataX = new double[gwhole_lineTest.Count];
                    for (int j = 0; j < gwhole_lineTest.Count; j++)
                    {
                        dataY[j] = j;
                    }
                    // Sample values are replaced by the spline result evaluated at sample indexes
                    // 0 to n − 1.
                    dataX = CSDTAlgorithm.SplineInsertPoint(marrTuble, dataY, 1);
                    for (int j = 0; j < gwhole_lineTest.Count; j++)
                    {
                        gwhole_lineTest[j] = (float)dataX[j];
                    }
                    CSdtPointData sdtPointData = _controller.ListSectData[sectIndx].Points[indexStart];
                    float sectWavePerPage = sdtPointData.testMode == 0 ? _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                    // Distance from hole centre to the first sample in centimetres. Example: 1500
                    // × 100 × 0.5 / 10000 = 7.5, plus a 50 mm probe's 2.5, gives 10 cm.
                    float sectGap = sectWavePerPage * sdtPointData.Delay * 0.5f / 10000f + _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f * 0.1f;//起始点到孔中心的距离(cm)

                    // Each later sample adds half the distance sound travels in one sample
                    // interval. Example: interval 1 at 1500 gives 0.075 cm.
                    float Y_gap = gwhole_waveSpeed * sectWavePerPage * 0.5f / 10000f;//每个采样点对应的距离(cm)
                    int testSDTSFImageFirstTimeIndex = _controller.ListSectData[sectIndx].Points[indexStart].FirstTimeIndex;
                    float f1Val = gwhole_lineTest[testSDTSFImageFirstTimeIndex];

                    if (LayoutArgs.dataGreyScale.show)
                    {
                        // One short vertical line per sample, at that sample's distance divided by
                        // centimetres per pixel. Example: sample 200 gives (10 + 15) / 1.125 ≈ 22
                        // px.
                        for (int gwhole_widthStart = 0; gwhole_widthStart < gsample_length; gwhole_widthStart++)
                        {
                            float curDepthPerPix = (sectGap + Y_gap * gwhole_widthStart) / gRectLNWidth;

                            float rectvalue = gwhole_lineTest[gwhole_widthStart]; //获取数据值:当前数据值所在点
                            // Samples whose magnitude exceeds 128 are clamped to ±128, keeping their
                            // sign, before the grey mapping, so outliers cannot push colorval outside 0–255.
                            if (Math.Abs(Convert.ToInt32(rectvalue)) > 128)//明显大于128的数据都作为压制数据
                            {
                                rectvalue = Math.Sign(rectvalue) * 128;
                            }

                            //判断颜色
                            int colorval = 0;
                            // Shading applies only when the first-arrival value is positive and
                            // the sample exceeds it. A sample at half of SDTConstant.MaxPointVal
                            // maps to 0 (black), and other samples stay white.
                            if (rectvalue > f1Val && f1Val > 0)
                            {
                                colorval = (int)(((SDTConstant.MaxPointVal * 0.5f - rectvalue) / (SDTConstant.MaxPointVal * 0.5f)) * 255);
                            }
                            else
                            {
                                colorval = 255;
                            }
                            pen.Color = Color.FromArgb(colorval, colorval, colorval);

                            // Even-indexed sections measure distance leftward from their column's
                            // right edge, odd-indexed ones rightward from the left edge.
                            if (sectIndx % 2 == 0)
                            {
                                graph.DrawLine(pen, _drawRect.X + greyPicLXVal + greyPicWidth - curDepthPerPix, greyPicLYVal + gwhole_rectYOfDepth - gwhole_pixelStep,
                                    _drawRect.X + greyPicLXVal + greyPicWidth - curDepthPerPix, greyPicLYVal + gwhole_rectYOfDepth);
                            }
                            else
                            {
                                graph.DrawLine(pen, _drawRect.X + greyPicLXVal + curDepthPerPix, greyPicLYVal + gwhole_rectYOfDepth - gwhole_pixelStep,
                                    _drawRect.X + greyPicLXVal + curDepthPerPix, greyPicLYVal + gwhole_rectYOfDepth);
                            }
                        }
                    }
                    //获取孔壁数据
                    if (LayoutArgs.dataHoleWall.show)
                    {
                        // The hole-wall point lies at the first-arrival sample's distance, at the
                        // current depth row.
                        float curDepthPerPix = (sectGap + Y_gap * testSDTSFImageFirstTimeIndex) / gRectLNWidth;
                        PointF fa = new PointF();
                        if (sectIndx % 2 == 0)
                        {
                            fa.X = _drawRect.X + greyPicLXVal + greyPicWidth - curDepthPerPix;
                            fa.Y = greyPicLYVal + gwhole_rectYOfDepth;
                        }
                        else
                        {
                            fa.X = _drawRect.X + greyPicLXVal + curDepthPerPix;
                            fa.Y = greyPicLYVal + gwhole_rectYOfDepth;
                        }
                        holeWallPoints.Add(fa);
                    }
                    gwhole_rectYOfDepth += gwhole_pixelStep;
                    gwhole_depth += gwhole_depthStep;
                }

                //绘制孔壁
                if (LayoutArgs.dataHoleWall.show)
                {
                    List<float> HoleWallContourx = new List<float>();
                    for (int l = 0; l < holeWallPoints.Count; l++)
                    {
                        HoleWallContourx.Add(holeWallPoints[l].X);
                    }
                    // Smoothing, when enabled, changes only the X values; the depths stay as
                    // collected.
                    if (_controller.UIParam.ShowCurveSmooth)
                    {
                        _controller.CurveSmooth(ref HoleWallContourx);
                    }
                    PointF[] mlinePoints = new PointF[holeWallPoints.Count];
                    for (int h = 0; h < holeWallPoints.Count; h++)
                    {
                        mlinePoints[h].X = HoleWallContourx[h];
                        mlinePoints[h].Y = holeWallPoints[h].Y;
                    }
                    Pen pen1 = new Pen(Color.Red, 2 * curFactor);
                    graph.DrawLines(pen1, mlinePoints);

                }
                #endregion
                pen.Color = Color.Black;
                // The depth ruler is drawn only beside the page's first section.
                if (sectCnt == i)
                {
                    // Page depth in millimetres, rounded down to 100. Under 10 m, major ticks fall
                    // every tenth of it; from 10 m up they fall on whole thousands. Example: 5 m
                    // gives 5000, majors every 500 mm and minors every 100 mm.
                    float curDepthInMeter = (int)(gwhole_depthPerPixelInMeter * 1000.0f / 100) * 100;
                    float static_greyPicDataMarks_1cmInPix = 0f;
                    if (curDepthInMeter < 10000)
                    {
                        static_greyPicDataMarks_1cmInPix = curDepthInMeter / 10;
                    }
                    else
                    {
                        static_greyPicDataMarks_1cmInPix = (int)(curDepthInMeter / 1000 / 10) * 1000;
                    }
                    // Pixels per millimetre of ruler; each loop pass steps one millimetre.
                    float static_greyPicDataMarksInOnePageLN = greyPicLYPix / curDepthInMeter;

                    //标间绘图
                    float static_greyPicDataMarksBigLNLen = 8 * curFactor;
                    float static_greyPicDataMarksLNLen = 4 * curFactor;
                    int static_greyPicDataMarksGapNums = 5;

                    //绘图
                    float pixel = greyPicLYVal;
                    int curGreyDataMarkPageNums = 0;
                    int tempStart = (int)(depthStart * 1000);
                    float mmInPix = gpointOfDepth_perpixelsOfDepth / 1000f;

                    RectangleF m_greyPicDataMarksRectF = new RectangleF(0, 0, arriveNoW * curFactor, 15 * curFactor);
                    //垂直间隔主线 
                    while (pixel <= greyPicLYVal + greyPicLYPix + 0.0001f)
                    {
                        //标间打印
                        if ((curGreyDataMarkPageNums % (static_greyPicDataMarks_1cmInPix / static_greyPicDataMarksGapNums)) == 0)
                        {
                            if ((curGreyDataMarkPageNums % static_greyPicDataMarks_1cmInPix) == 0)//输出大间距线段
                            {
                                m_greyPicDataMarksRectF.X = _drawRect.X;
                                m_greyPicDataMarksRectF.Y = pixel - m_greyPicDataMarksRectF.Height;
                                // Major tick labels show the depth in metres with one decimal,
                                // counted from the page's start depth.
                                graph.DrawString(string.Format("{0:F1}", depthStart + curGreyDataMarkPageNums * 0.001), f1, b, m_greyPicDataMarksRectF, fmt);
                                graph.DrawLine(pen, _drawRect.X + arriveNoW - static_greyPicDataMarksBigLNLen, pixel,
                                    _drawRect.X + arriveNoW, pixel);

                            }
                            else//输出小间距线段
                            {
                                graph.DrawLine(pen, _drawRect.X + arriveNoW - static_greyPicDataMarksLNLen,
                                    pixel, _drawRect.X + arriveNoW, pixel);
                            }
                        }
                        curGreyDataMarkPageNums++;
                        pixel += static_greyPicDataMarksInOnePageLN;
                    }

                    // 单位
                    m_greyPicDataMarksRectF.X = m_greyPicDataMarksRectF.X;
                    m_greyPicDataMarksRectF.Y = pixel - 30 * curFactor;
                    graph.DrawString("(m)", f1, b, m_greyPicDataMarksRectF, fmt);
                }
                //标尺绘图→用于计量孔径的标尺
                float gwhole_timeUsW1000InPix = _controller.SdtData.CalMaxAperture() / 10 * 1.5f;
                //标间绘图
                float gwhole_timeUsW1000InPixTmpBigLNLen = 8 * curFactor;
                float gwhole_timeUsW1000InPixTmpLNLen = 4 * curFactor;
                int gwhole_timeUsW1000InPixTmpGapNums = 5;
                if (gwhole_timeUsW1000InPix < 50)//最小边界控制
                {
                    gwhole_timeUsW1000InPix = 50;//50cm
                }
                int gwhole_timeUsW1000InPixTmp = (int)gwhole_timeUsW1000InPix / 10 / 5 * 10;
                float gwhole_timeUsW1cmInPix = greyPicWidth / gwhole_timeUsW1000InPix;

                //绘图
                float pixelMarksXOfPile = _drawRect.X + greyPicLXVal;
                int curMarksCM = 0;
                RectangleF valueLocateDataRemarkPenalty = new RectangleF(0, 0, arriveNoW * curFactor, 15 * curFactor);

                while (pixelMarksXOfPile <= _drawRect.X + greyPicLXVal + greyPicWidth + 0.0001f)
                {
                    //标间打印
                    if ((curMarksCM % (gwhole_timeUsW1000InPixTmp / gwhole_timeUsW1000InPixTmpGapNums)) == 0)
                    {
                        if (curMarksCM % gwhole_timeUsW1000InPixTmp == 0)//输出大间距线段
                        {
                            // Even sections place ticks and labels mirrored from the right edge so
                            // they match the mirrored image.
                            if (sectIndx % 2 == 0)
                            {
                                graph.DrawLine(pen, _drawRect.X + greyPicLXVal + greyPicWidth - (pixelMarksXOfPile - _drawRect.X - greyPicLXVal),
                                    greyPicLYVal, _drawRect.X + greyPicLXVal + greyPicWidth - (pixelMarksXOfPile - _drawRect.X - greyPicLXVal), greyPicLYVal - gwhole_timeUsW1000InPixTmpBigLNLen);
                                valueLocateDataRemarkPenalty.X = _drawRect.X + greyPicLXVal + greyPicWidth - (pixelMarksXOfPile - _drawRect.X - greyPicLXVal) - valueLocateDataRemarkPenalty.Width * 0.5f;
                                valueLocateDataRemarkPenalty.Y = greyPicLYVal - gwhole_timeUsW1000InPixTmpBigLNLen - 10;
                                graph.DrawString(string.Format("{0}", curMarksCM), f1, b, valueLocateDataRemarkPenalty, fmt);
                            }
                            else
                            {
                                graph.DrawLine(pen, pixelMarksXOfPile, greyPicLYVal, pixelMarksXOfPile, greyPicLYVal - gwhole_timeUsW1000InPixTmpBigLNLen);

                                valueLocateDataRemarkPenalty.X = pixelMarksXOfPile - valueLocateDataRemarkPenalty.Width * 0.5f;
                                valueLocateDataRemarkPenalty.Y = greyPicLYVal - gwhole_timeUsW1000InPixTmpBigLNLen - 10;

                                Size size = System.Windows.Forms.TextRenderer.MeasureText(curMarksCM.ToString(), f1);
                                // Odd sections skip the 0 label and any label that would run past
                                // the column's right edge.
                                if (curMarksCM != 0 && valueLocateDataRemarkPenalty.X + size.Width + 5 < _drawRect.X + greyPicLXVal + greyPicWidth)
                                {
                                    graph.DrawString(string.Format("{0}", curMarksCM), f1, b, valueLocateDataRemarkPenalty, fmt);
                                }
                            }
                        }
                        else
                        {
                            if (sectIndx % 2 == 0)
                            {
                                graph.DrawLine(pen, _drawRect.X + greyPicLXVal + greyPicWidth - (pixelMarksXOfPile - _drawRect.X - greyPicLXVal),
                                    greyPicLYVal, _drawRect.X + greyPicLXVal + greyPicWidth - (pixelMarksXOfPile - _drawRect.X - greyPicLXVal),
                                    greyPicLYVal - gwhole_timeUsW1000InPixTmpLNLen);
                            }
                            else
                            {
                                graph.DrawLine(pen, pixelMarksXOfPile, greyPicLYVal, pixelMarksXOfPile, greyPicLYVal - gwhole_timeUsW1000InPixTmpLNLen);
                            }
                        }
                    }
                    curMarksCM++;
                    pixelMarksXOfPile += gwhole_timeUsW1cmInPix;

                }
                // The unit label sits just left of and above the last ruler label of the first
                // section.
                if (sectCnt == i)
                {
                    valueLocateDataRemarkPenalty.X -= arriveNoW * curFactor / 3f;
                    valueLocateDataRemarkPenalty.Y -= 10 * curFactor;
                    graph.DrawString("cm", f1, b, valueLocateDataRemarkPenalty, m_VerticalDeviationFormat);
                }

                //绘制剖面框
                graph.DrawRectangle(pen, _drawRect.X + greyPicLXVal, greyPicLYVal, greyPicWidth, greyPicLYPix);


                //增加偏移量
                greyPicLXVal += gapW + greyPicWidth;
            }
            // Summary table spans the body width below the image area, in two rows of half the 60
            // px band each.
            startX = isPre ? LayoutArgs.MarginLeft * curFactor : 0;
            startY = _drawRect.Y + mapHeight + greyPicLYPix;
            startY *= curFactor;

            graph.DrawRectangle(pen, startX, startY, _drawRect.Width, lineLocate);

            RectangleF itemCell = new RectangleF();
            itemCell.Height = lineLocate * 0.5f;
            // Five columns of 20% each, labels on top and values below.
            itemCell.Width = _drawRect.Width * 0.20f;

            List<string> itemDril = new List<string>();
            List<string> itemDrilPs = new List<string>();
            itemDril.Add("检测深度(m)");
            itemDril.Add("最大孔径(mm)");
            itemDril.Add("最小孔径(mm)");
            itemDril.Add("平均孔径(mm)");
            itemDril.Add("垂直度(%)");

            // The values are test depth in metres, largest and smallest aperture, average aperture
            // × 1000 (all rounded), and verticality to three decimals from the first depth to the
            // test depth.
            itemDrilPs.Add((_controller.SdtData.CalTestDepth() * 0.001f).ToString("F2"));
            itemDrilPs.Add(_controller.SdtData.CalMaxAperture().ToString("F0"));
            itemDrilPs.Add(_controller.SdtData.CalMinAperture().ToString("F0"));
            itemDrilPs.Add((_controller.SdtData.CalAperture() * 1000.0f).ToString("F0"));
            itemDrilPs.Add(_controller.SdtData.calcVerticality(_controller.ListSectData[0].Points[0].SourDepth * 0.001f, _controller.SdtData.CalTestDepth() * 0.001f).ToString("F3"));

            for (int i = 0; i < 5; i++)
            {
                for (int k = 0; k < 2; k++)
                {
                    itemCell.X = startX + i * itemCell.Width;
                    itemCell.Y = startY + k * itemCell.Height;

                    if (k == 0)
                    {
                        graph.DrawString(itemDril[i], f, System.Drawing.Brushes.Black, itemCell, fmt);
                    }
                    else if (k == 1)
                    {
                        graph.DrawString(itemDrilPs[i], f, System.Drawing.Brushes.Black, itemCell, fmt);
                    }
                    graph.DrawRectangle(pen, itemCell.X, itemCell.Y, itemCell.Width, itemCell.Height);
                }
            }
        }

        /// <summary>
        /// 绘制波列图
        /// </summary>
        /// <param name="graph"></param>
        private void drawWaveList(ref Graphics graph, float zoom, int type = 1)
        {
            // Draws one page of wave traces. For each section on the page it draws a title, then
            // one trace per measuring point down the depth window, a depth ruler beside the first
            // section, and a frame.
            float factor = zoom;

            SReportLayout Layout = LayoutArgs.Layout;
            float timeUsW = LayoutArgs.Layout.ReportWidth * factor;
            float timeUsH = LayoutArgs.Layout.ReportHeight * factor - Layout.TitleHeight * factor - LayoutArgs.Footer.Size * factor;
            timeUsH *= factor;
            float startX, startY;

            int row = _sectList.Count;
            // Section groups and depth windows are chosen exactly as in drawGreyPic, but with the
            // wave-list counter.
            int eachSecDivideCount = getSectDivide();
            int sectCount = row * eachSecDivideCount;//实际的剖面数

            int tCount1 = getWavePageCnt();
            int eachPageCount = getWavePerPage(LayoutArgs);         //每页波列有几个剖面
            int restCount = row / eachPageCount * eachSecDivideCount;                //剖面满页的页数
            int curCount1 = (_curWaveListIndex + 1 > restCount && LayoutArgs.OneSecWidthAdapt) ? row % eachPageCount : eachPageCount; //按此剖面数均分宽度

            Font f = new Font("宋体", Layout.BodySize * factor, FontStyle.Regular, GraphicsUnit.Pixel);
            Font f1 = new Font("宋体", 10 * factor, FontStyle.Regular, GraphicsUnit.Pixel);        //标尺字体
            Font f2 = new Font("宋体", 12 * factor, FontStyle.Regular, GraphicsUnit.Pixel);

            Pen pen = new Pen(Color.Black, 1 * factor);       //标注线
            System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(Color.Black);
            StringFormat fmt = new StringFormat();
            fmt.LineAlignment = StringAlignment.Center;
            fmt.Alignment = StringAlignment.Center;
            StringFormat m_VerticalDeviationFormat = new StringFormat();
            m_VerticalDeviationFormat.LineAlignment = StringAlignment.Center;
            m_VerticalDeviationFormat.Alignment = StringAlignment.Near;


            startX = LayoutArgs.MarginLeft * factor;
            startY = LayoutArgs.MarginTop * factor + Layout.TitleHeight * factor;

            float arriveNoW = 25 * factor;   //深度标尺宽度
            float distributionNoW = 0 * factor;  //分布数据宽度
            float gapW = 0 * factor;         //剖面之间间隔
            float mapHeight = 30 * factor;
            float lineLocate = 60 * factor;         //统计数据的含义线定位高度

            //计算各区域所占高度宽度
            float waveDrawLY = _drawRect.Y + mapHeight;                             //数据区域上侧像素值
            float waveDrawLYHeigh = _drawRect.Height - mapHeight - lineLocate;      //数据区域投影到屏幕上的像素高度


            float waveDrawLX = arriveNoW;           //当前剖面左侧像素偏移
            float waveDrawLXWidth = (_drawRect.Width - arriveNoW - distributionNoW - gapW * (curCount1 - 1)) / curCount1;      //获取图例区域投影到屏幕上的像素宽度

            float waveDrawWidth = waveDrawLXWidth;      //波列图展示区的屏幕像素宽度

            // Metres per page, and how many points fit in them at the controller's spacing.
            float mPerPage = getMperPage(LayoutArgs, 0);                         //每页深度(m)
            int wavePointsPerPage = Convert.ToInt32(Convert.ToSingle(mPerPage) / (_controller.Gap / 1000f));  //每页的测点数
            int curCount12 = _curWaveListIndex + 1 <= restCount ? eachPageCount : row % eachPageCount; //本页的剖面数

            // First section index and depth window for this page. Example: 2 windows and wave page
            // 3 give sections from index 4 and window 1.
            int sectCnt = (_curWaveListIndex / eachSecDivideCount) * eachPageCount;
            int curRow = _curWaveListIndex % eachSecDivideCount;

            float depthStart = curRow * mPerPage + _minDepth * 0.001f;
            for (int i = sectCnt; i < sectCnt + curCount12; i++)
            {
                int sectIndx = 0;
                //获取目标剖面
                for (int k = 0; k < _controller.ListSectData.Count; k++)
                {
                    if (_controller.ListSectData[k].SectInfo.SectNo == _sectList[i])
                    {
                        sectIndx = k;
                        break;
                    }
                }
                //标题
                RectangleF strRc = new RectangleF(_drawRect.X + waveDrawLX, _drawRect.Y + 7 * factor, waveDrawWidth, 20 * factor);
                graph.DrawString(_controller.GetSectName(sectIndx) + "剖面", f1, b, strRc, fmt);
                // Whole-depth view uses this section's full depth below the minimum depth.
                if (mPerPage < 1)
                {
                    mPerPage = (_controller.ListSectData[sectIndx].Points.Last().SourDepth - _minDepth) * 0.001f;
                    depthStart = _minDepth * 0.001f;
                    wavePointsPerPage = _controller.ListSectData[sectIndx].Points.Count;
                }
                float gwhole_depthPerPixelInMeter = mPerPage;                        //每页有多大深度
                float gwhole_waveSpeed = _controller.SampleInterval;                 //采样间隔
                float gwhole_eachPointOfDepth = _controller.Gap;                     //测点深度间隔(mm)
                int gtotal_points = wavePointsPerPage;
                int gsample_length = _controller.PrjCfg.SampleInfo.SampleLength;     //总采样点数

                // Pixels per metre and per millimetre of depth in the trace area.
                float gpointOfDepth_perpixelsOfDepth = Convert.ToSingle(waveDrawLYHeigh) / gwhole_depthPerPixelInMeter;//每米深度对应的像素
                float mperPixelOfDao = gpointOfDepth_perpixelsOfDepth / 1000f;      //每毫米深度对应的像素

                // With cur_dep 0 the first baseline offset is 100 mm of pixels less one point
                // step. The loop starts one Gap below the page start. Example: 0.1 px/mm and a 100
                // mm gap give a 10 px step and offset 0.
                int cur_dep = 0;
                float cur_d_step = gwhole_eachPointOfDepth * mperPixelOfDao;         //每个测点对应的像素
                float cur_d_h = mperPixelOfDao * (100 - cur_dep % 100) - cur_d_step;
                float point1 = gwhole_eachPointOfDepth - cur_dep % gwhole_eachPointOfDepth;

                //测量参数
                float waveSpeedOfSound = _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity;
                for (int j = 0; j < _controller.ListSectData[sectIndx].Points.Count; j++)
                {
                    CSdtPointData dbn = _controller.ListSectData[sectIndx].Points[j];
                    if (dbn.testMode == 1)
                    {
                        waveSpeedOfSound = _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
                        break;
                    }
                }
                // Full trace length in centimetres, then pixels per centimetre. Example: 1024
                // samples × 1 × 1500 × 0.5 / 10000 = 76.8 cm.
                float gwhole_waveWidth = gsample_length * gwhole_waveSpeed * waveSpeedOfSound * 0.5f / 10000f;  //整个波形对应的距离(cm)
                float gRectLNWidth = waveDrawWidth / gwhole_waveWidth;                                           //每厘米对应的像素

                // Amplitude scale: half of MaxPointVal maps to half of IListEachWaveHeight pixels.
                float latestValYOX = _controller.UIParam.IListEachWaveHeight / 2 / (SDTConstant.MaxPointVal / 2f);
                int offsetIdxA = 1;
                latestValYOX *= offsetIdxA;

                #region 波列画图
                float gwhole_depth = cur_dep * 0.001f + point1 * 0.001f;
                // Steps down one point spacing at a time until the page depth is covered, plus a
                // small tolerance.
                while (gwhole_depth <= cur_dep * 0.001f + gwhole_depthPerPixelInMeter + 0.001)
                {
                    List<float> gwhole_lineTest = new List<float>();
                    // Page depth offset: the page's start depth, which restarts with each section
                    // group and begins at the minimum depth, as the depth ruler does.
                    float curdepth = depthStart;
                    int indexStart = _controller.GetDepthIdx(sectIndx, curdepth + gwhole_depth);
                    // Depths without a point advance the depth and the baseline but draw nothing.
                    if (indexStart == -1)
                    {
                        gwhole_depth += gwhole_eachPointOfDepth * 0.001f;
                        cur_d_h += cur_d_step;
                        continue;
                    }

                    gwhole_lineTest = CSDTGlobal.Clone<List<float>>(_controller.ListSectData[sectIndx].Points[indexStart].Data);

                    CSdtPointData curDB = _controller.ListSectData[sectIndx].Points[indexStart];
                    float waveSpeed = curDB.testMode == 0 ? _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity : _controller.SdtData.SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;

                    float Y_gap = gwhole_waveSpeed * waveSpeed * 0.5f / 10000f;//每个采样点对应的距离(cm)

                    int firstIndex = _controller.ListSectData[sectIndx].Points[indexStart].FirstTimeIndex;
                    float firstVal = gwhole_lineTest[firstIndex];
                    List<PointF> ps = new List<PointF>();
                    PointF fx = new PointF();

                    float pointX = 0f;
                    float pointY = 0f;
                    int a = 1;
                    // Sample a − 1 sits at x = a × xStep, up to the column width; beyond the
                    // sample length the trace is flat.
                    float xStep = Y_gap * gRectLNWidth;
                    while (xStep * a < waveDrawWidth)
                    {
                        pointX = xStep * a;
                        if (a < gsample_length)
                        {
                            pointY = -1f * gwhole_lineTest[a - 1] * latestValYOX;
                        }
                        else
                        {
                            pointY = 0f;
                        }
                        //限制在剖面框内
                        if (pointY < 0f && cur_d_h + cur_d_step < Math.Abs(pointY))
                        {
                            pointY = -(cur_d_h + cur_d_step);
                        }
                        else if (pointY > 0f && cur_d_h + cur_d_step + pointY > waveDrawLYHeigh)
                        {
                            pointY = waveDrawLYHeigh - (cur_d_h + cur_d_step);
                        }

                        // Even sections are drawn mirrored from the right edge, odd ones from the
                        // left, matching the grey images.
                        fx.X = sectIndx % 2 == 0 ? _drawRect.X + waveDrawLX + (waveDrawWidth - pointX) : _drawRect.X + waveDrawLX + pointX;
                        fx.Y = waveDrawLY + cur_d_h + cur_d_step + pointY;
                        ps.Add(fx);
                        a++;
                    }

                    // DrawCurve draws a smooth cardinal spline through the sample points.
                    graph.DrawCurve(pen, ps.ToArray());

                    gwhole_depth += gwhole_eachPointOfDepth * 0.001f;
                    cur_d_h += cur_d_step;
                }
                #endregion

                pen.Color = Color.Black;
                if (sectCnt == i)
                {
                    // Same depth-ruler rule as in drawGreyPic: millimetres rounded down to 100,
                    // majors every tenth below 10 m.
                    float curDepthInMeter = (int)(gwhole_depthPerPixelInMeter * 1000.0f / 100) * 100;
                    float static_waveDrawDataMarks_1cmInPix = 0f;
                    if (curDepthInMeter < 10000)
                    {
                        static_waveDrawDataMarks_1cmInPix = curDepthInMeter / 10;
                    }
                    else
                    {
                        static_waveDrawDataMarks_1cmInPix = (int)(curDepthInMeter / 1000 / 10) * 1000;
                    }
                    float static_waveDrawDataMarksInOnePageLN = waveDrawLYHeigh / curDepthInMeter;

                    //标间绘图
                    float static_waveDrawDataMarksBigLNLen = 8 * factor;
                    float static_waveDrawDataMarksLNLen = 4 * factor;
                    int static_waveDrawDataMarksGapNums = 5;

                    //绘图
                    float pixel = waveDrawLY;

                    int curWaveListDataMarkPageNums = 0;
                    int tempStart = (int)(depthStart * 1000);

                    RectangleF m_waveDrawDataMarksRectF = new RectangleF(0, 0, arriveNoW * factor, 15 * factor);
                    //垂直间隔主线 
                    while (pixel <= waveDrawLY + waveDrawLYHeigh + 0.0001f)
                    {
                        //标间打印
                        if ((curWaveListDataMarkPageNums % (static_waveDrawDataMarks_1cmInPix / static_waveDrawDataMarksGapNums)) == 0)
                        {
                            if ((curWaveListDataMarkPageNums % static_waveDrawDataMarks_1cmInPix) == 0)//输出大间距线段
                            {
                                m_waveDrawDataMarksRectF.X = _drawRect.X;
                                m_waveDrawDataMarksRectF.Y = pixel - m_waveDrawDataMarksRectF.Height;
                                graph.DrawString(string.Format("{0:F1}", depthStart + curWaveListDataMarkPageNums * 0.001), f1, b, m_waveDrawDataMarksRectF, fmt);
                                graph.DrawLine(pen, _drawRect.X + arriveNoW - static_waveDrawDataMarksBigLNLen, pixel,
                                    _drawRect.X + arriveNoW, pixel);

                            }
                            else//输出小间距线段
                            {
                                graph.DrawLine(pen, _drawRect.X + arriveNoW - static_waveDrawDataMarksLNLen,
                                    pixel, _drawRect.X + arriveNoW, pixel);
                            }
                        }
                        curWaveListDataMarkPageNums++;
                        pixel += static_waveDrawDataMarksInOnePageLN;
                    }
                    // 单位
                    m_waveDrawDataMarksRectF.X = m_waveDrawDataMarksRectF.X;
                    m_waveDrawDataMarksRectF.Y = pixel - 30 * factor;
                    graph.DrawString("(m)", f1, b, m_waveDrawDataMarksRectF, fmt);
                }

                //绘制剖面框
                graph.DrawRectangle(pen, _drawRect.X + waveDrawLX, waveDrawLY, waveDrawLXWidth, waveDrawLYHeigh);
                waveDrawLX += gapW + waveDrawLXWidth;
            }
        }

        //获取预览窗口显示的，每页还需显示的波形图数量
        private int getWavePerPage(CReportLayoutArgs Layout)
        {
            // Sections per page: 4 in print mode 0 and any unknown mode, 2 in modes 1 and 2.
            int result = 0;
            switch (Layout.option.sectPrintMode)
            {
                case 0:
                    {
                        result = 4;
                        break;
                    }
                case 1:
                case 2:
                    {
                        result = 2;
                        break;
                    }
                default:
                    result = 4;
                    break;
            }

            return result;
        }
        private int getMperPage(CReportLayoutArgs Layout, int sectIndex)
        {
            // View types 1 to 4 show 5, 10, 50 or 100 m per page; type 0 and others show the whole
            // depth (0).
            int result = 0;
            switch (Layout.ViewTypeIndex)
            {
                case 0:
                    result = 0;
                    break;

                case 1:
                    result = 5;
                    break;

                case 2:
                    result = 10;
                    break;

                case 3:
                    result = 50;
                    break;

                case 4:
                    result = 100;
                    break;
            }
            // A page depth at or beyond the first section's last depth falls back to 0. Example:
            // 10 m against 8500 mm gives 0.
            if (result >= _controller.ListSectData[sectIndex].Points.Last().SourDepth * 0.001f)
            {
                result = 0;
            }
            return result;
        }
        //获取当前采样序号的延时值
        private float calDelay(int sectNo, bool isMax)
        {
            // Returns the largest or smallest Delay of one section; 0 when there is no controller,
            // no section data or no points.
            if (_controller == null || _controller.ListSectData.Count == 0) return 0;

            CSdtSectData sectData = _controller.ListSectData[sectNo];
            if (sectData.Points.Count == 0)
            {
                return 0f;
            }

            float minDelay = sectData.Points[0].Delay;
            float maxDelay = sectData.Points[0].Delay;

            for (int i = 1; i < sectData.Points.Count; i++)
            {
                if (minDelay > sectData.Points[i].Delay)
                {
                    minDelay = sectData.Points[i].Delay;
                }

                if (maxDelay < sectData.Points[i].Delay)
                {
                    maxDelay = sectData.Points[i].Delay;
                }

            }

            if (isMax)
            {
                return maxDelay;
            }
            else
            {
                return minDelay;
            }
        }

        //获取一个可用的文件名
        private string createEmfPath(string format = "emf")
        {
            //获取系统缓存目录
            string resultDir = Path.GetTempPath();
            // Each call returns a fresh GUID-named path in the temp folder, so successive pages
            // never overwrite each other's files.
            DirectoryInfo resultDirInfo = new DirectoryInfo(resultDir);
            string resultDirPath = resultDirInfo.FullName;

            return Path.Combine(resultDirPath, Guid.NewGuid().ToString() + "." + format);

        }
    }
}
