/*
 * Runs Workbench as a batch command-line product and drives it over remoting. The constructor
 * picks a fresh id and the first free TCP port from 49152 up, and passes both with the remoting
 * server URI on the command line so the started Workbench can connect back. Start waits for that
 * connection to supply ExtAPI. Stop asks Workbench to reset, then sends an exit message to that
 * port before the base class stops the product.
 */
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Core.Remoting;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

using Melmedex.ACT.Core.Application;
namespace Melmedex.ACT.Core.Products
{
    public class WorkbenchProduct : CommandLineProduct, IProvideExtAPI
    {
        public WorkbenchProduct() : base("Workbench")
        {
            IsBatch = true;
            Id = Guid.NewGuid();
            var services = Services.CreateServices(null, "Remote", false);
            services.ClientConnected += ServerOnClientConnected;

            string awpRoot = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableValue;
            string awpRootName = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName;
            string fullBinPath = Path.Combine(awpRoot, "Framework", "bin", Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform, "runwb2.bat");
            // Same path as fullBinPath but with the root left as an unexpanded %variable%
            // reference; both go to Initialize.
            string runwbPath = Path.Combine("%" + awpRootName + "%", "Framework", "bin", Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform, "runwb2.bat");

            // Steps up from 49152 until no active local TCP listener holds the port; the chosen
            // port is reused later by Stop to send the exit message.
            while(IsBusy(_socketPort))
            {
                ++_socketPort;
            }

            string args = string.Format("-S -p {2} -E \"ACT.ConnectToServer('{0}','{1}')\"", Id, services.RemotingServerUri, _socketPort);
            Initialize(fullBinPath, runwbPath, args);
        }

        /// <summary>
        /// The finalizer stops Workbench only when a process was started.
        /// </summary>
        ~WorkbenchProduct()
        {
            if(_process != null)
            {
                Stop();
            }
        }

        /// <summary>
        /// Takes the ExtAPI the started Workbench hands back under this product's id.
        /// </summary>
        private void ServerOnClientConnected(object sender, ClientConnectedEventArgs e)
        {
            // Exact match against the id put into the launch command, so connections for other
            // products are ignored.
            if (e.Name == Id.ToString())
                ExtAPI = e.Service as IExtAPI;
        }

        private bool IsBusy(int port)
        {
            var ipGlobal = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();
            System.Net.IPEndPoint[] tcpEndPointList = ipGlobal.GetActiveTcpListeners();
            // No listeners at all means the port counts as free.
            if(tcpEndPointList == null || tcpEndPointList.Length == 0)
            {
                return false;
            }
            for(int i = 0; i < tcpEndPointList.Length; ++i)
            {
                if(tcpEndPointList[i].Port == port)
                {
                    return true;
                }
            }
            return false;
        }

        #region For handling remoting connection
        public Guid Id { get; private set; }
        public IExtAPI ExtAPI { get; private set; }
        private object _lockKey = new object();

        #endregion

        private int _socketPort = 49152;

        public override void Start()
        {
            base.Start();
            Stopwatch sw = new Stopwatch();
            sw.Start();
            while(ExtAPI == null)
            {
                Thread.Sleep(100);
                // 1200000 ms is twenty minutes; on timeout the state is set to Stopped and the
                // start fails with an exception.
                if(sw.ElapsedMilliseconds > 1200000)
                {
                    State = ApplicationState.Stopped;
                    throw new Exception("Can't start WorkBench.");
                }
            }
            sw.Stop();
        }

        public override void Stop()
        {
            if(ExtAPI != null)
            {
                try
                {
                    // Reset failures are ignored so the exit message is still attempted.
                    ExtAPI.ExecuteCommand("Reset()");
                }
                catch(Exception) { }
                //Try to send exit command to wb2, if this fails we just dispose.
                try
                {
                    System.Net.IPHostEntry ipHostInfo = System.Net.Dns.GetHostEntry("localhost");
                    // Under RSM the exit message is addressed to the configured cluster host
                    // instead of localhost.
                    if(_productSettings.LaunchMethod == LaunchMethodType.RSM)
                    {
                        ipHostInfo = System.Net.Dns.GetHostEntry(_productSettings.RSMSettings.Cluster);
                    }
                    foreach(System.Net.IPAddress ipaddress in ipHostInfo.AddressList)
                    {
                        // Only IPv4 addresses are tried; the loop breaks after the first one that
                        // accepts the message.
                        if(ipaddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            System.Net.Sockets.Socket sender = null;
                            try
                            {
                                System.Net.IPEndPoint ipEnd = new System.Net.IPEndPoint(ipaddress, _socketPort);
                                sender = new System.Net.Sockets.Socket(ipaddress.AddressFamily, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                                sender.Connect(ipEnd);
                                string textMessage = "Exit<EOF>";
                                byte[] bytesToSend = System.Text.Encoding.UTF8.GetBytes(textMessage);
                                sender.Send(bytesToSend);
                                sender.Close();
                                break;
                            }
                            catch { }
                            finally
                            {
                                if(sender != null)
                                {
                                    sender.Close();
                                }
                            }
                        }
                    }
                }
                catch(Exception) { }
                // Clearing ExtAPI makes later Stop calls skip the shutdown messages and go
                // straight to the base stop.
                ExtAPI = null;
            }
            base.Stop();
        }

        public Dictionary<string, object> ExecuteCommand(string cmd, Dictionary<string, object> args = null, string vars = null)
        {
            Dictionary<string, object> cmdResult = null;
            // Needs ExtAPI from a completed Start.
            cmdResult = ExtAPI.ExecuteCommand(cmd, args, vars);
            return cmdResult;
        }
    }
}
