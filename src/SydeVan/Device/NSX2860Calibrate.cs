/*
 * Fits calibration coefficients that map a raw reading p at temperature t onto a reference value
 * mp, and separately fits coefficients for an external temperature reading. CalibratePress runs a
 * particle swarm over eight coefficients, scoring each candidate by the RMS of the errors from
 * CalculatePress. Coefficients are pinned to zero when tCount or pCount is small. CalibrateExtTemp
 * solves one or two points in closed form and otherwise runs a random search around the best
 * candidate, scored through CalculateExtTemp. Both searches clamp candidates to xLimitItems or
 * xTLimitItems and stop at errorTarget or at a round cap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MathNet.Numerics;

namespace SydeVan.Device
{
    public class NSX2860Calibrate
    {
        public readonly string version = "v0.0.1";

        /// <summary>
        /// N candidates per search. D pressure coefficients are ordered k0, k1, k2, k3, ty1, ty1s,
        /// pt1, pt2, and DT external temperature coefficients are ordered mt0, kt, kts.
        /// </summary>
        const int N = 100;
        const int D = 8;
        const int DT = 3;
        /// <summary>
        /// Both searches keep running while the best RMS error is above this value, so they end
        /// once it is at or below it.
        /// </summary>
        double errorTarget = 1E-10;

        /// <summary>
        /// Per-index clamp applied after every position update in CalibratePress. Its ranges match
        /// the ones used to seed candidates there, and index 3 (k3) is the only range not centred
        /// on zero.
        /// </summary>
        Dictionary<int, (double, double)> xLimitItems = new Dictionary<int, (double, double)>()
        {
            {0,(-1,1)},
            {1,(-0.00781,0.00781)},
            {2,(-0.000061,0.000061)},
            {3,(0,2)},
            {4,(-0.00781,0.00781)},
            {5,(-0.000061,0.000061)},
            {6,(-1,1)},
            {7,(-0.5,0.5)},
        };
        /// <summary>
        /// Clamp for mt0, kt and kts in the searched case of CalibrateExtTemp. The ±1 for mt0 and
        /// ±8 for kt match the clamps in the one- and two-point cases.
        /// </summary>
        Dictionary<int, (double, double)> xTLimitItems = new Dictionary<int, (double, double)>()
        {
            {0,(-1,1)},
            {1,(-8,8)},
            {2,(-1,1)},
        };

        /// <summary>
        /// p:value,t:temperature,mp:value * 0.1
        /// </summary>
        /// <param name="coeffs"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public double[] CalculatePress((double, double[]) coeffs, List<(double t, double p, double mp)> values)
        {
            double[] results = new double[values.Count];
            // Only Item2 of coeffs is read, in the same coefficient order as the other overload,
            // so the tuple returned by CalibratePress can be passed straight in.
            double k0 = coeffs.Item2[0];
            double k1 = coeffs.Item2[1];
            double k2 = coeffs.Item2[2];
            double k3 = coeffs.Item2[3];
            double ty1 = coeffs.Item2[4];
            double ty1s = coeffs.Item2[5];
            double pt1 = coeffs.Item2[6];
            double pt2 = coeffs.Item2[7];
            int index = 0;
            foreach (var value in values)
            {
                // Unlike the overload below, t is used without subtracting a reference
                // temperature, and a constant 0.5 is added where the other overload adds pStand.
                double x = k0 + k1 * value.t + k2 * Math.Pow(value.t, 2);
                double gx = k3 * (1 + ty1 * value.t + ty1s * Math.Pow(value.t, 2));
                double yx = (value.p - x) * gx;
                results[index++] = yx + pt1 * Math.Pow(yx, 2) + pt2 * Math.Pow(yx, 3) + 0.5;
            }
            return results;
        }
        /// <summary>
        /// Returns (press − mp, press) for each sample. Item1 is the error that CalibratePress
        /// squares and averages into an RMS score.
        /// </summary>
        public List<(double, double)> CalculatePress(List<(double t, double p, double mp)> values, double[] coeffs, double tStand, double pStand)
        {
            double k0 = coeffs[0];
            double k1 = coeffs[1];
            double k2 = coeffs[2];
            double k3 = coeffs[3];
            double ty1 = coeffs[4];
            double ty1s = coeffs[5];
            double pt1 = coeffs[6];
            double pt2 = coeffs[7];
            List<(double, double)> results = new List<(double, double)>();
            foreach (var value in values)
            {
                // With dt = t − tStand, the code builds a quadratic offset x and a quadratic gain
                // gx, and the gain-corrected yx passes through a cubic in pt1 and pt2 before
                // pStand is added. Example: k0=k1=k2=0, k3=1, ty1=ty1s=0, pt1=pt2=0, p=0.3 and
                // pStand=0.5 give x=0, gx=1, yx=0.3 and press=0.8.
                double x = k0 + k1 * (value.t - tStand) + k2 * Math.Pow((value.t - tStand), 2);
                double gx = k3 * (1 + ty1 * (value.t - tStand) + ty1s * Math.Pow((value.t - tStand), 2));
                double yx = (value.p - x) * gx;
                var press = yx + pt1 * Math.Pow(yx, 2) + pt2 * Math.Pow(yx, 3) + pStand;
                results.Add((press - value.mp, press));
            }
            return results;
        }

        public (double, double[]) CalibratePress(int tCount, int pCount, List<(double t, double p, double mp)> rawDatas, double tStand, double pStand)
        {
            // Swarm state: each of the N candidates has a D-long position, a velocity and the best
            // position it has reached. alpha and beta weight the pulls toward the global and
            // personal bests, and gamma, the velocity carry-over, is reassigned at the start of
            // every round.
            double[][] positions = new double[N][];
            double[][] velocities = new double[N][];
            double[][] personalBest = new double[N][];
            for (int i = 0; i < N; i++)
            {
                positions[i] = new double[D];
                velocities[i] = new double[D];
                personalBest[i] = new double[D];
            }
            double[] distances = new double[N];
            double[] globalBest = new double[D];
            double alpha = 1.5;
            double beta = 2;
            double gamma = 8;
            // Random numbers

            var rnd = new Random();
            // Each position is drawn uniformly within its xLimitItems range, and each velocity
            // within a tenth of that range. The k3 velocity is the exception: it starts in [0,
            // 0.2).
            for (int i = 0; i < N; i++)
            {

                // K0  ±1
                positions[i][0] = (2.0 * rnd.NextDouble() - 1); //±1
                velocities[i][0] = ((2.0 * rnd.NextDouble() - 1)) * 0.1;

                // K1 ±0.00781
                positions[i][1] = (0.00781) * (2.0 * rnd.NextDouble() - 1);
                velocities[i][1] = ((0.00781) * (2.0 * rnd.NextDouble() - 1)) * 0.1;

                // K2 ±0.000061
                positions[i][2] = (0.000061) * (2.0 * rnd.NextDouble() - 1);
                velocities[i][2] = ((0.000061) * (2.0 * rnd.NextDouble() - 1)) * 0.1;

                // K3  0 - 2
                positions[i][3] = 2 * rnd.NextDouble();
                velocities[i][3] = (2 * rnd.NextDouble()) * 0.1;

                // ty1  ±0.00781
                positions[i][4] = (0.00781) * (2.0 * rnd.NextDouble() - 1);
                velocities[i][4] = ((0.00781) * (2.0 * rnd.NextDouble() - 1)) * 0.1;

                // ty1s  ±0.000061
                positions[i][5] = (0.000061) * (2.0 * rnd.NextDouble() - 1);
                velocities[i][5] = ((0.000061) * (2.0 * rnd.NextDouble() - 1)) * 0.1;

                // pt1  ±1 
                positions[i][6] = (2.0 * rnd.NextDouble() - 1);
                velocities[i][6] = ((2.0 * rnd.NextDouble() - 1)) * 0.1;

                // pt2  ±0.5
                positions[i][7] = (0.5) * (2.0 * rnd.NextDouble() - 1);
                velocities[i][7] = ((0.5) * (2.0 * rnd.NextDouble() - 1)) * 0.1;

                // The pinned coefficients start at zero too, as the loop below keeps them.
                if (tCount == 1) { positions[i][1] = positions[i][4] = 0; }
                if (tCount == 1 || tCount == 2) { positions[i][2] = positions[i][5] = 0; }
                if (pCount == 2) { positions[i][6] = 0; }
                if (pCount == 2 || pCount == 3) { positions[i][7] = 0; }
            }
            // Each personal best is a copy of its candidate's values, not the same array.
            for (int i = 0; i < N; i++) positions[i].CopyTo(personalBest[i], 0);
            // Initial score is the RMS error, sqrt(Σe²/n). An empty rawDatas makes this 0/0, which
            // is NaN; the while condition is then false, so the seeded best is returned unchanged.
            for (int i = 0; i < N; i++)
            {
                List<(double, double)> value = CalculatePress(rawDatas, positions[i], tStand, pStand);
                distances[i] = Math.Sqrt(value.Sum(x => Math.Pow(x.Item1, 2)) / value.Count);
            }
            var errorBestGlobal = distances.Min();
            for (int j = 0; j < D; j++)
            {
                // Array.IndexOf returns the first candidate holding the minimum distance, so ties
                // go to the lowest index.
                globalBest[j] = personalBest[Array.IndexOf(distances, errorBestGlobal)][j];
            }
            int count = 0;
            while (errorBestGlobal > errorTarget && count < 1000)
            {
                // gamma steps down from 0.8 to 0.4 as the best error nears errorTarget. With
                // errorTarget 1E-10, an error of 3E-9 falls in [2E-9, 5E-9) and gives 0.6.
                if (errorBestGlobal >= 100 * errorTarget) { gamma = 0.8; }
                if (50 * errorTarget <= errorBestGlobal && errorBestGlobal < 100 * errorTarget) { gamma = 0.7; }
                if (20 * errorTarget <= errorBestGlobal && errorBestGlobal < 50 * errorTarget) { gamma = 0.6; }
                if (10 * errorTarget <= errorBestGlobal && errorBestGlobal < 20 * errorTarget) { gamma = 0.5; }
                if (errorBestGlobal < 10 * errorTarget) { gamma = 0.4; }
                for (int i = 0; i < N; i++)
                {

                    for (int j = 0; j < D; j++)
                    {
                        // The velocity keeps a gamma share of its old value and adds random pulls
                        // toward the personal and global bests. The new position is then clamped
                        // to its range; the velocity itself is not clamped.
                        velocities[i][j] = gamma * velocities[i][j]
                                            + beta * rnd.NextDouble() * (personalBest[i][j] - positions[i][j])
                                            + alpha * rnd.NextDouble() * (globalBest[j] - positions[i][j]);
                        positions[i][j] += velocities[i][j];
                        positions[i][j] = positions[i][j] > xLimitItems[j].Item2 ? xLimitItems[j].Item2 : positions[i][j];
                        positions[i][j] = positions[i][j] < xLimitItems[j].Item1 ? xLimitItems[j].Item1 : positions[i][j];

                        // These switches sit inside the j loop, so pinned coefficients are zeroed
                        // again after every coordinate update. tCount 1 leaves only k0 and k3
                        // among the temperature terms, tCount 2 drops the quadratic k2 and ty1s,
                        // pCount 2 drops pt1 and pt2, and pCount 3 drops pt2.
                        switch (tCount)
                        {
                            case 1:
                                positions[i][1] = positions[i][4] = 0;
                                velocities[i][1] = velocities[i][4] = 0;
                                positions[i][2] = positions[i][5] = 0;
                                velocities[i][2] = velocities[i][5] = 0;
                                break;
                            case 2:
                                positions[i][2] = positions[i][5] = 0;
                                velocities[i][2] = velocities[i][5] = 0;
                                break;
                        }

                        switch (pCount)
                        {
                            case 2:
                                positions[i][6] = positions[i][7] = 0;
                                velocities[i][6] = velocities[i][7] = 0;
                                break;
                            case 3:
                                positions[i][7] = 0;
                                velocities[i][7] = 0;
                                break;
                        }

                    }
                }
                for (int i = 0; i < N; i++)
                {
                    List<(double, double)> value = CalculatePress(rawDatas, positions[i], tStand, pStand);
                    // A candidate only replaces its stored distance and personal best when it
                    // improves.
                    if (Math.Sqrt(value.Sum(x => Math.Pow(x.Item1, 2)) / value.Count) < distances[i])
                    {
                        distances[i] = Math.Sqrt(value.Sum(x => Math.Pow(x.Item1, 2)) / value.Count);
                        for (int j = 0; j < D; j++)
                        {
                            personalBest[i][j] = positions[i][j];
                        }
                    }
                }
                // The global best moves only on a strictly smaller distance, and stored distances
                // never increase, so the returned error is the lowest found over all rounds.
                if (distances.Min() < errorBestGlobal)
                {
                    errorBestGlobal = distances.Min();
                    for (int j = 0; j < D; j++)
                    {
                        globalBest[j] = personalBest[Array.IndexOf(distances, errorBestGlobal)][j];
                    }
                }
                count++;
            }

            return (errorBestGlobal, globalBest);
        }


        /// <summary>
        /// With d = rawT − mt0, the result is t = t0 + d·kt·(1 + kts·d·kt)·128 + 25. For example,
        /// t0=0, mt0=0, kt=1, kts=0 and rawT=0.5 give 0.5·128 + 25 = 89, and each sample yields (t
        /// − refT, t).
        /// </summary>
        public List<(double, double)> CalculateExtTemp(List<(double rawT, double refT)> rawDatas, double t0, double mt0, double kt, double kts)
        {
            List<(double, double)> results = new List<(double, double)>();
            rawDatas.ForEach(rawData => {
                double t = t0 + (rawData.rawT - mt0) * kt * (1 + kts * (rawData.rawT - mt0) * kt) * 128 + 25;
                results.Add((t - rawData.refT, t));
            });
            return results;
        }

        public void CalcExtTempCoeff(double[] rawT, double[] targetT)
        {
        }

        /// <summary>
        /// CalibrateExtTemp
        /// </summary>
        /// <param name="tCount">数量1,2,3</param>
        /// <param name="rawDatas">raw采集温度，ref参考温度</param>
        /// <param name="t0">温度零点</param>
        /// <returns></returns>
        public (double, double, double) CalibrateExtTemp(int tCount, List<(double rawT, double refT)> rawDatas, double t0)
        {
            // These defaults are what the one- and two-point cases keep for the coefficients they
            // do not solve: one point solves only mt0, and two points leave kts at 0.
            double mt0 = 0;
            double kt = 1;
            double kts = 0;
            List<double> targetTDatas = new List<double>();
            List<double> rawTDatas = new List<double>();
            // Targets invert the scale used in CalculateExtTemp, (refT − 25 − t0)/128. With kts =
            // 0 they equal kt·(rawT − mt0), which lets the closed-form cases solve for a straight
            // line.
            rawDatas.ForEach(rawData => {
                rawTDatas.Add(rawData.rawT);
                targetTDatas.Add((rawData.refT - 25 - t0) / 128);
            });
            switch (tCount)
            {
                case 1:
                    // With one point the slope stays 1, so the offset is the raw reading less
                    // the target, clamped to ±1. Both this case and case 2 need rawDatas to hold
                    // enough entries, or indexing throws.
                    mt0 = rawTDatas[0] - targetTDatas[0];
                    mt0 = mt0 > 1 ? 1 : mt0;
                    mt0 = mt0 < -1 ? -1 : mt0;
                    break;
                // Two points define the line through them: kt = Δtarget/Δraw clamped to ±8, and
                // mt0 is the raw value where the target is zero, clamped to ±1. Example: raw 0.1
                // and 0.3 with targets 0.2 and 0.6 give kt = 2 and mt0 = 0.1 − 0.2/2 = 0.
                case 2:
                    // Equal raw readings would make the slope a division by zero, so the target
                    // difference alone is taken as kt.
                    if (rawTDatas[0] == rawTDatas[1])
                    {
                        kt = targetTDatas[0] - targetTDatas[1];
                    }
                    else
                    {
                        kt = (targetTDatas[0] - targetTDatas[1]) / ((rawTDatas[0] - rawTDatas[1]));
                    }
                    kt = kt > 8 ? 8 : kt;
                    kt = kt < -8 ? -8 : kt;
                    if (kt == 0)//y=0
                    {
                        // A zero slope cannot be divided into the first target, so mt0 takes the
                        // first raw reading instead.
                        mt0 = rawTDatas[0];
                    }
                    else
                    {
                        mt0 = rawTDatas[0] - targetTDatas[0] / kt;
                    }
                    mt0 = mt0 > 1 ? 1 : mt0;
                    mt0 = mt0 < -1 ? -1 : mt0;
                    break;
                default:
                    // Any tCount other than 1 or 2 uses a search over mt0, kt and kts. It is
                    // scored by the RMS of the CalculateExtTemp errors and capped at 2000 rounds.
                    double[][] positions = new double[N][];//a0,a1,a2
                    double[][] personalBest = new double[N][];
                    for (int i = 0; i < N; i++)
                    {
                        positions[i] = new double[DT];
                        personalBest[i] = new double[DT];
                    }
                    double[] distances = new double[N];
                    double[] globalBest = new double[DT];
                    // The finest sampling radius, kept when the first error is already 1 or less.
                    double gamma = 0.001;
                    // Random numbers

                    var rnd = new Random();
                    for (int i = 0; i < N; i++)
                    {
                        positions[i][0] = 2.0 * rnd.NextDouble() - 1; //±1
                        positions[i][1] = 8 * (2.0 * rnd.NextDouble() - 1); //±8  x = a0 + a1 * x + a2 * x2
                        positions[i][2] = 2.0 * rnd.NextDouble() - 1; //±1
                    }
                    // Personal bests start as copies of the seeds, so later position writes do not
                    // alter them.
                    for (int i = 0; i < N; i++) positions[i].CopyTo(personalBest[i], 0);
                    for (int i = 0; i < N; i++)
                    {
                        List<(double, double)> value = CalculateExtTemp(rawDatas, t0, positions[i][0], positions[i][1], positions[i][2]);
                        distances[i] = Math.Sqrt(value.Sum(x => Math.Pow(x.Item1, 2)) / value.Count);
                    }
                    double errorBestGlobalT = distances.Min();
                    for (int j = 0; j < DT; j++)
                    {
                        globalBest[j] = personalBest[Array.IndexOf(distances, errorBestGlobalT)][j];
                    }
                    int countT = 0;
                    while (errorBestGlobalT > errorTarget && countT < 2000)
                    {
                        // Sampling radius shrinks as the error falls. Below 1 it keeps its last
                        // value, or its first when the first error is 1 or less.
                        if (errorBestGlobalT > 20) { gamma = 0.5; }
                        else if (errorBestGlobalT > 10) { gamma = 0.1; }
                        else if (errorBestGlobalT > 5) { gamma = 0.05; }
                        else if (errorBestGlobalT > 3) { gamma = 0.01; }
                        else if (errorBestGlobalT > 1) { gamma = 0.001; }
                        for (int i = 0; i < N; i++)
                        {
                            for (int j = 0; j < DT; j++)
                            {
                                double err = ((2.0 * rnd.NextDouble() - 1)) * gamma;
                                // Each candidate is resampled uniformly around the global best
                                // rather than moved by velocity, so personalBest only records
                                // personal bests.
                                positions[i][j] = globalBest[j] + err;
                                positions[i][j] = positions[i][j] > xTLimitItems[j].Item2 ? xTLimitItems[j].Item2 : positions[i][j];
                                positions[i][j] = positions[i][j] < xTLimitItems[j].Item1 ? xTLimitItems[j].Item1 : positions[i][j];
                            }
                        }
                        for (int i = 0; i < N; i++)
                        {
                            List<(double, double)> value = CalculateExtTemp(rawDatas, t0, positions[i][0], positions[i][1], positions[i][2]);
                            var tmpDistance = Math.Sqrt(value.Sum(x => Math.Pow(x.Item1, 2)) / value.Count);
                            if (tmpDistance < distances[i])
                            {
                                distances[i] = tmpDistance;
                                for (int j = 0; j < DT; j++)
                                {
                                    personalBest[i][j] = positions[i][j];
                                }
                            }
                        }
                        // globalBest changes only on a strictly smaller distance, so each round
                        // samples around the best point found so far.
                        if (distances.Min() < errorBestGlobalT)
                        {
                            errorBestGlobalT = distances.Min();
                            for (int j = 0; j < DT; j++)
                            {
                                globalBest[j] = personalBest[Array.IndexOf(distances, errorBestGlobalT)][j];
                            }
                        }
                        countT++;
                    }
                    // The fitted values come from globalBest even when the round cap ended the
                    // search above errorTarget. Unlike CalibratePress, this method does not return
                    // the final error.
                    mt0 = globalBest[0];
                    kt = globalBest[1];
                    kts = globalBest[2];
                    break;
            }
            return (mt0, kt, kts);
        }
    }
}
