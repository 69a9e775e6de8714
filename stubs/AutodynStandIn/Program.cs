// Stand-in of the AUTODYN editor/solver program (see README). The add-in starts it with "-i:<port>"
// (and "-f <model>") and it connects back over the IPC library; it answers the add-in's tagged
// messages the way the add-in's monitor expects: it opens, names and saves a plain-text model,
// "solves" it (progress, print and summary files) and exits. No physics is computed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Melviren.IPCBase;

namespace Melmedex.AutodynStandIn
{
    public static class Program
    {
        private static IIpcConnectionInterop link;
        private static string cwd = Environment.CurrentDirectory;
        private static string model;   // the model file, null for a new model not yet saved
        private static string name = "model";
        private static int cycles;

        public static int Main(string[] args)
        {
            string port = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("-i")) port = args[i].Substring(2).TrimStart(':');
                else if (args[i] == "-f" && i + 1 < args.Length) Open(args[++i]);
            }
            Console.WriteLine("autodyn stand-in started: " + string.Join(" ", args));
            if (port == null) return 0;
            link = Connect(Convert.ToInt32(port));
            Send("ADS", "Started");
            Send("AVS1", "");
            string tag = null, message = null;
            while (true)
            {
                try
                {
                    link.ReadStringTO(ref tag, ref message, 3600);
                }
                catch (IOException)
                {
                    return 0; // the add-in closed the link
                }
                Console.WriteLine("autodyn stand-in received [" + tag + "] " + message);
                if (!Answer(tag, message)) break;
            }
            link.Close();
            return 0;
        }

        /// <summary>The add-in listens only after it has started this program: retry for a while.</summary>
        private static IIpcConnectionInterop Connect(int port)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return ConnectionImpl.Connect(port);
                }
                catch (System.Net.Sockets.SocketException)
                {
                    if (attempt > 300) throw;
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>Sends a message; the add-in may already have closed its side (it does so right after asking the program to exit).</summary>
        private static void Send(string tag, string message)
        {
            try
            {
                link.SendString(tag, message);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Handles one message; false when the program is to exit.</summary>
        private static bool Answer(string tag, string message)
        {
            switch (tag)
            {
                case "CWD":
                    cwd = message;
                    break;
                case "OPF":
                case "LOAD":
                    // OPF pads the path with twenty zeros.
                    Open(tag == "OPF" && message.EndsWith(new string('0', 20)) ? message.Substring(0, message.Length - 20) : message);
                    Send("LOAD", "COMPLETE");
                    Send("MOD", "1");
                    break;
                case "NREP":
                    // New upstream data: the model is rebuilt from it and needs saving.
                    name = Path.GetFileNameWithoutExtension(message).ToLowerInvariant();
                    cycles = 0;
                    Send("MOD", "0");
                    Send("STAT", "eSolutionState-UpToDate");
                    break;
                case "NAME":
                    // {system name}{working directory}0000...; a system without a name keeps "model".
                    string[] parts = message.Split('{', '}');
                    if (parts.Length > 3)
                    {
                        if (parts[1] != "") name = parts[1];
                        cwd = parts[3];
                    }
                    break;
                case "AD:":
                    if (message == "Exit")
                    {
                        Send("Exit", "");
                        return false;
                    }
                    if (message == "NewModel")
                    {
                        model = null;
                        cycles = 0;
                        Send("MOD", "0");
                    }
                    break;
                case "SAVE":
                    Save();
                    Send("PROJ", "SAVECOMPLETE");
                    break;
                case "PROJ":
                    if (message == "RUNFROMZERO") Solve();
                    break;
            }
            return true;
        }

        private static void Open(string file)
        {
            model = file;
            name = Path.GetFileNameWithoutExtension(file);
            cycles = 0;
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
                if (line.StartsWith("cycles=")) cycles = Convert.ToInt32(line.Substring(7));
        }

        /// <summary>Writes the model; a new model is saved as &lt;name&gt;_0.ad in the working directory and announced.</summary>
        private static void Save()
        {
            bool isNew = model == null;
            if (isNew) model = Path.Combine(cwd, name + "_0.ad");
            File.WriteAllLines(model, new[] { "AUTODYN stand-in model", "name=" + name, "cycles=" + cycles });
            if (isNew) Send("NEWF", name);
            Send("MOD", "1");
        }

        /// <summary>Runs the model from cycle zero: reports progress, writes the print and summary files, registers them.</summary>
        private static void Solve()
        {
            List<string> print = new List<string>();
            for (cycles = 0; cycles <= 100; cycles += 25)
            {
                print.Add("cycle " + cycles);
                Send("PROG", cycles.ToString());
                Thread.Sleep(50);
            }
            cycles = 100;
            string baseName = Path.Combine(cwd, name);
            File.WriteAllLines(baseName + ".prt", print);
            File.WriteAllLines(baseName + ".sum", new[] { "model " + name, "cycles " + cycles, "normal termination" });
            Send("ADRF", baseName + ".prt");
            Send("ADRF", baseName + ".sum");
            Send("PROJ", "RUNCOMPLETE");
        }
    }
}
