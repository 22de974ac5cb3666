/*
 * Shared helpers and constants for the program: deep copy through CSdtFileData.Clone, float
 * comparisons with a tolerance, appSettings lookup from the application config file, and a choice
 * of file opener by platform. Unit and UI constants and the code-to-name tables for test type and
 * standard also live here. Both float helpers use the same tolerance, so they agree at the
 * boundary. A difference of exactly the tolerance is not equal but is greater, and a difference of
 * half the tolerance is equal and not greater.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;

namespace FenmeTia
{
    /// <summary>
    /// 全局工具
    /// </summary>
    public static class CSDTGlobal
    {
        /// <summary>
        /// Tolerance for EqualSingle and GreaterSingle; differences smaller than this count as
        /// zero.
        /// </summary>
        private const float Epsilon = 0.0001f;

        /// <summary>
        /// 深度复制
        /// </summary>
        public static T Clone<T>(T realObject)
        {
            return CSdtFileData.Clone(realObject);
        }

        public static bool EqualSingle(float a, float b)
        {
            return Math.Abs(a - b) < Epsilon;
        }

        public static bool GreaterSingle(float a, float b)
        {
            // A value is greater only when it exceeds b by at least the tolerance: 1.0002 against
            // 1 is true, 1.00005 against 1 is false, and anything below b is never greater.
            return a - b >= Epsilon;
        }

        /// <summary>
        /// 程序配置文件(FenmeTia.exe.config)的appSettings中key的值，没有时为def。每次都从文件读取
        /// </summary>
        public static string Setting(string key, string def)
        {
            // The config file is mapped and opened again on every call, so edits made while the
            // program runs are seen, at the cost of file I/O on each lookup.
            var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            // A missing key gives null from the indexer and falls through to def; a key that
            // exists with an empty value returns that empty value, not def.
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings[key]?.Value ?? def;
        }

        /// <summary>
        /// 用系统默认程序打开文件或文件夹的程序：Windows下为资源管理器，其它系统为xdg-open
        /// </summary>
        public static string FileManager => Environment.OSVersion.Platform == PlatformID.Unix ? "xdg-open" : "Explorer.exe";
    }

    /// <summary>
    /// 常量
    /// </summary>
    public static class SDTConstant
    {
        /// <summary>
        /// 换能器频率(Hz)
        /// </summary>
        public const float DefFreq = 50000f;
        /// <summary>
        /// 采样满量程值，波形按一个字节保存
        /// </summary>
        public const float MaxPointVal = 256f;
        /// <summary>
        /// 0dB参考幅值
        /// </summary>
        public const float A0dB = 1f;
        /// <summary>
        /// 贝塞尔曲线画圆常数
        /// </summary>
        public static readonly float C = Chart3D.SDTConstant.C;
        /// <summary>
        /// 本地配置文件版本
        /// </summary>
        public const int LocalCfgFileVer = 1;
        /// <summary>
        /// 程序目录下的本地配置文件
        /// </summary>
        public static readonly string LocalCfgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sdt.cfg");
    }

    /// <summary>
    /// 界面常量
    /// </summary>
    public static class ConstantVal
    {
        /// <summary>
        /// Date-only and date-time display formats; the basic information dialog uses TimeLong for
        /// the test time picker.
        /// </summary>
        public const string TimeShort = "yyyy-MM-dd";
        public const string TimeLong = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// 界面语言，"en"为英文
        /// </summary>
        public static string MulLan = "cn";
        /// <summary>
        /// 增益档位(dB)，测点Gain为从1开始的档位号
        /// </summary>
        public static readonly float[] GainList = { 0, 6, 12, 18, 24, 30, 36, 42, 48, 54 };
    }

    /// <summary>
    /// 检测类型
    /// </summary>
    public class TestType
    {
        /// <summary>
        /// Keys are the JobInfo.TestType codes; the basic information dialog lists them in
        /// ascending key order, so with keys 0 and 1 the drop-down position equals the code.
        /// </summary>
        public Hashtable ht = new Hashtable { { 0, "成孔检测" }, { 1, "成槽检测" } };
    }

    /// <summary>
    /// 规范名称
    /// </summary>
    public class StandardNameList
    {
        /// <summary>
        /// Keys are the JobInfo.Standard codes, laid out the same way as TestType: key order gives
        /// drop-down positions 0, 1, 2.
        /// </summary>
        public Hashtable ht = new Hashtable
        {
            { 0, "JGJ 94-2008 建筑桩基技术规范" },
            { 1, "GB 50202-2018 建筑地基基础工程施工质量验收标准" },
            { 2, "JGJ/T 403-2017 建筑基桩成孔质量检测标准" }
        };
    }
}
