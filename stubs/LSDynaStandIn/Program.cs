// Stand-in of the LSDYNA solver programs (lsdyna_sp, lsdyna_dp, the MPP lsdyna_mpp_*.exe, and l2a.exe) that 096's
// SolverEngine runs (see README). The solver is not rebuilt: this program reads the keyword deck it is given (I=<deck>,
// in its working directory), takes the model's nodes, solid elements and parts, the end time (*CONTROL_TERMINATION) and
// the plot interval (*DATABASE_BINARY_D3PLOT), and keeps the model at rest from time 0 to the end time: it computes no
// motion. Once the editor follows its output, it writes what the extension reads back: the message file "messag" (also on its standard
// output), the ASCII "glstat" and "matsum" files of each state, "status.out", the d3plot family in the layout 095's
// reader reads (4-byte words for lsdyna_sp, 8-byte for lsdyna_dp) and the restart dump "d3dump01" (its own text: the
// states done and the deck). Given a dump (R=), it restarts: the states done, then new ones up to the end time of the
// restart deck (I=) where one is given; its message file is then numbered after the ones already in the folder
// (messag01 after messag, mes010000 after mes0000). A deck it cannot read ends in an error termination. The MPP
// programs write the message file "mes0000" and, in place of the ASCII files, "binout0000" (its own text: each ASCII
// file after a line "binout <name>"), which l2a.exe splits back into the ASCII files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace LSDynaStandIn
{
    public static class Program
    {
        internal static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static int Main(string[] args)
        {
            // The start, less the coarseness of the file system's clock that stamps the files written after it.
            DateTime start = DateTime.UtcNow.AddMilliseconds(-50);
            string program = args.Length > 0 ? args[0] : "lsdyna_sp";
            if (program.StartsWith("l2a"))
                return L2a(args.Length > 1 ? args[1] : "binout0000");
            string deck = Argument(args, "I=");
            string dump = Argument(args, "R=");
            bool mpp = program.Contains("_mpp_");
            int run = string.IsNullOrEmpty(dump) ? 0 : Directory.GetFiles(".", mpp ? "mes*0000" : "messag*").Length;
            string number = run > 0 ? run.ToString("00", Inv) : "";
            string messagName = mpp ? "mes" + number + "0000" : "messag" + number;
            using (var messag = new StreamWriter(messagName))
            {
                Action<string> say = line => { messag.WriteLine(line); Console.WriteLine(line); };
                say(" " + program + " (stand-in): " + string.Join(" ", args.Skip(1)));
                Model model;
                var times = new List<double>();
                try
                {
                    if (string.IsNullOrEmpty(dump))
                        model = Model.Read(Lines(deck), true);
                    else
                    {
                        // A restart: the model and the states done from the dump, a new end time from the restart deck.
                        string[] saved = Lines(dump);
                        times.AddRange(saved[1].Split(' ').Select(t => double.Parse(t, Inv)));
                        model = Model.Read(saved.Skip(2), true);
                        if (!string.IsNullOrEmpty(deck))
                        {
                            Model restart = Model.Read(Lines(deck), false);
                            model.EndTime = restart.EndTime > 0 ? restart.EndTime : model.EndTime;
                        }
                        say(string.Format(Inv, " restart from {0} at time {1:E5}", dump, times.Last()));
                    }
                }
                catch (Exception e)
                {
                    say(" *** Error " + e.Message);
                    say(" E r r o r   t e r m i n a t i o n");
                    return 1;
                }
                say(string.Format(Inv, " input of {0}: {1} nodes, {2} solid elements, {3} parts", deck, model.Nodes.Count, model.Solids.Count, model.Parts.Count));
                // As a real run lasts minutes, a run lasts until the editor follows its output (a "solve.out" of this
                // run in its folder that holds it; half a minute at most): on a loaded machine the editor's threads that
                // follow it may start late.
                for (int waited = 0; waited < 30000 && !Followed(start); waited += 100)
                {
                    System.Threading.Thread.Sleep(100);
                    // As a running solver's message file changes, its write time is renewed each second: an editor that
                    // began to watch it after it was created sees it change.
                    if (waited % 1000 == 900)
                        File.SetLastWriteTimeUtc(messagName, DateTime.UtcNow);
                }
                int done = times.Count;
                times.AddRange(model.StateTimes(done > 0 ? times.Last() : 0.0).Skip(done > 0 ? 1 : 0));
                double step = times.Count > 1 ? times[1] - times[0] : model.EndTime;
                WriteGlstat(times, step);
                WriteMatsum(times, model.Parts);
                if (mpp)
                {
                    File.WriteAllLines("binout0000", new[] { "glstat", "matsum" }.SelectMany(a => new[] { "binout " + a }.Concat(File.ReadAllLines(a))));
                    File.Delete("glstat");
                    File.Delete("matsum");
                }
                new D3plot(program.Contains("_dp") ? 8 : 4).Write("d3plot", model, times);
                File.WriteAllText("status.out", string.Format(Inv, " time {0:E5} of {1:E5}\n", times.Last(), model.EndTime));
                for (int i = done; i < times.Count; i++)
                    say(string.Format(Inv, " write d3plot file  {0,12:E4}", times[i]));
                // The restart dump at the end of the run: the states done and the model.
                File.WriteAllLines("d3dump01", new[] { "LSDYNA stand-in restart dump", string.Join(" ", times.Select(t => t.ToString("R", Inv))) }
                    .Concat(model.Lines));
                say(" N o r m a l    t e r m i n a t i o n");
            }
            return 0;
        }

        /// <summary>l2a: the ASCII files of a binout file, each under its name.</summary>
        private static int L2a(string binout)
        {
            StreamWriter ascii = null;
            foreach (string line in Lines(binout))
            {
                if (line.StartsWith("binout "))
                {
                    if (ascii != null)
                        ascii.Close();
                    ascii = new StreamWriter(line.Substring(7));
                }
                else if (ascii != null)
                    ascii.WriteLine(line);
            }
            if (ascii != null)
                ascii.Close();
            return 0;
        }

        private static bool Followed(DateTime start)
        {
            var solveOut = new FileInfo("solve.out");
            return solveOut.Exists && solveOut.LastWriteTimeUtc >= start && solveOut.Length > 0;
        }

        private static string[] Lines(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new FileNotFoundException("the input file does not exist: " + path);
            return File.ReadAllLines(path);
        }

        /// <summary>The value of an argument "K=v" or "K= v".</summary>
        private static string Argument(string[] args, string key)
        {
            int i = Array.FindIndex(args, a => a.StartsWith(key, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                return null;
            string value = args[i].Substring(key.Length);
            return value.Length > 0 || i + 1 >= args.Length ? value : args[i + 1];
        }

        private static void WriteGlstat(List<double> times, double step)
        {
            using (var w = new StreamWriter("glstat"))
            {
                for (int i = 0; i < times.Count; i++)
                {
                    w.WriteLine(" dt of cycle {0} is controlled by the end time", i);
                    foreach (string label in new[] { "time", "time step", "kinetic energy", "internal energy", "external work", "total energy" })
                        w.WriteLine(string.Format(Inv, " {0}{1}  {2:E5}", label, new string('.', 30 - label.Length), label == "time" ? times[i] : label == "time step" ? step : 0.0));
                }
            }
        }

        private static void WriteMatsum(List<double> times, List<int> parts)
        {
            using (var w = new StreamWriter("matsum"))
            {
                foreach (double t in times)
                {
                    w.WriteLine(string.Format(Inv, " time = {0:E5}", t));
                    foreach (int part in parts)
                    {
                        // A material's record: its energies, momenta, rigid body velocities and hourglass energy.
                        w.WriteLine(string.Format(Inv, " mat.#={0,8}   inten=  {1:E4}     kinen=  {1:E4}     eroded_ie=  {1:E4}     eroded_ke=  {1:E4}", part, 0.0));
                        w.WriteLine(string.Format(Inv, "               x-mom=  {0:E4}     y-mom=  {0:E4}     z-mom=  {0:E4}", 0.0));
                        w.WriteLine(string.Format(Inv, "               x-rbv=  {0:E4}     y-rbv=  {0:E4}     z-rbv=  {0:E4}", 0.0));
                        w.WriteLine(string.Format(Inv, "               hgeng=  {0:E4}", 0.0));
                    }
                }
            }
        }
    }

    /// <summary>The part of the deck the stand-in uses.</summary>
    public sealed class Model
    {
        public readonly List<int> NodeIds = new List<int>();
        public readonly List<double[]> Nodes = new List<double[]>();
        /// <summary>Element id, part id, then its node ids.</summary>
        public readonly List<int[]> Solids = new List<int[]>();
        public readonly List<int> Parts = new List<int>();
        public double EndTime;
        public double PlotInterval;

        /// <summary>The deck's lines the model was read from.</summary>
        public string[] Lines;

        public static Model Read(IEnumerable<string> lines, bool withNodes)
        {
            var model = new Model();
            string keyword = null;
            int row = 0;
            int[] pending = null;
            model.Lines = lines.ToArray();
            foreach (string raw in model.Lines)
            {
                if (raw.StartsWith("$"))
                    continue;
                if (raw.StartsWith("*"))
                {
                    keyword = raw.Trim().ToUpperInvariant();
                    row = 0;
                    continue;
                }
                string[] f = raw.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                row++;
                if (keyword == "*NODE")
                {
                    // Fixed columns (id 8, x, y, z 16 each) as the solver reads them, unless parted by commas.
                    // A blank field is 0.
                    if (!raw.Contains(","))
                        f = new[] { 0, 8, 24, 40 }.Select(c => raw.Length > c ? raw.Substring(c, Math.Min(c == 0 ? 8 : 16, raw.Length - c)).Trim() : "").ToArray();
                    model.NodeIds.Add(int.Parse(f[0], Program.Inv));
                    model.Nodes.Add(f.Skip(1).Take(3).Select(v => v == "" ? 0 : double.Parse(v, Program.Inv)).ToArray());
                }
                else if (keyword != null && keyword.StartsWith("*ELEMENT_SOLID"))
                {
                    // "eid pid n1 .. n8" on one line, or "eid pid" and the nodes on the next (10-node format).
                    int[] values = f.Select(v => int.Parse(v, Program.Inv)).ToArray();
                    if (pending != null)
                    {
                        model.Solids.Add(pending.Concat(values).ToArray());
                        pending = null;
                    }
                    else if (values.Length == 2)
                        pending = values;
                    else
                        model.Solids.Add(values);
                }
                else if (keyword != null && keyword.StartsWith("*PART") && row == 2)
                    model.Parts.Add(int.Parse(f[0], Program.Inv));
                else if (keyword == "*CONTROL_TERMINATION" && row == 1)
                    model.EndTime = double.Parse(f[0], Program.Inv);
                else if (keyword == "*DATABASE_BINARY_D3PLOT" && row == 1)
                    model.PlotInterval = double.Parse(f[0], Program.Inv);
            }
            if (withNodes && model.Nodes.Count == 0)
                throw new InvalidDataException("the model has no nodes");
            if (withNodes && model.EndTime <= 0)
                throw new InvalidDataException("the end time is not set (*CONTROL_TERMINATION)");
            return model;
        }

        /// <summary>The time given, then every plot interval after it up to the end time, and the end time.</summary>
        public double[] StateTimes(double from)
        {
            var times = new List<double> { from };
            double interval = PlotInterval > 0 ? Math.Max(PlotInterval, EndTime / 1000) : EndTime;
            for (int k = 1; from + k * interval < EndTime * (1 - 1e-9); k++)
                times.Add(from + k * interval);
            if (EndTime > from)
                times.Add(EndTime);
            return times.ToArray();
        }
    }

    /// <summary>
    /// The d3plot family: the control words, the geometry (nodes, 8-node solids, a 4-node tetrahedron or 10-node
    /// tetrahedron written as a degenerate hexahedron on its corners), the identifier section with the user ids,
    /// then a state a time: time, global values (zero), coordinates, displacements are in the coordinates,
    /// velocities (zero), and for each solid six stresses and the plastic strain (zero: the model is at rest).
    /// </summary>
    public sealed class D3plot
    {
        private readonly int _wordSize;
        private BinaryWriter _w;

        public D3plot(int wordSize)
        {
            _wordSize = wordSize;
        }

        private void I(long v) { if (_wordSize == 4) _w.Write((int)v); else _w.Write(v); }
        private void F(double v) { if (_wordSize == 4) _w.Write((float)v); else _w.Write(v); }

        public void Write(string path, Model model, IEnumerable<double> times)
        {
            List<int> parts = model.Parts.Count > 0 ? model.Parts : model.Solids.Select(s => s[1]).Distinct().ToList();
            int globals = 7 + 6 * parts.Count;
            var index = new Dictionary<int, int>();
            for (int n = 0; n < model.NodeIds.Count; n++)
                index[model.NodeIds[n]] = n + 1;
            using (_w = new BinaryWriter(File.Create(path)))
            {
                _w.Write(new byte[10 * _wordSize]); // title
                foreach (long v in new long[] { 0, 0, 0, 0 }) I(v); // run time, date, machine, code
                F(960); // version
                // ndim, nodes, icode, globals, it, iu, iv, ia, solids, solid materials, 2 unused, values a solid,
                // beams (none, their materials and values), shells (idem), neiph, neips, maxint, sph (2),
                // narbs, thick shells (3), ioshl1-4, then 17 words unused here.
                foreach (long v in new long[] { 4, model.Nodes.Count, 0, globals, 0, 1, 1, 0, model.Solids.Count, parts.Count, 0, 0, 7,
                    0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 1000, 1000, 0, 0 })
                    I(v);
                for (int i = 0; i < 17; i++) I(0);
                foreach (double[] x in model.Nodes)
                    foreach (double c in x) F(c);
                foreach (int[] solid in model.Solids)
                {
                    int[] nodes = solid.Skip(2).Select(id => index[id]).ToArray();
                    if (nodes.Length == 4 || nodes.Length == 10)
                        nodes = nodes.Take(4).Concat(Enumerable.Repeat(nodes[3], 4)).ToArray();
                    foreach (int n in nodes.Take(8)) I(n);
                    I(parts.IndexOf(solid[1]) + 1);
                }
                // Identifier section: user numbering of nodes and solids, and of the materials (parts).
                foreach (long v in new long[] { 0, 0, 0, 0, 0, model.Nodes.Count, model.Solids.Count, 0, 0, 0 }) I(v);
                for (int i = 0; i < 6; i++) I(0);
                foreach (int id in model.NodeIds) I(id);
                foreach (int[] solid in model.Solids) I(solid[0]);
                foreach (int part in parts) I(part);
                for (int i = 0; i < parts.Count; i++) I(1);
                for (int i = 0; i < parts.Count; i++) I(i + 1);
                foreach (double t in times)
                {
                    F(t);
                    for (int g = 0; g < globals; g++) F(0);
                    foreach (double[] x in model.Nodes)
                        foreach (double c in x) F(c);
                    for (int n = 0; n < 3 * model.Nodes.Count; n++) F(0);
                    for (int n = 0; n < 7 * model.Solids.Count; n++) F(0);
                }
                F(-999999.0);
            }
        }
    }
}
