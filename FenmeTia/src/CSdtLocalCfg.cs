/*
 * Serializable settings kept in sdt.cfg, plus in-memory editing state. CSDTLocalCfg bundles a
 * version number, the view and interpretation options, and the report lock flags; the basic
 * information dialog reads and writes the lock flags. CSdtAmendParam carries the filter switches
 * and per-section time corrections. CSdtOpStatus records the current section and selected depths.
 * COperateBuf packs file data, amend parameters, section number and selection into one undo or
 * redo entry, while CCopyBuf holds copied points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenmeTia
{
    /// <summary>
    /// 本地配置(sdt.cfg)
    /// </summary>
    [Serializable]
    public class CSDTLocalCfg
    {
        /// <summary>
        /// A newly created config takes the current constant; a stored one carries whatever value
        /// was saved with it.
        /// </summary>
        public int Version = SDTConstant.LocalCfgFileVer;
        public CSdtUIParam UIParam = new CSdtUIParam();
        public CSdtLockedParam LockedParam = new CSdtLockedParam();
    }

    /// <summary>
    /// 界面与判读参数
    /// </summary>
    [Serializable]
    public class CSdtUIParam
    {
        /// <summary>
        /// 视图 0:波列 1:表格 2:灰度
        /// </summary>
        public int ViewType = 0;
        /// <summary>
        /// 显示剖面 0:双剖面 1:X-X 2:Y-Y
        /// </summary>
        public int ShowSectType = 0;
        /// <summary>
        /// X轴 0:距离 1:时间
        /// </summary>
        public int ShowAxisType = 0;
        /// <summary>
        /// 判读门限值
        /// </summary>
        public float FJudgeLiminalVal = 5;
        /// <summary>
        /// 曲线平滑窗口(点数，奇数)
        /// </summary>
        public int CurveSmooth = 5;
        public bool ShowCurveSmooth = false;
        public bool UndoEnable = true;
        /// <summary>
        /// 首波与波幅联动判读
        /// </summary>
        public bool BVAJoint = false;
        public int BGapNormalizedVal = 1;
        public float IPointWaveAmpFactor = 0;
        public bool BDelayNormalized = false;
        public bool IsShowAmp = false;
        public bool IsfreqView = false;
        public bool NeedScroll = false;
        /// <summary>
        /// 波列间隔倍数
        /// </summary>
        public int IListWaveSpacingFactor = 1;
        /// <summary>
        /// 波列每道波形高度(像素)
        /// </summary>
        public float IListEachWaveHeight = 30;
        /// <summary>
        /// 波垂比
        /// </summary>
        public float VHCoordinatRange = 10;
        public int ScrollWitdh = 17;
        public int PotWaveHeight = 0;
        public Color CrossColor = Color.Gray;
        public Color TColor = Color.Red;
        public Color StdJudgeV = Color.Blue;
        /// <summary>
        /// 设备云盘码
        /// </summary>
        public string CloudDevNo = "";
    }

    /// <summary>
    /// 锁定参数项：锁定后报告使用Item替代工程信息
    /// </summary>
    [Serializable]
    public class CSdtLockedItem
    {
        /// <summary>
        /// Set from the matching lock check box every time the basic information dialog is applied.
        /// </summary>
        public bool islock = false;
        /// <summary>
        /// Typed as object so one class can hold both kinds of values. The dialog stores strings
        /// for project name, tester and company, and DateTime for the two dates. It writes this
        /// only while locked, so unlocking keeps the last locked value.
        /// </summary>
        public object Item;
    }

    /// <summary>
    /// 锁定参数
    /// </summary>
    [Serializable]
    public class CSdtLockedParam
    {
        public CSdtLockedItem PrjName = new CSdtLockedItem();
        /// <summary>
        /// TestDate and BuildingDate receive DateTime values when locked; PrjName, Tester and
        /// Company receive strings.
        /// </summary>
        public CSdtLockedItem TestDate = new CSdtLockedItem();
        public CSdtLockedItem Tester = new CSdtLockedItem();
        public CSdtLockedItem Company = new CSdtLockedItem();
        public CSdtLockedItem BuildingDate = new CSdtLockedItem();
    }

    /// <summary>
    /// 修正参数
    /// </summary>
    [Serializable]
    public class CSdtAmendParam
    {
        public CSdtDigitalFilter DigitalFilter = new CSdtDigitalFilter();
        /// <summary>
        /// 各截面时间修正值(us)
        /// </summary>
        public float[] TimeAmend = new float[0];
    }

    /// <summary>
    /// 数字滤波参数
    /// </summary>
    [Serializable]
    public class CSdtDigitalFilter
    {
        public bool IsLf = false;
        public int LfVal = 0;
        public bool IsHf = false;
        public int HfVal = 0;
    }

    /// <summary>
    /// 操作状态
    /// </summary>
    [Serializable]
    public class CSdtOpStatus
    {
        /// <summary>
        /// Section number, paired with the selected depths for that section.
        /// </summary>
        public int CurSectNo = 0;
        /// <summary>
        /// 选中深度(m)
        /// </summary>
        public List<float> SelectDepths = new List<float>();
        public List<float> CopiedDeepth = new List<float>();
    }

    /// <summary>
    /// 撤销/恢复缓存
    /// </summary>
    [Serializable]
    public class COperateBuf
    {
        /// <summary>
        /// Selected depths and section number are stored beside the file data and amend parameters,
        /// so one entry can restore the selection together with the data.
        /// </summary>
        public List<float> CurSelectDepths;
        public int CurSectNo;
        public CSdtFileData FileData;
        public CSdtAmendParam AmendParam;
    }

    /// <summary>
    /// 复制缓存
    /// </summary>
    [Serializable]
    public class CCopyBuf
    {
        /// <summary>
        /// Starts as an empty list, so points can be added without a null check.
        /// </summary>
        public List<CSdtPointData> Points { get; set; } = new List<CSdtPointData>();
    }
}
