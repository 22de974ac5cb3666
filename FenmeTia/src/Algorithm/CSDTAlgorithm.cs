/*
 * Static numeric routines for sampled waveforms and small data sets. AutoJudge1, AutoJudge2 and
 * AutoJudge3 share one pattern. Each finds a trough before the signal's strong part from a
 * sliding-window variance profile built with the private var helper. It then picks a positive peak
 * after the trough and an earlier onset sample, and returns both as DelayTime + index * interval.
 * Point helpers turn CSdtPointData records into times, amplitudes and dB values. WaveDec builds a
 * DataNode tree by recursing DWT down the LeftLow branch, and WaveRec later flattens that tree,
 * thresholds it and rebuilds a signal through IDWT. GetSpectrumData runs the in-place FFT. The
 * remaining methods cover filtering, statistics, sorting, fitting, Bezier sampling and spline
 * interpolation, and keep no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OpenTK;

namespace FenmeTia.Algorithm
{
	/// <summary>
	/// sdt数据计算算法
	/// </summary>
	[Serializable]
	public class CSDTAlgorithm
	{
        /// <summary>
        /// Library file name resolved by the runtime the first time judge is called. A missing
        /// library surfaces then as DllNotFoundException, not at load time.
        /// </summary>
        public const string algorithmDllPath = "algorithmDll.dll";
        /// <summary>
        /// Native entry point with Cdecl calling convention. The float array is passed as a
        /// pointer, so len must not exceed source.Length. ATime and TTime are written back through
        /// the ref parameters.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(algorithmDllPath, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int judge(float[] source, int len, float interval, float DelayTime, float freq, ref float ATime, ref float TTime);

        //人工智能 - 1
        public static void AutoJudge1(List<float> dataArr, float interval, float DelayTime, ref float ATime, ref float TTime)
        {
            // Global maximum and its first index; strict > keeps the earliest sample on ties. An
            // empty list throws here on dataArr[0].
            float max = dataArr[0];
            int maxIndex = 0;
            for (int i = 1; i < dataArr.Count; i++)
            {
                if (dataArr[i] > max)
                {
                    max = dataArr[i];
                    maxIndex = i;
                }
            }
            int windows = 14; // 窗口大小

            // var[i] is the variance of dataArr[i..i+13], so there are maxIndex - 13 windows, all
            // ending at or before the peak. If maxIndex < 14 the list stays empty and var.Max()
            // throws InvalidOperationException.
            List<float> var = new List<float>();
            for (int i = 0; i <= maxIndex - windows; i++)
            {
                List<float> deValue = dataArr.GetRange(i, windows);
                float varGet = CSDTAlgorithm.var(deValue.ToArray());
                var.Add(varGet);
            }
            // Normalises so the largest window variance becomes 1. If every window has zero
            // variance, maxVar is 0 and each entry becomes NaN (0/0), so every later threshold
            // test is false.
            float maxVar = var.Max();
            for (int i = 0; i < var.Count; i++)
            {
                var[i] = var[i] / maxVar;
            }
            // First window whose variance reaches 30% of the maximum. It marks the upper bound for
            // the quiet-window search below.
            int indexVar3 = 0;//方差大于 30% 的索引
            for (int i = 0; i < var.Count; i++)
            {
                if (var[i] >= 0.3)
                {
                    indexVar3 = i;
                    break;
                }
            }
            // Looks from window 5 up to indexVar3 for two neighbouring windows above 2% variance,
            // then sets indexScreen = i + 4. For example, i = 9 gives 13. i + 1 stays inside var
            // because i < indexVar3 < var.Count. With no such pair, indexScreen stays 1.
            int indexScreen = 1;
            for (int i = 5; i < indexVar3; i++)
            {
                if (var[i] > 0.02 && var[i + 1] > 0.02)
                {
                    indexScreen = i - 1 + 5;
                    break;
                }
            }
            // Walks back from indexScreen to the nearest local minimum (both neighbours not
            // lower). dataArr[indexScreen + 1] must exist. If no trough is found, indexMax stays
            // at indexScreen.
            int indexMax = indexScreen;
            for (int i = indexScreen; i > 0; i--)
            {
                if (dataArr[i - 1] >= dataArr[i] && dataArr[i + 1] >= dataArr[i])
                {
                    indexMax = i;
                    break;
                }
            }
            // First positive local peak after the trough is the first-arrival amplitude candidate.
            // The loop reads dataArr[i + 1], so it stops before the last sample.
            int indexA = indexMax;
            for (int i = indexMax + 1; i < dataArr.Count - 1; i++)
            {
                if (dataArr[i + 1] <= dataArr[i] && dataArr[i - 1] < dataArr[i] && dataArr[i] >= 0)
                {
                    indexA = i;
                    break;
                }
            }
            // Second positive peak after indexA. When none is found, indexNext equals indexA, and
            // the while below does not run.
            int indexNext = indexA;
            for (int i = indexA + 1; i < dataArr.Count - 1; i++)
            {
                if (dataArr[i + 1] <= dataArr[i] && dataArr[i - 1] < dataArr[i] && dataArr[i] >= 0)
                {
                    indexNext = i;
                    break;
                }
            }
            // Moves to the next positive peak while it is at most 1.6 times the current one, so
            // the first peak that jumps by more than 60% ends the walk, and so does the end of
            // the data, where no further peak is found and indexNext stays put.
            while (indexNext != indexA && dataArr[indexNext] <= dataArr[indexA] * 1.6)
            {
                indexA = indexNext;
                // If this search finds nothing, indexNext keeps its old value, which now equals
                // indexA, and that ends the walk.
                for (int i = indexNext + 1; i < dataArr.Count - 1; i++)
                {
                    if (dataArr[i + 1] <= dataArr[i] && dataArr[i - 1] < dataArr[i] && dataArr[i] >= 0)
                    {
                        indexNext = i;
                        break;
                    }
                }
            }
            // First non-negative sample between the trough and indexScreen. If indexMax is already
            // past indexScreen, the loop does not run and indexFist stays at the trough.
            int indexFist = indexMax;
            for (int i = indexMax; i <= indexScreen; i++)
            {
                if (dataArr[i] >= 0)
                {
                    indexFist = i;
                    break;
                }
            }
            // stData[k] holds dataArr[indexFist + k] divided by the global max. Every stData value
            // is therefore a fraction of the strongest sample, whatever the segment's own peak is.
            List<float> stData = new List<float>();
            for (int i = indexFist; i <= indexA; i++)
            {
                stData.Add(dataArr[i] / max);
            }
            // Scans back from the chosen peak to the latest sample at or below 1% of max. With max
            // = 200, that means the last value of 2 or less before the peak. If none qualifies,
            // Timebegin stays at indexFist.
            int Timebegin = indexFist;
            for (int i = indexA; i >= indexFist; i--)
            {
                if (stData[i - indexFist] <= 0.01)
                {
                    Timebegin = i;
                    break;
                }
            }
            int indexT = indexFist;
            // The refined onset is used only when the segment reaches 5% of max. Weaker segments
            // fall back to indexFist.
            if (stData.Max() >= 0.05)
            {
                indexT = Timebegin;
            }

            // Sample index to time. For example, DelayTime 10, interval 0.5 and indexA 40 give
            // ATime = 10 + 40 * 0.5 = 30.
            ATime = DelayTime + indexA * interval;
            TTime = DelayTime + indexT * interval;
        }
        //人工智能 - 方差
        private static float var(float[] v)
        {
            // Population variance computed as mean of squares minus square of mean, divided by
            // Length rather than Length - 1. For [1, 2, 3]: 14/3 - 2² ≈ 0.667. An empty array
            // yields NaN. Single-precision cancellation can make a near-constant window come out
            // slightly negative.
            float sum = 0;
            foreach (float val in v)
            {
                float temp = (float)(val * val);
                sum += temp;
            }
            float dobSum = 0;
            foreach (float val in v)
            {
                dobSum += val;
            }
            float variance = sum / v.Length - (float)(dobSum / v.Length * (dobSum / v.Length));
            return variance;
        }

        //人工智能样本1
        public static void AutoJudge2(List<float> dataArr, float interval, float DelayTime, ref float ATime, ref float TTime)
        {
            // Same peak search and 14-sample variance profile as AutoJudge1. This variant stops at
            // the first positive peak after the trough, with no walk to larger peaks, and uses 2%
            // and 10% thresholds for the onset.
            float max = dataArr[0];
            int maxIndex = 0;
            for (int i = 1; i < dataArr.Count; i++)
            {
                if (dataArr[i] > max)
                {
                    max = dataArr[i];
                    maxIndex = i;
                }
            }
            int windows = 14; //窗口
            List<float> var = new List<float>();
            // Window i covers dataArr[i..i+13]. An empty list (maxIndex < 14) makes var.Max()
            // throw.
            for (int i = 0; i <= maxIndex - windows; i++)
            {
                List<float> deValue = dataArr.GetRange(i, windows);
                float varGet = CSDTAlgorithm.var(deValue.ToArray());
                var.Add(varGet);
            }

            float maxVar = var.Max();
            for (int i = 0; i < var.Count; i++)
            {
                var[i] = var[i] / maxVar;
            }
            int indexVar3 = 0;//方差大于 30% 的索引
            for (int i = 0; i < var.Count; i++)
            {
                if (var[i] >= 0.3)
                {
                    indexVar3 = i;
                    break;
                }
            }
            int indexScreen = 1;
            // Same quiet-pair search as AutoJudge1. The result is i + 4, or stays 1 when no pair
            // of windows above 2% exists before indexVar3.
            for (int i = 5; i < indexVar3; i++)
            {
                if (var[i] > 0.02 && var[i + 1] > 0.02)
                {
                    indexScreen = i - 1 + 5;
                    break;
                }
            }
            int indexMax = indexScreen;
            for (int i = indexScreen; i > 0; i--)
            {
                if (dataArr[i - 1] >= dataArr[i] && dataArr[i + 1] >= dataArr[i])
                {
                    indexMax = i;
                    break;
                }
            }
            // indexA is the first non-negative local peak after the trough. It stays at indexMax
            // if the data ends first.
            int indexA = indexMax;
            for (int i = indexMax + 1; i < dataArr.Count - 1; i++)
            {
                if (dataArr[i + 1] <= dataArr[i] && dataArr[i - 1] < dataArr[i] && dataArr[i] >= 0)
                {
                    indexA = i;
                    break;
                }
            }
            int indexFist = indexMax;
            for (int i = indexMax; i <= indexScreen; i++)
            {
                if (dataArr[i] >= 0)
                {
                    indexFist = i;
                    break;
                }
            }
            List<float> stData = new List<float>();
            for (int i = indexFist; i <= indexA; i++)
            {
                stData.Add(dataArr[i] / max);
            }
            // Latest sample between onset and peak at or below 2% of the global max. For max = 50
            // that is any value ≤ 1.
            int indexT = indexFist;
            for (int i = indexA; i >= indexFist; i--)
            {
                if (stData[i - indexFist] <= 0.02)
                {
                    indexT = i;
                    break;
                }
            }
            int TimeT = indexFist;
            // The refined onset counts only if the segment reaches 10% of max. Otherwise TTime
            // uses indexFist.
            if (stData.Max() >= 0.1)
            {
                TimeT = indexT;
            }

            ATime = DelayTime + indexA * interval;
            TTime = DelayTime + TimeT * interval;
        }

        //人工智能样本2
        public static void AutoJudge3(List<float> dataArr, float interval, float DelayTime, ref float ATime, ref float TTime)
        {
            // Same peak search as the other variants. This one uses a 25-sample window and an
            // adaptive variance threshold.
            float max = dataArr[0];
            int maxIndex = 0;
            for (int i = 1; i < dataArr.Count; i++)
            {
                if (dataArr[i] > max)
                {
                    max = dataArr[i];
                    maxIndex = i;
                }
            }
            int windows = 25; //窗口
            List<float> var = new List<float>();
            // var[i] covers dataArr[i..i+24]. maxIndex must be at least 25, or var.Max() below
            // throws on the empty list.
            for (int i = 0; i <= maxIndex - windows; i++)
            {
                List<float> deValue = dataArr.GetRange(i, windows);
                float varGet = CSDTAlgorithm.var(deValue.ToArray());
                var.Add(varGet);
            }

            float maxVar = var.Max();
            for (int i = 0; i < var.Count; i++)
            {
                var[i] = var[i] / maxVar;
            }
            int indexVar3 = 0;//方差大于 30% 的索引
            for (int i = 0; i < var.Count; i++)
            {
                if (var[i] >= 0.3)
                {
                    indexVar3 = i;
                    break;
                }
            }

            // Default window index, kept when no window before indexVar3 ever falls below the
            // threshold.
            int indexScreen = 180;
            float VarThreshold = 0.02f;
            if (var.Min() >= VarThreshold)
                indexScreen = 180;

            // Runs 25 rounds. Each round sets indexScreen to the last quiet window before
            // indexVar3 and lowers the threshold by 10% only when the half-window before it is
            // both quiet on average and below the threshold at its peak. The half-window is kept
            // inside var: it starts at 0 for indexScreen < 12 and ends at var's end past it.
            for (int i = 0; i < 25; i++)
            {
                // Later matches overwrite earlier ones. A lower threshold in a later round can
                // only keep or move the choice to a different quiet window.
                for (int j = 0; j < indexVar3; j++)
                {
                    if (var[j] < VarThreshold)
                        indexScreen = j;
                }
                // windows / 2 is integer 12. indexScreen = 100 gives domStart 88; indexScreen = 5
                // gives 0. GetRange then reads var[domStart..domStart+11], so var needs at least
                // 12 entries.
                int domStart = Math.Max(0, Math.Min(indexScreen, var.Count) - windows / 2);
                float energyFromDomStartPoint = var.GetRange(domStart, windows / 2).Sum() / (windows / 2);
                float VarMaxOfDomPoint = var.GetRange(domStart, windows / 2).Max();
                if (energyFromDomStartPoint < VarThreshold * 0.9 && VarThreshold > VarMaxOfDomPoint)
                {
                    VarThreshold *= 0.9f;
                }
            }

            // Converts a window index to a sample index just past that window's end. Window 60
            // covers samples 60..84, so indexScreen becomes 85. The trough search then starts from
            // there.
            indexScreen += windows;
            var indexMax = indexScreen;
            for (int i = indexScreen; i > 0; i--)
            {
                if (dataArr[i - 1] >= dataArr[i] && dataArr[i + 1] >= dataArr[i])
                {
                    indexMax = i;
                    break;
                }
            }
            // First non-negative local peak after the trough, read as the amplitude position.
            int indexA = indexMax;
            for (int i = indexMax + 1; i < dataArr.Count - 1; i++)
            {
                if (dataArr[i + 1] <= dataArr[i] && dataArr[i - 1] < dataArr[i] && dataArr[i] >= 0)
                {
                    indexA = i;
                    break;
                }
            }
            int indexFist = indexMax;
            for (int i = indexMax; i <= indexScreen; i++)
            {
                if (dataArr[i] >= 0)
                {
                    indexFist = i;
                    break;
                }
            }
            List<float> stData = new List<float>();
            for (int i = indexFist; i <= indexA; i++)
            {
                stData.Add(dataArr[i] / max);
            }
            int indexT = indexFist;
            // Onset threshold here is 3% of the global max. It is applied only when the segment
            // reaches 10% of max.
            for (int i = indexA; i >= indexFist; i--)
            {
                if (stData[i - indexFist] <= 0.03)
                {
                    indexT = i;
                    break;
                }
            }
            int TimeT = indexFist;
            if (stData.Max() >= 0.1)
            {
                TimeT = indexT;
            }

            // Same conversion as the other variants: each index is scaled by interval and offset
            // by DelayTime.
            ATime = DelayTime + indexA * interval;
            TTime = DelayTime + TimeT * interval;
        }

        #region 获取各个检测点声时，声速，增益，衰减的值
        /// <summary>
        /// 获取声时
        /// </summary>
        /// <param name="point">points[i]</param>
        /// <param name="pointIndex">i</param>
        /// <returns></returns>
        public static float getTime(CSdtPointData point,int pointIndex)
        {
            // Time of a raw sample index. Delay 5, SampleInterval 0.2 and index 10 give 7. An
            // index outside the data range returns 0, not an exception.
            if (pointIndex < 0 || pointIndex >= point.Data.Count)
                return 0;
            double dTime;
            dTime = point.Delay + point.SampleInterval * pointIndex;
            return (float)dTime;
        }

        /// <summary>
        /// 获取声时
        /// </summary>
        /// <param name="points"></param>
        /// <param name="pointIndex"></param>
        /// <returns></returns>
        public static float getT(List<CSdtPointData> points, int pointIndex)
        {
            if (points.Count == 0 || pointIndex < 0 || pointIndex >= points.Count)
                return 0;
            // Uses the point's stored FirstTimeIndex rather than a searched one. Non-positive
            // results are raised to 0.00001, so callers always receive a positive time.
            int dwTime = points[pointIndex].FirstTimeIndex;
            float dTime = dwTime * points[pointIndex].SampleInterval + points[pointIndex].Delay;
            if (dTime <= 0)
                dTime = 0.00001f;
            return dTime;
        }

        /// <summary>
        /// 获取幅度
        /// </summary>
        /// <param name="points"></param>
        /// <param name="pointIndex"></param>
        /// <returns></returns>
        public static float getA(List<CSdtPointData> points, int pointIndex)
        {
            if (points.Count == 0 || pointIndex < 0 || pointIndex >= points.Count)
                return 0;
            float gain = points[pointIndex].Gain;
            // The stored amplitude index is clamped into the data range before reading. An empty
            // Data list makes the upper clamp -1, and the read throws.
            int wAmplitude = points[pointIndex].FirstAmpIndex;
            wAmplitude = Math.Max(0, wAmplitude);
            wAmplitude = Math.Min(wAmplitude, points[pointIndex].Data.Count - 1);
            float amp = points[pointIndex].Data[wAmplitude];
            // Scales a raw sample to amplitude as 2 * 1000 * sample / MaxPointVal / gain. A raw
            // 2048 with gain 1 and MaxPointVal 4096 gives 1000. A gain of 0 gives infinity or NaN.
            float dAmplitude = 2.0f * amp * 1000 / SDTConstant.MaxPointVal / gain;	//MaxPointVal - 4096
            return dAmplitude;
        }

        /// <summary>
        /// 获取幅度
        /// </summary>
        /// <param name="points"></param>
        /// <param name="pointIndex"></param>
        /// <returns></returns>
        public static float getA(List<CSdtPointData> points, int pointIndex, int dataIndex)
        {
            // Same scaling at an explicit sample index. Any out-of-range point or sample index
            // returns 0.
            if (points.Count == 0 || pointIndex < 0 || pointIndex >= points.Count
                || points[pointIndex].Data.Count <= dataIndex || dataIndex < 0)
                return 0;
            float gain = points[pointIndex].Gain;
            float amp = points[pointIndex].Data[dataIndex];
            float dAmplitude = 2.0f * amp * 1000 / SDTConstant.MaxPointVal / gain;	//MaxPointVal - 4096
            return dAmplitude;
        }

        /// <summary>
        /// 获取幅度dB，参考于DefectScan上的计算方式
        /// </summary>
        /// <param name="points"></param>
        /// <param name="pointIndex"></param>
        /// <returns></returns>
        public static float getAdB(List<CSdtPointData> points, int pointIndex)
        {
            // 20 * log10(|A / A0dB|). For example, A = 10 * A0dB gives 20 dB. Values with
            // magnitude under 1e-5 map to 0 dB so the log never sees zero. Taking the absolute
            // value drops the sign.
            double dAmplitude = getA(points, pointIndex);
            if (Math.Abs(dAmplitude) < 0.00001)
                dAmplitude = 0;
            else
                dAmplitude = 20.0 * Math.Log(Math.Abs(dAmplitude / SDTConstant.A0dB)) / Math.Log(10);
            return (float)dAmplitude;
        }

        /// <summary>
        /// 获取幅度dB，参考于DefectScan上的计算方式
        /// </summary>
        /// <param name="points"></param>
        /// <param name="pointIndex"></param>
        /// <returns></returns>
        public static float getAdB(List<CSdtPointData> points, int pointIndex, int dataIndex)
        {
            // Same dB conversion, applied to the explicit-sample overload of getA.
            double dAmplitude = getA(points, pointIndex, dataIndex);
            if (Math.Abs(dAmplitude) < 0.00001)
                dAmplitude = 0;
            else
                dAmplitude = 20.0 * Math.Log(Math.Abs(dAmplitude / SDTConstant.A0dB)) / Math.Log(10);
            return (float)dAmplitude;
        }
        #endregion

        #region 滤波算法
        /// <summary>
        /// 低通滤波
        /// </summary>
        /// <param name="listY"></param>
        /// <param name="cycle"></param>
        /// <param name="lpVal"></param>
        public void lowPassFilter(List<float> listY, float cycle, int lpVal)
        {
            // In-place second-order recursive low-pass in Butterworth form (the √2 term), with
            // coefficients built from lpVal and OMEGA = 1e6 / cycle. The list needs at least two
            // samples, and the first two are left unchanged.
            int pointCnt = listY.Count;
            float PI = Convert.ToSingle(Math.PI);
            double OMEGA = 1000000f / cycle;
            double dlpVal = Convert.ToDouble(lpVal);
            double div = OMEGA * OMEGA + PI * PI * dlpVal * dlpVal + 1.41421356 * PI * dlpVal * OMEGA;

            float f1 = Convert.ToSingle((2.0 * OMEGA * OMEGA - 2.0 * PI * PI * dlpVal * dlpVal) / div);
            float f2 = Convert.ToSingle((OMEGA * OMEGA + PI * PI * dlpVal * dlpVal - 1.41421356 * PI * dlpVal * OMEGA) / div);
            float f3 = Convert.ToSingle((PI * PI * dlpVal * dlpVal) / div);

            // y0, y1 and y2 hold the last three raw inputs. They are needed because listY[i - 1]
            // and listY[i - 2] have already been overwritten with filtered outputs, which feed the
            // recursive part.
            float y0, y1, y2;
            y0 = listY[0];
            y1 = listY[1];
            for (int i = 2; i < pointCnt; i++)
            {
                y2 = listY[i];
                listY[i] = (-1) * f2 * listY[i - 2] + f1 * listY[i - 1] + f3 * (y0 + 2 * y1 + y2);
                y0 = y1;
                y1 = y2;
            }
        }

        /// <summary>
        /// 高通滤波
        /// </summary>
        /// <param name="listY"></param>
        /// <param name="cycle"></param>
        /// <param name="hpVal"></param>
        public void highPassFilter(List<float> listY, float cycle, int hpVal)
        {
            // In-place second-order high-pass. A = tan(π * hpVal * cycle / 1e6) is the prewarped
            // cutoff, and B normalises the coefficients so f3 = 1 / B.
            int pointCnt = listY.Count;
            float PI = Convert.ToSingle(Math.PI);
            float dHpVal = Convert.ToSingle(hpVal);
            float A = Convert.ToSingle(Math.Tan(PI * dHpVal * cycle / 1000000));
            float B = Convert.ToSingle(A * A + 1.41421356 * A + 1);
            float f1 = (-1) * ((2 * A * A - 2) / B);
            float f2 = Convert.ToSingle((A * A + 1 - 1.41421356 * A) / B);
            float f3 = (1) / B;

            // Raw inputs are saved before overwriting for the same reason as in the low-pass. Here
            // the feed-forward part uses the difference x[i-2] - 2x[i-1] + x[i].
            float y0, y1, y2;
            y0 = listY[0];
            y1 = listY[1];

            // The first two outputs are seeded by the same recursion, treating inputs and outputs
            // before index 0 as zero. listY[1] therefore uses only the new listY[0] and the raw x0
            // and x1.
            listY[0] = f3 * listY[0];
            listY[1] = f1 * listY[0] + f3 * (listY[1] - 2 * y0);
            for (int i = 2; i < pointCnt; i++)
            {
                y2 = listY[i];
                listY[i] = (-1) * f2 * listY[i - 2] + f1 * listY[i - 1] + f3 * (y0 - 2 * y1 + y2);
                y0 = y1;
                y1 = y2;
            }
        }
        #endregion

        #region 计算
        //标准差
        public static float StDev(List<float> arrData)
        {
            // Sample standard deviation with an n - 1 divisor. For [2,4,4,4,5,5,7,9]: mean 5,
            // squared deviations sum to 32, and sqrt(32/7) ≈ 2.138. Fewer than two values return
            // 0.
            float sumMean = (float)0.0;	//误差的总和
            float mean = (float)0.0;	//平均值
            float result = (float)0.0;	//标准差

            int nCount = arrData.Count;

            //数据小於2個時返回
            if (nCount < 2)
                return 0;

            mean = arrData.Average();

            for (int i = 0; i < nCount; i++)
                sumMean += (arrData[i] - mean) * (arrData[i] - mean);	//计算误差平方的总和
            result = (float)Math.Sqrt((double)(sumMean / (nCount - 1)));	//计算标准差

            return result;
        }

        //变异系数
        public static float CoefficientOfVariation(List<float> arrData, int precision)
        {
            // Percent coefficient of variation, with stdev and mean both rounded to precision
            // first. Stdev 2.138, mean 5 and precision 2 give 100 * 2.14 / 5 = 42.8. A mean that
            // rounds to 0 returns 100. An empty list throws in Average.
            float result = StDev(arrData);
            float mean = arrData.Average();
            if ((float)Math.Round(mean, precision) == 0)
                return 100;
            else
                return (float)100.0 * (float)Math.Round(result, precision) / (float)Math.Round(mean, precision);
        }

        //FFT算法
        public static void FFT(ref List<float> xinRe, ref List<float> xinIm, int N)
        {
            // In-place radix-2 FFT over the first P = 2^N entries. The butterfly stages leave
            // results in bit-reversed order, and the swap loop at the end restores natural order.
            // Lists shorter than P are returned untouched.
            int I, J, K, L, M, P, LE, LE1, IP;
            double UR, UI, WR, WI, TR, TI;
            P = Convert.ToInt32(Math.Pow(2, N));
            //常规安全判断
            if ((xinIm.Count < P) || (xinRe.Count < P))
                return;

            for (L = 0; L < N; L++)
            {
                LE = Convert.ToInt32(Math.Pow(2, (N - L)));
                LE1 = LE / 2;
                UR = 1;
                UI = 0;
                WR = Math.Cos(Math.PI / (LE1));
                WI = -Math.Sin(Math.PI / (LE1));
                for (J = 0; J < LE1; J++)
                {
                    for (I = J; I < P; I = I + LE)
                    {
                        // Sum goes to I. The difference, rotated by the current twiddle U, goes to
                        // IP. The block halves each stage, so both outputs stay inside the block.
                        IP = I + LE1;
                        //第一步
                        TR = xinRe[I] + xinRe[IP];
                        TI = xinIm[I] + xinIm[IP];
                        //第二步
                        double TR1 = xinRe[I] - xinRe[IP];
                        double TI1 = xinIm[I] - xinIm[IP];
                        //第三步
                        xinRe[IP] = Convert.ToSingle((TR1 * UR - TI1 * UI));
                        xinIm[IP] = Convert.ToSingle((TR1 * UI + TI1 * UR));
                        //更新数据
                        xinRe[I] = Convert.ToSingle(TR);
                        xinIm[I] = Convert.ToSingle(TI);
                    }
                    //第四步
                    double UR1 = UR * WR - UI * WI;
                    double UI1 = UR * WI + UI * WR;
                    //更新数据
                    UR = UR1;
                    UI = UI1;
                }
            }
            //第五步
            K = P / 2;
            M = P - 1;
            J = 1;
            for (I = 1; I <= M; I++)
            {
                if (I <= J)
                {
                    TR = xinRe[J - 1];
                    TI = xinIm[J - 1];
                    xinRe[J - 1] = xinRe[I - 1];
                    xinIm[J - 1] = xinIm[I - 1];
                    xinRe[I - 1] = Convert.ToSingle(TR);
                    xinIm[I - 1] = Convert.ToSingle(TI);
                }
                K = P / 2;
                while (K < J)
                {
                    J = J - K;
                    K = K / 2;
                }
                J = J + K;
            }
        }
        //获取频谱数据
        public static void GetSpectrumData(List<float> listY, ref List<float> specData, float cycle, int refineIndex)
        {
            List<float> realData = new List<float>();
            List<float> imagiData = new List<float>();
            int nCount = listY.Count;
            int i = 0;
            //1020个点后补0凑足1024个
            float meanValue = (float)0.0;
            // Keeps every refineIndex-th sample. meanValue * refineIndex / nCount equals the mean
            // of the kept samples when nCount divides evenly. For example, 1024 samples with
            // refineIndex 2 keep 512 samples and average them.
            for (i = 0; i < nCount / refineIndex; i++)
            {
                realData.Add(listY[i * refineIndex]);
                meanValue += realData[i];
                imagiData.Add(0);
            }
            meanValue *= refineIndex;
            meanValue /= nCount;
            // When decimating, zeros are appended so the FFT input is still nCount long. For
            // example, 512 kept samples plus 512 zeros gives 1024. Only the kept samples are
            // mean-centred below, so the padding stays zero.
            if (refineIndex > 1)
            {
                for (i = nCount / refineIndex; i < nCount; ++i)
                {
                    realData.Add(0);
                    imagiData.Add(0);
                }
            }
            for (i = 0; i < nCount / refineIndex; i++)
            {
                realData[i] -= meanValue;
            }

            // FFT size is 2^10 for 1024-point input and 2^9 otherwise. The FFT only touches the
            // first 2^n entries.
            int n = 10;
            if (nCount == 1024)
                n = 10;
            else
                n = 9;

            FFT(ref realData, ref imagiData, n);

            // Writes nCount values: magnitudes divided by 512 for the first half and zeros for the
            // rest. Values are appended to specData, so callers must pass an empty list to get
            // exactly nCount entries.
            for (int j = 0; j < nCount; j++)
            {
                if (j < nCount / 2)
                {
                    specData.Add(Convert.ToSingle(Math.Sqrt(realData[j] * realData[j] + imagiData[j] * imagiData[j]) / (float)512.0));
                }
                else
                {
                    specData.Add(0);
                }
            }
        }

        #endregion

        #region 小波变换阈值预法
        //小波变换阈值预处理
        //dataNode：数据
        //filter：滤波器
        //nLevel：分解层数
        public static void WaveDec(DataNode dataNode, Filter filter, int nLevel)
        {
            // Each level splits the node into LeftLow (approximation) and RightHigh (detail), then
            // recurses only into LeftLow. The tree is a left spine with detail leaves hanging off
            // it, nLevel levels deep.
            if (nLevel == 0)
                return;
            DWT(dataNode, filter);
            WaveDec(dataNode.LeftLow, filter, nLevel - 1);
            return;
        }

        /// <summary>
        /// 离散小波分解，小波分解得出cLow（cA）和cHigh（cD）
        /// </summary>
        /// <param name="dataNode">待处理数据</param>
        /// <param name="filter">滤波器</param>
        private static void DWT(DataNode dataNode, Filter filter)
        {
            // The one-element arrays are discarded because the called overload replaces them
            // through its out parameters. If it bails out, both children receive null data.
            float[] cLow = new float[1];
            float[] cHigh = new float[1];
            DWT(dataNode.Data, dataNode.Data.Length, filter, out cLow, out cHigh);
            dataNode.InitChildData(cLow, cHigh);
            return;
        }

        /// <summary>
        /// 离散小波分解
        /// </summary>
        /// <param name="sourceData">数据</param>
        /// <param name="dataLen">数据长度</param>
        /// <param name="filter">滤波器</param>
        /// <param name="cLow">低通滤波后的数据（cA）</param>
        /// <param name="cHigh">高通滤波后的数据（cD）</param>
        /// <returns>滤波后数据长度</returns>
        private static int DWT(float[] sourceData, int dataLen, Filter filter, out float[] cLow, out float[] cHigh)
        {
            // Outputs stay null and -1 is returned for fewer than two samples or a null input or
            // filter.
            cLow = null;
            cHigh = null;

            if (dataLen < 2)
                return -1;
            if (sourceData == null || filter == null)
                return -1;

            int filterLen = filter.length;


            //变换后数据长度
            int cModeLen = (dataLen + filterLen - 1) / 2;
            cLow = new float[cModeLen];
            cHigh = new float[cModeLen];
            float dataX = 0.0f;
            //对数据离散小波变换
            for (int i = 0; i < cModeLen; i++)
            {
                cLow[i] = 0;
                cHigh[i] = 0;
                for (int j = 0; j < filterLen; j++)
                {
                    // k = 2i - j + 1 makes a stride-2 convolution. Indexes off either end are
                    // mirrored: k = -1 reads sample 0, k = -2 reads sample 1, and k = dataLen
                    // reads the last sample. Anything beyond one filter length off the edge reads
                    // 0.
                    int k = 2 * i - j + 1;
                    //奇延拓
                    if (k < 0 && k >= -filterLen + 1)
                    {
                        dataX = sourceData[-k - 1];
                    }
                    else if (k > dataLen - 1 && k <= dataLen + filterLen - 2)
                        dataX = sourceData[2 * dataLen - k - 1];
                    else if (k >= 0 && k < dataLen)
                        dataX = sourceData[k];
                    else
                        dataX = 0;

                    cLow[i] = cLow[i] + filter.lowFilterDec[j] * dataX;
                    cHigh[i] = cHigh[i] + filter.highFilterDec[j] * dataX;
                }
            }
            return cModeLen;
        }

        #endregion

        #region  小波巧妙法重构信号
        //小波变换阈值预处理
        //dataNode：全部小波分解层数
        //filter：滤波器
        //nLevel：分解层数
        //deNoiType，0：软阈值处理，1：硬阈值处理，2低频段置0,3高频段置0
        public static List<float> WaveRec(DataNode dataNode, Filter filter, int nLevel, int deNoiType)
        {
            //1获取每一层的分解数据
            Queue queueData = new Queue();
            // GetAllNodes visits in preorder. For a WaveDec tree of depth n the queue holds root,
            // L1..Ln, then Hn, H(n-1)..H1. Dropping the first nLevel entries leaves Ln followed by
            // details from deepest to shallowest, which is the order the rebuild needs.
            GetAllNodes(dataNode, queueData);
            //2处理高层数据
            for (int i = 0; i < nLevel; ++i)
            {
                queueData.Dequeue();
            }
            // Type 3 zeroes only the deepest approximation, the node at the queue head, and leaves
            // all details untouched.
            if (deNoiType == 3)
            {
                DataNode firsNode = (DataNode)(queueData.Peek());
                for (int j = 0, count = firsNode.Data.Length; j < count; ++j)
                {
                    firsNode.Data[j] = 0;
                }
            }
            else
            {
                int nCount = queueData.Count;
                // Each node is dequeued and re-enqueued once, so the queue order is unchanged
                // after the loop. Index 0 is the approximation and is never thresholded.
                for (int i = 0; i < nCount; i++)
                {
                    DataNode curNode = (DataNode)queueData.Dequeue();
                    int curNodeLen = curNode.Data.Length;
                    if (i > 0)//第一层不应处理
                    {
                        //分解的层级越大，数据越少，阈值越小

                        float threValue = (float)1.0;
                        //阈值计算，matlab里分解层数j=1对应的分解层次为m=nCount，此时阈值为sqrt（2loge（NLen））
                        float threshld = (float)(threValue * System.Math.Pow(2 * System.Math.Log(curNodeLen), 0.5) / System.Math.Log(nCount - i + 1));
                        switch (deNoiType)
                        {
                            // Soft thresholding: small values become 0, and larger ones shrink
                            // toward zero by the threshold. 0.5 with threshold 0.2 becomes 0.3,
                            // and -0.5 becomes -0.3.
                            case 0:
                                for (int j = 0; j < curNodeLen; j++)
                                {
                                    if (System.Math.Abs(curNode.Data[j]) < threshld)
                                    {
                                        curNode.Data[j] = 0;
                                    }
                                    else
                                    {
                                        curNode.Data[j] = System.Math.Sign(curNode.Data[j]) * (System.Math.Abs(curNode.Data[j]) - threshld);
                                    }
                                }
                                break;
                            // Hard thresholding: values below the threshold become 0, and the rest
                            // are kept unchanged.
                            case 1:
                                for (int j = 0; j < curNodeLen; j++)
                                {
                                    if (System.Math.Abs(curNode.Data[j]) < threshld)
                                    {
                                        curNode.Data[j] = 0;
                                    }
                                }
                                break;
                            case 2:
                                for (int j = 0; j < curNodeLen; j++)
                                {
                                    curNode.Data[j] = 0;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    queueData.Enqueue(curNode);
                }
            }


            //3剩余数据重构
            DataNode lowNode = (DataNode)queueData.Dequeue();
            DataNode highNode = (DataNode)queueData.Dequeue();
            DataNode node = IDWT(lowNode, highNode, filter);
            while (queueData.Count > 0)
            {

                DataNode tempNode = (DataNode)queueData.Dequeue();
                node = IDWT(node, tempNode, filter);
            }
            return new List<float>(node.Data);
        }

        //层序遍历所有节点,将节点中的dataNode，按照层序添加到队列中
        public static void GetAllNodes(DataNode node, Queue queue)
        {
            // Preorder, depth-first traversal, not breadth-first. A null node simply ends that
            // branch.
            if (node != null)
            {
                queue.Enqueue(node);
                GetAllNodes(node.LeftLow, queue);
                GetAllNodes(node.RightHigh, queue);
            }
        }

        /// <summary>
        /// 小波逆变换，主要处理一层数据，将其中的cA和cD重构
        /// </summary>
        /// <param name="lowNode">用来重构的低频部分</param>
        /// <param name="highNode">用来重构的高频部分</param>
        /// <param name="filter">滤波器</param>
        /// <returns></returns>
        private static DataNode IDWT(DataNode lowNode, DataNode highNode, Filter filter)
        {
            // The rebuilt coefficients become a new DataNode. The length passed down is taken from
            // the detail node, so the low and high arrays are expected to be the same length.
            float[] recData = new float[1];//重构的数据
            IDWT(lowNode.Data, highNode.Data, highNode.Data.Length, filter, out recData);
            DataNode dataNode = new DataNode(recData);
            return dataNode;
        }

        /// <summary>
        /// 小波逆变换
        /// </summary>
        /// <param name="cLow">低通滤波数据</param>
        /// <param name="cHigh">高通滤波数据</param>
        /// <param name="cLowLen">数据长度</param>
        /// <param name="filter">小波滤波器</param>
        /// <param name="recData">重建离散信号</param>
        private static void IDWT(float[] cLow, float[] cHigh, int cLowLen, Filter filter, out float[] recData)
        {
            recData = null;
            //判断重建数据的合理性
            if (cLow == null || cHigh == null || filter == null)
                return;

            int filterLen = filter.length;
            //recData长度,与filterLen奇偶性相同
            int recLen = 2 * cLowLen - filterLen + 1;
            if ((recLen + filterLen - 1) % 2 == 0)
                recLen++;

            recData = new float[recLen];
            for (int i = 0; i < recLen; i++)
            {
                recData[i] = 0;
                for (int j = 0; j < cLowLen; j++)
                {
                    // Upsampled convolution: coefficient j contributes to output i through tap k =
                    // i - 2j + filterLen - 2. Taps outside the filter are skipped.
                    int k = i - 2 * j + filterLen - 2;
                    if (k >= 0 && k < filterLen)
                    {
                        recData[i] = recData[i] + filter.lowFilterRec[k] * cLow[j] + filter.highFilterRec[k] * cHigh[j];
                    }
                }
            }
        }

        #endregion

        #region 字符串排序
        /// <summary>
        /// Pairs the padded sort key with the element's position in the input array. The original
        /// index survives the swaps below and becomes the result.
        /// </summary>
        [Serializable]
        class fileSortInfo
        {
            //用文件的完整路径名来排序，不需要是单文件名，否则在未完成检测状态下文件名可能带有后缀
            public string fileName;
            public int sourIdx;

            public fileSortInfo(string name, int idx)
            {
                fileName = name;
                sourIdx = idx;
            }
        }
        /// <summary>
        /// 冒泡算法
        /// </summary>
        /// <param name="sortStrings">数组</param>
        /// <returns>排序结果</returns>
        public static int[] stringSort(string[] sortStrings)
        {
            // Returns a permutation of indexes, not sorted strings. A null or empty input returns
            // null.
            if (sortStrings == null || sortStrings.Length == 0)
                return null;

            List<fileSortInfo> tempInfo = new List<fileSortInfo>();
            for (int i = 0; i < sortStrings.Length; i++)
            {
                string str = "";
                string digitalStr = "";
                bool bIsDigital = false;
                // Each run of digits is rewritten as a 10-digit zero-padded number, so that
                // "file2.txt" becomes "file0000000002.txt" and sorts before "file10.txt". The loop
                // goes one step past the end with an empty temp, which flushes a trailing digit
                // run. A run too large for int fails TryParse and becomes ten zeros.
                for (int j = 0; j <= sortStrings[i].Length; ++j)
                {
                    string temp = "";
                    if (j != sortStrings[i].Length)
                    {
                        temp = sortStrings[i].Substring(j, 1);
                    }

                    int digital = 0;
                    //是数字
                    if (int.TryParse(temp, out digital))
                    {
                        bIsDigital = true;
                        digitalStr += temp;
                    }
                    else// 非数字
                    {
                        //之前收集的数字部分需要格式化处理后并入原字符中
                        if (bIsDigital)
                        {
                            int tempDigital;
                            int.TryParse(digitalStr, out tempDigital);
                            digitalStr = String.Format("{0:D10}", tempDigital);
                            str += digitalStr + temp;
                            digitalStr = "";
                            bIsDigital = false;
                        }
                        else
                        {
                            str += temp;
                        }
                    }
                }
                tempInfo.Add(new fileSortInfo(str, i));
            }

            //进行字符串比较
            for (int i = 0; i < tempInfo.Count; i++)
            {
                int n = 0;
                for (int j = i + 1; j < tempInfo.Count; j++)
                {
                    n = string.Compare(tempInfo[j].fileName, tempInfo[i].fileName);
                    if (n < 0)	//说明Array1>Array2
                    {
                        fileSortInfo nnt = CSDTGlobal.Clone<fileSortInfo>(tempInfo[i]);
                        tempInfo[i] = CSDTGlobal.Clone<fileSortInfo>(tempInfo[j]);
                        tempInfo[j] = CSDTGlobal.Clone<fileSortInfo>(nnt);
                    }
                }
            }
            List<int> result = new List<int>();
            for (int i = 0; i < tempInfo.Count; i++)
            {
                result.Add(tempInfo[i].sourIdx);
            }
            return result.ToArray();
        }
        #endregion

        #region 最小二乘法
        /// <summary>
        /// 最小二乘法求出点到拟合曲线距离的求和接近最小的拟合值，系数为k与a(a是交流电噪声系数图表，k时拟合曲线系数a时交流电噪声系数)
        /// </summary>
        /// <param name="listX"></param>
        /// <param name="listY"></param>
        /// <returns></returns>
        public static void glsMethod(List<double> listX, List<double> listY, out double k, out double a)
        {
            // Ordinary least-squares line y = k + a·x: a is the slope and k the intercept. For
            // (0,1), (1,3), (2,5): a = (3·13 - 3·9) / (3·5 - 9) = 2 and k = 3 - 2·1 = 1. listY
            // must be at least as long as listX.
            int nCount = listX.Count;

            if (nCount <= 0)
            {
                a = 0;
                k = 0;
                return;
            }
            double sumX = 0.0;
            double sumY = 0.0;
            double sumWX2 = 0.0;
            double sumWXY = 0.0;
            for (int i = 0; i < nCount; ++i)
            {
                sumX = sumX + listX[i];
                sumY = sumY + listY[i];
                sumWX2 = sumWX2 + listX[i] * listX[i];
                sumWXY = sumWXY + listX[i] * listY[i];
            }
            // When all x values are equal the denominator is zero, so both outputs are set to 0
            // instead of dividing.
            if (Math.Abs(sumX * sumX - sumWX2 * nCount) < 0.000001f)
            {
                a = 0;
                k = 0;
                return;
            }
            a = (nCount * sumWXY - sumX * sumY) / (nCount * sumWX2 - sumX * sumX);
            k = sumY / nCount - a * (sumX / nCount);
        }
        #endregion

        #region 排序
        //冒泡排序
        public static void bubbleSort(List<float> data)
        {
            int count = data.Count;
            if (count < 0)
                return;

            // Ascending in-place bubble sort. Each pass pushes the largest remaining value to the
            // end, and a pass with no swaps ends the sort early.
            for (int i = 0; i < count; ++i)
            {
                int sign = 0;
                float temp = data[i];
                for (int j = 0; j < count - i - 1; ++j)
                {
                    if (data[j] > data[j + 1])
                    {
                        temp = data[j];
                        data[j] = data[j + 1];
                        data[j + 1] = temp;
                        sign++;
                    }
                }
                if (sign == 0)
                {
                    return;
                }
            }

        }
        #endregion

        #region 二维三阶贝塞尔曲线，分段生成控制点

        /// <summary>
        /// 生成贝塞尔曲线点
        /// </summary>
        /// <param name="startPoint">起始点</param>
        /// <param name="controlPoint1">第二个点</param>
        /// <param name="controlPoint2">第三个点</param>
        /// <param name="endPoint">终点</param>
        /// <param name="segmentNum">点数</param> 
        /// <returns></returns>
        public static Vector3[] GetBezierList(Vector3 startPoint, Vector3 controlPoint1, Vector3 controlPoint2, Vector3 endPoint, int segmentNum)
        {
            // Samples segmentNum + 1 points at t = i / segmentNum. With 4 segments, t is 0.25,
            // 0.5, 0.75 and 1 after the start point.
            Vector3[] path = new Vector3[segmentNum + 1];
            path[0] = startPoint;
            for (int i = 1; i <= segmentNum; i++)
            {
                float t = (float)i / segmentNum;
                Vector3 pixel = CalculateCubicBezierPoint(t, startPoint, controlPoint1, controlPoint2, endPoint);
                path[i] = pixel;
            }
            //保证有足够的点数
            path[segmentNum] = endPoint;

            return path;

        }
        /// <summary>
        /// 根据t值计算贝塞尔曲线上面相对应的点
        /// </summary>
        /// <param name="t">取值0-1 </param>
        /// <param name="p0">起始点</param>
        /// <param name="p1">第二个点</param>
        /// <param name="p2">第三个点</param>
        /// <param name="p3">终点</param>
        /// <returns>根据t值计算贝塞尔曲线上对应的点</returns>
        public static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            // Bernstein form of the cubic Bezier curve. At t = 0.5 the four points are weighted
            // 1/8, 3/8, 3/8 and 1/8.
            float u = 1 - t;
            float tt = t * t;
            float uu = u * u;
            float uuu = uu * u;
            float ttt = tt * t;

            Vector3 p = uuu * p0; //first term
            p += 3 * p1 * t * uu; //second term
            p += 3 * p2 * tt * u; //third term
            p += ttt * p3; //fourth term

            return p;
        }

        #endregion

        #region 根据规格等级的4个频率计算衰减系数
        /// <summary>
        /// 根据频率的不同计算APD
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static float apd(int type, float l1, float l2, float l3, float l4)
        {
            // Type 1 replaces the first pair with the second pair, so both halves of the sum use
            // l3 and l4. Example: l1 = 4, l2 = 2, l3 = 6, l4 = 2 gives sqrt(1 + 16) + sqrt(4 + 9)
            // ≈ 7.729.
            double l11 = 0;
            if (type == 1)
            {
                l1 = l3;
                l2 = l4;
            }
            // Branches choose the larger member of each pair for the half-difference term. The
            // distance pairs each half-difference with the mean of the other pair.
            if (l1 > l2 && l3 > l4)
            {
                l11 = Math.Sqrt((l1 - (l1 + l2) * 0.5) * (l1 - (l1 + l2) * 0.5) + ((l3 + l4) * 0.5) * ((l3 + l4) * 0.5)) + Math.Sqrt((l3 - (l3 + l4) * 0.5) * (l3 - (l3 + l4) * 0.5) + ((l1 + l2) * 0.5) * ((l1 + l2) * 0.5));
            }
            else if (l1 > l2 && l3 <= l4)
            {
                l11 = Math.Sqrt((l1 - (l1 + l2) * 0.5) * (l1 - (l1 + l2) * 0.5) + ((l3 + l4) * 0.5) * ((l3 + l4) * 0.5)) + Math.Sqrt((l4 - (l3 + l4) * 0.5) * (l4 - (l3 + l4) * 0.5) + ((l1 + l2) * 0.5) * ((l1 + l2) * 0.5));
            }
            else if (l1 <= l2 && l3 <= l4)
            {
                l11 = Math.Sqrt((l2 - (l1 + l2) * 0.5) * (l2 - (l1 + l2) * 0.5) + ((l3 + l4) * 0.5) * ((l3 + l4) * 0.5)) + Math.Sqrt((l4 - (l3 + l4) * 0.5) * (l4 - (l3 + l4) * 0.5) + ((l1 + l2) * 0.5) * ((l1 + l2) * 0.5));
            }
            else
            {
                l11 = Math.Sqrt((l2 - (l1 + l2) * 0.5) * (l2 - (l1 + l2) * 0.5) + ((l3 + l4) * 0.5) * ((l3 + l4) * 0.5)) + Math.Sqrt((l3 - (l3 + l4) * 0.5) * (l3 - (l3 + l4) * 0.5) + ((l1 + l2) * 0.5) * ((l1 + l2) * 0.5));
            }

            return (float)l11;

        }

        /// <summary>
        /// 根据频率的不同计算CZD
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static float czd(int type, float l1, float l2, float l3, float l4, float l1n, float l2n, float l3n, float l4n)
        {
            // Type 1 again copies the second pair and its counterpart into the first. The result
            // is sqrt(((l1 - l2) - (l1n - l2n))² / 4 + ((l3 - l4) - (l3n - l4n))² / 4).
            // Differences of 2 and 4 give sqrt(1 + 4) ≈ 2.236.
            if (type == 1)
            {
                l1 = l3;
                l2 = l4;
                l1n = l3n;
                l2n = l4n;
            }
            return (float)Math.Sqrt((l1 - l2 - (l1n - l2n)) * 0.5 * (l1 - l2 - (l1n - l2n)) * 0.5 + (l3 - l4 - (l3n - l4n)) * 0.5 * (l3 - l4 - (l3n - l4n)) * 0.5);
        }

        //寻找极大值算法
        public static PointClass[] ExtrMaximumVal(List<float> data)
        {
            //定义列表用来储存极大值的坐标
            List<PointClass> Listnum = new List<PointClass>();
            // Both endpoints are always included. Interior points count only as strict peaks, so
            // flat tops are skipped. Peaks at or below zero keep their x but get y = 0. For
            // [1,3,2,-2,-1,-3,0] the result is (0,1), (1,3), (4,0), (6,0).
            for (int i = 0; i < data.Count; i++)
            {
                PointClass p = new PointClass();
                if (i == 0 || i == data.Count - 1)
                {
                    p.x = i;
                    p.y = data[i];
                    Listnum.Add(p);
                }
                else if (data[i] > data[i - 1] && data[i] > data[i + 1])
                {
                    if (data[i] > 0)
                    {
                        p.x = i;
                        p.y = data[i];
                    }
                    else
                    {
                        p.x = i;
                        p.y = 0;
                    }
                    Listnum.Add(p);
                }
            }
            PointClass[] Listpoint = new PointClass[Listnum.Count];
            for (int i = 0; i < Listnum.Count; i++)
            {
                Listpoint[i] = Listnum[i];
            }
            return Listpoint;

        }

        /// <summary>
        /// 样条插值,5P方式
        /// </summary>
        /// <param name="points">已知点</param>
        /// <param name="xs">需要插值的点集</param>
        /// <param name="chf">轴号</param>
        /// <returns></returns>
        public static double[] SplineInsertPoint(PointClass[] points, double[] xs, int chf)
        {
            // Cubic Hermite spline whose interior slopes come from a tridiagonal system. That
            // system gives continuous second derivatives across the knots. Points must be sorted
            // by strictly increasing x, and N must be at least 3 for the a[1] and b[1] entries to
            // exist.
            int N = points.Length;
            double[] h = new double[N];
            double[] lamda_ = new double[N];
            double[] mu = new double[N];
            double[] g_ = new double[N];
            double[] S = new double[N];
            //=====================
            for (int i = 0; i < N - 1; i++)
            {
                // h is the interval width and lamda_ the secant slope per segment. Duplicate x
                // values make h zero and the slopes infinite.
                h[i] = points[i + 1].x - points[i].x;
                lamda_[i] = (points[i + 1].y - points[i].y) / h[i];
            }
            for (int i = 1; i < N - 1; i++)
            {
                mu[i] = h[i] / (h[i - 1] + h[i]);
                g_[i] = h[i - 1] / (h[i - 1] + h[i]);
                S[i] = 3 * (mu[i] * lamda_[i - 1] + g_[i] * lamda_[i]);
            }
            double[] a = new double[N];
            double[] b = new double[N];
            double[] pricision = new double[N];
            double pr1 = (points[0].y - points[1].y) / (points[0].x - points[1].x);
            double pr2 = (points[N - 1].y - points[N - 2].y) / (points[N - 1].x - points[N - 2].x);
            // Forward sweep of the Thomas algorithm: a holds the eliminated super-diagonal factors
            // and b the modified right-hand side. The back substitution below turns them into
            // pricision, the slope at each interior knot.
            a[1] = g_[1] / 2;
            for (int i = 2; i < N - 2; i++)
            {
                a[i] = g_[i] / (2 - a[i - 1] * mu[i]);
            }
            b[1] = S[1] / 2;
            for (int i = 2; i < N - 1; i++)
            {
                b[i] = (S[i] - mu[i] * b[i - 1]) / (2 - mu[i] * a[i - 1]);
            }
            pricision[N - 2] = b[N - 2];
            for (int i = N - 3; i > 0; i--)
            {
                pricision[i] = b[i] - a[i] * pricision[i + 1];
            }
            // End slopes: the left uses the first segment slope, the right uses the last segment
            // slope.
            pricision[0] = pr1;
            pricision[N - 1] = pr2;
            //=========
            int M = xs.Length;
            double[] re_ = new double[M];
            for (int i = 0; i < M; ++i)
            {
                int k = 0;
                k = 0;
                // Linear search for the last knot with x ≤ xs[i]. Values below the first knot
                // throw. A value exactly at the last knot returns that knot's y. Any larger value
                // throws as well.
                while (k < N)
                {
                    if (xs[i] < points[k].x)
                    {
                        break;
                    }
                    k++;
                }
                k = k - 1;
                if (k == -1 || k == points.Length - 1)
                {
                    if (k == -1)
                        throw new Exception("插值下边界超出");
                    else if (k == points.Length - 1 && xs[i] == points[k].x)
                        re_[i] = points[k].y;
                    else
                        throw new Exception("插值下边界超出");
                }
                else
                {
                    // Hermite basis on [x_k, x_{k+1}]. At xs = x_k, d1 = 1 and d2 = 0, so the
                    // result is y_k with no slope term. At the midpoint both d values are 0.25.
                    double d1 = (xs[i] - points[k + 1].x) / (points[k].x - points[k + 1].x);
                    d1 *= d1;
                    double d2 = (xs[i] - points[k].x) / (points[k + 1].x - points[k].x);
                    d2 *= d2;
                    double re1 = d1 * (1 + 2 * (xs[i] - points[k].x) / (points[k + 1].x - points[k].x)) * points[k].y +
                        d2 * (1 + 2 * (xs[i] - points[k + 1].x) / (points[k].x - points[k + 1].x)) * points[k + 1].y;
                    double re2 = d1 * (xs[i] - points[k].x) * pricision[k] + d2 * (xs[i] - points[k + 1].x) * pricision[k + 1];
                    re2 += re1;
                    re_[i] = re2;
                }
            }
            return re_;
        }
        #endregion
    }
}
