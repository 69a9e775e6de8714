// Stand-in of the Fluent solver program (see README). It is launched as
//   fluent --albion --run [--working_dir "dir"] --fluent_options " -cmd-port:<port>:<host> ... -workbench-session "
// connects back to the add-in's listener twice (command socket, then message socket), announces its
// process id and readiness, then reads Scheme expressions from the command socket and answers each
// with <reply>#t</reply> or <reply>#f</reply>. Every expression it gets is written to its transcript
// (Solution.trn in its working directory, announced once as a <file> message) and handed back as a
// <journal> line. It knows the workbench expressions the add-in sends: (cx-lock-ui #t|#f),
// (err-protect (wb-set-in-batch-mode #t)), (wb-try-release-acle), (wb-get-acle) and (exit). It holds
// no licence, so (wb-get-acle) is always refused; any other expression is refused as unknown.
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
                    Send(stream, "<reply>" + Answer(expression) + "</reply>");
                }
            }
            return 0;
        }

        private static string Answer(string expression)
        {
            switch (expression)
            {
                case "(cx-lock-ui #t)":
                case "(cx-lock-ui #f)":
                case "(err-protect (wb-set-in-batch-mode #t))":
                case "(wb-try-release-acle)":
                    return "#t";
                default:
                    return "#f";
            }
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
