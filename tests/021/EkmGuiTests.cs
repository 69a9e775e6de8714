using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.melmedex.ingress.client.api;
using Melmedex.EKM.Models;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P021
{
    /// <summary>
    /// The EKM GUI add-in's jobs, run as the host's menus run them from journal lines, each dialog
    /// answered by the line, against the connector's stand-in server in a folder of the test's own.
    /// The test plays the server's web front (its sign-in page, which the connection wizard probes).
    /// </summary>
    public class EkmGuiTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "ekm-gui-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly HttpListener webFront = new HttpListener();
        private readonly string url;
        private readonly JournalRunner runner;

        public EkmGuiTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "server"));
            File.WriteAllLines(Path.Combine(root, "server", "users.txt"), new[] { "analyst pump-2026", "reviewer gate-7" });
            Environment.SetEnvironmentVariable("EKM_SERVER_ROOT", Path.Combine(root, "server"));
            url = "http://127.0.0.1:" + FreePort();
            webFront.Prefixes.Add(url + "/");
            webFront.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            foreach (string name in ConnectionFactory.GetConnectionNames()) runner.Run(new[] { "RemoveConnection Name=" + name });
            RepositoryModel.Instance.ResetSettings();
            runner.Exit();
            webFront.Close();
            Directory.Delete(root, true);
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The server's web front: its pages are found (200).</summary>
        private void Serve()
        {
            try
            {
                while (webFront.IsListening)
                {
                    HttpListenerContext request = webFront.GetContext();
                    request.Response.StatusCode = 200;
                    request.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }

        private void Run(params string[] lines)
        {
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        private string Printed { get { return output.ToString(); } }

        [Fact]
        public void ConnectionsAreCreatedSignedIntoAfterAWrongPasswordClosedAndRemoved()
        {
            Run("gui \"Manage Connections\" answer=\"Create Connection...\" answer=\"Name=Local; URL=" + url + "; Username=analyst; Password=pump-2026; Save Credentials=true; OK\"");
            Assert.True(RepositoryModel.Instance.IsConnectionOpen("Local"));
            Assert.True(ConnectionFactory.GetConnectionDetails("Local").HasSavedCredentials());

            // A closed connection whose password was not saved asks for it when it is opened: the
            // wrong one leaves the sign-in dialog open with its warning, the right one signs in.
            Run("AddConnection Name=Unsaved Url=" + url + " Workspace=Default UserName=analyst Password=pump-2026 CredentialsSaved=false",
                "CloseConnection Name=Unsaved",
                "gui \"Manage Connections\" answer=\"select=Unsaved (open)\" answer=\"Username=analyst; Password=wrong; OK\" answer=\"Password=pump-2026; OK\"");
            Assert.Equal(0, Melmedex.UI.Toolkit.DialogAnswers.Count);
            Assert.True(RepositoryModel.Instance.IsConnectionOpen("Unsaved"));

            Run("gui \"Manage Connections\" answer=\"select=Local (menu); menu=Close Connection; select=Local (menu); menu=Delete Connection; Close\"");
            Assert.Equal(new[] { "Unsaved" }, ConnectionFactory.GetConnectionNames());
        }
    }
}
