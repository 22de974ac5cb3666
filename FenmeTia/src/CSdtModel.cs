/*
 * Object model of one test file. CSdtCfg pairs file identification with the project configuration,
 * which carries job, sampling, section, sound velocity and probe information. CSdtSectData holds a
 * section's info, its points by depth and a standard judge value. Each CSdtPointData is one
 * waveform with its first-arrival indices and times plus a backup copy of the data and indices.
 * SdtData wraps a CSdtFileData and hands it on through Transfer.
 */
using System;
using System.Collections.Generic;

namespace FenmeTia
{
    /// <summary>
    /// 文件配置：文件信息与工程配置
    /// </summary>
    [Serializable]
    public class CSdtCfg
    {
        /// <summary>
        /// Both parts are created with the object, so a new config never has null members.
        /// </summary>
        public CSdtFileInfo FileInfo { get; set; } = new CSdtFileInfo();
        public CSdtPrjCfg PrjCfg { get; set; } = new CSdtPrjCfg();
    }

    /// <summary>
    /// 文件信息
    /// </summary>
    [Serializable]
    public class CSdtFileInfo
    {
        public string FileType { get; set; } = "";
        public string FileVer { get; set; } = "";
        public string SoftName { get; set; } = "";
        public string SoftVersion { get; set; } = "";
        public string FpgaVersion { get; set; } = "";
    }

    /// <summary>
    /// 工程配置
    /// </summary>
    [Serializable]
    public class CSdtPrjCfg
    {
        public CSdtJobInfo JobInfo { get; set; } = new CSdtJobInfo();
        public CSdtSampleInfo SampleInfo { get; set; } = new CSdtSampleInfo();
        /// <summary>
        /// 截面信息，与各截面数据的SectInfo为同一对象
        /// </summary>
        public List<CSdtSectInfo> SectInfoList { get; set; } = new List<CSdtSectInfo>();
        public CSdtSoundVelocityInfo SoundVelocityInfo { get; set; } = new CSdtSoundVelocityInfo();
        public CSdtProbeInfo ProbeInfo { get; set; } = new CSdtProbeInfo();
    }

    /// <summary>
    /// 工程信息
    /// </summary>
    [Serializable]
    public class CSdtJobInfo
    {
        public string PrjName { get; set; } = "";
        /// <summary>
        /// 桩号(孔号)
        /// </summary>
        public string Namber { get; set; } = "";
        /// <summary>
        /// Edited as the serial number row in the basic information dialog.
        /// </summary>
        public string SerialNo { get; set; } = "";
        /// <summary>
        /// 设计孔深(m)
        /// </summary>
        public float HoleDepth { get; set; }
        /// <summary>
        /// 设计孔径，成槽时PileD2为槽宽
        /// </summary>
        public float PileD { get; set; }
        public float PileD2 { get; set; }
        public string DeviceNo { get; set; } = "";
        /// <summary>
        /// Defaults to the time the object was created; before display, the basic information
        /// dialog replaces values earlier than the picker minimum with today.
        /// </summary>
        public DateTime TestTime { get; set; } = DateTime.Now;
        public bool EnableUpload { get; set; }
        public string BasicInfoId { get; set; } = "";
        public int PlatformType { get; set; }
        public string Longitude { get; set; } = "";
        public string Latitude { get; set; } = "";
        /// <summary>
        /// 检测单位
        /// </summary>
        public string Company { get; set; } = "";
        /// <summary>
        /// 检测人员
        /// </summary>
        public string Person { get; set; } = "";
        public string PrjAddress { get; set; } = "";
        public string Projector { get; set; } = "";
        public string Construction { get; set; } = "";
        public string Builder { get; set; } = "";
        public string Attorney { get; set; } = "";
        public string Supervisor { get; set; } = "";
        public string Certificate { get; set; } = "";
        public string Contract { get; set; } = "";
        /// <summary>
        /// Defaults to today with no time part; Apply in the basic information dialog also saves
        /// only the date.
        /// </summary>
        public DateTime BuildingDate { get; set; } = DateTime.Today;
        public float TopElevation { get; set; }
        public float BottomElevation { get; set; }
        /// <summary>
        /// 检测类型 0:成孔 1:成槽
        /// </summary>
        public int TestType { get; set; }
        /// <summary>
        /// 规范，StandardNameList中的编号
        /// </summary>
        public int Standard { get; set; }

        /// <summary>
        /// 用src的工程公共信息(工程、单位、人员、规范等，不含孔号、深度等单孔信息)替换本文件的
        /// </summary>
        public void ReplacePublicParams(CSdtJobInfo src)
        {
            // Copies twelve fields, one by one. Hole number, serial and device numbers, test type,
            // depths, diameters, elevations, dates, coordinates and upload fields are left as they
            // were; src must not be null.
            PrjName = src.PrjName;
            PrjAddress = src.PrjAddress;
            Company = src.Company;
            Person = src.Person;
            Projector = src.Projector;
            Construction = src.Construction;
            Builder = src.Builder;
            Attorney = src.Attorney;
            Supervisor = src.Supervisor;
            Certificate = src.Certificate;
            Contract = src.Contract;
            Standard = src.Standard;
        }
    }

    /// <summary>
    /// 采样信息
    /// </summary>
    [Serializable]
    public class CSdtSampleInfo
    {
        /// <summary>
        /// 采样间距(mm)
        /// </summary>
        public float Gap { get; set; }
        public int TestMethod { get; set; }
        /// <summary>
        /// 采样间隔(us)
        /// </summary>
        public float SampleInterval { get; set; }
        /// <summary>
        /// This and the other integer fields here are shown as raw numbers in the sample parameter
        /// dialog.
        /// </summary>
        public int SampleLength { get; set; }
        public int PulseWidth { get; set; }
        public int PluseVoltage { get; set; }
        public int TestItem { get; set; }
        public int JudgeType { get; set; }
    }

    /// <summary>
    /// 声速信息(m/s)
    /// </summary>
    [Serializable]
    public class CSdtSoundVelocityInfo
    {
        /// <summary>
        /// An integer code, displayed unchanged in the sample parameter dialog.
        /// </summary>
        public int Environment { get; set; }
        public float SoundVelocity { get; set; }
        /// <summary>
        /// testMode为0的测点所用声速
        /// </summary>
        public float ASoundVelocity { get; set; }
        public float WSoundVelocity { get; set; }
    }

    /// <summary>
    /// 探头信息
    /// </summary>
    [Serializable]
    public class CSdtProbeInfo
    {
        public float CableFactor { get; set; }
        /// <summary>
        /// 探头直径(mm)
        /// </summary>
        public float ProbeDiameter { get; set; }
        public float BlindArea { get; set; }
    }

    /// <summary>
    /// 截面信息
    /// </summary>
    [Serializable]
    public class CSdtSectInfo
    {
        public bool Enable { get; set; } = true;
        public int SectNo { get; set; }
        public string SectName { get; set; } = "";
        public float Delay { get; set; }
        public int Gain { get; set; }
        public int Noise { get; set; }
        public int SampleLength { get; set; }
        public float DelayDistance { get; set; }
        public int JudgeType { get; set; }
        public float JudgeLiminalVal { get; set; }
    }

    /// <summary>
    /// 截面数据
    /// </summary>
    [Serializable]
    public class CSdtSectData
    {
        public CSdtSectInfo SectInfo { get; set; } = new CSdtSectInfo();
        /// <summary>
        /// A public field rather than a property, created empty with the section.
        /// </summary>
        public List<CSdtPointData> Points = new List<CSdtPointData>();
        public CSdtStandardJudge StandardJudge { get; set; } = new CSdtStandardJudge();
    }

    /// <summary>
    /// 截面判定标准值
    /// </summary>
    [Serializable]
    public class CSdtStandardJudge
    {
        /// <summary>
        /// HoleR returns this same value, so the two can never differ.
        /// </summary>
        public float StandradR { get; set; }
        /// <summary>
        /// 孔壁理论值，即StandradR
        /// </summary>
        public float HoleR => StandradR;
    }

    /// <summary>
    /// 测点数据：一个深度上的一条波形
    /// </summary>
    [Serializable]
    public class CSdtPointData
    {
        public bool Effectived { get; set; } = true;
        public int Index { get; set; }
        /// <summary>
        /// 深度(mm)
        /// </summary>
        public float SourDepth { get; set; }
        /// <summary>
        /// 采样间隔(us)
        /// </summary>
        public float SampleInterval { get; set; }
        public int FirstTimeIndex { get; set; }
        public int FirstAmpIndex { get; set; }
        public int BackupTimeIndex { get; set; }
        public int BackupAmpIndex { get; set; }
        /// <summary>
        /// 首波声时(us)
        /// </summary>
        public float FirstTime { get; set; }
        public float FirstAmpTime { get; set; }
        /// <summary>
        /// Read with ConstantVal.GainList, this is a 1-based step: 3 maps to GainList[2], which is
        /// 12 dB.
        /// </summary>
        public int Gain { get; set; }
        /// <summary>
        /// 延时(us)
        /// </summary>
        public float Delay { get; set; }
        public int Noise { get; set; }
        public int testMode { get; set; }
        /// <summary>
        /// Data and BackupData start as two separate empty lists; changing one does not affect the
        /// other unless one is assigned to the other.
        /// </summary>
        public List<float> Data { get; set; } = new List<float>();
        public List<float> BackupData { get; set; } = new List<float>();
    }

    /// <summary>
    /// 数据传输对象
    /// </summary>
    public class SdtData
    {
        public CSdtFileData FileData = new CSdtFileData();

        /// <summary>
        /// Each call builds a new CSDTData around the current FileData.
        /// </summary>
        public CSDTData Transfer()
        {
            return new CSDTData(FileData);
        }
    }
}
