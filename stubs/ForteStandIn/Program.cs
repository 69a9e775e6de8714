// Stand-in of the FORTE program (see README): a plain session that the Forte add-in drives over its port. It keeps a
// project (the mesh and the commands it was given), saves it as text, and runs a simulation as marker files only; it
// computes nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace ForteStandIn
{
    public static class Program
    {
        private static string projectPath = "";
        private static readonly List<string> journal = new List<string>();
        private static volatile bool exiting;

        /// <summary>forte.sh AMG|SMG "-DLoadProject=file"|"-DLoadReplay=file" "-DFORTE_SETUP_PORT=n"|"-DFORTE_SMG_PORT=n"</summary>
        public static int Main(string[] args)
        {
            int port = 0;
            foreach (string raw in args)
            {
                string arg = raw.Trim('"');
                if (arg.StartsWith("-DLoadProject=")) Load(arg.Substring("-DLoadProject=".Length));
                else if (arg.StartsWith("-DLoadReplay=")) Replay(arg.Substring("-DLoadReplay=".Length));
                else if (arg.StartsWith("-DFORTE_SETUP_PORT=") || arg.StartsWith("-DFORTE_SMG_PORT="))
                    port = int.Parse(arg.Substring(arg.IndexOf('=') + 1));
            }
            if (port == 0)
            {
                Console.Error.WriteLine("forte: no FORTE_SETUP_PORT or FORTE_SMG_PORT given");
                return 2;
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            while (!exiting)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true })
                {
                    string line = reader.ReadLine();
                    if (line == null) continue;
                    writer.WriteLine(Run(line));
                    writer.WriteLine();
                }
            }
            listener.Stop();
            return 0;
        }

        /// <summary>Runs one command line; the answer is an XML document.</summary>
        public static string Run(string line)
        {
            string name = line.Trim().Split(' ')[0];
            var args = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(line, "(\\w+)=\"([^\"]*)\""))
                args[m.Groups[1].Value] = m.Groups[2].Value;
            string file;
            args.TryGetValue("file", out file);
            switch (name)
            {
                case "about":
                    return "<about><name value=\"project\"/><value><path value=\"" + SecurityElement.Escape(projectPath) + "\"/></value></about>";
                case "save":
                case "save_as":
                    if (!string.IsNullOrEmpty(file)) projectPath = file;
                    if (string.IsNullOrEmpty(projectPath)) return Error("save: the session has no project file");
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(projectPath)));
                    File.WriteAllLines(projectPath, journal);
                    return Ok();
                case "exit":
                    exiting = true;
                    return Ok();
                case "load_replay":
                    Replay(file);
                    return Ok();
                case "prepare_run":
                    Directory.CreateDirectory(RunFolder(file, args));
                    journal.Add(line);
                    return Ok();
                case "submit_run":
                    string folder = RunFolder(file, args);
                    Directory.CreateDirectory(folder);
                    foreach (string marker in new[] { "COMPLETE", "STOPPED", "STOP" })
                        File.Delete(Path.Combine(folder, marker));
                    File.WriteAllText(Path.Combine(folder, "RUNNING"), "");
                    new Thread(() => Simulate(folder)) { IsBackground = false }.Start();
                    return Ok();
                default:
                    journal.Add(line);
                    return Ok();
            }
        }

        private static string Ok() { return "<response status=\"ok\"/>"; }

        private static string Error(string message) { return "<response status=\"error\" message=\"" + SecurityElement.Escape(message) + "\"/>"; }

        /// <summary>A run's folder: the project's analysis folder (its name with .analysis) and the run's name.</summary>
        private static string RunFolder(string projectFile, Dictionary<string, string> args)
        {
            string run;
            if (!args.TryGetValue("run", out run)) run = "Nominal";
            return Path.Combine(Path.ChangeExtension(projectFile, ".analysis"), run);
        }

        /// <summary>The run takes a few steps; a STOP file in its folder ends it as STOPPED, else it ends COMPLETE.</summary>
        private static void Simulate(string folder)
        {
            // The run is always three steps one second apart, whatever the project or run settings
            // hold, unlike the solver, whose run time follows the case it computes.
            for (int step = 1; step <= 3; step++)
            {
                Thread.Sleep(1000);
                File.AppendAllText(Path.Combine(folder, "run.log"), "step " + step + "\n");
                if (File.Exists(Path.Combine(folder, "STOP")))
                {
                    File.WriteAllText(Path.Combine(folder, "STOPPED"), "");
                    File.Delete(Path.Combine(folder, "RUNNING"));
                    return;
                }
            }
            File.WriteAllText(Path.Combine(folder, "COMPLETE"), "");
            File.Delete(Path.Combine(folder, "RUNNING"));
        }

        private static void Load(string file)
        {
            projectPath = file;
            if (File.Exists(file)) journal.AddRange(File.ReadAllLines(file));
        }

        /// <summary>A replay file holds command lines; each runs as if sent on the port.</summary>
        private static void Replay(string file)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
                if (line.Trim().Length > 0) Run(line);
        }
    }
}
