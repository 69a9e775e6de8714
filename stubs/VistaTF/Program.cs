// Stand-in of the external throughflow solver (VistaTF.exe). Run as VistaTF "<case>.fil" -silent "<case>.scn"
// in the case folder, it reads the file list (version line; control, geometry, aerodynamic and correlation
// files; the output names; results .csv, restart .rst; a real gas file last where one is used) and writes the
// results (.csv), the restart (.rst), a summary (.out), the residual history (.hst) and its log (.scn).
// Its flow model is a plain mean-line one on each quasi-orthogonal (QO) of the geometry: continuity with the
// QO's area and blockage, swirl from the blade exit angle (rotor, type 3), the flow angle (stator, type 1) or
// angular momentum (duct), rotor work by the Euler equation and total pressure from the polytropic
// efficiency; the densities are iterated, under-relaxed, until they settle. Streamlines share the mean-line
// state (free vortex swirl). The input files are header lines of names followed by a line of their values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace VistaTF
{
    public static class Program
    {
        private static readonly CultureInfo En = CultureInfo.InvariantCulture;
        private const double Tolerance = 1e-7;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: VistaTF <case.fil> [-silent] [<log.scn>]");
                return 2;
            }
            string fil = args[0];
            string scn = args.Length > 2 ? args[2] : Path.ChangeExtension(fil, ".scn");
            using (StreamWriter log = new StreamWriter(scn))
            {
                log.WriteLine("Vista TF throughflow solver (stand-in), case " + Path.GetFileNameWithoutExtension(fil));
                try
                {
                    return new Case(File.ReadAllLines(fil).Where(l => l.Trim().Length > 0).Select(l => l.Trim()).ToArray(), log).Solve();
                }
                catch (InputException e)
                {
                    log.WriteLine("ERROR TYPE " + e.Type + ": " + e.Message);
                    return 2;
                }
            }
        }

        private class InputException : Exception
        {
            public InputException(int type, string message) : base(message) { Type = type; }
            public int Type { get; private set; }
        }

        /// <summary>The named values of an input file: each line of names is followed by a line of values.</summary>
        private static Dictionary<string, string> ReadNamed(string path, string[] lines)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            for (int i = 0; i + 1 < lines.Length; i++)
            {
                string[] names = Tokens(lines[i]);
                if (names.Length == 0 || !names.All(IsName)) continue;
                string[] given = Tokens(lines[i + 1]);
                if (given.Length == 0 || given.All(IsName)) continue;
                for (int k = 0; k < names.Length && k < given.Length; k++) values[names[k]] = given[k];
            }
            return values;
        }

        private static string[] Tokens(string line) { return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries); }

        private static bool IsName(string token) { return char.IsLetter(token[0]) && token.Contains("_") || token.All(c => char.IsLetter(c) || c == '_'); }

        private static double Number(Dictionary<string, string> values, string name, string file)
        {
            string text;
            double value;
            if (!values.TryGetValue(name, out text)) throw new InputException(1, file + ": no value for " + name);
            if (text.Length == 0) return 0;
            if (!double.TryParse(text, NumberStyles.Float, En, out value)) throw new InputException(1, file + ": " + name + " is not a number: " + text);
            return value;
        }

        private class Station
        {
            public double RHub, RShroud, XHub, XShroud, Angle, Blockage;
            public int Type;
            public double Area, RMean, U, Cm, Cu, Ht, Pt, T, P, Rho;
        }

        private class Case
        {
            private readonly StreamWriter log;
            private readonly string[] files;
            private readonly List<Station> stations = new List<Station>();
            private int streamlines, maxIterations, fluid, boundary;
            private double relax, rpm, massFlow, pt0, tt0, cp, gamma, rho0, swirl, blockage, efficiency;

            public Case(string[] list, StreamWriter log)
            {
                this.log = log;
                if (list.Length < 11 || !list[0].StartsWith("version", StringComparison.OrdinalIgnoreCase))
                    throw new InputException(1, "the file list needs a version line and ten file names");
                files = list;
                ReadControl(Required(1));
                ReadGeometry(Required(2));
                ReadAero(Required(3));
                ReadCorrelations(Required(4));
                if (fluid == 2) ReadRealGas(list.Length > 11 ? Required(11) : null);
            }

            private string Required(int index)
            {
                if (index >= files.Length || !File.Exists(files[index])) throw new InputException(1, "input file missing: " + (index < files.Length ? files[index] : "#" + index));
                return files[index];
            }

            private void ReadControl(string path)
            {
                Dictionary<string, string> v = ReadNamed(path, File.ReadAllLines(path));
                streamlines = (int)Number(v, "n_streamlines", path);
                maxIterations = (int)Number(v, "max_iterations", path);
                boundary = Math.Abs((int)Number(v, "streamsplit_perm", path));
                fluid = (int)Number(v, "fluid_type", path);
                relax = Number(v, "under_relax", path);
                if (streamlines < 1 || streamlines % 2 == 0) throw new InputException(2, "the number of streamlines must be odd");
                if (boundary != 1) throw new InputException(3, "only the mass flow boundary condition is handled (streamsplit_perm " + boundary + ")");
                if (relax <= 0 || relax > 1) relax = 1;
            }

            private void ReadGeometry(string path)
            {
                string[] lines = File.ReadAllLines(path);
                int header = Array.FindIndex(lines, l => l.Contains("n_qo"));
                int rows = Array.FindIndex(lines, l => l.Contains("r_hub"));
                if (header < 0 || rows < 0) throw new InputException(4, path + ": no n_qo or r_hub header");
                string[] counts = Tokens(lines[header + 1]);
                int n = int.Parse(counts[0], En);
                double scale = double.Parse(counts[1], En);
                for (int i = rows + 1; i < lines.Length && stations.Count < n; i++)
                {
                    double[] f = Tokens(lines[i]).Select(t => double.Parse(t, En)).ToArray();
                    if (f.Length != 10) throw new InputException(4, path + ": a QO line needs 10 values: " + lines[i]);
                    stations.Add(new Station
                    {
                        RHub = f[1] * scale, RShroud = f[2] * scale, XHub = f[3] * scale, XShroud = f[4] * scale,
                        Angle = f[6] * Math.PI / 180, Type = (int)f[7], Blockage = f[8]
                    });
                }
                if (stations.Count != n) throw new InputException(4, path + ": " + n + " QOs announced, " + stations.Count + " given");
            }

            private void ReadAero(string path)
            {
                Dictionary<string, string> v = ReadNamed(path, File.ReadAllLines(path));
                rpm = Number(v, "speed_rpm", path);
                massFlow = Number(v, "mass_flow", path);
                Number(v, "ref_diameter", path);
                pt0 = Number(v, "inlet_pt", path);
                tt0 = Number(v, "inlet_tt", path);
                swirl = Number(v, "inlet_swirl", path) * Math.PI / 180;
                blockage = Number(v, "wall_blockage", path);
                if (fluid == 1)
                {
                    cp = Number(v, "cp_cw", path);
                    rho0 = Number(v, "gamma_rho", path);
                }
                else if (fluid == 0)
                {
                    cp = Number(v, "cp_cw", path);
                    gamma = Number(v, "gamma_rho", path);
                }
            }

            private void ReadCorrelations(string path)
            {
                efficiency = Number(ReadNamed(path, File.ReadAllLines(path)), "polytropic_efficiency", path);
                if (efficiency > 1) efficiency /= 100;
                if (efficiency <= 0) throw new InputException(5, "the polytropic efficiency must be positive");
            }

            /// <summary>
            /// The real gas file's gas constant (line "MW ... Gas_R") and specific heat polynomial (line "A1 ... A8",
            /// cp = A1 + A2 T + ... + A8 T^7): the gas is taken as perfect with the specific heat of the inlet temperature.
            /// </summary>
            private void ReadRealGas(string path)
            {
                if (path == null) throw new InputException(1, "real gas run without a real gas file");
                string[] lines = File.ReadAllLines(path);
                double[] constants = ValuesAfter(lines, "MW", path), poly = ValuesAfter(lines, "A1", path);
                if (constants.Length < 2 || poly.Length == 0) throw new InputException(1, path + ": no gas constant or specific heat coefficients");
                double r = constants[1];
                cp = poly.Select((a, i) => a * Math.Pow(tt0, i)).Sum();
                if (cp <= r) throw new InputException(1, path + ": the specific heat at the inlet temperature is not above the gas constant");
                gamma = cp / (cp - r);
            }

            private static double[] ValuesAfter(string[] lines, string header, string path)
            {
                int at = Array.FindIndex(lines, l => Tokens(l).FirstOrDefault() == header);
                if (at < 0 || at + 1 >= lines.Length) throw new InputException(1, path + ": no " + header + " line");
                return Tokens(lines[at + 1]).Select(t => double.Parse(t, En)).ToArray();
            }

            public int Solve()
            {
                double omega = rpm * 2 * Math.PI / 60;
                double r = fluid == 1 ? 0 : cp * (gamma - 1) / gamma;
                foreach (Station s in stations)
                {
                    double length = Math.Sqrt(Math.Pow(s.RShroud - s.RHub, 2) + Math.Pow(s.XShroud - s.XHub, 2));
                    s.Area = Math.PI * (s.RHub + s.RShroud) * length * (1 - s.Blockage - blockage);
                    s.RMean = (s.RHub + s.RShroud) / 2;
                    s.U = omega * s.RMean;
                    s.Rho = fluid == 1 ? rho0 : pt0 / (r * tt0);
                }
                string restart = files[9];
                if (File.Exists(restart))
                {
                    double[] saved = File.ReadAllLines(restart).Skip(1).Select(l => double.Parse(l, En)).ToArray();
                    if (saved.Length == stations.Count)
                    {
                        for (int i = 0; i < saved.Length; i++) stations[i].Rho = saved[i];
                        log.WriteLine("Restarting from " + Path.GetFileName(restart));
                    }
                }
                List<double> history = new List<double>();
                int iteration = 0;
                double residual = double.MaxValue;
                while (iteration < maxIterations && residual > Tolerance)
                {
                    iteration++;
                    residual = Sweep(r);
                    history.Add(residual);
                    log.WriteLine(string.Format(En, "iteration {0,5}  density residual {1:E4}", iteration, residual));
                    if (double.IsNaN(residual)) break;
                }
                WriteResults(history);
                bool converged = residual <= Tolerance;
                Station exit = stations[stations.Count - 1];
                log.WriteLine(string.Format(En, "total pressure ratio {0:F4}  total temperature ratio {1:F4}  power {2:F1} W",
                    exit.Pt / pt0, exit.Ht / (cp * tt0), massFlow * (exit.Ht - cp * tt0)));
                if (converged) log.WriteLine("Solution converged after " + iteration + " iterations");
                else log.WriteLine("Solution not converged after " + iteration + " iterations");
                return converged ? 0 : 1;
            }

            /// <summary>The static density that satisfies continuity at the QO (damped fixed point), with the velocities and static state it gives.</summary>
            private double Continuity(Station s, Station previous, double r)
            {
                double rho = s.Rho;
                for (int i = 0; i < 200; i++)
                {
                    s.Cm = massFlow / (rho * s.Area);
                    if (s.Type == 3) s.Cu = s.U - s.Cm * Math.Tan(s.Angle);
                    else if (s.Type == 1) s.Cu = s.Cm * Math.Tan(s.Angle);
                    else s.Cu = previous == null ? s.Cm * Math.Tan(swirl) : previous.Cu * previous.RMean / s.RMean;
                    double ht = previous == null || s.Type != 3 ? (previous == null ? cp * tt0 : previous.Ht) : previous.Ht + s.U * s.Cu - previous.U * previous.Cu;
                    double pt = previous == null ? pt0 : fluid == 1
                        ? previous.Pt + rho0 * (ht - previous.Ht) * efficiency
                        : previous.Pt * Math.Pow(ht / previous.Ht, gamma * efficiency / (gamma - 1));
                    s.Ht = ht;
                    s.Pt = pt;
                    double c2 = s.Cm * s.Cm + s.Cu * s.Cu;
                    if (fluid == 1)
                    {
                        s.T = tt0;
                        s.P = pt - rho0 * c2 / 2;
                        return rho0;
                    }
                    double tt = ht / cp;
                    s.T = tt - c2 / (2 * cp);
                    // No static state is left: the QO is choked.
                    if (s.T <= 0) return double.NaN;
                    s.P = pt * Math.Pow(s.T / tt, gamma / (gamma - 1));
                    double next = s.P / (r * s.T);
                    if (Math.Abs(next - rho) < Tolerance * rho) return next;
                    rho += 0.5 * (next - rho);
                }
                return rho;
            }

            /// <summary>One pass down the QOs; returns the largest relative change of density.</summary>
            private double Sweep(double r)
            {
                double change = 0;
                Station previous = null;
                foreach (Station s in stations)
                {
                    double rho = Continuity(s, previous, r);
                    double delta = Math.Abs(rho - s.Rho) / s.Rho;
                    change = double.IsNaN(delta) || double.IsNaN(change) ? double.NaN : Math.Max(change, delta);
                    s.Rho += relax * (rho - s.Rho);
                    previous = s;
                }
                return change;
            }

            private void WriteResults(List<double> history)
            {
                using (StreamWriter csv = new StreamWriter(files[8]))
                {
                    csv.WriteLine("QO,Streamline,x [m],r [m],Cm [m s^-1],Cu [m s^-1],p [Pa],T [K],pt [Pa],Tt [K],rho [kg m^-3]");
                    for (int q = 0; q < stations.Count; q++)
                    {
                        Station s = stations[q];
                        for (int k = 0; k < streamlines; k++)
                        {
                            double f = streamlines == 1 ? 0.5 : (double)k / (streamlines - 1);
                            double radius = s.RHub + f * (s.RShroud - s.RHub);
                            double x = s.XHub + f * (s.XShroud - s.XHub);
                            csv.WriteLine(string.Format(En, "{0},{1},{2:G6},{3:G6},{4:G6},{5:G6},{6:G6},{7:G6},{8:G6},{9:G6},{10:G6}",
                                q + 1, k + 1, x, radius, s.Cm, s.Cu * s.RMean / radius, s.P, s.T, s.Pt, s.Ht / cp, s.Rho));
                        }
                    }
                }
                File.WriteAllLines(files[9], new[] { "density of each QO" }.Concat(stations.Select(s => s.Rho.ToString("R", En))));
                File.WriteAllLines(files[6], history.Select((h, i) => (i + 1) + " " + h.ToString("E6", En)));
                Station exit = stations[stations.Count - 1];
                File.WriteAllLines(files[5], new[]
                {
                    "Vista TF summary",
                    string.Format(En, "mass flow {0} kg/s, speed {1} rev/min", massFlow, rpm),
                    string.Format(En, "exit total pressure {0:F1} Pa, exit total temperature {1:F2} K", exit.Pt, exit.Ht / cp)
                });
            }
        }
    }
}
