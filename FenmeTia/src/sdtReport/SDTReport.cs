/*
 * Plain serializable data classes hold the printed report's settings, from paper size and margins
 * to titles, header, footer, page numbers, table heads and which data sections to show.
 * CReportLayoutArgs gathers every one of these settings into one object. Because it and each class
 * it refers to is marked Serializable, the whole set can be written out or read back as one graph.
 * SReportLayout is the only class with logic: its constructor turns paper size, font sizes and a
 * row count into pixel heights and widths for the title, table cells, wave area and result area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Drawing.Imaging;

namespace FenmeTia.sdtReport
{
    [Serializable]
    public class SReportTitle
    {
        public string Text;
        public int Size;
    }

    [Serializable]
    public class SReportHeaderBottom
    {
        public string Text;
        public ETextAlign Align;
        public int Size;
        public bool Show;

        public SReportHeaderBottom()
        {
        }
        public SReportHeaderBottom(string text, ETextAlign align, int size, bool show)
        {
            Text = text;
            Align = align;
            Size = size;
            Show = show;
        }
        /// <summary>
        /// Sets defaults of empty text, centered alignment and size 12, so a caller only has to
        /// choose whether the band is shown.
        /// </summary>
        public SReportHeaderBottom(bool show)
        {
            Text = "";
            Align = ETextAlign.Center;
            Size = 12;
            Show = show;
        }
    }
    [Serializable]
    public class SReportPageNum
    {
        public ETextAlign Align;
        public int Style;
        public bool Show;

        public SReportPageNum()
        {
        }
        public SReportPageNum(ETextAlign align, int style, bool show)
        {
            Align = align;
            Style = style;
            Show = show;
        }
    }

    [Serializable]
    public class SReportTableHead
    {
        public string tableName;
        public List<List<string>> headItem;
        public List<List<string>> headItemVal;
        public SReportTableHead()
        {
            tableName = "";
            headItem = new List<List<string>>();
            headItemVal = new List<List<string>>();
        }
        /// <summary>
        /// Stores the given list itself as headItem, so later changes to that list show up here.
        /// The value list always starts empty.
        /// </summary>
        public SReportTableHead(string name, List<List<string>> itme, int size)
        {
            tableName = name;
            headItem = itme;
            headItemVal = new List<List<string>>();
        }
    }
    [Serializable]
    public class SReportLayout
    {
        public int ReportWidth;//报告纸的真实宽度
        public int ReportHeight;//报告纸的真实高度
        public int ReportRows;//每页波形数
        public int ReportCols;//波形每行列数，仅最小值时为单列

        public int TitleHeight;//大标题高度
        public int CellWidth;//波形列格子宽度
        public int CellNameWidth;//波形列格子宽度方向
        public int CellTextWidth;//波形列格子数值
        public int RowHeight;//波形行格子高度
        public int SignHeight;//签字表格高度
        public int CellsHeight;//波形行格子高度
        public int WaveHeight;//波形列的报告纸高度
        public int ResultHeight;//结果显示区高度

        public int TitleSize;//大标题的字体尺寸
        public int BodySize;//表格的字体尺寸

        public int WaveImgMargin;

        /// <summary>
        /// Layout is worked out once, here. Every field below depends on the parameters, so a
        /// change to width, height or a size needs a new instance. rows must not be 0, or the width
        /// division throws DivideByZeroException.
        /// </summary>
        public SReportLayout(int width, int height, int titleSize, int bodySize, int rows)
        {
            ReportRows = rows;
            // ReportCols takes the same value as rows, so CellWidth comes from the row count.
            ReportCols = rows;
            WaveImgMargin = 10;
            ReportWidth = width;
            ReportHeight = height;
            TitleSize = titleSize;
            BodySize = bodySize;

            TitleHeight = titleSize * 2;
            RowHeight = bodySize * 2;//每行高度得比字体高一点

            CellWidth = ReportWidth / ReportCols;
            // The integer division runs before the multiply, so the remainder is dropped first.
            // For example, a CellWidth of 175 gives 17 * 3 = 51, and CellTextWidth is then 124.
            CellNameWidth = CellWidth / 10 * 3;//格子左侧列水平方向的宽度为整个格子的30%
            CellTextWidth = CellWidth - CellNameWidth;

            CellsHeight = ReportRows * RowHeight;
            SignHeight = RowHeight;//签名栏高度
            // Worked example: height 1000, titleSize 20, bodySize 10 and rows 4 give TitleHeight
            // 40, CellsHeight 80 and SignHeight 20. The 860 left over becomes 86 * 7 = 602.
            WaveHeight = (ReportHeight - TitleHeight - CellsHeight - SignHeight) / 10 * 7;//纸张剩余高度前70%分配给波形绘制
            // (ReportRows + 1) * RowHeight equals CellsHeight + SignHeight, because SignHeight is
            // one RowHeight. The result area therefore gets the remaining 30% plus any rounding
            // leftover. In the example above that is 1000 - 40 - 100 - 602 = 258.
            ResultHeight = ReportHeight - TitleHeight - (ReportRows + 1) * RowHeight - WaveHeight;//纸张刨去标题，波形区域，签名区域，后剩下的给结果显示区
        }
    }
    /// <summary>
    /// Carries every report setting in one object. Each referenced type is also Serializable, which
    /// serialization of the whole graph requires.
    /// </summary>
    [Serializable]
    public class CReportLayoutArgs
    {
        public int PaperWidth;
        public int PaperHeight;
        public int MarginLeft;
        public int MarginRight;
        public int MarginTop;
        public int MarginBottom;
        //title
        public SReportTitle Title;
        public SReportHeaderBottom Header;
        public SReportHeaderBottom Footer;
        public SReportPageNum PageNum;
        //tab
        public int tabIdx;//tab选项索引
        public List<SReportTableHead> tableHead;
        //data
        public SReportLayout Layout;
        public CSDTWaveList dataWaveList;
        public CSDTDataTable dataTable;
        public CSDTSummaryTable dataSummary;
        public CSdtGreyScale dataGreyScale;
        public CSdtHoleWallLine dataHoleWall;
        public CSDTSectionMap sectMap;//平面图

        //option
        public CSDTOption option;

        public bool OneSecWidthAdapt;
        public bool JudgeLine;

        /// <summary>
        /// These indexes default to the first entry, except WavePerPageIndex, which starts at entry
        /// 3.
        /// </summary>
        public int ViewTypeIndex = 0;//解析视图索引
        public int WaveViewTypeIndex = 0;//波形视图索引
        public int GreyViewTypeIndex = 0;//灰度视图索引
        public int WavePerPageIndex = 3;//波形打印数赋值索引

        public int WaveList_GreyDefinition = 0;
    }

    [Serializable]
    public class CSDTSummaryTable
    {
        public bool show;
    }

    [Serializable]
    public class CSDTWaveList
    {
        public bool show;
    }

    [Serializable]
    public class CSdtGreyScale
    {
        public bool show;
    }

    [Serializable]
    public class CSdtHoleWallLine
    {
        public bool show;
    }

    [Serializable]
    public class CSDTDataTable
    {
        public bool show;
        public bool showStatistic;
        public bool showA;
        public bool showV;
        public bool showT;
    }
    [Serializable]
    public class CSDTSectionMap
    {
        public bool show;
        public int showType;//数据显示类型 2轴2视图,3轴2试图
        public List<string> channelNames = new List<string>();
        public string compassStart;//起始方位
        public string compassEnd;//结束方位
        public int directionNameIndex;//方位名称类型索引，0是北东南西，1是北东西南
        public int pileShape = 0;//桩形状，0为正方形/矩形，1为圆形
    }

    [Serializable]
    public class CSDTOption
    {
        public int mPerPage = 0;//0每页显示一条，1按照箭头尺寸映射到换行的方式显示
        public int sectCntPerPage = 3;//平面图界面每页图片数
        public bool showNothing = true;//无尺寸时横向显示
        public bool printWaveListHor = true;//波型一览图横向显示
        public bool EmptyShow = false;
        public string SoftName="";
        public string FileType = "";
        public bool deviceLock = false;
        public int sectPrintMode = 0;//平面图模式
    }
    /// <summary>
    /// Pairs a file name with an integer index, so a list of these can be reordered while each
    /// entry keeps its original position.
    /// </summary>
    [Serializable]
    public class FileSortInfo
    {
        public string fileName;
        public int sourIdx;
        public FileSortInfo(string name,int idx)
        {
            fileName = name;
            sourIdx = idx;
        }
    }
}
