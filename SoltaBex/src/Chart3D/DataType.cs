/*
 * Declares plain 3D data holders, a cubic Bézier sampler, two distance formulas over four lengths,
 * and a loader for comma-separated depth and range records. GetBezierList evaluates
 * CalculateCubicBezierPoint at evenly spaced parameters. ModelData fills its record list from the
 * file as soon as it is constructed, and calMaxRadius then scans that list.
 */
using System;
using System.Collections.Generic;
using OpenTK;
using System.IO;
namespace Chart3D
{
    public class Point3D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }
    public class SDTConstant
    {
        public static readonly float C = 0.5522848f;
    }
    public class Algorithm
    {
        /// <summary>
        /// 生成贝塞尔曲线离散点
        /// </summary>
        public static Vector3[] GetBezierList(Vector3 startPoint, Vector3 controlPoint1, Vector3 controlPoint2, Vector3 endPoint, int segmentNum)
        {
            // The array holds segmentNum + 1 points, both ends included. With segmentNum 0 it has
            // one slot, the loop is skipped, and that slot ends up holding endPoint.
            Vector3[] beizerPtList = new Vector3[segmentNum + 1];
            beizerPtList[0] = startPoint;
            //calculate points on curve
            for (int i = 1; i <= segmentNum; ++i)
            {
                // For segmentNum 4, t runs 0.25, 0.5, 0.75, 1.
                float t = i / (float)segmentNum;
                // pt = p0 * (1 - t) ^ 3 + 3 * p1 * t * (1 - t) ^ 2 + 3 * p2 * t ^ 2 * (1 - t) + p3 * t ^ 3; 
                Vector3 pt = CalculateCubicBezierPoint(t, startPoint, controlPoint1, controlPoint2, endPoint);
                beizerPtList[i] = pt;
            }
            // Overwrites the t = 1 sample so the last point equals endPoint exactly despite float
            // rounding.
            beizerPtList[segmentNum] = endPoint;
            return beizerPtList;
        }
        public static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
        {
            // The Bernstein weights u³, 3tu², 3t²u and t³ sum to 1. At t = 0.5 they are 0.125,
            // 0.375, 0.375 and 0.125.
            float u = 1 - t;
            float tt = t * t;
            float uu = u * u;
            float uuu = uu * u;
            float ttt = tt * t;

            Vector3 p = p0 * uuu; //first term
            p += 3 * p1 * t * uu; //second term
            p += 3 * p2 * tt * u; //third term
            p += p3 * ttt; //fourth term

            return p;
        }
        public static float apd(int type, float l1, float l2, float l3, float l4)
        {
            // Type 1 replaces the first pair with the second pair, so both halves use l3 and l4.
            if (type == 1)
            {
                l1 = l3;
                l2 = l4;
            }
            double halfX = (l1 + l2) * 0.5;
            double halfY = (l3 + l4) * 0.5;
            float maxX = l1 > l2 ? l1 : l2;
            float maxY = l3 > l4 ? l3 : l4;
            double offsetX = maxX - halfX;
            double offsetY = maxY - halfY;
            // Example with type 0 and lengths 4, 2, 6, 2: halfX is 3, halfY is 4, offsetX is 1 and
            // offsetY is 2, so the result is √17 + √13 ≈ 7.73.
            double result = Math.Sqrt(offsetX * offsetX + halfY * halfY) + Math.Sqrt(offsetY * offsetY + halfX * halfX);
            return (float)result;
        }
        public static float czd(int type, float l1, float l2, float l3, float l4, float l1n, float l2n, float l3n, float l4n)
        {
            // The swap is applied to both the current and the n-suffixed values so the two
            // differences stay comparable.
            if (type == 1)
            {
                l1 = l3;
                l2 = l4;
                l1n = l3n;
                l2n = l4n;
            }
            float diffX = l1 - l2 - (l1n - l2n);
            float diffY = l3 - l4 - (l3n - l4n);
            double halfDiffX = diffX * 0.5;
            double halfDiffY = diffY * 0.5;
            // Example: l1 = 5, l2 = 3, l1n = l2n = 4 and all other lengths 0 give diffX 2 and
            // diffY 0, so the result is 1.
            return (float)Math.Sqrt(halfDiffX * halfDiffX + halfDiffY * halfDiffY);
        }
    }
    public class pointData
    {
        public int order;
        public float depth;
        public int xRange;
        public int yRange;
        public int x1Range;
        public int y1Range;
    }
    public class BeziersInputDate
    {
        public Vector3 startPoint;
        public Vector3 endPoint;
        public Vector3 controlPoint1;
        public Vector3 controlPoint2;
        public Vector3[] fittingPoint2;
        public BeziersInputDate()
        {

        }
    }
    public class ModelData
    {
        public string namber = "";

        public List<pointData> data = new List<pointData>();

        public int testType;
        public ModelData(string filename)
        {
            readModelData(filename);
        }
        public void readModelData(string filename)
        {
            using (StreamReader streamReader = new StreamReader(filename))
            {
                string strLine = null;
                // The loop ends at end of file, where ReadLine returns null, or at the first empty
                // line. Any lines after that are ignored.
                while (strLine != "")
                {
                    strLine = streamReader.ReadLine();
                    if (string.IsNullOrEmpty(strLine))
                    {
                        break;
                    }
                    // Each line needs at least six fields or indexing throws. Non-numeric fields
                    // throw FormatException, and parsing uses the current culture.
                    string[] charData = strLine.Split(new char[] { ',' });
                    pointData data1 = new pointData();
                    data1.order = Convert.ToInt32(charData[0]);
                    data1.depth = Convert.ToSingle(charData[1]);
                    data1.xRange = Convert.ToInt32(charData[2]);
                    // The file column order is xRange, x1Range, yRange, y1Range, which differs
                    // from the field declaration order.
                    data1.x1Range = Convert.ToInt32(charData[3]);
                    data1.yRange = Convert.ToInt32(charData[4]);
                    data1.y1Range = Convert.ToInt32(charData[5]);
                    data.Add(data1);
                }
            }


        }
        public float calMaxRadius()
        {
            // Returns 0 when there are no records or every range is at most 0.
            float maxRadius = 0f;
            for (int i = 0; i < data.Count; i++)
            {
                if (maxRadius < data[i].x1Range)
                {
                    maxRadius = data[i].x1Range;
                }
                if (maxRadius < data[i].xRange)
                {
                    maxRadius = data[i].xRange;
                }
                if (maxRadius < data[i].y1Range)
                {
                    maxRadius = data[i].y1Range;
                }
                if (maxRadius < data[i].yRange)
                {
                    maxRadius = data[i].yRange;
                }
            }
            return maxRadius;
        }
    }
}
