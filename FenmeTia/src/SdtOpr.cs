using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using FenmeTia.Algorithm;

namespace FenmeTia
{
    /// <summary>
    /// 文件读写接口
    /// </summary>
    public interface IDataOpr
    {
        void ReadData(CSdtFileData data);
        void SaveAsFile(CSdtFileData data, string path);
        void SaveFile(CSdtFileData data);
    }

    /// <summary>
    /// 原始文件(sdt)读写：测点直接位于sect下
    /// </summary>
    public class SdtOpr : OprParam, IDataOpr
    {
        public SdtOpr(XmlDocument doc)
        {
            Xml = doc;
        }

        public virtual void SaveAsFile(CSdtFileData data, string path)
        {
            SaveNewSdtFile(data, path);
        }

        public void SaveFile(CSdtFileData data)
        {
            SaveAsFile(data, data.CurFileName);
        }

        /// <summary>
        /// 读取文件，为SaveNewSdtFile/SaveNewSdsFile的逆过程
        /// </summary>
        public void ReadData(CSdtFileData data)
        {
            var root = Xml.DocumentElement;
            var cfg = data.SdtCfg;
            var fi = root.SelectSingleNode("fileInfo");
            cfg.FileInfo.FileType = Text(fi, "fileType");
            cfg.FileInfo.FileVer = Text(fi, "fileVer");
            cfg.FileInfo.SoftName = Text(fi, "softName");
            cfg.FileInfo.SoftVersion = Text(fi, "softVersion");
            cfg.FileInfo.FpgaVersion = Text(fi, "fpgaVersion");

            var prj = root.SelectSingleNode("prjCfg");
            var jb = prj.SelectSingleNode("jobInfo");
            var job = cfg.PrjCfg.JobInfo;
            job.PrjName = Text(jb, "prjName");
            job.Namber = Text(jb, "namber");
            job.SerialNo = Text(jb, "serialNo");
            job.HoleDepth = Num(jb, "holeDepth");
            job.PileD = Num(jb, "aperture");
            job.PileD2 = Num(jb, "aperture2");
            job.DeviceNo = Text(jb, "deviceNo");
            job.TestTime = Date(jb, "testTime", ConstantVal.TimeLong);
            job.EnableUpload = Text(jb, "enableUpload") == "1";
            job.BasicInfoId = Text(jb, "basicinfoId");
            job.PlatformType = (int)Num(jb, "platformType");
            job.Longitude = Text(jb, "longitude");
            job.Latitude = Text(jb, "latitude");
            job.Company = Text(jb, "testUnit");
            job.Person = Text(jb, "tester");
            job.PrjAddress = Text(jb, "prjAddress");
            job.Projector = Text(jb, "projector");
            job.Construction = Text(jb, "construction");
            job.Builder = Text(jb, "builder");
            job.Attorney = Text(jb, "attorney");
            job.Supervisor = Text(jb, "supervisor");
            job.Certificate = Text(jb, "certificate");
            job.Contract = Text(jb, "contract");
            job.BuildingDate = Date(jb, "buildingDate", ConstantVal.TimeShort);
            job.TopElevation = Num(jb, "topElevation");
            job.BottomElevation = Num(jb, "bottomElevation");
            job.TestType = (int)Num(jb, "testType");
            job.Standard = (int)Num(jb, "standard");

            var si = prj.SelectSingleNode("sampleInfo");
            var sample = cfg.PrjCfg.SampleInfo;
            sample.Gap = Num(si, "gap");
            sample.TestMethod = (int)Num(si, "testMode");
            sample.SampleInterval = Num(si, "sampleInterval");
            sample.SampleLength = (int)Num(si, "sampleLength");
            sample.PulseWidth = (int)Num(si, "pulseWidth");
            sample.PluseVoltage = (int)Num(si, "pluseVoltage");
            sample.TestItem = (int)Num(si, "testItem");
            sample.JudgeType = (int)Num(si, "judgeType");

            var infos = new List<CSdtSectInfo>();
            foreach (XmlNode n in prj.SelectNodes("sectInfos/sectInfo"))
            {
                infos.Add(new CSdtSectInfo
                {
                    Enable = Text(n, "enable") == "1",
                    SectNo = (int)Num(n, "sectNo"),
                    SectName = Text(n, "sectName"),
                    Delay = Num(n, "delay"),
                    Gain = (int)Num(n, "gain"),
                    Noise = (int)Num(n, "noise"),
                    SampleLength = (int)Num(n, "sampleLength"),
                    DelayDistance = Num(n, "delayDistance"),
                    JudgeType = (int)Num(n, "judgeType"),
                    JudgeLiminalVal = Num(n, "judgeLiminalVal")
                });
            }
            cfg.PrjCfg.SectInfoList = infos;

            var sv = prj.SelectSingleNode("soundVInfo");
            var sound = cfg.PrjCfg.SoundVelocityInfo;
            sound.Environment = (int)Num(sv, "environment");
            sound.SoundVelocity = Num(sv, "soundVelocity");
            sound.ASoundVelocity = Num(sv, "aSoundVelocity");
            sound.WSoundVelocity = Num(sv, "wSoundVelocity");

            var pi = prj.SelectSingleNode("probeInfo");
            cfg.PrjCfg.ProbeInfo.CableFactor = Num(pi, "cableFactor");
            cfg.PrjCfg.ProbeInfo.ProbeDiameter = Num(pi, "probeDiameter");
            cfg.PrjCfg.ProbeInfo.BlindArea = Num(pi, "blindArea");

            // 截面数据与截面信息按位置对应，与保存时相同；sds的测点在sect/ps下，sdt的在sect下
            data.SectData.Clear();
            var sects = root.SelectNodes("sects/sect");
            for (var i = 0; i < sects.Count; i++)
            {
                var sect = new CSdtSectData { SectInfo = infos[i] };
                foreach (XmlNode p in sects[i].SelectNodes("ps/p | p"))
                {
                    sect.Points.Add(ReadPoint(p.InnerText));
                    var pt = sect.Points[sect.Points.Count - 1];
                    pt.FirstTime = CSDTAlgorithm.getT(sect.Points, sect.Points.Count - 1);
                    pt.FirstAmpTime = CSDTAlgorithm.getTime(pt, pt.FirstAmpIndex);
                }
                data.SectData.Add(sect);
            }

            data.bakSdtCfg = CSdtFileData.Clone(data.SdtCfg);
            data.bakSectData = CSdtFileData.Clone(data.SectData);
        }

        /// <summary>
        /// 测点：10个以';'结尾的字段，其后为波形压缩数据的Base64
        /// </summary>
        private static CSdtPointData ReadPoint(string text)
        {
            var f = text.Split(';');
            var pt = new CSdtPointData
            {
                Effectived = f[0] == "1",
                Index = int.Parse(f[1]),
                SourDepth = float.Parse(f[2]),
                SampleInterval = float.Parse(f[3]),
                FirstTimeIndex = int.Parse(f[4]),
                FirstAmpIndex = int.Parse(f[5]),
                Gain = int.Parse(f[6]),
                Delay = float.Parse(f[7]),
                Noise = int.Parse(f[8]),
                testMode = int.Parse(f[9])
            };
            // 每个采样点保存为一个字节，按有符号字节还原
            var bytes = ZlibHelp.UnCompress(Convert.FromBase64String(f[10])) ?? new byte[0];
            foreach (var b in bytes)
                pt.Data.Add((sbyte)b);
            pt.BackupData.AddRange(pt.Data);
            pt.BackupTimeIndex = pt.FirstTimeIndex;
            pt.BackupAmpIndex = pt.FirstAmpIndex;
            return pt;
        }

        private static string Text(XmlNode node, string tag)
        {
            return node?.SelectSingleNode(tag)?.InnerText ?? "";
        }

        private static float Num(XmlNode node, string tag)
        {
            var s = Text(node, tag);
            return s == "" ? 0 : float.Parse(s);
        }

        private static DateTime Date(XmlNode node, string tag, string format)
        {
            var s = Text(node, tag);
            return s == "" ? DateTime.MinValue : DateTime.ParseExact(s, format, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// 判读文件(sds)读写：测点位于sect/ps下
    /// </summary>
    public class SdsOpr : SdtOpr
    {
        public SdsOpr(XmlDocument doc) : base(doc)
        {
        }

        public override void SaveAsFile(CSdtFileData data, string path)
        {
            SaveNewSdsFile(data, path);
        }
    }
}
