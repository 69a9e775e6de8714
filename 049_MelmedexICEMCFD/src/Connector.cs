/*
 * Starts an external process on a free local TCP port, connects to it over loopback, and exchanges
 * newline-terminated ASCII commands with it. OpenConnection must run first: it picks the port,
 * starts the process, connects with retries and starts a background thread running GetReturn.
 * SendCommand sends a command and, when waiting, pushes an AutoResetEvent onto a shared stack. For
 * each chunk it receives, GetReturn pushes the text onto the response stack and signals the most
 * recently pushed event, so that SendCommand can pop the reply. Chunks that are not empty after
 * trimming are also raised through MessageEvent, and both stacks are guarded by locking
 * _replyEvents.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;

namespace Melmedex.ICEMCFD
{
    using System;
    using System.Net.Sockets;
    using System.Diagnostics;
    using System.Text;
    using System.Threading;

    public class Connector
    {
        public delegate void ReceivedMessage(string message);
        public event ReceivedMessage MessageEvent;

        private int _port;
        private TcpClient _client;
        private Thread _thread ;
        private ASCIIEncoding _encoding;
        /// <summary>
        /// These are stacks, so the newest waiter is signalled first and replies pair with waiters
        /// in last-in-first-out order.
        /// </summary>
        private Stack<AutoResetEvent> _replyEvents;
        private Stack<string> _response;
        /// <summary>
        /// Stripped from the end of outgoing commands and incoming replies; NUL also removes the
        /// unused bytes of the 256-byte receive buffer.
        /// </summary>
        private readonly char[] CharsToTrim = { '\0', '\n', '\r' };
        private Melmedex.Core.Commands.IFullContext _context;
        private Melmedex.Core.DataModel.ProjectSystem.DataContainerReference _container;

        public Connector(int port, Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            _port = port;
            _encoding = new ASCIIEncoding();
            _replyEvents = new Stack<AutoResetEvent>();
            _response = new Stack<string>();

            _context = context;
            _container = container;
        }

        public Process OpenConnection()
        {
            IC startIcemCfd = new IC();
            string commandLine = RetrieveParameterCommand.InvokeAndWait(_context, _container, "", 1);

            using (_context.ContainerReadLock(_container))
            {
                // Probes up to 1024 consecutive ports from the given one, such as 5000, then 5001.
                // If all are taken, _port ends 1024 above the start and is used without being
                // checked.
                for (int i = 0; i < 1024; i++)
                {
                    var result = CheckAvailableServerPort(_port);
                    if (result) break;
                    _port = _port + 1;
                }

                Process icemProcess = startIcemCfd.Run(_context, _container, _port, null, null, commandLine, false, null);
                try
                {
                    _client = new TcpClient();
                    // Makes up to 20 attempts one second apart to give the started process time to
                    // open its listener. Connection errors are swallowed, and the reader thread
                    // starts whether or not a connection was made.
                    for (int i = 0; i < 20; i++)
                    {
                        try
                        {
                            _client.Connect(IPAddress.Loopback, _port);
                        }
                        catch
                        {
                        }
                        if (_client.Connected) break;
                        Thread.Sleep(1000);
                    }

                    _thread = new Thread(GetReturn);
                    // A background thread does not keep the application running after its other
                    // threads end.
                    _thread.IsBackground = true;
                    _thread.Start();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine(e.StackTrace);
                }

                return icemProcess;
            }
        }

        public void CloseConnection()
        {
            _client.Close();
        }

        public string SendCommand(string command)
        {
            return SendCommand(command,true);
        }

        public string SendCommand(string command, bool wait)
        {
            try
            {
                // For example, "mesh\r\n" is sent as "mesh\n": trailing NUL, CR and LF are removed
                // and one LF is appended.
                byte[] data = _encoding.GetBytes(command.TrimEnd(CharsToTrim)+"\n");

                if (wait)
                {

                    // Pushed before sending so the reader thread already finds this waiter when
                    // the reply arrives.
                    var reply = new AutoResetEvent(false);

                    lock (_replyEvents)
                    {
                        _replyEvents.Push(reply);
                    }

                    _client.Client.Send(data);
                    // Blocks with no timeout until GetReturn signals, either for a reply or when
                    // its loop ends.
                    reply.WaitOne();
                    reply.Dispose();

                }
                else
                {
                    _client.Client.Send(data);
                    // No reply is awaited; a later reply raises MessageEvent and only satisfies a
                    // waiter if one is on the stack.
                    return "";
                }
                // This pops the reply released for this waiter, or throws on an empty
                // stack and returns "" from the catch.
                string result;
                lock (_replyEvents)
                {
                    result = _response.Pop().TrimEnd(CharsToTrim);
                }
                return result;
            }
            catch (Exception  e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }

            return "";
        }

        public void GetReturn()
        {
            try
            {
                while (_client.Connected && _client.GetStream().CanRead)
                {
                    // Each Receive reads at most 256 bytes, so a longer reply arrives as several
                    // chunks, each handled as a separate response. Bytes past num stay zero and
                    // are trimmed away as NUL.
                    var rep = new byte[256];
                    int num = (_client.Client.Receive(rep));
                    // Zero bytes means the peer closed the connection.
                    if (num.Equals(0))
                        break;
                    string response = _encoding.GetString(rep).TrimEnd(CharsToTrim);

                    lock (_replyEvents)
                    {
                        if (_replyEvents.Count > 0)
                        {
                            // The untrimmed text is stored; SendCommand trims it when it pops the
                            // reply.
                            _response.Push(_encoding.GetString(rep));
                            _replyEvents.Pop().Set();
                        }
                    }

                    // A reply that is empty after trimming still releases a waiter but raises no
                    // event.
                    if (string.IsNullOrEmpty(response))
                        continue;
                    MessageEvent(_encoding.GetString(rep).TrimEnd(CharsToTrim));

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }

            lock (_replyEvents)
            {
                // After the loop ends, one remaining waiter is released so its SendCommand stops
                // blocking.
                if (_replyEvents.Count > 0)
                {
                    _replyEvents.Pop().Set();
                }
            }
        }

        public bool CheckAvailableServerPort(int port)
        {
            // A port counts as taken only if an active TCP listener uses it; other kinds of socket
            // use are not checked.
            bool isAvailable = true;
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] ipEndPoints = ipGlobalProperties.GetActiveTcpListeners();
            
            foreach (IPEndPoint endPoint in ipEndPoints)
            {
                if (endPoint.Port == port)
                {
                    isAvailable = false;
                    break;
                }

            }

            return isAvailable;
        }
    }
}
