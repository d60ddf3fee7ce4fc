/*
 * Smooths curve data with three sliding-window filters: a median filter, a triangle-weighted
 * average, and a filter that chooses between the two using the standard deviation. For each point,
 * every filter asks GetNeighbors for the N nonzero values on each side, sorts that window and
 * writes the result into a caller-supplied output array. A point that cannot get a full window is
 * copied unchanged. A separate instance routine solves a linear system by Gaussian elimination
 * with 1-based indexing.
 */
using System;
using System.Collections.Generic;

namespace TelveVik.FunctionClass
{
    /// <summary>
    ///实现对曲线数据的拟合滤波处理
    /// </summary>
    public partial class CurveFit 
    {
        /// <summary>
        /// Only elements of arrDataOutput are assigned, so the caller must allocate it with at
        /// least the input's length before calling.
        /// </summary>
        public static void midfilter(double[] arrDataInput, int windowsFactor, ref double[] arrDataOutput)
        {         
            int i;
            double[] arrNewSrc = null;
            for (i = 0; i < arrDataInput.Length; i++)
            {
                if ((arrNewSrc = GetNeighbors(arrDataInput, i, windowsFactor)) == null)
                {
                    arrDataOutput[i] = arrDataInput[i];
                }
                else
                {
                    Array.Sort(arrNewSrc);
                    // After sorting, index windowsFactor is the centre of the 2N+1 values, i.e.
                    // the median; for N=1 and window 3, 9, 5 the sorted array is 3, 5, 9 and the
                    // output is 5.
                    arrDataOutput[i] = arrNewSrc[windowsFactor];
                }
            }
        }

        /// <summary>
        /// 取N个当前点的两边点
        /// </summary>
        /// <param name="data"></param>
        /// <param name="iCurIndex"></param>
        /// <param name="N"></param>
        /// <returns>width=N*2+1</returns>
        private static double[] GetNeighbors(double[] data, int iCurIndex, int N)
        {
            // Returns 2N+1 values in positional order: the N nearest qualifying values before the
            // index, then the current value (kept even if near zero), then the N nearest
            // qualifying values after it.
            List<double> finallist = new List<double>();
            List<double> sideList = new List<double>();
            int i;

            //根据前边的点取数据
            for (i = iCurIndex - 1; i >= 0; i--)
            {
                // Values with magnitude at most 0.01 are skipped, so the window reaches past runs
                // of near-zero samples instead of stopping at them.
                if (Math.Abs(data[i]) > 0.01)
                {
                    sideList.Add(data[i]);
                    if (sideList.Count >= N)
                    {
                        break;
                    }
                }
            }
            // A point near either end, or one with too few qualifying values on a side, yields
            // null, and the callers then copy the input value unchanged.
            if (sideList.Count != N)
            {
                return null;
            }
            // Values are collected nearest-first while walking backward; reversing them restores
            // left-to-right order.
            sideList.Reverse();//逆转数据序列
            finallist.AddRange(sideList);
            finallist.Add(data[iCurIndex]);//当前指向的点
            sideList.Clear();

            //根据后边的点取数据
            for (i = iCurIndex + 1; i < data.Length; i++)
            {
                if (Math.Abs(data[i]) > 0.01)
                {
                    sideList.Add(data[i]);
                    if (sideList.Count >= N)
                    {
                        break;
                    }
                }
            }
            if (sideList.Count != N)
            {
                return null;
            }
            finallist.AddRange(sideList);
            return finallist.ToArray();
        }

        /// <summary>
        /// 滑动加权平均值滤波算法
        /// </summary>
        /// <param name="arrDataInput">输入数组</param>
        /// <param name="windowsFactor">滤波窗口因子</param>
        /// <param name="arrDataOutput">输出数组</param>
        public static void WeightedAverage(double[] arrDataInput, int windowsFactor, ref double[] arrDataOutput)
        {
            // The weights rise then fall: for windowsFactor 2 they are 0, 1, 2, 1, 0 with
            // sumWeight 4, so both outermost entries get weight zero.
            int[] weights = new int[windowsFactor * 2 + 1]; //权值数组
            int sumWeight = 0; //权值之和
            double[] arrNewSrc; 

            double weightSum;
            for (int j = 0; j < weights.Length; j++)
            {
                if (j > windowsFactor)
                {
                    weights[j] = weights.Length - j - 1;
                }
                else
                {
                    weights[j] = j;
                }
                sumWeight += weights[j];
            }

            for (int i = 0; i < arrDataInput.Length; i++)
            {
                if ((arrNewSrc = GetNeighbors(arrDataInput, i, windowsFactor)) == null)
                {
                    arrDataOutput[i] = arrDataInput[i];
                }
                else
                {
                    // The weights are applied to the sorted window, so they act on rank rather
                    // than position. The median gets the largest weight and the extremes are
                    // dropped. For example, sorted 1, 2, 4, 7, 9 gives (2+8+7)/4 = 4.25.
                    Array.Sort(arrNewSrc);
                    weightSum = 0;
                    for (int j = 0; j < arrNewSrc.Length; j++)
                    {
                        weightSum += weights[j] * arrNewSrc[j];
                    }
                    arrDataOutput[i] = weightSum / sumWeight;
                }
            }
        }

        /// <summary>
        /// 统计窗口大的滤波算法
        /// </summary>
        /// <param name="arrDataInput">输入数组</param>
        /// <param name="windowsFactor">滤波窗口因子</param>
        /// <param name="par">参数</param>
        /// <param name="arrDataOutput">输出数组</param>
        public static void StatisticMethod(double[] arrDataInput, int windowsFactor, double par, ref double[] arrDataOutput)
        {
            int[] weights = new int[windowsFactor * 2 + 1]; //权值数组
            int sumWeight = 0; //权值之和
            double[] arrNewSrc;
            double sum;
            double deviation;
            int j;
            for (j = 0; j < weights.Length; j++)
            {
                if (j > windowsFactor)
                {
                    weights[j] = weights.Length - j - 1;
                }
                else
                {
                    weights[j] = j;
                }
                sumWeight = sumWeight + weights[j];
            }//权值设置，这里为0、1、…、windowsFactor、…、1、0

            for (int i = 0; i < arrDataInput.Length; i++)
            {
                if ((arrNewSrc = GetNeighbors(arrDataInput, i, windowsFactor)) == null)
                {
                    arrDataOutput[i] = arrDataInput[i];
                }
                else
                {
                    Array.Sort(arrNewSrc);

                    sum = 0;
                    for (j = 0; j < arrNewSrc.Length; j++)
                    {
                        sum = sum + arrNewSrc[j];
                    }
                    sum = sum / arrNewSrc.Length;//求均值

                    deviation = 0;
                    for (j = 0; j < arrNewSrc.Length; j++)
                    {
                        deviation = deviation + Math.Pow(arrNewSrc[j] - sum, 2);
                    }
                    // The tolerance is the population standard deviation (divided by the window
                    // length), scaled by par.
                    deviation = par * Math.Sqrt(deviation / arrNewSrc.Length);//求标准差

                    // A point within the tolerance of the window mean takes the median. Otherwise
                    // it takes the triangle-weighted average of the sorted window, the same value
                    // WeightedAverage gives.
                    if (Math.Abs(arrDataInput[i] - sum) < deviation)
                    {
                        arrDataOutput[i] = arrNewSrc[windowsFactor];
                    }
                    else
                    {
                        double weightSum = 0;
                        for (j = 0; j < arrNewSrc.Length; j++)
                        {
                            weightSum = weightSum + weights[j] * arrNewSrc[j];
                        }

                        arrDataOutput[i] = weightSum / sumWeight;
                    }
                }
            }
        }

        /// <summary>
        /// Index 0 of every array is ignored and n = y.Length - 1 is the number of unknowns. coeff
        /// and y are overwritten in place, and the solution is written into x[1..n].
        /// </summary>
        private void GaussElimination(double[,] coeff, double[] y, double[] x)
        {
            int n, k, i, j, zeroCount, swapCount;
            double temp, pivot, sum;

            n = y.GetLength(0) - 1;

            // For each column k, rows with a zero in column k are moved to the bottom, the
            // remaining rows are scaled so column k equals 1, and row k is subtracted from those
            // below it.
            for (k = 1; k <= n; k++)
            {
                zeroCount = 0;
                swapCount = 0;
                for (i = k; i <= n; i++)
                {
                    if (coeff[i, k] == 0.0d)
                    {
                        zeroCount++;
                    }
                }

                //主元为零的行移到末尾
                for (i = k; i <= n - zeroCount; i++)
                {
                    if (coeff[i, k] == 0.0d)
                    {
                        swapCount++;
                        for (j = k; j <= n; j++)
                        {
                            temp = coeff[i, j];
                            coeff[i, j] = coeff[n - swapCount + 1, j];
                            coeff[n - swapCount + 1, j] = temp;
                        }
                        temp = y[i];
                        y[i] = y[n - swapCount + 1];
                        y[n - swapCount + 1] = temp;
                    }
                }

                // Scaling each non-zero row by its column-k entry makes every pivot 1, so
                // elimination can be a plain row difference with no multipliers.
                for (i = k; i <= n - zeroCount; i++)
                {
                    pivot = coeff[i, k];
                    for (j = k; j <= n; j++)
                    {
                        coeff[i, j] = coeff[i, j] / pivot;
                    }
                    y[i] = y[i] / pivot;
                }

                // The rows moved to the bottom already hold 0 in column k and are skipped.
                for (i = k + 1; i <= n - zeroCount; i++)
                {
                    for (j = k; j <= n; j++)
                    {
                        coeff[i, j] = coeff[i, j] - coeff[k, j];
                    }
                    y[i] = y[i] - y[k];
                }
            }

            // Entries below the diagonal are set to zero explicitly, leaving an upper-triangular
            // matrix for back substitution.
            for (k = 1; k <= n; k++)
            {
                for (j = 1; j <= k - 1; j++)
                {
                    coeff[k, j] = 0d;
                }
            }

            // Back substitution solves the last unknown first, then each earlier row using the
            // unknowns already found after it.
            x[n] = y[n] / coeff[n, n];
            for (k = n - 1; k >= 1; k--)
            {
                sum = 0.0d;
                for (j = k + 1; j <= n; j++)
                {
                    sum = sum + coeff[k, j] * x[j];
                }
                x[k] = (y[k] - sum) / coeff[k, k];
            }
        }
    }
}
