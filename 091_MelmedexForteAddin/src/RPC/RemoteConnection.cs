using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Melmedex.ForteAddin.RPC
{
    /// <summary>
    /// A call to a running FORTE session on its port (the FORTE_SETUP_PORT or FORTE_SMG_PORT it was started with),
    /// on this machine. A call is one line, a method and its arguments (e.g. <c>about path="/project"</c>); the
    /// session answers with one XML document, ended by an empty line, which becomes the call's Response.
    /// </summary>
    public class RemoteConnection
    {
        /// <summary>The session's port.</summary>
        public int _portid;

        /// <summary>How long a call waits for the answer, in milliseconds.</summary>
        public int Timeout = 30000;

        public Response invokeMethod(string method)
        {
            using (var client = new TcpClient())
            {
                client.Connect("127.0.0.1", _portid);
                client.ReceiveTimeout = Timeout;
                using (NetworkStream stream = client.GetStream())
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true })
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    writer.WriteLine(method);
                    var answer = new StringBuilder();
                    string line;
                    while ((line = reader.ReadLine()) != null && line.Length > 0)
                        answer.AppendLine(line);
                    if (answer.Length == 0)
                        throw new IOException("The FORTE session on port " + _portid + " closed without answering '" + method + "'.");
                    return Response.Parse(answer.ToString());
                }
            }
        }
    }
}
