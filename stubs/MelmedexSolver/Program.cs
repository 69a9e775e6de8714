// Stand-in of the MELMEDEX solver program (melmedex<ver>) and of its nlhist<ver> tool, see README.
// Started by part 003 (Connection.StartMELMEDEX) through the launcher scripts in melmedex/bin.
// Server mode (-cli host -ser port): connects back to the add-in, sends "<port> <host>", accepts the
// add-in's connection on that port and runs its command lines. Batch mode (-b -i in -o out) runs the
// input file. Commands run through the small command interpreter in Apdl.cs; every command line is
// recorded in <jobname>.log in the working directory. "--nlhist" prints the solution history files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Melmedex.Stubs.Solver
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = ParseOptions(args);
            if (options.ContainsKey("--nlhist"))
            {
                return PrintHistory();
            }

            string jobName = Option(options, "-j", "file");
            using (var log = new StreamWriter(jobName + ".log", true))
            {
                log.AutoFlush = true;
                if (options.ContainsKey("-b"))
                {
                    using (var output = new StreamWriter(Option(options, "-o", jobName + ".out")))
                    {
                        var apdl = new Apdl(output, log, false);
                        apdl.RunFile(Option(options, "-i", null));
                        return apdl.Failed ? 1 : 0;
                    }
                }
                return Serve(Option(options, "-cli", "localhost"), int.Parse(Option(options, "-ser", "0")),
                             new Apdl(Console.Out, log, true));
            }
        }

        private static int Serve(string host, int port, Apdl apdl)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var back = new TcpClient(host, port))
            using (var backWriter = new StreamWriter(back.GetStream()))
            {
                backWriter.WriteLine("{0} localhost", ((IPEndPoint)listener.LocalEndpoint).Port);
                backWriter.Flush();
                using (var client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.StartsWith("melviren_sendcommand ", StringComparison.Ordinal))
                        {
                            apdl.Run(line.Substring("melviren_sendcommand ".Length));
                        }
                        else if (line.Trim() == "::MelvirenServer::serverExit")
                        {
                            break;
                        }
                        else
                        {
                            // Tcl lines for the solver's own window (title bar) are only recorded.
                            apdl.Log.WriteLine("! " + line);
                        }
                    }
                }
            }
            listener.Stop();
            return 0;
        }

        private static int PrintHistory()
        {
            string[] files = Directory.GetFiles(".", "*.nlh");
            if (files.Length == 0)
            {
                Console.WriteLine("nlhist: no solution history (*.nlh) in " + Directory.GetCurrentDirectory());
                return 1;
            }
            foreach (string file in files)
            {
                Console.WriteLine(File.ReadAllText(file));
            }
            return 0;
        }

        private static Dictionary<string, string> ParseOptions(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (!args[i].StartsWith("-", StringComparison.Ordinal))
                {
                    continue;
                }
                bool hasValue = i + 1 < args.Length && !args[i + 1].StartsWith("-", StringComparison.Ordinal);
                options[args[i]] = hasValue ? args[++i].Trim('"') : string.Empty;
            }
            return options;
        }

        private static string Option(Dictionary<string, string> options, string name, string fallback)
        {
            string value;
            return options.TryGetValue(name, out value) && value.Length > 0 ? value : fallback;
        }
    }
}
