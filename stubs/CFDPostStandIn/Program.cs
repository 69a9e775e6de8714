// Stand-in of the external results post-processor (a renderer, not rebuilt). Started as
// cfx5post -control-port <port> [-nogui] ..., it connects back to the add-in on 127.0.0.1:<port> and speaks
// its CUE protocol: each message is "cueDataKey", a 4-byte code, a 4-byte big-endian length and UTF-8 data.
// It says REDY with its process id, then answers each command with DONE (empty on success, else the error
// text). It holds no licence (ACLE): CCL sent as "Parse CCL" is refused; CCL sent as "Parse CCL no ACLE" is
// kept: the results loaded (">wbload filename=..., id=..., case=..."), unloaded (">wbunload id=..."), the state
// read (">readstate filename=...") or saved (">savestate filename=...", written as the CCL and loads it holds)
// and the other CCL objects it was given. It also keeps the file map (XFMP) and its file dialogs' folders
// (FDPD, FDOD, FDSD). QUIT ends it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using static CueStandIn.CueFrames;

namespace CFDPostStandIn
{
    public static class Program
    {
        // What it was told: results by id, the state file read, the file map and the CCL objects.
        private static readonly SortedDictionary<string, string> loaded = new SortedDictionary<string, string>();
        private static readonly List<string> objects = new List<string>();
        private static readonly Dictionary<string, string> directories = new Dictionary<string, string>();
        private static string fileMap = "";
        private static string state;

        public static int Main(string[] args)
        {
            int i = Array.IndexOf(args, "-control-port");
            if (i < 0 || i + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: cfx5post -control-port <port> [-nogui]");
                return 2;
            }
            using (TcpClient client = new TcpClient("127.0.0.1", int.Parse(args[i + 1])))
            {
                NetworkStream stream = client.GetStream();
                Write(stream, "REDY", "GUI PID = " + System.Diagnostics.Process.GetCurrentProcess().Id);
                while (true)
                {
                    string code, data;
                    if (!Read(stream, out code, out data))
                        return 0;
                    if (code == "QUIT")
                    {
                        Write(stream, "DONE", "");
                        return 0;
                    }
                    Write(stream, "DONE", Answer(code, data));
                }
            }
        }

        /// <summary>Does what the command asks; returns the error text, empty on success.</summary>
        private static string Answer(string code, string data)
        {
            switch (code)
            {
                case "PTSK":
                    int comma = data.IndexOf(',');
                    string task = comma < 0 ? data : data.Substring(0, comma);
                    string ccl = comma < 0 ? "" : data.Substring(comma + 1);
                    if (task == "Parse CCL")
                        return "ERROR: no licence (ACLE) is available to the post-processor; the CCL was not processed.";
                    if (task == "Parse CCL no ACLE")
                        return ParseCCL(ccl);
                    return "ERROR: unknown task '" + task + "'.";
                case "XFMP":
                    fileMap = data;
                    return "";
                case "FDPD":
                case "FDOD":
                case "FDSD":
                    // The project, open and save folders of its file dialogs.
                    directories[code] = data;
                    return "";
                case "RELA":
                case "SBLK":
                case "EBLK":
                case "WTTL":
                    return "";
                default:
                    return "ERROR: unknown command '" + code + "'.";
            }
        }

        private static string ParseCCL(string ccl)
        {
            StringBuilder block = new StringBuilder();
            foreach (string raw in ccl.Split('\n'))
            {
                string line = raw.Trim();
                if (!line.StartsWith(">"))
                {
                    // CCL object definitions and "!" lines are kept as they are.
                    if (line.Length > 0) block.AppendLine(line);
                    continue;
                }
                Dictionary<string, string> arguments = new Dictionary<string, string>();
                string action = line.Substring(1).Trim();
                int space = action.IndexOf(' ');
                if (space > 0)
                {
                    foreach (string pair in action.Substring(space + 1).Split(','))
                    {
                        int eq = pair.IndexOf('=');
                        if (eq > 0) arguments[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
                    }
                    action = action.Substring(0, space);
                }
                string error = Action(action, arguments);
                if (error.Length > 0) return error;
            }
            if (block.Length > 0) objects.Add(block.ToString());
            return "";
        }

        private static string Action(string action, Dictionary<string, string> arguments)
        {
            string value;
            switch (action)
            {
                case "wbload":
                    if (!arguments.TryGetValue("filename", out value) || !File.Exists(value))
                        return "ERROR: results file '" + value + "' not found.";
                    loaded[arguments.ContainsKey("id") ? arguments["id"] : value] = value;
                    return "";
                case "wbunload":
                    if (!arguments.TryGetValue("id", out value) || !loaded.Remove(value))
                        return "ERROR: no results loaded as '" + value + "'.";
                    return "";
                case "readstate":
                    if (!arguments.TryGetValue("filename", out value) || !File.Exists(value))
                        return "ERROR: state file '" + value + "' not found.";
                    state = value;
                    foreach (string line in File.ReadAllLines(value).Where(l => l.StartsWith("# loaded ")))
                    {
                        string[] parts = line.Substring(9).Split(new[] { '=' }, 2);
                        if (parts.Length == 2) loaded[parts[0]] = parts[1];
                    }
                    return "";
                case "savestate":
                    if (!arguments.TryGetValue("filename", out value))
                        return "ERROR: savestate needs a filename.";
                    using (StreamWriter writer = new StreamWriter(value))
                    {
                        foreach (KeyValuePair<string, string> results in loaded) writer.WriteLine("# loaded " + results.Key + "=" + results.Value);
                        foreach (string block in objects) writer.Write(block);
                    }
                    state = value;
                    return "";
                case "close":
                    loaded.Clear();
                    objects.Clear();
                    state = null;
                    return "";
                default:
                    return "ERROR: unknown action '" + action + "'.";
            }
        }
    }
}
