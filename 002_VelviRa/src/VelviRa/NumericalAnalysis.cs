/*
 * Provides row-pointer matrices in unmanaged memory and a five-parameter Gaussian-plus-line fit.
 * The caller fills a 2 × n matrix from dmatrix, with x in row 0 and y in row 1. The caller passes
 * it to Gauss_NL_Regression and releases it with free_dmatrix using the same row count. The fit
 * centres x on its mean, starts from InitialGuess, and runs damped Gauss-Newton steps built from
 * Model and Derivative and solved by Solve. It then maps the result back to the original x scale.
 */
using System;
using System.Runtime.InteropServices;

namespace VelviRa
{
    /// <summary>
    /// Matrices in unmanaged memory and the Gaussian peak fit used between the graph cursors.
    /// </summary>
    public static unsafe class NumericalAnalysis
    {
        // Fit parameters: y = p0 + p1·x + p2·exp(-(x - p3)² / p4²)
        private const int D_PARAM_COUNT = 5;
        private const int D_MIN_POINTS = 5;
        private const int D_MAX_ITERATION = 500;

        /// <summary>
        /// nrow × ncol matrix of doubles (row pointers), zero-filled; release with free_dmatrix.
        /// </summary>
        public static double** dmatrix(int nrow, int ncol)
        {
            double** m = (double**)Marshal.AllocHGlobal(nrow * sizeof(double*));
            for (int i = 0; i < nrow; i++)
            {
                // Each row gets at least one element, so ncol = 0 still allocates a valid block.
                m[i] = (double*)Marshal.AllocHGlobal(Math.Max(1, ncol) * sizeof(double));
                for (int j = 0; j < ncol; j++)
                {
                    m[i][j] = 0;
                }
            }
            return m;
        }

        public static void free_dmatrix(double** m, int nrow, int ncol)
        {
            if (m == null)
            {
                return;
            }
            for (int i = 0; i < nrow; i++)
            {
                Marshal.FreeHGlobal((IntPtr)m[i]);
            }
            Marshal.FreeHGlobal((IntPtr)m);
        }

        /// <summary>
        /// Levenberg-Marquardt least-squares fit of y = p0 + p1·x + p2·exp(-(x - p3)² / p4²) to
        /// the n points data[0][i], data[1][i]. param[0..4] receive p0..p4; the centre is p3, the
        /// FWHM 2·√ln2·|p4| and the peak the fitted curve at the centre. Returns 0 for a valid fit.
        /// </summary>
        public static int Gauss_NL_Regression(double** data, int n, double* param, double* pFWHM, double* pPeak, double* pCenter)
        {
            // Fewer than five points cannot determine five parameters.
            if (data == null || param == null || n < D_MIN_POINTS)
            {
                return 1;
            }
            double[] x = new double[n];
            double[] y = new double[n];
            double dblMean = 0;
            for (int i = 0; i < n; i++)
            {
                x[i] = data[0][i];
                y[i] = data[1][i];
                // Dividing each x by n as it is added gives the mean. For example, x = 500..510
                // gives a mean of 505, so the fit sees x = -5..5.
                dblMean += x[i] / n;
            }
            // The fit runs on x - mean so the baseline terms stay well conditioned.
            for (int i = 0; i < n; i++)
            {
                x[i] -= dblMean;
            }

            double[] p = InitialGuess(x, y);
            // dblLambda blends steps: small values give nearly Gauss-Newton steps, large values
            // give short gradient-like steps. It grows tenfold after each rejected or unsolvable
            // step and shrinks tenfold after each accepted one.
            double dblLambda = 1e-3;
            double dblError = SquaredError(x, y, p);
            // The loop stops after 500 iterations, or once lambda reaches 1e12, when steps have
            // become too small to help.
            for (int nIter = 0; nIter < D_MAX_ITERATION && dblLambda < 1e12; nIter++)
            {
                double[,] jtj = new double[D_PARAM_COUNT, D_PARAM_COUNT];
                double[] jtr = new double[D_PARAM_COUNT];
                for (int i = 0; i < n; i++)
                {
                    double[] d = Derivative(x[i], p);
                    double r = y[i] - Model(x[i], p);
                    for (int a = 0; a < D_PARAM_COUNT; a++)
                    {
                        jtr[a] += d[a] * r;
                        for (int b = 0; b < D_PARAM_COUNT; b++)
                        {
                            jtj[a, b] += d[a] * d[b];
                        }
                    }
                }
                for (int a = 0; a < D_PARAM_COUNT; a++)
                {
                    // Each diagonal entry is scaled by its own size with a floor of 1e-12. This
                    // keeps the damping nonzero even for a parameter that has no effect on the
                    // current points.
                    jtj[a, a] += dblLambda * Math.Max(jtj[a, a], 1e-12);
                }
                double[] delta = Solve(jtj, jtr);
                if (delta == null)
                {
                    dblLambda *= 10;
                    continue;
                }
                double[] pNew = new double[D_PARAM_COUNT];
                for (int a = 0; a < D_PARAM_COUNT; a++)
                {
                    pNew[a] = p[a] + delta[a];
                }
                double dblNewError = SquaredError(x, y, pNew);
                if (dblNewError < dblError)
                {
                    // A step counts as converged when it lowers the error by no more than 1e-12 of
                    // the old error. The floor of 1e-300 handles an exact fit with zero error.
                    bool bConverged = (dblError - dblNewError) <= 1e-12 * Math.Max(dblError, 1e-300);
                    p = pNew;
                    dblError = dblNewError;
                    dblLambda /= 10;
                    if (bConverged)
                    {
                        break;
                    }
                }
                else
                {
                    dblLambda *= 10;
                }
            }

            foreach (double v in p)
            {
                if (double.IsNaN(v) || double.IsInfinity(v))
                {
                    return 1;
                }
            }
            // A width of zero would divide by zero in Model, so it is not a valid fit.
            if (p[4] == 0)
            {
                return 1;
            }

            // Converts back from centred x: p0 + p1·(x - mean) equals (p0 - p1·mean) + p1·x. The
            // centre shifts by mean.
            param[0] = p[0] - p[1] * dblMean;
            param[1] = p[1];
            param[2] = p[2];
            param[3] = p[3] + dblMean;
            param[4] = p[4];
            *pCenter = param[3];
            *pFWHM = 2.0 * Math.Sqrt(Math.Log(2.0)) * Math.Abs(p[4]);
            *pPeak = param[0] + param[1] * param[3] + param[2];
            return 0;
        }

        private static double Model(double x, double[] p)
        {
            double t = (x - p[3]) / p[4];
            return p[0] + p[1] * x + p[2] * Math.Exp(-t * t);
        }

        private static double[] Derivative(double x, double[] p)
        {
            double t = (x - p[3]) / p[4];
            double e = Math.Exp(-t * t);
            // Partial derivatives with t = (x - p3)/p4. d/dp3 of p2·e^(-t²) is p2·e·2t/p4. d/dp4
            // is p2·e·2t²/p4.
            return new double[] { 1.0, x, e, p[2] * e * 2.0 * t / p[4], p[2] * e * 2.0 * t * t / p[4] };
        }

        private static double SquaredError(double[] x, double[] y, double[] p)
        {
            double dblSum = 0;
            for (int i = 0; i < x.Length; i++)
            {
                double r = y[i] - Model(x[i], p);
                dblSum += r * r;
            }
            // A NaN total becomes MaxValue, so a step that produces NaN fails the "new error < old
            // error" test and is rejected.
            return double.IsNaN(dblSum) ? double.MaxValue : dblSum;
        }

        /// <summary>
        /// Offset = min y, amplitude = max - min, centre at the maximum, width from the points
        /// above half height.
        /// </summary>
        private static double[] InitialGuess(double[] x, double[] y)
        {
            int nMax = 0;
            double dblMin = y[0];
            for (int i = 1; i < y.Length; i++)
            {
                if (y[i] > y[nMax]) nMax = i;
                if (y[i] < dblMin) dblMin = y[i];
            }
            double dblHalf = (y[nMax] + dblMin) / 2.0;
            int nLeft = nMax;
            int nRight = nMax;
            while (nLeft > 0 && y[nLeft - 1] >= dblHalf) nLeft--;
            while (nRight < y.Length - 1 && y[nRight + 1] >= dblHalf) nRight++;
            // If only the maximum point is at or above half height, nLeft = nRight and the width
            // is zero. It then falls back to a quarter of the x span.
            double dblWidth = Math.Abs(x[nRight] - x[nLeft]);
            if (dblWidth == 0)
            {
                dblWidth = Math.Abs(x[x.Length - 1] - x[0]) / 4.0;
            }
            // The half-height width is treated as the FWHM, so the width parameter is
            // width/(2√ln2). For example, a width of 4 gives about 4/1.665 ≈ 2.40.
            return new double[] { dblMin, 0.0, y[nMax] - dblMin, x[nMax], dblWidth / (2.0 * Math.Sqrt(Math.Log(2.0))) };
        }

        /// <summary>
        /// Solves a·v = b by Gaussian elimination with partial pivoting; null when singular.
        /// </summary>
        private static double[] Solve(double[,] a, double[] b)
        {
            int n = b.Length;
            // Works on copies, so the caller's jtj and jtr are left unchanged.
            double[,] m = (double[,])a.Clone();
            double[] v = (double[])b.Clone();
            for (int c = 0; c < n; c++)
            {
                int nPivot = c;
                for (int r = c + 1; r < n; r++)
                {
                    if (Math.Abs(m[r, c]) > Math.Abs(m[nPivot, c])) nPivot = r;
                }
                // A pivot below 1e-300 means no usable pivot is left in this column. The null
                // result makes the fit raise lambda and try again.
                if (Math.Abs(m[nPivot, c]) < 1e-300)
                {
                    return null;
                }
                for (int k = 0; k < n; k++)
                {
                    double t = m[c, k]; m[c, k] = m[nPivot, k]; m[nPivot, k] = t;
                }
                double tv = v[c]; v[c] = v[nPivot]; v[nPivot] = tv;
                for (int r = c + 1; r < n; r++)
                {
                    double f = m[r, c] / m[c, c];
                    for (int k = c; k < n; k++)
                    {
                        m[r, k] -= f * m[c, k];
                    }
                    v[r] -= f * v[c];
                }
            }
            // Back substitution on the upper-triangular result.
            for (int r = n - 1; r >= 0; r--)
            {
                for (int k = r + 1; k < n; k++)
                {
                    v[r] -= m[r, k] * v[k];
                }
                v[r] /= m[r, r];
            }
            return v;
        }
    }
}
