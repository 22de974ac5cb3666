/*
 * Wraps one loaded data file and turns the per-point wave timings it holds into derived results.
 * CSDTData holds a CSdtFileData, which reads and writes the file through an IDataOpr chosen from
 * the XML root element. CSDTData's judgePoint overloads reset a point's first-arrival times, clamp
 * them to the recorded window and convert them to sample indexes. The aperture, verticality and
 * depth methods turn those indexes into distances with the configured sound velocities and pass
 * them to CSDTAlgorithm. The per-section getters return A, dB and T values for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenmeTia.Algorithm;

// ReSharper disable PossibleNullReferenceException
// ReSharper disable CompareOfFloatsByEqualityOperator
// ReSharper disable SpecifyACultureInStringConversionExplicitly

namespace FenmeTia
{
    /// <summary> 
    /// SDT数据类型
    /// </summary> 
    [Serializable]
    public class CSDTData
    {
        /// <summary>
        /// The only state CSDTData keeps; every property and calculation reads configuration and
        /// sections through it, so it must be assigned before any other member is used.
        /// </summary>
        public CSdtFileData SdtFileData;

        /// <summary>
        /// Forwards to SdtFileData, so setting it changes the path that a later parameterless save
        /// uses to build its default name.
        /// </summary>
        public string CurFileName
        {
            get => SdtFileData.CurFileName;
                
            set => SdtFileData.CurFileName = value;
        }

        /// <summary> 
        /// 截面信息 
        /// </summary> 
        public List<CSdtSectInfo> ListSectInfo => SdtFileData.ListSectInfo;

        /// <summary>
        /// Reads the file first and then computes the standard values, because CalAllStandard needs
        /// the loaded configuration and points.
        /// </summary>
        public CSDTData(string filename)
        {
            SdtFileData = new CSdtFileData();
            SdtFileData.LoadFile(filename);
            CalAllStandard();
        }

        /// <summary>
        /// Works on a copy, so edits here do not reach the caller's object; LoadFile(null) reads no
        /// file and only assigns a new SdsOpr as the data operator. No standard values are computed
        /// on this path.
        /// </summary>
        public CSDTData(CSdtFileData data)
        {
            SdtFileData = CSDTGlobal.Clone(data);
            SdtFileData.LoadFile(null);
        }

        /// <summary>
        /// Takes the file data from the converted object and then computes the standard values, as
        /// the filename constructor does.
        /// </summary>
        public CSDTData(SdtData ptData)
        {
            SdtFileData = ptData.Transfer().SdtFileData;
            CalAllStandard();
        }

        /// <summary> 
        /// 恢复到修改截面数据前的状态 
        /// </summary> 
        public void RecoveryToBakCount()
        {
            // Recomputes the standard values from the current section data; the section data
            // itself is not restored here.
            CalAllStandard();
        }

        /// <summary> 
        /// 存盘 
        /// </summary> 
        public void SaveFile(string filename = "")
        {
            // An empty filename makes CSdtFileData.SaveFile write an .SDS file beside the current
            // file; otherwise the extension decides the format.
            SdtFileData.SaveFile(filename);
        }

        /// <summary> 
        /// 自动判断A波T波 
        /// </summary> 
        /// <param name="sectdt"> 截面数据 </param> 
        /// <param name="pointIdx"> 测点索引 </param> 
        /// <param name="type"> 判断处理方式0不修正 10复杂信号修正 20检波曲线拐点 30平滑处理 </param> 
        public void judgePoint(CSdtSectData sectdt, int pointIdx, int type = 0)
        {
            // Mode 0, or any value other than 10, 20 or 30, leaves the stored times unchanged;
            // they are then only clamped and turned back into indexes. The other modes let one of
            // the three auto-judge routines overwrite both times through ref.
            try
            {
                var dataset = new List<float>();
                var delay = sectdt.Points[pointIdx].Delay;
                // Both locals start from the point's current values, so a routine that leaves a
                // ref argument alone keeps the earlier result.
                var fta = sectdt.Points[pointIdx].FirstTime;
                var fra = sectdt.Points[pointIdx].FirstAmpTime;

                // 自动判断 
                if (type == 10)
                    CSDTAlgorithm.AutoJudge1(sectdt.Points[pointIdx].Data, sectdt.Points[pointIdx].SampleInterval, sectdt.Points[pointIdx].Delay, ref fra, ref fta);
                else if (type == 20)
                    CSDTAlgorithm.AutoJudge2(sectdt.Points[pointIdx].Data, sectdt.Points[pointIdx].SampleInterval, sectdt.Points[pointIdx].Delay, ref fra, ref fta);
                else if (type == 30)
                    CSDTAlgorithm.AutoJudge3(sectdt.Points[pointIdx].Data, sectdt.Points[pointIdx].SampleInterval, sectdt.Points[pointIdx].Delay, ref fra, ref fta);

                // The results are written back before clamping, so the clamp below also applies to
                // the routine's output.
                sectdt.Points[pointIdx].FirstTime = fta;
                sectdt.Points[pointIdx].FirstAmpTime = fra;
            }
            catch (Exception)
            {
                // On any exception, including a bad pointIdx or a routine failure, both times fall
                // back to one unit after the delay and are then clamped like normal results.
                sectdt.Points[pointIdx].FirstAmpTime = 1 + sectdt.Points[pointIdx].Delay;
                sectdt.Points[pointIdx].FirstTime = 1 + sectdt.Points[pointIdx].Delay;
            }

            // 判断A波T波范围 
            float tmin = Math.Max(0, sectdt.Points[pointIdx].Delay);
            // The valid window runs from the delay to the end of the recorded samples, and neither
            // bound goes below zero. Example: Delay 10, 1000 samples, SampleInterval 0.2 gives a
            // window of [10, 210].
            float tmax = Math.Max(0, sectdt.Points[pointIdx].Delay + sectdt.Points[pointIdx].Data.Count * sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].FirstAmpTime = Math.Max(sectdt.Points[pointIdx].FirstAmpTime, tmin);
            sectdt.Points[pointIdx].FirstAmpTime = Math.Min(sectdt.Points[pointIdx].FirstAmpTime, tmax);
            sectdt.Points[pointIdx].FirstTime = Math.Max(sectdt.Points[pointIdx].FirstTime, tmin);
            sectdt.Points[pointIdx].FirstTime = Math.Min(sectdt.Points[pointIdx].FirstTime, tmax);

            // Converts a time back to a sample offset from the delay, rounded to nearest. Example:
            // FirstAmpTime 25, Delay 5, SampleInterval 0.4 gives (25 − 5) / 0.4 = 50.
            sectdt.Points[pointIdx].FirstAmpIndex = (int)Math.Round((sectdt.Points[pointIdx].FirstAmpTime - sectdt.Points[pointIdx].Delay) / sectdt.Points[pointIdx].SampleInterval);
            // The backup indexes are set equal to the fresh results, so they track each new
            // judgement.
            sectdt.Points[pointIdx].BackupAmpIndex = sectdt.Points[pointIdx].FirstAmpIndex;
            sectdt.Points[pointIdx].FirstTimeIndex = (int)Math.Round((sectdt.Points[pointIdx].FirstTime - sectdt.Points[pointIdx].Delay) / sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].BackupTimeIndex = sectdt.Points[pointIdx].FirstTimeIndex;
        }

        /// <summary> 
        /// 根据采数据重新判断A波T波和能量值E 
        /// </summary> 
        /// <param name="sectdt"> 截面数据 </param> 
        /// <param name="pointIdx"> 测点索引 </param> 
        /// <param name="judgeLiminalVal"> 判断测点T波的门限值 </param> 
        public void judgePoint(CSdtSectData sectdt, int pointIdx, float judgeLiminalVal)
        {
            // 判断A波T波范围 
            try
            {
                // Threshold-based judgement: finds the first sample above judgeLiminalVal, blanks
                // everything up to a point half a DefFreq period earlier, and passes the rest to
                // CSDTAlgorithm.judge. The judged times are then held at or after those two marks.
                var dataset = new List<float>();
                var loidx = 0;
                var delay = sectdt.Points[pointIdx].Delay;
                float fastart = 0;
                var fta = sectdt.Points[pointIdx].FirstTime;
                var fra = sectdt.Points[pointIdx].FirstAmpTime;
                var faend = 0f;

                // Only the first sample above the threshold matters, because of the break. If no
                // sample exceeds it, loidx, fastart and faend all stay 0.
                for (var i = 0; i < sectdt.Points[pointIdx].Data.Count; i++)
                    if (sectdt.Points[pointIdx].Data[i] > judgeLiminalVal)
                    {
                        // Half a period of DefFreq expressed in samples, with SampleInterval
                        // scaled by 1e-6. Example: if DefFreq were 50000 and SampleInterval 0.4,
                        // this is 0.5 / (50000 × 0.4e-6) = 0.5 / 0.02 = 25 samples.
                        var temp = (int)Math.Round(0.5 / (SDTConstant.DefFreq * sectdt.Points[pointIdx].SampleInterval * 0.000001));
                        // Clamped at 0, so a crossing near the start of the trace cannot give a
                        // negative start index.
                        loidx = Math.Max(i - temp, 0);
                        fastart = loidx * sectdt.Points[pointIdx].SampleInterval + delay;
                        // faend is the time of the crossing sample and fastart is the time of the
                        // look-back start, both measured from the delay.
                        faend = i * sectdt.Points[pointIdx].SampleInterval + delay;
                        break;
                    }
                // The comparison is strict, so the sample at loidx is zeroed together with
                // everything before it. When nothing crossed the threshold, only sample 0 is
                // zeroed.
                for (var i = 0; i < sectdt.Points[pointIdx].Data.Count; i++)
                    if (i > loidx)
                        dataset.Add(sectdt.Points[pointIdx].Data[i]);
                    else
                        dataset.Add(0);

                // The masked copy has the same length as the trace. The start time passed in is
                // one sample after the delay, not the delay itself.
                CSDTAlgorithm.judge(dataset.ToArray(), dataset.Count, sectdt.Points[pointIdx].SampleInterval, delay + sectdt.Points[pointIdx].SampleInterval, SDTConstant.DefFreq, ref fra, ref fta);

                sectdt.Points[pointIdx].FirstTime = fta;
                sectdt.Points[pointIdx].FirstAmpTime = fra;
                // Holds the amplitude time at or after the threshold crossing and the first time
                // at or after the look-back start, whatever judge returned.
                sectdt.Points[pointIdx].FirstAmpTime = Math.Max(sectdt.Points[pointIdx].FirstAmpTime, faend);
                sectdt.Points[pointIdx].FirstTime = Math.Max(sectdt.Points[pointIdx].FirstTime, fastart);
            }
            catch (Exception)
            {
                // Same fallback as in the mode-based overload: any exception sets both times to
                // one unit after the delay before clamping.
                sectdt.Points[pointIdx].FirstAmpTime = 1 + sectdt.Points[pointIdx].Delay;
                sectdt.Points[pointIdx].FirstTime = 1 + sectdt.Points[pointIdx].Delay;
            }

            // 判断A波T波范围 

            float tmin = Math.Max(0, sectdt.Points[pointIdx].Delay);
            // Same clamp to [max(0, Delay), max(0, Delay + Count × SampleInterval)] as the other
            // overloads.
            float tmax = Math.Max(0, sectdt.Points[pointIdx].Delay + sectdt.Points[pointIdx].Data.Count * sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].FirstAmpTime = Math.Max(sectdt.Points[pointIdx].FirstAmpTime, tmin);
            sectdt.Points[pointIdx].FirstAmpTime = Math.Min(sectdt.Points[pointIdx].FirstAmpTime, tmax);
            sectdt.Points[pointIdx].FirstTime = Math.Max(sectdt.Points[pointIdx].FirstTime, tmin);
            sectdt.Points[pointIdx].FirstTime = Math.Min(sectdt.Points[pointIdx].FirstTime, tmax);

            // Rounds (time − Delay) / SampleInterval to the nearest index and mirrors each result
            // into its backup field.
            sectdt.Points[pointIdx].FirstAmpIndex = (int)Math.Round((sectdt.Points[pointIdx].FirstAmpTime - sectdt.Points[pointIdx].Delay) / sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].BackupAmpIndex = sectdt.Points[pointIdx].FirstAmpIndex;
            sectdt.Points[pointIdx].FirstTimeIndex = (int)Math.Round((sectdt.Points[pointIdx].FirstTime - sectdt.Points[pointIdx].Delay) / sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].BackupTimeIndex = sectdt.Points[pointIdx].FirstTimeIndex;
        }

        /// <summary>
        /// Like the threshold overload, but judge also sees only the samples inside the time window
        /// judgeSection[0]..judgeSection[1]. The list must hold at least two values; fewer throws
        /// inside the try and triggers the fallback times.
        /// </summary>
        public void judgePoint(CSdtSectData sectdt, int pointIdx, float judgeLiminalVal, List<float> judgeSection)
        {
            try
            {
                var dataset = new List<float>();
                var loidx = 0;
                var delay = sectdt.Points[pointIdx].Delay;
                float fastart = 0;
                var fta = sectdt.Points[pointIdx].FirstTime;
                var fra = sectdt.Points[pointIdx].FirstAmpTime;
                var faend = 0f;
                // Same threshold scan and look-back as the previous overload, giving loidx,
                // fastart and faend.
                for (var i = 0; i < sectdt.Points[pointIdx].Data.Count; i++)
                    if (sectdt.Points[pointIdx].Data[i] > judgeLiminalVal)
                    {
                        var temp = (int)Math.Round(0.5 / (SDTConstant.DefFreq * sectdt.Points[pointIdx].SampleInterval * 0.000001));
                        loidx = Math.Max(i - temp, 0);
                        fastart = loidx * sectdt.Points[pointIdx].SampleInterval + delay;
                        faend = i * sectdt.Points[pointIdx].SampleInterval + delay;
                        break;
                    }
                for (var i = 0; i < sectdt.Points[pointIdx].Data.Count; i++)
                    if (i > loidx)
                        dataset.Add(sectdt.Points[pointIdx].Data[i]);
                    else
                        dataset.Add(0);

                var jdset = new List<float>();
                // Orders the two bounds and writes them back into the caller's list, so a reversed
                // window such as [30, 10] comes back as [10, 30].
                var max_jditime = Math.Max(judgeSection[0], judgeSection[1]);
                var min_jditime = Math.Min(judgeSection[0], judgeSection[1]);
                judgeSection[0] = min_jditime;
                judgeSection[1] = max_jditime;
                for (var i = 0; i < dataset.Count; i++)
                {
                    var jdsection_leftside = (int)((judgeSection[0] - delay) / sectdt.Points[pointIdx].SampleInterval);
                    var jdsection_rightside = (int)((judgeSection[1] - delay) / sectdt.Points[pointIdx].SampleInterval);
                    // Keeps sample i only when its index lies between the two window bounds
                    // converted to sample offsets. Example: window [10, 30], delay 10,
                    // SampleInterval 0.5 keeps indexes 0 through 40 and zeroes the rest. Samples
                    // already zeroed by the threshold mask stay zero.
                    if (i < (judgeSection[0] - delay) / sectdt.Points[pointIdx].SampleInterval || i > (judgeSection[1] - delay) / sectdt.Points[pointIdx].SampleInterval)
                        jdset.Add(0);
                    else
                        jdset.Add(dataset[i]);
                }
                // Judges the windowed copy with the same start time and frequency as the plain
                // threshold overload.
                CSDTAlgorithm.judge(jdset.ToArray(), jdset.Count, sectdt.Points[pointIdx].SampleInterval, delay + sectdt.Points[pointIdx].SampleInterval, SDTConstant.DefFreq, ref fra, ref fta);
                

                sectdt.Points[pointIdx].FirstTime = fta;
                sectdt.Points[pointIdx].FirstAmpTime = fra;
                // The windowed result is still held at or after the threshold crossing and the
                // look-back start.
                sectdt.Points[pointIdx].FirstAmpTime = Math.Max(sectdt.Points[pointIdx].FirstAmpTime, faend);
                sectdt.Points[pointIdx].FirstTime = Math.Max(sectdt.Points[pointIdx].FirstTime, fastart);
            }
            catch (Exception)
            {
                // On failure, including a judgeSection with fewer than two entries, both times
                // become Delay + 1.
                sectdt.Points[pointIdx].FirstAmpTime = 1 + sectdt.Points[pointIdx].Delay;
                sectdt.Points[pointIdx].FirstTime = 1 + sectdt.Points[pointIdx].Delay;
            }

            // 判断A波T波范围 
            float tmin = Math.Max(0, sectdt.Points[pointIdx].Delay);
            // Final clamp to the recorded window, then conversion to rounded sample indexes with
            // matching backups.
            float tmax = Math.Max(0, sectdt.Points[pointIdx].Delay + sectdt.Points[pointIdx].Data.Count * sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].FirstAmpTime = Math.Max(sectdt.Points[pointIdx].FirstAmpTime, tmin);
            sectdt.Points[pointIdx].FirstAmpTime = Math.Min(sectdt.Points[pointIdx].FirstAmpTime, tmax);
            sectdt.Points[pointIdx].FirstTime = Math.Max(sectdt.Points[pointIdx].FirstTime, tmin);
            sectdt.Points[pointIdx].FirstTime = Math.Min(sectdt.Points[pointIdx].FirstTime, tmax);

            sectdt.Points[pointIdx].FirstAmpIndex = (int)Math.Round((sectdt.Points[pointIdx].FirstAmpTime - sectdt.Points[pointIdx].Delay) / sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].BackupAmpIndex = sectdt.Points[pointIdx].FirstAmpIndex;
            sectdt.Points[pointIdx].FirstTimeIndex = (int)Math.Round((sectdt.Points[pointIdx].FirstTime - sectdt.Points[pointIdx].Delay) / sectdt.Points[pointIdx].SampleInterval);
            sectdt.Points[pointIdx].BackupTimeIndex = sectdt.Points[pointIdx].FirstTimeIndex;
        }

        /// <summary> 
        /// 计算所有截面测点的理论深度 
        /// </summary> 
        public void CalAllStandard()
        {
            // Runs the per-section calculation over every section in SectData, including sections
            // whose SectInfo is not enabled.
            foreach (var d in SdtFileData.SectData)
                CalAllStandard(d);
        }

        /// <summary> 
        /// 计算某个截面所有测点的理论深度 
        /// </summary> 
        public void CalAllStandard(CSdtSectData sectdt)
        {
            // Delegates to the transducer-referenced calculation.
            calHRStandard(sectdt);
        }

        /// <summary> 
        /// 以换能器为参考计算理论值 
        /// </summary> 
        private void calHRStandard(CSdtSectData sectdt)
        {
            float Delay = sectdt.SectInfo.Delay;//延时IndexTimeIntercept
            float DelayDistance = sectdt.SectInfo.DelayDistance;//IndexDepthIntercept
            // The sample interval comes from the project configuration, not from each point's own
            // SampleInterval.
            float SamInter = SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleInterval;
            for (var k = 0; k < sectdt.Points.Count; k++)
            {
                float lSApeed;
                // testMode 0 selects ASoundVelocity; any other value selects WSoundVelocity.
                if (sectdt.Points[k].testMode == 0)
                    lSApeed = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity;
                else
                    lSApeed = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;

                // Half the round-trip path, FirstTimeIndex × interval × velocity × 0.5. Example:
                // index 100, interval 0.5, velocity 2 gives 50, and DelayDistance is added to
                // that. The result is stored on the section, not on the point.
                var Distance = sectdt.Points[k].FirstTimeIndex * SamInter * lSApeed * 0.5f;
                sectdt.StandardJudge.StandradR = Distance + DelayDistance;


            }
        }

        /// <summary> 
        /// 计算通径最大值 
        /// </summary> 
        public float CalMaxAperture()
        {
            // Largest apd over all point rows. Each row gathers one distance per section at the
            // same point index, and apd turns up to four distances into one value.
            float swa = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity;
            float swb = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            // Returns 0 when there are no sections, section 0 has no points, or the configuration
            // lists no sections.
            if (SdtFileData.SectData.Count <= 0 || SdtFileData.SectData[0].Points.Count <= 0 || SdtFileData.SdtCfg.PrjCfg.SectInfoList.Count <= 0)
                return 0;
            // The depth range is taken from the first and last points of section 0. Rows in other
            // sections whose source depth falls outside it leave their slot at 0.
            var lsoDepthStart = SdtFileData.SectData[0].Points[0].SourDepth;
            var lsoDepthEnd = SdtFileData.SectData[0].Points.Last().SourDepth;
            var lpointNum = SdtFileData.SectData[0].Points.Count;
            float APDmax = 0;
            // Rows are indexed by section 0's point count, so every other section needs at least
            // that many points or Points[j] throws.
            for (var j = 0; j < lpointNum; j++)
            {
                var ladpdata = new float[4];//用于计算ADP数组。
                var lisfind = false;
                for (var jj = 0; jj < SdtFileData.SectData.Count; jj++)
                {
                    var per = SdtFileData.SectData[jj];
                    var pt = per.Points[j];
                    if (pt.SourDepth >= lsoDepthStart && pt.SourDepth <= lsoDepthEnd)
                    {
                        lisfind = true;
                        var sw = pt.testMode == 0 ? swa : swb;
                        // Fixed offset for the point: sound path during the delay (velocity ×
                        // Delay × 0.5 / 1000) plus half the probe diameter.
                        var dd = sw * pt.Delay * 0.5f / 1000 + SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                        // Adds the path for the first-arrival index: FirstTimeIndex ×
                        // SampleInterval × velocity × 0.5 / 1000. Example: velocity 1500, index
                        // 200, interval 1 gives 150 on top of dd.
                        var distance = dd + pt.FirstTimeIndex * pt.SampleInterval * sw * 0.5f / 1000;
                        // The array has four slots indexed by section number, so a fifth section
                        // would throw IndexOutOfRangeException. Slots for missing sections stay 0.
                        ladpdata[jj] = distance;
                    }
                }
                if (lisfind)
                {
                    // The test type from JobInfo tells apd how to combine the four distances.
                    // APDmax starts at 0, so a row only counts when its apd is positive.
                    var APD = CSDTAlgorithm.apd(SdtFileData.SdtCfg.PrjCfg.JobInfo.TestType, ladpdata[0], ladpdata[1], ladpdata[2], ladpdata[3]);
                    if (APD > APDmax)
                    {
                        APDmax = APD;
                    }
                }
            }
            return APDmax;

        }
        /// <summary> 
        /// 计算通径最小值 
        /// </summary> 
        public float CalMinAperture()
        {
            // Same row-by-row apd as CalMaxAperture, keeping the smallest value.
            float swa = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity;
            float swb = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            if (SdtFileData.SectData.Count <= 0 || SdtFileData.SectData[0].Points.Count <= 0 || SdtFileData.SdtCfg.PrjCfg.SectInfoList.Count <= 0)
                return 0;
            var lsoDepthStart = SdtFileData.SectData[0].Points[0].SourDepth;
            var lsoDepthEnd = SdtFileData.SectData[0].Points.Last().SourDepth;
            var lpointNum = SdtFileData.SectData[0].Points.Count;
            float APDmin = 0;
            for (var j = 0; j < lpointNum; j++)
            {
                var ladpdata = new float[4];//用于计算ADP数组。
                var lisfind = false;
                for (var jj = 0; jj < SdtFileData.SectData.Count; jj++)
                {
                    var per = SdtFileData.SectData[jj];
                    var pt = per.Points[j];
                    if (pt.SourDepth >= lsoDepthStart && pt.SourDepth <= lsoDepthEnd)
                    {
                        lisfind = true;
                        var sw = pt.testMode == 0 ? swa : swb;
                        var dd = sw * pt.Delay * 0.5f / 1000 + SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                        var distance = dd + pt.FirstTimeIndex * pt.SampleInterval * sw * 0.5f / 1000;
                        ladpdata[jj] = distance;
                    }
                }
                if (lisfind)
                {
                    var APD = CSDTAlgorithm.apd(SdtFileData.SdtCfg.PrjCfg.JobInfo.TestType, ladpdata[0], ladpdata[1], ladpdata[2], ladpdata[3]);
                    // The first row seeds APDmin, and later rows replace it only when smaller.
                    if (j == 0)
                        APDmin = APD;
                    else if (APD < APDmin)
                    {
                        APDmin = APD;
                    }
                }
            }
            return APDmin;

        }

        /// <summary> 
        /// 计算工件通径 
        /// </summary> 
        public float CalAperture()
        {
            // Same row-by-row apd, but it returns the mean of the matched rows divided by 1000.
            float swa = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity;
            float swb = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            if (SdtFileData.SectData.Count <= 0 || SdtFileData.SectData[0].Points.Count <= 0 || SdtFileData.SdtCfg.PrjCfg.SectInfoList.Count <= 0)
                return 0;
            var lsoDepthStart = SdtFileData.SectData[0].Points[0].SourDepth;
            var lsoDepthEnd = SdtFileData.SectData[0].Points.Last().SourDepth;
            var lpointNum = SdtFileData.SectData[0].Points.Count;
            float lvals = 0;
            var lrows = 0;
            for (var j = 0; j < lpointNum; j++)
            {
                var ladpdata = new float[4];//用于计算ADP数组。
                var lisfind = false;
                for (var jj = 0; jj < SdtFileData.SectData.Count; jj++)
                {
                    var per = SdtFileData.SectData[jj];
                    var pt = per.Points[j];
                    if (pt.SourDepth >= lsoDepthStart && pt.SourDepth <= lsoDepthEnd)
                    {
                        lisfind = true;
                        var sw = pt.testMode == 0 ? swa : swb;
                        var dd = sw * pt.Delay * 0.5f / 1000 + SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                        var distance = dd + pt.FirstTimeIndex * pt.SampleInterval * sw * 0.5f / 1000;
                        ladpdata[jj] = distance;
                    }
                }
                if (lisfind)
                {
                    var APD = CSDTAlgorithm.apd(SdtFileData.SdtCfg.PrjCfg.JobInfo.TestType, ladpdata[0], ladpdata[1], ladpdata[2], ladpdata[3]);
                    lvals += APD;
                    lrows++;
                }
            }
            // Example: two matched rows with apd 100 and 200 give 300 / 2 / 1000 = 0.15.
            var lval = lvals / lrows / 1000;
            return lval;
        }

        /// <summary> 
        /// 计算指定干头位置的通径 
        /// </summary> 
        /// <param name="depth"> 深度 </param> 
        public float CalAperture(float depth)
        {
            // apd at a single depth. Depth is multiplied by 1000 to match SourDepth and compared
            // against each point's band of ±Gap/2.
            float swa = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity;
            float swb = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            var linter = SdtFileData.SdtCfg.PrjCfg.SampleInfo.Gap;
            if (SdtFileData.SectData.Count <= 0 || SdtFileData.SectData[0].Points.Count <= 0 || SdtFileData.SdtCfg.PrjCfg.SectInfoList.Count <= 0)
                return 0;
            var lpointNum = SdtFileData.SectData[0].Points.Count;
            float APDmin = 0;

            for (var j = 0; j < lpointNum; j++)
            {
                var ladpdata = new float[4];//用于计算ADP数组。
                var lisfind = false;
                for (var jj = 0; jj < SdtFileData.SectData.Count; jj++)
                {
                    var per = SdtFileData.SectData[jj];
                    var pt = per.Points[j];
                    // The band is half-open: a point matches when SourDepth − Gap/2 < depth × 1000
                    // ≤ SourDepth + Gap/2. Example: depth 1.2, Gap 100, SourDepth 1200 matches
                    // because 1150 < 1200 ≤ 1250.
                    if (depth * 1000 <= pt.SourDepth + linter * 0.5 &&
                        depth * 1000 > pt.SourDepth - linter * 0.5)
                    {
                        lisfind = true;
                        var sw = pt.testMode == 0 ? swa : swb;
                        var dd = sw * pt.Delay * 0.5f / 1000 + SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                        var distance = dd + pt.FirstTimeIndex * pt.SampleInterval * sw * 0.5f / 1000;
                        ladpdata[jj] = distance;
                    }
                }
                if (lisfind)
                {
                    var APD = CSDTAlgorithm.apd(SdtFileData.SdtCfg.PrjCfg.JobInfo.TestType, ladpdata[0], ladpdata[1], ladpdata[2], ladpdata[3]);
                    // Each matching row overwrites the result, so the last matching row wins. If
                    // no row matches, the result is 0.
                    APDmin = APD;
                }
            }

            return APDmin;
        }

        /// <summary> 
        /// 计算垂直度 
        /// </summary> 
        /// <returns></returns> 
        public float calcVerticality(float startPoint, float endPoint)
        {
            // Equal bounds return 0 at once, which also keeps the final division from dividing by
            // zero. Reversed bounds are swapped so the span is positive.
            if (startPoint == endPoint)
                return 0;
            if (startPoint > endPoint)
            {
                var temp = startPoint;
                startPoint = endPoint;
                endPoint = temp;
            }
            float swa = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.ASoundVelocity;
            float swb = SdtFileData.SdtCfg.PrjCfg.SoundVelocityInfo.WSoundVelocity;
            if (SdtFileData.SectData.Count <= 0 || SdtFileData.SectData[0].Points.Count <= 0 || SdtFileData.SdtCfg.PrjCfg.SectInfoList.Count <= 0)
                return 0;
            var lpointNum = SdtFileData.SectData[0].Points.Count;
            var ladpdata = new float[4];
            var ladpdata2 = new float[4];
            for (var jj = 0; jj < lpointNum; jj++)
            {
                var lisfind = false;
                for (var j = 0; j < SdtFileData.SectData.Count; j++)
                {
                    var per = SdtFileData.SectData[j];
                    var pt = per.Points[jj];
                    // Picks the first row where a section's source depth reaches the truncated
                    // startPoint × 1000, then stops at that row. Sections in that row that do not
                    // reach it leave their slot at 0.
                    if (pt.SourDepth >= (int)(startPoint * 1000))
                    {
                        lisfind = true;
                        var sw = pt.testMode == 0 ? swa : swb;
                        var dd = sw * pt.Delay * 0.5f / 1000 + SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                        var distance = dd + pt.FirstTimeIndex * pt.SampleInterval * sw * 0.5f / 1000;
                        // The F0 format followed by a parse rounds each distance to a whole number
                        // before czd uses it.
                        ladpdata[j] = float.Parse(distance.ToString("F0"));
                    }
                }
                if (lisfind)
                    break;
            }
            for (var ii = 0; ii < lpointNum; ii++)
            {
                var lisfind = false;
                for (var j = 0; j < SdtFileData.SectData.Count; j++)
                {
                    var per = SdtFileData.SectData[j];
                    var pt = per.Points[ii];
                    // The last row also counts as a match, so the end set is filled even when
                    // endPoint lies beyond the recorded depths.
                    if (pt.SourDepth >= (int)(endPoint * 1000) || ii == lpointNum - 1)
                    {
                        lisfind = true;
                        var sw = pt.testMode == 0 ? swa : swb;
                        var dd = sw * pt.Delay * 0.5f / 1000 + SdtFileData.SdtCfg.PrjCfg.ProbeInfo.ProbeDiameter * 0.5f;
                        var distance = dd + pt.FirstTimeIndex * pt.SampleInterval * sw * 0.5f / 1000;
                        ladpdata2[j] = float.Parse(distance.ToString("F0"));
                    }
                }
                if (lisfind)
                    break;
            }
            var fa = CSDTAlgorithm.czd(SdtFileData.SdtCfg.PrjCfg.JobInfo.TestType, ladpdata[0], ladpdata[1], ladpdata[2], ladpdata[3], ladpdata2[0], ladpdata2[1], ladpdata2[2], ladpdata2[3]);
            // czd's result is divided by the span in thousandths and scaled by 100. Example: start
            // 1, end 3, czd 10 gives 10 / 2000 × 100 = 0.5.
            var vacity = fa / ((endPoint - startPoint) * 1000) * 100;
            return vacity;
        }

        /// <summary> 
        /// 计算管壁检测到的深度 
        /// </summary> 
        public float CalTestDepth()
        {
            // Uses the same guard as the aperture methods and returns 0 when there is no data.
            if (SdtFileData.SectData.Count <= 0 || SdtFileData.SectData[0].Points.Count <= 0 || SdtFileData.SdtCfg.PrjCfg.SectInfoList.Count <= 0)
                return 0;
            var linter = SdtFileData.SdtCfg.PrjCfg.SampleInfo.Gap;
            var lso = linter;
            var leso = SdtFileData.SectData[0].Points.Last().SourDepth;
            // lso equals linter, so the two terms cancel and the result is the last source depth
            // of section 0.
            return leso - lso + linter;
        }

        /// <summary> 
        /// 获取某截面测点的dB值集合 
        /// </summary> 
        public List<float> GetADbData(int sectNo)
        {
            //index越界 
            if (sectNo < 0 || sectNo > SdtFileData.SectData.Count - 1)
                return null;

            // Returns null for an out-of-range section, otherwise one value per point in order.
            var lstAdb = new List<float>();
            var perdata = SdtFileData.SectData[sectNo];
            for (var k = 0; k < perdata.Points.Count; k++)
            {
                // Returns 0 for a point that is not marked Effectived, but only when the file's
                // software name and file type match the fixed pair checked here. Every other point
                // takes getAdB over the whole point list.
                var adb = ((!SdtFileData.SectData[sectNo].Points[k].Effectived) && (SdtFileData.SdtCfg.FileInfo.SoftName == "VELDADEX-STD" && SdtFileData.SdtCfg.FileInfo.FileType == "VELDADEX-PST1S"))
                    ? 0 : CSDTAlgorithm.getAdB(perdata.Points, k);
                lstAdb.Add(adb);
            }
            return lstAdb;

        }

        /// <summary> 
        /// 获取某截面测点的A值集合 
        /// </summary> 
        public List<float> GetAData(int sectNo)
        {
            //index越界 
            if (sectNo < 0 || sectNo > SdtFileData.SectData.Count - 1)
                return null;

            // One getA value per point, with no Effectived check.
            var lstA = new List<float>();
            var perdata = SdtFileData.SectData[sectNo];
            for (var k = 0; k < perdata.Points.Count; k++)
            {
                var a = CSDTAlgorithm.getA(perdata.Points, k);
                lstA.Add(a);
            }
            return lstA;
        }

        /// <summary> 
        /// 获取某截面测点的V值集合 
        /// </summary> 
        public List<float> GetVData(int sectNo)
        {
            //index越界 
            if (sectNo < 0 || sectNo > SdtFileData.SectData.Count - 1)
                return null;

            var lstA = new List<float>();
            var perdata = SdtFileData.SectData[sectNo];

            return lstA;
        }

        /// <summary> 
        /// 获取某截面测点的T值集合 
        /// </summary> 
        public List<float> GetTData(int sectNo)
        {
            //index越界 
            if (sectNo < 0 || sectNo > SdtFileData.SectData.Count - 1)
                return null;

            var lstT = new List<float>();
            var perdata = SdtFileData.SectData[sectNo];
            for (var k = 0; k < perdata.Points.Count; k++)
            {
                // Returns 0 for a point that is not marked Effectived when the file matches this
                // second fixed pair. Otherwise it returns the point's FirstTime.
                var t = ((!SdtFileData.SectData[sectNo].Points[k].Effectived) && (SdtFileData.SdtCfg.FileInfo.SoftName == "VELDADEX-SDT" && SdtFileData.SdtCfg.FileInfo.FileType == "VELDADEX-SDT"))
                    ? 0 : perdata.Points[k].FirstTime;
                lstT.Add(t);

            }
            return lstT;
        }
    }

    /// <summary> 
    /// SDT文件数据 
    /// </summary> 
    [Serializable]
    public class CSdtFileData
    {
        /// <summary>
        /// The working configuration and sections that the calculations read and edit.
        /// </summary>
        public CSdtCfg SdtCfg;
        /// <summary>
        /// bakSdtCfg and bakSectData are what RecoveryToBak copies back; this class does not fill
        /// them itself.
        /// </summary>
        public CSdtCfg bakSdtCfg;
        public List<CSdtSectData> SectData;
        public List<CSdtSectData> bakSectData;

        /// <summary>
        /// Left out of serialization, so a deep copy made through Clone has a null DtOpr until
        /// LoadFile assigns one.
        /// </summary>
        [NonSerialized]
        public IDataOpr DtOpr;

        protected string _filePath = "";

        /// <summary>
        /// Strips everything from the last dot onward. A path with no dot makes LastIndexOf return
        /// -1, and Substring then throws.
        /// </summary>
        public string CurFilePath => _filePath.Substring(0, _filePath.LastIndexOf(".", StringComparison.Ordinal));

        public string CurFileName
        {
            get => _filePath;
            set => _filePath = value;
        }


        /// <summary>
        /// Starts every collection empty, so the section lists can be read before any load.
        /// </summary>
        public CSdtFileData()
        {
            SdtCfg = new CSdtCfg();
            SectData = new List<CSdtSectData>();
            bakSdtCfg = new CSdtCfg();
            bakSectData = new List<CSdtSectData>();
        }

        /// <summary> 
        /// 截面信息 
        /// </summary> 
        public List<CSdtSectInfo> ListSectInfo => SectData.Where(it => it.SectInfo.Enable).Select(it => it.SectInfo).ToList();

        /// <summary> 
        /// bak截面信息 
        /// </summary> 
        public List<CSdtSectInfo> bakListSectInfo => bakSectData.Where(it => it.SectInfo.Enable).Select(it => it.SectInfo).ToList();

        /// <summary> 
        /// 获取某截面信息，通过列表中的下标 
        /// </summary> 
        /// <param name="idx"> 列表中的下标 </param> 
        public CSdtSectInfo GetSectInfo(int idx)
        {
            // idx indexes the enabled sections only, not SectData, so it can differ from a
            // section's position in SectData.
            return ListSectInfo[idx];
        }

        /// <summary> 
        /// 获取某截面信息，通过列表中的下标 
        /// </summary> 
        /// <param name="idx"> 列表中的下标 </param> 
        public CSdtSectInfo GetbakSectInfo(int idx)
        {
            return bakListSectInfo[idx];
        }

        public void RecoveryToBak()
        {
            // Restores deep copies, so later edits to the working data leave the backups as they
            // were.
            SdtCfg = Clone(bakSdtCfg);
            SectData = Clone(bakSectData);
        }

        /// <summary> 
        /// 深度复制 
        /// <para>复制数据用的</para> 
        /// </summary> 
        public static T Clone<T>(T RealObject)
        {
            // A round trip through BinaryFormatter. Every object in the graph must be
            // [Serializable], and fields marked NonSerialized come back at their default values.
            using (System.IO.Stream objectStream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.
                    Formatters.Binary.BinaryFormatter();
                formatter.Serialize(objectStream, RealObject);
                objectStream.Seek(0, System.IO.SeekOrigin.Begin);
                return (T)formatter.Deserialize(objectStream);
            }
        }

        public void LoadFile(string file)
        {
            // A null or empty name reads nothing and only assigns an SdsOpr with no document.
            if (string.IsNullOrEmpty(file))
            {
                DtOpr = new SdsOpr(null);
            }
            else
            {
                CurFileName = file;
                string filetype = file.Substring(file.LastIndexOf(".", StringComparison.Ordinal));

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(file);
                // The operator depends on the XML root element, sdt or sds, not on the file
                // extension. With neither root, DtOpr keeps its previous value, and on a new
                // object nothing is read.
                if (doc.SelectSingleNode("sdt") != null)
                {
                    DtOpr = new SdtOpr(doc);
                }
                else if (doc.SelectSingleNode("sds") != null)
                {
                    DtOpr = new SdsOpr(doc);
                }

                // ReadData fills this object's configuration and sections from the chosen
                // operator.
                DtOpr?.ReadData(this);
            }
        }

        public void SaveFile(string filename)
        {
            // An empty name always saves in SDS format beside the current file.
            if (filename == "")
            {
                // Builds the path from CurFileName's directory and base name with an .SDS
                // extension, so CurFileName must already be set.
                var path = System.IO.Path.GetDirectoryName(CurFileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(CurFileName) + ".SDS";
                if (string.IsNullOrEmpty(filename))
                {
                    IDataOpr sds = new SdsOpr(null);
                    sds?.SaveAsFile(this, path);
                }
                else
                {
                    DtOpr?.SaveFile(this);
                }
            }
            else
            {
                // Takes the text from the last dot onward. A name with no dot makes Substring
                // throw before any format is chosen.
                string fileType = filename.Substring(filename.LastIndexOf(".", StringComparison.Ordinal)).ToUpperInvariant();
                // The extension comparison ignores case, so ".sdt" saves as ".SDT" does. Any other
                // extension writes nothing.
                if (fileType == ".SDT")
                {
                    IDataOpr sdt = new SdtOpr(null);
                    sdt?.SaveAsFile(this, filename);
                }
                else if (fileType == ".SDS")
                {
                    IDataOpr sds = new SdsOpr(null);
                    sds?.SaveAsFile(this, filename);
                }
            }
        }

    }

}
