/*
 * Builds the in-memory file model all tests share and saves it with the program's own save code
 * into new temporary folders. Build fills CSdtFileData with job details, sampling settings (gap
 * 100, interval 0.5, 400 samples) and sections named X, X', Y and Y'. Write then saves the result
 * as ZK-1 with the chosen extension. The tests compute their expected numbers from these
 * constants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FenmeTia;

namespace FenmeTia.Tests
{
    /// <summary>
    /// Builds test files through the program's own save code (CSdtFileData.SaveFile).
    /// Each section holds Points (or the given number of) waves 100 mm apart; a wave is silent up to its onset sample
    /// (Onset + 10 * section) and then rings with integer samples of up to ±100.
    /// </summary>
    public static class SdtFiles
    {
        public const int Points = 10;
        public const int Length = 400;
        /// <summary>
        /// Onset of section 0; each later section starts 10 samples later, as OnsetOf shows.
        /// </summary>
        public const int Onset = 150;
        /// <summary>
        /// Sample interval of every point, so a time is Delay + index × Interval.
        /// </summary>
        public const float Interval = 0.5f;

        public static string NewDir()
        {
            // Each call creates a folder with a new GUID name, which keeps the files of different
            // tests, and anything saved beside them, apart.
            var dir = Path.Combine(Path.GetTempPath(), "fenmetia-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static int OnsetOf(int sect) => Onset + 10 * sect;

        public static CSdtFileData Build(float delay = 500.6f, int sects = 4, int points = Points)
        {
            var data = new CSdtFileData();
            var cfg = data.SdtCfg;
            cfg.FileInfo.FileType = "VELDADEX-SDT";
            cfg.FileInfo.SoftName = "VELDADEX-SDT";
            var job = cfg.PrjCfg.JobInfo;
            job.PrjName = "测试工程";
            job.Namber = "ZK-1";
            job.HoleDepth = 1.2f;
            job.PileD = 0.8f;
            job.TestTime = new DateTime(2024, 5, 6, 7, 8, 9);
            job.BuildingDate = new DateTime(2024, 5, 1);
            job.Company = "检测公司";
            cfg.PrjCfg.SampleInfo.Gap = 100;
            cfg.PrjCfg.SampleInfo.SampleInterval = Interval;
            cfg.PrjCfg.SampleInfo.SampleLength = Length;
            cfg.PrjCfg.SoundVelocityInfo.ASoundVelocity = 1500;
            cfg.PrjCfg.SoundVelocityInfo.WSoundVelocity = 1450;
            cfg.PrjCfg.ProbeInfo.ProbeDiameter = 50;
            // sects can be at most 4, the length of this array.
            var names = new[] { "X", "X'", "Y", "Y'" };
            for (var s = 0; s < sects; s++)
            {
                var sect = new CSdtSectData();
                sect.SectInfo.SectNo = s + 1;
                sect.SectInfo.SectName = names[s];
                sect.SectInfo.Delay = delay;
                sect.SectInfo.SampleLength = Length;
                for (var p = 0; p < points; p++)
                {
                    // Depths run 100 to 1000, shallowest first. Tests compare judged results
                    // against the saved picks FirstTimeIndex 7 and FirstAmpIndex 9.
                    var pt = new CSdtPointData
                    {
                        Index = p,
                        SourDepth = 100 * (p + 1),
                        SampleInterval = Interval,
                        FirstTimeIndex = 7,
                        FirstAmpIndex = 9,
                        Gain = 1,
                        Delay = delay
                    };
                    for (var i = 0; i < Length; i++)
                    {
                        // n ≤ 0 keeps the onset sample itself silent. From n = 1 a sine that
                        // decays by a factor of e every 80 samples is rounded to whole numbers
                        // between −100 and 100.
                        var n = i - OnsetOf(s);
                        pt.Data.Add(n <= 0 ? 0 : (float)Math.Round(100 * Math.Sin(n * 0.3) * Math.Exp(-n / 80.0)));
                    }
                    sect.Points.Add(pt);
                }
                // The same SectInfo object goes into both SectInfoList and the section, and the
                // load test expects that sharing to hold after reading.
                cfg.PrjCfg.SectInfoList.Add(sect.SectInfo);
                data.SectData.Add(sect);
            }
            return data;
        }

        /// <summary>Writes a file of the given extension (.SDT or .SDS) into a new folder.</summary>
        public static string Write(string ext, float delay = 500.6f, int points = Points)
        {
            var path = Path.Combine(NewDir(), "ZK-1" + ext);
            // Always writes four sections; only the delay and the point count can vary.
            Build(delay, 4, points).SaveFile(path);
            return path;
        }
    }
}
