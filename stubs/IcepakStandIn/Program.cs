// Stand-in of the Icepak program (see README). Started by the add-in as
//   icepak -wb 1 -wb_port <port> -wb_clientIP <host>  "<project dir>" ["<model file>"]
// it opens a listener of its own, connects to the add-in's port and writes "<its port> <host>",
// then takes the add-in's connection and reads lines "TAG,message" (tags in any case). A project is a folder holding
// "model" (one block a line: name and power in W); the program answers:
//   REFRESH_INPUT[_PARAMETRIC],file  takes the blocks of the file into the model -> REFRESH_INPUT_DONE
//                                    (REFRESH_INPUT_CANCELED where the file is missing)
//   SAVE,...                         writes model, problem and <project>.ice.xml -> SAVE_DONE
//   ARCHIVE,...                      -> ARCHIVE
//   SOLVE[,arg]                      saves, writes job and launcher.txt (the batch command line), solves
//                                    (below; not with DO_NOT_START,...) -> "SOLUTION_DONE <project> <solution id>"
//                                    (the project's name both), or SOLUTION_ERROR with no blocks
//   STOP_ICEPAK                      -> SOLVE_CANCEL
//   ICEPAK_BUSY                      -> "ICEPAK_BUSY 0"
//   TITLE,"text"                     shows the title (printed)
//   CLOSE                            ends the program
// It sends LOADING_DONE once the project is loaded. Run as "icepak -batch [<project dir>]" it solves
// and exits (the current directory by default: the job's, where the solve manager runs it). A solve sums the blocks' power and writes <project>.cfd.cas (the blocks),
// <project>.cfd.dat (the temperature rise at 0.5 K/W each block), <project>.loadsummary,
// <project>.loads and <project>.uns_done in the project folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace IcepakStandIn
{
    public static class Program
    {
        private static string project;
        private static StreamWriter writer;

        public static int Main(string[] args)
        {
            List<string> rest = new List<string>();
            int port = 0;
            string host = "localhost";
            bool batch = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-wb") i++;
                else if (args[i] == "-wb_port") port = int.Parse(args[++i]);
                else if (args[i] == "-wb_clientIP") host = args[++i];
                else if (args[i] == "-batch") batch = true;
                else rest.Add(args[i].Trim('"'));
            }
            project = rest.Count > 0 ? rest[0] : Directory.GetCurrentDirectory();
            Directory.CreateDirectory(project);
            if (rest.Count > 1 && File.Exists(rest[1])) Import(rest[1]);
            if (batch) return Solve() ? 0 : 1;
            if (port == 0)
            {
                Console.Error.WriteLine("icepak: no -wb_port given");
                return 2;
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (TcpClient announce = new TcpClient(host, port))
            {
                StreamWriter first = new StreamWriter(announce.GetStream());
                first.WriteLine("{0} {1}", ((IPEndPoint)listener.LocalEndpoint).Port, "127.0.0.1");
                first.Flush();
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    listener.Stop();
                    StreamReader reader = new StreamReader(client.GetStream());
                    writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                    Send("LOADING_DONE");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int comma = line.IndexOf(',');
                        string tag = (comma < 0 ? line : line.Substring(0, comma)).ToUpperInvariant();
                        string message = comma < 0 ? "" : line.Substring(comma + 1);
                        if (tag == "CLOSE") break;
                        Answer(tag, message);
                    }
                }
            }
            return 0;
        }

        private static void Send(string line)
        {
            writer.WriteLine(line);
        }

        private static void Answer(string tag, string message)
        {
            switch (tag)
            {
                case "REFRESH_INPUT":
                case "REFRESH_INPUT_PARAMETRIC":
                    string file = message.Trim('"');
                    if (file.Length > 0 && !File.Exists(file))
                    {
                        Send("REFRESH_INPUT_CANCELED");
                        break;
                    }
                    if (file.Length > 0) Import(file);
                    Send("REFRESH_INPUT_DONE");
                    break;
                case "SAVE":
                    Save();
                    Send("SAVE_DONE");
                    break;
                case "ARCHIVE":
                    Send("ARCHIVE");
                    break;
                case "SOLVE":
                    // The job (its batch command line in launcher.txt, run in the job's folder: no folder named, so a
                    // project opened elsewhere solves its own) is written for every solve; DO_NOT_START leaves the run
                    // to the solution cell.
                    Save();
                    File.WriteAllText(Path.Combine(project, "job"), "solve " + Name + Environment.NewLine);
                    File.WriteAllText(Path.Combine(project, "launcher.txt"), "-batch" + Environment.NewLine);
                    if (message.StartsWith("DO_NOT_START") || Solve())
                        Send("SOLUTION_DONE " + Name + " " + Name);
                    else
                        Send("SOLUTION_ERROR");
                    break;
                case "STOP_ICEPAK":
                    Send("SOLVE_CANCEL");
                    break;
                case "ICEPAK_BUSY":
                    Send("ICEPAK_BUSY 0");
                    break;
                case "TITLE":
                    Console.WriteLine("Icepak - " + message.Trim('"'));
                    break;
                default:
                    Console.WriteLine("icepak: ignored " + tag);
                    break;
            }
        }

        private static string Name { get { return Path.GetFileName(project.TrimEnd('/', '\\')); } }

        private static string ModelFile { get { return Path.Combine(project, "model"); } }

        /// <summary>The blocks of the model: name and power.</summary>
        private static List<KeyValuePair<string, double>> Blocks()
        {
            if (!File.Exists(ModelFile)) return new List<KeyValuePair<string, double>>();
            return File.ReadAllLines(ModelFile).Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(p => p.Length == 2)
                .Select(p => new KeyValuePair<string, double>(p[0], double.Parse(p[1], CultureInfo.InvariantCulture))).ToList();
        }

        /// <summary>Adds the blocks of the file to the model; a block of the same name is replaced.</summary>
        private static void Import(string file)
        {
            Dictionary<string, double> blocks = Blocks().ToDictionary(b => b.Key, b => b.Value);
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2) blocks[parts[0]] = double.Parse(parts[1], CultureInfo.InvariantCulture);
            }
            File.WriteAllLines(ModelFile, blocks.Select(b => b.Key + " " + b.Value.ToString(CultureInfo.InvariantCulture)));
        }

        private static void Save()
        {
            List<KeyValuePair<string, double>> blocks = Blocks();
            File.WriteAllLines(ModelFile, blocks.Select(b => b.Key + " " + b.Value.ToString(CultureInfo.InvariantCulture)));
            File.WriteAllText(Path.Combine(project, "problem"), "blocks " + blocks.Count + Environment.NewLine);
            File.WriteAllText(Path.Combine(project, Name + ".ice.xml"),
                "<project name=\"" + Name + "\">" + string.Concat(blocks.Select(b => "<block name=\"" + b.Key + "\" power=\"" + b.Value.ToString(CultureInfo.InvariantCulture) + "\"/>")) + "</project>" + Environment.NewLine);
        }

        private static bool Solve()
        {
            List<KeyValuePair<string, double>> blocks = Blocks();
            if (blocks.Count == 0)
            {
                Console.Error.WriteLine("icepak: the model has no blocks");
                return false;
            }
            string stem = Path.Combine(project, Name);
            File.WriteAllLines(stem + ".cfd.cas", blocks.Select(b => b.Key));
            File.WriteAllLines(stem + ".cfd.dat", blocks.Select(b => b.Key + " " + (0.5 * b.Value).ToString(CultureInfo.InvariantCulture)));
            File.WriteAllText(stem + ".loadsummary", "total power " + blocks.Sum(b => b.Value).ToString(CultureInfo.InvariantCulture) + Environment.NewLine);
            File.WriteAllLines(stem + ".loads", blocks.Select(b => b.Key + " " + b.Value.ToString(CultureInfo.InvariantCulture)));
            File.WriteAllText(stem + ".uns_done", "");
            return true;
        }
    }
}
