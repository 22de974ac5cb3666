/*
 * Plain serializable holders for the signal algorithms. They cover a waveform point, a binary
 * wavelet decomposition tree whose nodes split into low and high bands, and a wavelet filter bank
 * with decomposition and reconstruction coefficients.
 */
using System;

namespace FenmeTia.Algorithm
{
    /// <summary>
    /// 波形上的点(x:采样下标, y:幅值)
    /// </summary>
    [Serializable]
    public class PointClass
    {
        public double x;
        public double y;
    }

    /// <summary>
    /// 小波分解树节点：LeftLow为低频部分，RightHigh为高频部分
    /// </summary>
    [Serializable]
    public class DataNode
    {
        public float[] Data;
        public DataNode LeftLow;
        public DataNode RightHigh;

        public DataNode(float[] data)
        {
            Data = data;
        }

        /// <summary>
        /// Replaces both children with new leaf nodes that reference the given arrays, so any
        /// subtree that hung below this node is dropped.
        /// </summary>
        public void InitChildData(float[] low, float[] high)
        {
            LeftLow = new DataNode(low);
            RightHigh = new DataNode(high);
        }
    }

    /// <summary>
    /// 小波滤波器组(分解/重构的低通与高通系数)
    /// </summary>
    [Serializable]
    public class Filter
    {
        public int length;
        public float[] lowFilterDec;
        public float[] highFilterDec;
        public float[] lowFilterRec;
        public float[] highFilterRec;
    }
}
