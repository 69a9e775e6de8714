// Stand-in of the ROM builder program RomBuilder.exe that 017 starts (see README): written from 017's calls
// (RomBuilderUtilities.LocalExecution, the configuration files of DXRomBuilderMetaModel.RunRomBuilder) and 018's
// DisplayFileInfoOperation. Two tasks:
//   reduce <conf>                    reads the configuration ({"reduce": {...}}), the snapshots it names ("vectors",
//                                    results files in the snapshot API's form) and the snapshot list ("vectors_file":
//                                    each snapshot's input point), and writes the ROM at "write_rom_to" as a ROM folder
//                                    in the form stubs/RomApi reads (parameters.txt, fields.txt, <field>.snapshots).
//   getVectorFileInfo [format] <file> prints the components of a snapshot file.
// The reduced basis is the snapshots themselves (the ROM interpolates between them): a fixed number of modes larger
// than the number of snapshots is refused, a fixed accuracy is met at the snapshots.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace RomBuilderStandIn
{
    [DataContract]
    public class Container
    {
        [DataMember] public Conf reduce;
    }

    [DataContract]
    public class Conf
    {
        [DataMember] public List<ConfParam> parameters;
        [DataMember] public List<string> variables_to_keep;
        [DataMember] public List<string> vectors;
        [DataMember] public string vectors_file;
        [DataMember] public string vector_type;
        [DataMember] public string write_rom_to;
        [DataMember] public int basis_dimension;
        [DataMember] public double precision;
    }

    [DataContract]
    public class ConfParam
    {
        [DataMember] public string id;
        [DataMember] public string wb_id;
        [DataMember] public string name;
        [DataMember] public string quantity;
        [DataMember] public string unit;
        [DataMember] public double min;
        [DataMember] public double max;
    }

    /// <summary>One component of a snapshot file: its support and its entity values in file order.</summary>
    public class Component
    {
        public string Id, Support;
        public int Expected;
        public List<double> Values = new List<double>();
    }

    public static class Program
    {
        private static readonly CultureInfo C = CultureInfo.InvariantCulture;

        public static int Main(string[] args)
        {
            try
            {
                if (args.Length == 2 && args[0] == "reduce") return Reduce(args[1]);
                if (args.Length >= 2 && args[0] == "getVectorFileInfo") return VectorFileInfo(args[args.Length - 1]);
                Console.Error.WriteLine("usage: RomBuilder reduce <conf> | getVectorFileInfo [format] <file>");
                return 2;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("error: " + e.Message);
                return 1;
            }
        }

        private static int Reduce(string confPath)
        {
            Conf conf;
            using (FileStream stream = File.OpenRead(confPath))
                conf = ((Container)new DataContractJsonSerializer(typeof(Container)).ReadObject(stream)).reduce;
            if (conf == null) throw new InvalidDataException("No \"reduce\" settings in " + confPath);
            if (conf.vector_type != "romapi")
                throw new NotSupportedException("Vector type " + conf.vector_type + ": only snapshots in the snapshot API's form (romapi) are read");
            if (string.IsNullOrEmpty(conf.vectors_file))
                throw new InvalidDataException("No snapshot list (vectors_file): the snapshots' parameter values are unknown");
            List<string> vectors = conf.vectors ?? new List<string>();
            if (vectors.Count == 0) throw new InvalidDataException("No snapshot to reduce");
            if (conf.basis_dimension > vectors.Count)
                throw new InvalidDataException(string.Format("{0} modes asked from {1} snapshots", conf.basis_dimension, vectors.Count));

            Dictionary<string, Dictionary<string, double>> inputs = ReadSnapshotList(conf.vectors_file);
            List<ConfParam> parameters = conf.parameters ?? new List<ConfParam>();
            List<string> kept = conf.variables_to_keep ?? new List<string>();
            if (kept.Count == 0) throw new InvalidDataException("No variable to keep");

            // The field is named after the ROM file's prefix (<field>_rombuilder.rom).
            string romPath = conf.write_rom_to;
            string field = Path.GetFileNameWithoutExtension(romPath);
            int cut = field.LastIndexOf("_rombuilder", StringComparison.Ordinal);
            if (cut > 0) field = field.Substring(0, cut);

            List<string> lines = new List<string>();
            int supportSize = -1;
            foreach (string vector in vectors)
            {
                Dictionary<string, double> point;
                if (!inputs.TryGetValue(Path.GetFileName(vector), out point))
                    throw new InvalidDataException("Snapshot " + vector + " is not in the snapshot list " + conf.vectors_file);
                Dictionary<string, Component> components = ReadSnapshot(vector).ToDictionary(c => c.Id);
                List<string> numbers = new List<string>();
                foreach (ConfParam p in parameters)
                {
                    double value;
                    if (!point.TryGetValue(p.wb_id ?? p.id, out value))
                        throw new InvalidDataException("Snapshot " + vector + " has no value of parameter " + p.name);
                    numbers.Add(value.ToString("R", C));
                }
                foreach (string name in kept)
                {
                    Component component;
                    if (!components.TryGetValue(name, out component)) throw new InvalidDataException("Snapshot " + vector + " has no component " + name);
                    if (supportSize < 0) supportSize = component.Values.Count;
                    if (component.Values.Count != supportSize)
                        throw new InvalidDataException("Component " + name + " of " + vector + " has " + component.Values.Count + " values, not " + supportSize);
                    numbers.AddRange(component.Values.Select(v => v.ToString("R", C)));
                }
                lines.Add(string.Join(" ", numbers));
            }

            Directory.CreateDirectory(romPath);
            File.WriteAllLines(Path.Combine(romPath, "parameters.txt"), parameters.Select(p => string.Join("\t",
                p.id ?? p.wb_id, p.name, p.quantity ?? "", p.unit ?? "", p.min.ToString("R", C), p.max.ToString("R", C))));
            string snapshots = field + ".snapshots";
            File.WriteAllLines(Path.Combine(romPath, "fields.txt"), new[]
            {
                string.Join("\t", new[] { field, field, "", "", supportSize.ToString(C), snapshots }.Concat(kept))
            });
            File.WriteAllLines(Path.Combine(romPath, snapshots), lines);
            Console.WriteLine("reduce: {0} snapshots of {1} ({2} components, {3} values each), {4} parameters: {5}",
                vectors.Count, field, kept.Count, supportSize, parameters.Count, romPath);
            return 0;
        }

        /// <summary>The snapshot list (the snapshot API's cache): each snapshot's name and its input point.</summary>
        private static Dictionary<string, Dictionary<string, double>> ReadSnapshotList(string path)
        {
            var entries = new Dictionary<string, Dictionary<string, double>>();
            Dictionary<string, double> current = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] cells = line.Split('\t');
                if (cells.Length == 2 && cells[0] == "entry") entries[Path.GetFileName(cells[1])] = current = new Dictionary<string, double>();
                else if (cells.Length == 3 && cells[0] == "in" && current != null) current[cells[1]] = double.Parse(cells[2], C);
                else if (cells.Length == 3 && cells[0] == "out" && current != null) { }
                else throw new InvalidDataException("Bad snapshot list line: " + line);
            }
            return entries;
        }

        /// <summary>A snapshot (results) file: a "component" line (id, support, expected count), then entity values.</summary>
        private static List<Component> ReadSnapshot(string path)
        {
            var components = new List<Component>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] cells = line.Split('\t');
                if (cells.Length == 4 && cells[0] == "component")
                    components.Add(new Component { Id = cells[1], Support = cells[2], Expected = int.Parse(cells[3], C) });
                else if (cells.Length == 2 && components.Count > 0)
                    components[components.Count - 1].Values.Add(double.Parse(cells[1], C));
                else
                    throw new InvalidDataException("Bad snapshot line in " + path + ": " + line);
            }
            return components;
        }

        private static int VectorFileInfo(string path)
        {
            List<Component> components = ReadSnapshot(path);
            Console.WriteLine("{0}: {1} components", Path.GetFileName(path), components.Count);
            foreach (Component c in components)
                Console.WriteLine("{0}\tsupport {1}\t{2} of {3} values\tmin {4}\tmax {5}", c.Id, c.Support, c.Values.Count, c.Expected,
                    c.Values.Count > 0 ? c.Values.Min().ToString("R", C) : "-", c.Values.Count > 0 ? c.Values.Max().ToString("R", C) : "-");
            return 0;
        }
    }
}
