// Stand-in of the Fluent solver program (see README). It is launched as
//   fluent --albion --run [--working_dir "dir"] --fluent_options " -cmd-port:<port>:<host> ... -workbench-session "
// connects back to the add-in's listener twice (command socket, then message socket), announces its
// process id and readiness, then reads Scheme expressions from the command socket and answers each
// with <reply>#t</reply> or <reply>#f</reply>. Every expression it gets is written to its transcript
// (Solution.trn in its working directory, announced once as a <file> message) and handed back as a
// <journal> line. It knows the workbench expressions the add-in sends: (cx-lock-ui #t|#f),
// (err-protect (wb-set-in-batch-mode #t)), (wb-try-release-acle), (wb-get-acle), (cx-set-app-title "t") and (exit); and the
// solver's own: (load "file.scm"), (read-case "f.cas"), (read-case-data "f.cas") (with f.dat beside it),
// (read-data "f.dat"), (write-case-data "f.cas") and (iterate n). A case or data file is a text file of
// "key value" lines (a data file holds its iteration count and last residuals). It holds no licence, so
// (wb-get-acle) is always refused, and so is (iterate n), which needs one: Iterate, which writes the
// residual history to the transcript, runs only behind that check. Any other expression is refused as unknown.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Security;
using System.Text;

namespace FluentStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string all = string.Join(" ", args);
            int at = all.IndexOf("-cmd-port:", StringComparison.Ordinal);
            if (at < 0)
            {
                // Not asked to connect (edit or dry run without a session): nothing to do.
                Console.WriteLine("fluent stand-in: no -cmd-port given");
                return 0;
            }
            string[] address = all.Substring(at + "-cmd-port:".Length).Split(' ')[0].Split(':');
            int port = int.Parse(address[0]);
            string host = address[1];
            using (TcpClient command = new TcpClient(host, port))
            using (TcpClient messages = new TcpClient(host, port))
            {
                NetworkStream stream = command.GetStream();
                Send(stream, "<pid>" + Process.GetCurrentProcess().Id + "</pid><ready>#t</ready>");
                string transcript = Path.Combine(Directory.GetCurrentDirectory(), "Solution.trn");
                File.WriteAllText(transcript, "");
                Send(stream, "<file><path>" + SecurityElement.Escape(transcript) + "</path></file>");
                string expression;
                while ((expression = ReadExpression(stream)) != null)
                {
                    File.AppendAllText(transcript, expression + "\n");
                    if (expression == "(exit)")
                    {
                        Send(stream, "<exit/>");
                        break;
                    }
                    Send(stream, "<journal>" + SecurityElement.Escape(expression) + "</journal>");
                    Send(stream, "<reply>" + Answer(expression, transcript) + "</reply>");
                }
            }
            return 0;
        }

        /// <summary>The residuals the solver reports, in the transcript's order.</summary>
        public static readonly string[] Residuals = { "continuity", "x-velocity", "y-velocity", "z-velocity", "energy" };

        /// <summary>Whether the solver holds a licence; the stand-in never gets one.</summary>
        private static bool licensed;

        /// <summary>The case the solver has read, and the iterations of its data.</summary>
        private static string caseFile;
        private static int iterations;

        private static string Answer(string expression, string transcript)
        {
            switch (expression)
            {
                case "(cx-lock-ui #t)":
                case "(cx-lock-ui #f)":
                case "(err-protect (wb-set-in-batch-mode #t))":
                case "(wb-try-release-acle)":
                    return "#t";
            }
            string[] call = expression.Trim('(', ')').Split(new[] { ' ' }, 2);
            string argument = call.Length > 1 ? call[1].Trim().Trim('"') : "";
            switch (call[0])
            {
                case "load":
                    return File.Exists(argument) ? "#t" : "#f";
                case "cx-set-app-title":
                    return "#t";
                case "read-case":
                    return ReadCase(argument, null) ? "#t" : "#f";
                case "read-case-data":
                    return ReadCase(argument, DataFileOf(argument)) ? "#t" : "#f";
                case "read-data":
                    return caseFile != null && ReadData(argument) ? "#t" : "#f";
                case "write-case-data":
                    if (caseFile == null) return "#f";
                    WriteCaseData(argument, DataFileOf(argument));
                    return "#t";
                case "iterate":
                    int count;
                    if (caseFile == null || !int.TryParse(argument, out count)) return "#f";
                    if (!licensed)
                    {
                        File.AppendAllText(transcript, "Error: no licence is available to iterate.\n");
                        return "#f";
                    }
                    iterations = Iterate(transcript, iterations, count);
                    return "#t";
                default:
                    return "#f";
            }
        }

        public static string DataFileOf(string casePath)
        {
            int at = casePath.LastIndexOf(".cas", StringComparison.OrdinalIgnoreCase);
            return at < 0 ? casePath + ".dat" : casePath.Substring(0, at) + ".dat" + casePath.Substring(at + 4);
        }

        private static bool ReadCase(string path, string dataPath)
        {
            if (!File.Exists(path) || (dataPath != null && !File.Exists(dataPath))) return false;
            caseFile = path;
            iterations = 0;
            return dataPath == null || ReadData(dataPath);
        }

        /// <summary>A data file's iteration count ("iterations n").</summary>
        private static bool ReadData(string path)
        {
            if (!File.Exists(path)) return false;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] words = line.Split(' ');
                if (words.Length == 2 && words[0] == "iterations") return int.TryParse(words[1], out iterations);
            }
            return false;
        }

        private static void WriteCaseData(string path, string dataPath)
        {
            if (!string.Equals(Path.GetFullPath(path), Path.GetFullPath(caseFile))) File.Copy(caseFile, path, true);
            File.WriteAllText(dataPath, "iterations " + iterations + "\n");
        }

        /// <summary>
        /// Iterates count times from iteration start: appends the residual history to the transcript (a heading
        /// "iter continuity ..." and one line an iteration, each residual falling by a tenth an iteration) and
        /// gives the last iteration.
        /// </summary>
        public static int Iterate(string transcript, int start, int count)
        {
            StringBuilder text = new StringBuilder();
            text.Append("  iter  " + string.Join("  ", Residuals) + "\n");
            for (int i = start + 1; i <= start + count; i++)
            {
                text.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,6}", i));
                for (int r = 0; r < Residuals.Length; r++)
                {
                    double residual = (r + 1) * Math.Pow(0.9, i);
                    text.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "  {0:0.0000e+00}", residual));
                }
                text.Append("\n");
            }
            File.AppendAllText(transcript, text.ToString());
            return start + count;
        }

        private static void Send(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        /// <summary>One parenthesised expression (strings may hold parentheses); null when the socket closes.</summary>
        private static string ReadExpression(NetworkStream stream)
        {
            StringBuilder text = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            int read;
            while ((read = stream.ReadByte()) >= 0)
            {
                char c = (char)read;
                if (depth == 0 && c != '(') continue;
                text.Append(c);
                if (quoted)
                {
                    if (c == '\\') text.Append((char)stream.ReadByte());
                    else if (c == '"') quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == '(') depth++;
                else if (c == ')' && --depth == 0) return text.ToString();
            }
            return null;
        }
    }
}
