// Stand-in of the external blade-row throughflow solver (sc90cv6_8.exe). Run in a case folder, it reads the
// file list (*.fil), the meridional geometry (.geo: 12 stations of hub and shroud x, r and a plane code) and the
// design-mode aerodynamic input (.air), and writes the plane results (.plt) in the solver's layout. Its flow
// model is a plain mean-line one: uniform axial velocity from continuity at inlet density, swirl set by each
// row's exit flow angle (RELA), rotor work by the Euler equation with a fixed row efficiency, stator losses as
// a fixed fraction of the inlet dynamic head.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SC90
{
    public static class Program
    {
        private static readonly CultureInfo En = CultureInfo.InvariantCulture;
        private const double RotorEfficiency = 0.9;
        private const double StatorLoss = 0.03;

        public static int Main(string[] args)
        {
            string dir = Directory.GetCurrentDirectory();
            string fil = Directory.GetFiles(dir, "*.fil").FirstOrDefault();
            if (fil == null)
            {
                Console.Error.WriteLine("sc90: no file list (*.fil) in " + dir);
                return 1;
            }
            string[] files = File.ReadAllLines(fil).Where(l => l.Trim().Length > 0).Select(l => Path.Combine(dir, l.Trim())).ToArray();
            string geo = files.First(f => f.EndsWith(".geo")), air = files.First(f => f.EndsWith(".air")), plt = files.First(f => f.EndsWith(".plt"));
            Solve(ReadGeo(geo), new Air(air), plt);
            return 0;
        }

        private static double[][] ReadGeo(string path)
        {
            // Title and control lines, then 12 stations: hub x, shroud x, hub r, shroud r, plane code.
            return File.ReadAllLines(path).Skip(2).Take(12).Select(Numbers).ToArray();
        }

        private static double[] Numbers(string line)
        {
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(t => double.Parse(t, En)).ToArray();
        }

        /// <summary>The design-mode .air file: gas, speed, inlet state, rows (plane type and exit angle per section) and flow.</summary>
        private class Air
        {
            public double Revs, StagT, StagP, Cp, R, Flow;
            public List<int> RowTypes = new List<int>();
            public List<double[]> RowRela = new List<double[]>();

            public Air(string path)
            {
                string[] lines = File.ReadAllLines(path);
                int i = 2;
                double[] v = Numbers(lines[i++]);
                Revs = v[0]; StagT = v[1]; StagP = v[2]; Cp = v[6]; R = v[7];
                i += 2; // NTYPE IANGLE
                while (true)
                {
                    i++; // C I
                    int type = (int)Numbers(lines[i++])[0];
                    if (type == 0) break;
                    i += 4; // NLOSS.., NBLDES..
                    i++; // column header
                    double[] rela = new double[5];
                    for (int s = 0; s < 5; s++) rela[s] = Numbers(lines[i++])[4];
                    RowTypes.Add(type);
                    RowRela.Add(rela);
                }
                i++; // C FLOW ..
                Flow = Numbers(lines[i])[0];
            }

            public double[] Rela(int type)
            {
                int row = RowTypes.IndexOf(type);
                return row < 0 ? new double[5] : RowRela[row];
            }
        }

        private static double Interp(double[] sections, double fspan)
        {
            double x = fspan * 4;
            int i = Math.Min((int)x, 3);
            return sections[i] + (sections[i + 1] - sections[i]) * (x - i);
        }

        /// <summary>Swirl, total pressure and temperature at a span fraction once the given number of rows is passed.</summary>
        private static void State(Air air, int passed, double fspan, double cax, double u, double rho, double p0, double t0,
            out double cw, out double pt, out double tt)
        {
            cw = 0; pt = p0; tt = t0;
            if (passed >= 1 && air.RowTypes.Contains(5))
            {
                pt -= StatorLoss * 0.5 * rho * cax * cax;
                cw = cax * Math.Tan(Interp(air.Rela(5), fspan) * Math.PI / 180);
            }
            if (passed >= 2)
            {
                double cwOut = u - cax * Math.Tan(Interp(air.Rela(7), fspan) * Math.PI / 180), work = u * (cwOut - cw);
                pt += rho * RotorEfficiency * work;
                tt += work / air.Cp;
                cw = cwOut;
            }
            if (passed >= 3)
            {
                pt -= StatorLoss * 0.5 * rho * (cax * cax + cw * cw);
                cw = cax * Math.Tan(Interp(air.Rela(9), fspan) * Math.PI / 180);
            }
        }

        private static void Solve(double[][] geo, Air air, string pltPath)
        {
            double t0 = air.StagT + 273.15, p0 = air.StagP * 1000, rho = p0 / (air.R * t0), gamma = air.Cp / (air.Cp - air.R);
            double omega = air.Revs * 2 * Math.PI / 60;
            bool igv = geo[3][4] == 1, ogv = geo[7][4] == 1;
            using (StreamWriter w = new StreamWriter(pltPath))
            {
                w.WriteLine("Fan throughflow results");
                w.WriteLine(string.Format(En, " FLOW {0:0.####}  REVS {1:0.##}", air.Flow, air.Revs));
                w.WriteLine(" Planes");
                double torqueRot = 0, torqueOGV = 0, forceRot = 0, forceOGV = 0, psRotorIn = 0, psOgvIn = 0, ptOut = 0, ttOut = 0;
                for (int j = 0; j < 12; j++)
                {
                    int code = (int)geo[j][4];
                    int lines = code == 0 ? 6 : 5;
                    double rh = geo[j][2], rs = geo[j][3], area = Math.PI * (rs * rs - rh * rh), cax = air.Flow / (rho * area);
                    // Rows passed at this plane: 1 inlet guide vanes, 2 rotor, 3 outlet guide vanes.
                    int passed = j >= 8 && ogv ? 3 : j >= 6 ? 2 : j >= 4 && igv ? 1 : 0;
                    int before = code == 3 || code == 8 ? (passed == 2 && !igv ? 0 : passed - 1) : passed;
                    w.WriteLine(string.Format(En, " PLANE {0}", j + 1));
                    w.WriteLine(string.Format(En, " TYPE {0}", code));
                    w.WriteLine("  I     XF       RF     FSPAN      C      CAX     CRAD     CW      MN    ALPHA ...");
                    double psSum = 0;
                    for (int k = 0; k < lines; k++)
                    {
                        double fspan = (double)k / (lines - 1), r = rh + (rs - rh) * fspan, u = omega * r;
                        double cwIn, ptIn, ttIn, cwNow, pt, tt;
                        State(air, before, fspan, cax, u, rho, p0, t0, out cwIn, out ptIn, out ttIn);
                        State(air, passed, fspan, cax, u, rho, p0, t0, out cwNow, out pt, out tt);
                        double c1 = Math.Sqrt(cax * cax + cwIn * cwIn), c = Math.Sqrt(cax * cax + cwNow * cwNow);
                        double ps = pt - 0.5 * rho * c * c, ts = tt - c * c / (2 * air.Cp), mn = c / Math.Sqrt(gamma * air.R * ts);
                        double alpha = Math.Atan2(cwNow, cax) * 180 / Math.PI;
                        double wrel = Math.Sqrt(cax * cax + (u - cwNow) * (u - cwNow)), beta = Math.Atan2(u - cwNow, cax) * 180 / Math.PI;
                        double prel = ps + 0.5 * rho * wrel * wrel, trel = ts + wrel * wrel / (2 * air.Cp), mrel = wrel / Math.Sqrt(gamma * air.R * ts);
                        double w1 = Math.Sqrt(cax * cax + (u - cwIn) * (u - cwIn));
                        double dehal = code == 8 ? wrel / w1 : c / c1, df = 1 - dehal + Math.Abs(cwNow - cwIn) / (2 * (code == 8 ? w1 : c1));
                        double loss = code == 8 ? (1 - RotorEfficiency) : StatorLoss;
                        psSum += ps;
                        if (j == 11) { ptOut += pt / lines; ttOut += tt / lines; }
                        string common = string.Format(En, " {0} {1:0.#####} {2:0.#####} {3:0.####} {4:0.###} {5:0.###} 0 {6:0.###} {7:0.####} {8:0.###}",
                            k + 1, geo[j][0], r, fspan, c, cax, cwNow, mn, alpha);
                        string pts = string.Format(En, " {0:0.####} {1:0.####} {2:0.###} {3:0.###}", pt / 1000, ps / 1000, tt, ts);
                        switch (code)
                        {
                            case 0: w.WriteLine(common + pts); break;
                            case 1: w.WriteLine(common + string.Format(En, " {0:0.###}", alpha) + pts + " 0"); break;
                            case 3: w.WriteLine(common + string.Format(En, " {0:0.###}", alpha) + pts + string.Format(En, " {0:0.####} {0:0.####} {1:0.####} 0 {2:0.####} 0 0 1", dehal, df, loss)); break;
                            case 6: w.WriteLine(common + pts + string.Format(En, " 0 {0:0.###} {1:0.####} {2:0.###} {3:0.###} {3:0.###} {4:0.####}", u, prel / 1000, trel, beta, mrel)); break;
                            case 8: w.WriteLine(common + pts + string.Format(En, " {0:0.####} {0:0.####} {1:0.####} 0 {2:0.####} {3:0.###} {4:0.####} {5:0.###} {6:0.###} {6:0.###} {7:0.####}", dehal, df, loss, u, prel / 1000, trel, beta, mrel)); break;
                        }
                        if (code == 8) torqueRot += air.Flow / lines * r * (cwNow - cwIn);
                        if (code == 3 && j > 6) torqueOGV += air.Flow / lines * r * (cwNow - cwIn);
                    }
                    double psMean = psSum / lines;
                    if (code == 6) psRotorIn = psMean;
                    if (code == 8) forceRot = (psMean - psRotorIn) * area;
                    if (code == 1 && j > 6) psOgvIn = psMean;
                    if (code == 3 && j > 6) forceOGV = (psMean - psOgvIn) * area;
                    w.WriteLine();
                    if (code != 0) w.WriteLine();
                }
                // Row summaries: a title, two lines, and the loss of each of 5 sections.
                w.WriteLine(" ROW SUMMARIES");
                foreach (string row in new[] { igv ? "IGV" : null, "ROTOR", ogv ? "OGV" : null })
                {
                    if (row == null) continue;
                    w.WriteLine(" " + row); w.WriteLine("  SECTION LOSSES"); w.WriteLine("  I  LOSS");
                    for (int s = 0; s < 5; s++) w.WriteLine(string.Format(En, "  {0} {1:0.####}", s + 1, row == "ROTOR" ? 1 - RotorEfficiency : StatorLoss));
                }
                double power = air.Flow * air.Cp * (ttOut - t0);
                double etaAd = power > 0 ? air.Flow * (ptOut - p0) / rho / power : 0;
                w.WriteLine(" OVERALL"); w.WriteLine();
                if (ogv || !igv) w.WriteLine();
                w.WriteLine("  FLOW  PRC  ETAAD  ETAPOL  POWER"); w.WriteLine();
                w.WriteLine(string.Format(En, " {0:0.#####} {1:0.######} {2:0.####} {2:0.####} {3:0.###}", air.Flow, ptOut / p0, etaAd, power));
                if (ogv)
                {
                    w.WriteLine(); w.WriteLine(" FORCES AND TORQUES"); w.WriteLine("  FROT TROT FOGV TOGV");
                    w.WriteLine(string.Format(En, " F {0:0.###} {1:0.####} {2:0.###} {3:0.####}", forceRot, torqueRot, forceOGV, torqueOGV));
                }
            }
        }
    }
}
