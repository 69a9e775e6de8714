// Stand-in of the ICEM CFD mesher program (see README). The add-in starts it on a cell's project
// ("-dir <directory> -project <name>"): with "-port N" it listens on the loopback port for the
// add-in and answers each Tcl command line with one line; with "-batch <commands>" it runs the
// commands and prints the result; with "-script <file>" (and "-update") it takes up an upstream
// geometry (and meshes it) and exits with the status code of what it did.
// It keeps a plain-text project: <name>.prj (settings "key value"), <name>.tin (geometry, one
// "surface <name> <width> <height>" rectangle a line), <name>.par (parameters "input|output <name>
// <value>"), and writes meshes: <name>.uns and one file a solver (.msh, .poly, .inp, .grd), each
// counting the quadrilaterals of edge "mesh_size" (a parameter, 1 by default) the surfaces take.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Melmedex.IcemcfdStandIn
{
    public static class Program
    {
        private static string dir = Environment.CurrentDirectory;
        private static string project = "project";
        private static readonly Dictionary<string, KeyValuePair<string, double>> parameters = new Dictionary<string, KeyValuePair<string, double>>();
        private static List<string> solvers = new List<string>();
        private static bool exiting;

        public static int Main(string[] args)
        {
            int port = 0;
            string batch = null, script = null, properties = null;
            bool update = false;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : "";
                switch (args[i])
                {
                    case "-dir": dir = value; i++; break;
                    case "-project": project = value; i++; break;
                    case "-port": port = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                    case "-batch": batch = value; i++; break;
                    case "-script": script = value; i++; break;
                    case "-properties": properties = value; i++; break;
                    case "-parameters": SetParameters("input", Words(value)); i++; break;
                    case "-solvers": solvers = Words(Words(value).FirstOrDefault() ?? "").ToList(); i++; break;
                    case "-update": update = true; break;
                }
            }
            ReadParameters();
            if (properties != null) Run("ic_wb2_update_properties " + properties);
            if (port > 0) return Serve(port);
            if (batch != null)
            {
                try
                {
                    Console.WriteLine(Run(batch));
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                    return 1;
                }
            }
            // A batch refresh (2) or update (3) of the upstream geometry; 0 when there is nothing to take up.
            if (script != null && !File.Exists(script)) return 0;
            Refresh(script);
            if (!update) return 2;
            Mesh();
            return 3;
        }

        /// <summary>Listens for the add-in and answers its command lines until it exits or goes.</summary>
        private static int Serve(int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            // The port stays taken while the session runs: no other mesher is started on it, and the add-in
            // knows the session runs.
            using (TcpClient client = listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            {
                Stream stream = client.GetStream();
                string line;
                while (!exiting && (line = reader.ReadLine()) != null)
                {
                    string reply;
                    try
                    {
                        reply = Run(line);
                    }
                    catch (Exception e)
                    {
                        reply = "error: " + e.Message;
                    }
                    byte[] data = Encoding.ASCII.GetBytes(reply + "\n");
                    // Leaving: the port is given up before the answer goes.
                    if (exiting) listener.Stop();
                    stream.Write(data, 0, data.Length);
                }
            }
            listener.Stop();
            return 0;
        }

        private static string PathOf(string extension) { return Path.Combine(dir, project + "." + extension); }

        /// <summary>Runs a Tcl script: commands at line ends and ';', each word with its [command] substitutions.</summary>
        private static string Run(string script)
        {
            string result = "";
            foreach (string command in Split(script, c => c == '\n' || c == ';'))
            {
                // Every word is substituted here, braced words too, and a command starting with #
                // runs like any other command; $ variables are left as text. In Tcl, braces keep
                // [command] text literal, # at the start of a command begins a comment, and $
                // substitutes a variable.
                List<string> words = Words(command).Select(Substitute).ToList();
                if (words.Count > 0) result = Execute(words);
            }
            return result;
        }

        private static string Substitute(string word)
        {
            var text = new StringBuilder();
            for (int i = 0; i < word.Length; i++)
            {
                if (word[i] != '[')
                {
                    text.Append(word[i]);
                    continue;
                }
                int depth = 0, end = i;
                for (; end < word.Length; end++)
                {
                    if (word[end] == '[') depth++;
                    else if (word[end] == ']' && --depth == 0) break;
                }
                text.Append(Run(word.Substring(i + 1, end - i - 1)));
                i = end;
            }
            return text.ToString();
        }

        /// <summary>Splits at the separators outside quotes, braces and brackets.</summary>
        private static IEnumerable<string> Split(string text, Func<char, bool> separator)
        {
            var part = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            foreach (char c in text)
            {
                // Here a double quote toggles quoting even inside braces, and a backslash escapes
                // nothing. In Tcl, a double quote inside braces is a plain character, and a
                // backslash outside braces escapes the character after it.
                if (c == '"') quoted = !quoted;
                else if (!quoted && (c == '{' || c == '[')) depth++;
                else if (!quoted && (c == '}' || c == ']')) depth--;
                if (separator(c) && !quoted && depth == 0)
                {
                    yield return part.ToString();
                    part.Clear();
                }
                else part.Append(c);
            }
            yield return part.ToString();
        }

        /// <summary>The words of a command; quotes and the outer braces of a word go.</summary>
        private static IEnumerable<string> Words(string command)
        {
            foreach (string word in Split(command.Trim(), char.IsWhiteSpace))
            {
                if (word.Length == 0) continue;
                if (word.Length >= 2 && ((word[0] == '"' && word[word.Length - 1] == '"') || (word[0] == '{' && word[word.Length - 1] == '}')))
                    yield return word.Substring(1, word.Length - 2);
                else yield return word;
            }
        }

        private static string Arg(List<string> words, int index) { return index < words.Count ? words[index] : ""; }

        private static string Execute(List<string> words)
        {
            switch (words[0])
            {
                case "ic_wb2_init_files_done":
                    if (!File.Exists(PathOf("prj"))) WriteProject(new Dictionary<string, string>());
                    return "1";
                case "ic_wb2_update_global_properties":
                    SetParameters("input", words.Skip(1));
                    WriteParameters();
                    return "1";
                case "ic_wb2_update_properties":
                    Dictionary<string, string> settings = ReadProject();
                    for (int i = 1; i + 1 < words.Count; i += 2) settings[words[i]] = words[i + 1];
                    WriteProject(settings);
                    return "1";
                case "ic_wb2":
                    Refresh(Arg(words, 1));
                    SetSolvers(words);
                    return "1";
                case "ic_wb2_update":
                    Refresh(Arg(words, 1));
                    SetSolvers(words);
                    Mesh();
                    return "3";
                case "ic_delete_elements":
                    foreach (string extension in new[] { "uns", "msh", "poly", "inp", "grd" }) File.Delete(PathOf(extension));
                    return "1";
                case "ic_get_global":
                    return Arg(words, 1) == "file_name" && Arg(words, 2) == "domain" ? PathOf("uns").Replace('\\', '/') : "";
                case "ic_save_unstruct":
                    File.WriteAllText(Arg(words, 1), "elements 0\n");
                    return "1";
                case "ic_geo_srf_area":
                    return Surfaces().Sum(s => s.Value[0] * s.Value[1]).ToString(CultureInfo.InvariantCulture);
                case "ic_wb2_set_parameter":
                    SetParameters(Arg(words, 1), new[] { Arg(words, 2), Arg(words, 3) });
                    WriteParameters();
                    return Arg(words, 3);
                case "ic_wb2_delete_parameter":
                    parameters.Remove(Arg(words, 2));
                    WriteParameters();
                    return "1";
                case "ic_wb2_replay":
                    return Run(File.ReadAllText(Arg(words, 1)));
                case "ic_wb2_exit_icemcfd":
                case "ic_exit_icemcfd":
                    exiting = true;
                    if (words[0] == "ic_exit_icemcfd" || Arg(words, 1) != "1") return "0";
                    WriteParameters();
                    // Updated (3) when the mesh is newer than the geometry, else modified (1).
                    return File.Exists(PathOf("uns")) && File.GetLastWriteTimeUtc(PathOf("uns")) >= File.GetLastWriteTimeUtc(PathOf("tin")) ? "3" : "1";
                case "ic_mess":
                    Console.WriteLine(Arg(words, 1));
                    return "";
                case "ic_chdir":
                case "ic_wb2_cur_dir":
                case "ic_wb2_set_refresh_status":
                case "ic_wb2_set_update_data_status":
                case "ic_wb2_set_solver_status":
                    return "1";
                default:
                    throw new InvalidOperationException("invalid command name \"" + words[0] + "\"");
            }
        }

        private static void SetSolvers(List<string> words)
        {
            if (words.Count > 2) solvers = Words(words[words.Count - 1]).ToList();
        }

        /// <summary>Takes up the upstream geometry file as the project's geometry.</summary>
        private static void Refresh(string script)
        {
            Dictionary<string, string> settings = ReadProject();
            if (!string.IsNullOrEmpty(script))
            {
                File.Copy(script, PathOf("tin"), true);
                settings["geometry"] = project + ".tin";
            }
            WriteProject(settings);
        }

        /// <summary>Meshes each surface with quadrilaterals of edge mesh_size; writes the native mesh and one a solver.</summary>
        private static void Mesh()
        {
            KeyValuePair<string, double> size;
            double edge = parameters.TryGetValue("mesh_size", out size) ? size.Value : 1.0;
            var mesh = new StringBuilder();
            long total = 0;
            foreach (var surface in Surfaces())
            {
                long elements = (long)(Math.Ceiling(surface.Value[0] / edge) * Math.Ceiling(surface.Value[1] / edge));
                mesh.AppendFormat(CultureInfo.InvariantCulture, "surface {0} elements {1}\n", surface.Key, elements);
                total += elements;
            }
            mesh.AppendFormat(CultureInfo.InvariantCulture, "elements {0}\n", total);
            File.WriteAllText(PathOf("uns"), mesh.ToString());
            Dictionary<string, string> settings = ReadProject();
            foreach (string solver in solvers)
            {
                string extension = solver == "fluent" ? "msh" : solver == "polyflow" ? "poly" : solver == "melmedex" ? "inp" : solver == "fensap" ? "grd" : "uns";
                File.WriteAllText(PathOf(extension), "solver " + solver + "\ndimension " + (settings.ContainsKey("dimension") ? settings["dimension"] : "3")
                    + "\nscale " + (settings.ContainsKey("scale") ? settings["scale"] : "1") + "\n" + mesh);
            }
            SetParameters("output", new[] { "elements", total.ToString(CultureInfo.InvariantCulture) });
            WriteParameters();
        }

        private static IEnumerable<KeyValuePair<string, double[]>> Surfaces()
        {
            if (!File.Exists(PathOf("tin"))) yield break;
            foreach (string line in File.ReadAllLines(PathOf("tin")))
            {
                string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 4 && p[0] == "surface")
                    yield return new KeyValuePair<string, double[]>(p[1], new[] { double.Parse(p[2], CultureInfo.InvariantCulture), double.Parse(p[3], CultureInfo.InvariantCulture) });
            }
        }

        private static Dictionary<string, string> ReadProject()
        {
            var settings = new Dictionary<string, string>();
            if (File.Exists(PathOf("prj")))
                foreach (string line in File.ReadAllLines(PathOf("prj")))
                {
                    string[] p = line.Split(new[] { ' ' }, 2);
                    if (p.Length == 2) settings[p[0]] = p[1];
                }
            return settings;
        }

        private static void WriteProject(Dictionary<string, string> settings)
        {
            Directory.CreateDirectory(dir);
            if (!settings.ContainsKey("dimension")) settings["dimension"] = "3";
            if (!settings.ContainsKey("scale")) settings["scale"] = "1";
            File.WriteAllLines(PathOf("prj"), settings.Select(s => s.Key + " " + s.Value));
        }

        /// <summary>Name value pairs, as a Tcl list gives them.</summary>
        private static void SetParameters(string usage, IEnumerable<string> pairs)
        {
            string[] items = pairs.ToArray();
            for (int i = 0; i + 1 < items.Length; i += 2)
                parameters[items[i]] = new KeyValuePair<string, double>(usage == "in" ? "input" : usage, double.Parse(items[i + 1], CultureInfo.InvariantCulture));
        }

        private static void ReadParameters()
        {
            if (!File.Exists(PathOf("par"))) return;
            foreach (string line in File.ReadAllLines(PathOf("par")))
            {
                string[] p = line.Split(' ');
                if (p.Length == 3 && !parameters.ContainsKey(p[1])) SetParameters(p[0], new[] { p[1], p[2] });
            }
        }

        private static void WriteParameters()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllLines(PathOf("par"), parameters.Select(p => p.Value.Key + " " + p.Key + " " + p.Value.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
