// Stand-in of the external DesignModeler program: its model, kept in a plain text geometry file of its own.
// A file holds one statement a line ('#' starts a comment):
//   length <unit>                      the model's length unit (m, cm, mm, um, in, ft)
//   parameter <name> <value> [<unit>]  a named value; a unit of length or angle gives the parameter its quantity
//   box <name> <a> <b> <c>             a solid body, each edge a number or the name of a parameter
//   sheet <name> <a> <b>               a surface body
//   line <name> <a>                    a line body
//   source <path> [<plug-in>]          (in a model file) a CAD file the model attaches and takes bodies and parameters from
//   keygrid <step> ...                 the IC engine key-grid steps of the model's last decomposition (IcApi.ICKeyGridFunction)
// A CAD file attached to the model is read the same way; a STEP file gives one solid per MANIFOLD_SOLID_BREP entity,
// and an export to STEP writes one such entity a solid; an ASCII STL file gives one solid per "solid" block.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melmedex.DesignModelerStandIn
{
    public class Parameter
    {
        public string Name;
        public double Value;
        public string Unit = "";
        /// <summary>1 length, 2 angle, 0 none: the add-in's unit type codes.</summary>
        public int UnitType { get { return GeometryModel.LengthUnits.ContainsKey(Unit) ? 1 : GeometryModel.AngleUnits.ContainsKey(Unit) ? 2 : 0; } }
        public int UnitCode { get { return UnitType == 1 ? GeometryModel.LengthUnits[Unit] : UnitType == 2 ? GeometryModel.AngleUnits[Unit] : 0; } }
    }

    public class Body
    {
        public string Name, Kind;
        public string[] Edges;
        public string Source;
        /// <summary>Volume of a solid, area of a sheet, length of a line, from its edges' values.</summary>
        public double Measure;
    }

    public class Source
    {
        public string Path, PlugIn;
    }

    public class GeometryModel
    {
        public static readonly Dictionary<string, int> LengthUnits = new Dictionary<string, int> { { "m", 1 }, { "cm", 3 }, { "mm", 4 }, { "in", 6 }, { "ft", 7 }, { "um", 9 } };
        public static readonly Dictionary<string, int> AngleUnits = new Dictionary<string, int> { { "radian", 1 }, { "degree", 0 } };

        public string LengthUnit = "m";
        public readonly List<Parameter> Parameters = new List<Parameter>();
        public readonly List<Body> Bodies = new List<Body>();
        public readonly List<Source> Sources = new List<Source>();
        public readonly List<int> KeyGrid = new List<int>();

        /// <summary>Reads a model file (or an attached CAD file) into the model; the file's parameters and bodies are added.</summary>
        public void Read(string path, string fromSource)
        {
            if (Path.GetExtension(path).StartsWith(".st", StringComparison.OrdinalIgnoreCase) && File.ReadAllText(path).Contains("ISO-10303-21"))
            {
                foreach (Match m in Regex.Matches(File.ReadAllText(path), @"MANIFOLD_SOLID_BREP\s*\(\s*'([^']*)'"))
                    Bodies.Add(new Body { Name = m.Groups[1].Value.Length > 0 ? m.Groups[1].Value : "Solid" + (Bodies.Count + 1), Kind = "solid", Edges = new string[0], Source = fromSource });
                return;
            }
            if (Path.GetExtension(path).Equals(".stl", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string line in File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.StartsWith("solid")))
                    Bodies.Add(new Body { Name = line.Length > 6 ? line.Substring(6).Trim() : "Solid" + (Bodies.Count + 1), Kind = "solid", Edges = new string[0], Source = fromSource });
                return;
            }
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                switch (w[0])
                {
                    case "length":
                        LengthUnit = w[1];
                        break;
                    case "parameter":
                        if (Parameters.All(p => p.Name != w[1]))
                            Parameters.Add(new Parameter { Name = w[1], Value = double.Parse(w[2], CultureInfo.InvariantCulture), Unit = w.Length > 3 ? w[3] : "" });
                        break;
                    case "box":
                    case "sheet":
                    case "line":
                        Bodies.Add(new Body { Name = w[1], Kind = w[0] == "box" ? "solid" : w[0], Edges = w.Skip(2).ToArray(), Source = fromSource });
                        break;
                    case "source":
                        if (fromSource == null) Sources.Add(new Source { Path = w[1], PlugIn = w.Length > 2 ? w[2] : "" });
                        break;
                    case "keygrid":
                        if (fromSource == null) KeyGrid.AddRange(w.Skip(1).Select(int.Parse));
                        break;
                }
            }
        }

        /// <summary>Builds the bodies again: the model's own, then each attached file's, and measures them with the parameters' values.</summary>
        public void Generate()
        {
            Bodies.RemoveAll(b => b.Source != null);
            foreach (Source source in Sources.Where(s => File.Exists(s.Path)))
                Read(source.Path, source.Path);
            foreach (Body body in Bodies)
                body.Measure = body.Edges.Aggregate(1.0, (product, edge) => product * Value(edge));
        }

        private double Value(string edge)
        {
            double number;
            if (double.TryParse(edge, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
            Parameter parameter = Parameters.FirstOrDefault(p => p.Name == edge);
            if (parameter == null) throw new InvalidDataException("Unknown parameter '" + edge + "'.");
            return parameter.Value;
        }

        /// <summary>Writes the model file: its unit, sources, parameters and its own bodies.</summary>
        public void Write(string path)
        {
            var lines = new List<string> { "# DesignModeler stand-in model", "length " + LengthUnit };
            lines.AddRange(Sources.Select(s => "source " + s.Path + (string.IsNullOrEmpty(s.PlugIn) ? "" : " " + s.PlugIn)));
            lines.AddRange(Parameters.Select(p => "parameter " + p.Name + " " + p.Value.ToString("R", CultureInfo.InvariantCulture) + (p.Unit.Length > 0 ? " " + p.Unit : "")));
            lines.AddRange(Bodies.Where(b => b.Source == null).Select(b => (b.Kind == "solid" ? "box" : b.Kind) + " " + b.Name + " " + string.Join(" ", b.Edges)));
            if (KeyGrid.Count > 0) lines.Add("keygrid " + string.Join(" ", KeyGrid));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, lines);
        }

        /// <summary>Writes the generated bodies as the geometry handed downstream: one line a body with its measure; a STEP
        /// file (.stp, .step) holds one MANIFOLD_SOLID_BREP entity a solid, without its shape.</summary>
        public void Export(string path)
        {
            if (Regex.IsMatch(path, @"\.st(e)?p$", RegexOptions.IgnoreCase))
            {
                var step = new List<string> { "ISO-10303-21;", "HEADER;", "FILE_NAME('" + Path.GetFileName(path) + "');", "ENDSEC;", "DATA;" };
                step.AddRange(Bodies.Where(b => b.Kind == "solid").Select((b, i) => "#" + (i + 1) + "=MANIFOLD_SOLID_BREP('" + b.Name + "',$);"));
                step.AddRange(new[] { "ENDSEC;", "END-ISO-10303-21;" });
                File.WriteAllLines(path, step);
                return;
            }
            var lines = new List<string> { "# DesignModeler stand-in geometry", "length " + LengthUnit };
            lines.AddRange(Bodies.Select(b => "body " + b.Name + " " + b.Kind + " " + b.Measure.ToString("R", CultureInfo.InvariantCulture)));
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, lines);
        }

        public void Clear()
        {
            Parameters.Clear();
            Bodies.Clear();
            Sources.Clear();
            KeyGrid.Clear();
        }
    }
}
