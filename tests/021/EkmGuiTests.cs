/*
 * Drives the GUI add-in's menu commands through journal lines. A "gui" line names the command, its
 * answer= parts fill the dialogs that open, and file= gives what a file picker returns. As in the
 * batch tests, the constructor writes the accounts and the server root. It also starts an
 * HttpListener that answers 200 on a free loopback port from a background thread, and its URL is
 * the connection URL every test uses. Dispose removes the connections, resets the repository
 * settings, exits the host, closes the listener, which ends Serve, and deletes the folder. Checks
 * read the server folder, the RepositoryModel singleton, the queued dialog answers, or the last
 * ReturnValue printed.
 */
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
        /// <summary>
        /// Closed in Dispose, which is also what stops the Serve loop.
        /// </summary>
        private readonly HttpListener webFront = new HttpListener();
        private readonly string url;
        private readonly JournalRunner runner;

        public EkmGuiTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "server"));
            File.WriteAllLines(Path.Combine(root, "server", "users.txt"), new[] { "analyst pump-2026", "reviewer gate-7" });
            Environment.SetEnvironmentVariable("EKM_SERVER_ROOT", Path.Combine(root, "server"));
            // The random port ends up in the server's folder name, so ServerFile searches for
            // files instead of building their path.
            url = "http://127.0.0.1:" + FreePort();
            webFront.Prefixes.Add(url + "/");
            webFront.Start();
            // A background thread does not keep the process alive if Dispose is never reached.
            new Thread(Serve) { IsBackground = true }.Start();
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            foreach (string name in ConnectionFactory.GetConnectionNames()) runner.Run(new[] { "RemoveConnection Name=" + name });
            // The singleton's setting would otherwise carry one fact's project path into the next.
            RepositoryModel.Instance.ResetSettings();
            runner.Exit();
            webFront.Close();
            Directory.Delete(root, true);
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free port. The listener is stopped at once
            // so that the HttpListener can take that port.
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
                // GetContext blocks. Closing the listener makes it throw one of the two exceptions
                // caught below, which ends the thread quietly.
                while (webFront.IsListening)
                {
                    HttpListenerContext request = webFront.GetContext();
                    // Every path is answered with 200 and an empty body.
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

        /// <summary>
        /// Everything printed since the host started.
        /// </summary>
        private string Printed { get { return output.ToString(); } }

        [Fact]
        public void ConnectionsAreCreatedSignedIntoAfterAWrongPasswordClosedAndRemoved()
        {
            // The first answer presses the create button, and the second fills and confirms the
            // new connection's form.
            Run("gui \"Manage Connections\" answer=\"Create Connection...\" answer=\"Name=Local; URL=" + url + "; Username=analyst; Password=pump-2026; Save Credentials=true; OK\"");
            Assert.True(RepositoryModel.Instance.IsConnectionOpen("Local"));
            Assert.True(ConnectionFactory.GetConnectionDetails("Local").HasSavedCredentials());

            // A closed connection whose password was not saved asks for it when it is opened: the
            // wrong one leaves the sign-in dialog open with its warning, the right one signs in.
            Run("AddConnection Name=Unsaved Url=" + url + " Workspace=Default UserName=analyst Password=pump-2026 CredentialsSaved=false",
                "CloseConnection Name=Unsaved",
                "gui \"Manage Connections\" answer=\"select=Unsaved (open)\" answer=\"Username=analyst; Password=wrong; OK\" answer=\"Password=pump-2026; OK\"");
            // No answer is left over, so the wrong password really took a second round in the
            // sign-in dialog.
            Assert.Equal(0, Melmedex.UI.Toolkit.DialogAnswers.Count);
            Assert.True(RepositoryModel.Instance.IsConnectionOpen("Unsaved"));

            // A single answer can drive several steps of one dialog, separated by semicolons.
            Run("gui \"Manage Connections\" answer=\"select=Local (menu); menu=Close Connection; select=Local (menu); menu=Delete Connection; Close\"");
            Assert.Equal(new[] { "Unsaved" }, ConnectionFactory.GetConnectionNames());
        }

        private string Connect() { return "AddConnection Name=Local Url=" + url + " Workspace=Default UserName=analyst Password=pump-2026 CredentialsSaved=true"; }

        /// <summary>The file of the repository's folder on the server.</summary>
        private string ServerFile(string name)
        {
            // Returns null when nothing matches, and throws if the name appears more than once
            // anywhere under the server folder.
            return Directory.GetFiles(Path.Combine(root, "server"), name, SearchOption.AllDirectories).SingleOrDefault();
        }

        private string SavedProject()
        {
            string project = Path.Combine(root, "project", "Pump.wbpj");
            Directory.CreateDirectory(Path.GetDirectoryName(project));
            // Connects and saves locally. Uploading is left to each fact.
            Run(Connect(), "Project.Save FilePath=" + project + " Overwrite=true");
            return project;
        }

        [Fact]
        public void TheProjectIsSavedToTheRepositoryItsChangesSentAndLocalFilesUploaded()
        {
            string project = SavedProject();
            Run("gui \"Save to Repository\" answer=\"Current Project\" answer=\"Repository=/My Data; Description=First design; Save\" answer=OK");
            string archive = ServerFile("Pump.wbpz");
            Assert.NotNull(archive);
            // A save from the GUI records the path with the /Data prefix.
            Assert.Equal("/Data/My Data/Pump.wbpz", RepositoryModel.Instance.Setting.FilePath);
            Assert.Equal("First design", RepositoryModel.Instance.Repository.GetDescriptionProperty("/My Data/Pump.wbpz"));

            DateTime sent = File.GetLastWriteTimeUtc(archive);
            // A later write time is only detectable once more than a second has passed.
            Thread.Sleep(1100);
            Run("Project.Save FilePath=" + project + " Overwrite=true", "gui \"Send Changes to Repository\" answer=OK");
            Assert.True(File.GetLastWriteTimeUtc(archive) > sent);

            string notes = Path.Combine(root, "notes.txt");
            File.WriteAllText(notes, "impeller tip clearance 0.4 mm");
            // "Browse..." takes the file supplied by file=.
            Run("gui \"Save to Repository\" answer=\"Local Files or Folder\" answer=\"Repository=/My Data; Browse...; Save\" file=" + notes);
            Assert.Equal("impeller tip clearance 0.4 mm", File.ReadAllText(ServerFile("notes.txt")));
        }

        [Fact]
        public void TheSaveDialogIsBuiltWithoutAnErrorBox()
        {
            Run(Connect());
            // The dialog prints its error boxes to the console, so the console is captured while
            // the dialog is built and restored in finally.
            TextWriter console = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                // As "Save to Repository" makes it (once a process), with a connection open.
                new Melmedex.EKM.Dialogs.SaveToEkmDialog();
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.DoesNotContain("message [Error]", shown.ToString());
        }

        [Fact]
        public void AProjectIsOpenedFromTheRepositoryBrowserAndAnImportedFileGetsItsChanges()
        {
            SavedProject();
            Run("SaveToRepository RepositoryFolderPath=\"/My Data\"");
            string opened = Path.Combine(root, "opened");
            // The project being replaced (a repository project) is offered to be sent first: not sent.
            Run("gui \"Open from Repository\" answer=\"Repository=/My Data; select=Pump.wbpz; Project Location=" + opened + "; Open\" answer=No answer=Cancel");
            Assert.Equal(Path.Combine(opened, "Pump.wbpj"), runner.Session.Project.FileManager.GetProjectFilePath());
            // After opening from the repository, the stored path has no /Data prefix, unlike after
            // a save.
            Assert.Equal("/My Data/Pump.wbpz", RepositoryModel.Instance.Setting.FilePath);

            // A file of the repository imported into the project, then changed there by someone.
            string notes = Path.Combine(root, "notes.txt"), imported = Path.Combine(root, "imported");
            File.WriteAllText(notes, "seat angle 45");
            // Uploading and then downloading the notes makes the downloaded copy a tracked
            // repository file.
            Run("gui \"Save to Repository\" answer=\"Local Files or Folder\" answer=\"Repository=/My Data; Browse...; Save\" file=" + notes,
                "DownloadFromRepository RepositoryPath=\"/My Data/notes.txt\" LocalPath=" + imported);
            Thread.Sleep(1100);
            File.WriteAllText(notes, "seat angle 50");
            // The name already exists on the server, so this save asks and is answered with
            // overwrite.
            Run("gui \"Save to Repository\" answer=\"Local Files or Folder\" answer=\"Repository=/My Data; Browse...; Save\" file=" + notes + " answer=Overwrite");

            Run("gui \"Get Changes from Repository\" answer=OK");
            // Fetching changes refreshes the downloaded copy with the newer server text.
            Assert.Equal("seat angle 50", File.ReadAllText(Path.Combine(imported, "notes.txt")));

            // The project removed from the repository in its browser (the row's menu), the browser then cancelled.
            Run("gui \"Open from Repository\" answer=\"Repository=/My Data; select=Pump.wbpz (menu); menu=Delete; Cancel\"");
            // ServerFile returns null once the file is gone.
            Assert.Null(ServerFile("Pump.wbpz"));
        }

        [Fact]
        public void TheRepositoryProjectIsCheckedOutInLockedAndGetsAlertsFromTheMenus()
        {
            SavedProject();
            Run("gui \"Save to Repository\" answer=\"Current Project\" answer=\"Repository=/My Data; Save\" answer=OK",
                "gui \"Add to Version Control...\" answer=OK", "gui \"Check Out...\" answer=Yes");
            var project = RepositoryModel.Instance.GetObject("/My Data/Pump.wbpz", true);
            // The second account's name is not checked here. Only the signed-in first account must
            // hold the check-out.
            Assert.True(project.IsUnderVersionControl() && project.IsCheckedOut("analyst"));

            // The sequence ends with the file out of version control and locked by its user.
            Run("gui \"Check In...\" answer=Yes", "gui \"Check Out...\" answer=Yes", "gui \"Undo Checkout...\" answer=Yes",
                "gui \"Check Out...\" answer=Yes", "gui \"Remove from Version Control...\" answer=Yes", "gui \"Get Exclusive Control...\" answer=Yes");
            Assert.False(RepositoryModel.Instance.GetObject("/My Data/Pump.wbpz", true).IsUnderVersionControl());
            Run("IsLocked RepositoryPath=\"/My Data/Pump.wbpz\"");
            Assert.EndsWith("ReturnValue = True", Printed.Trim());
            Run("gui \"Release Exclusive Control...\" answer=Yes", "IsLocked RepositoryPath=\"/My Data/Pump.wbpz\"");
            Assert.EndsWith("ReturnValue = False", Printed.Trim());

            // Alerts and the address they go to, set in the alert settings.
            Run("gui \"Alert Setting...\" answer=\"Downloaded=true; *The current email address=analyst@example.com; OK\"");
            RepositoryAlertSetting alerts = RepositoryModel.Instance.Repository.GetAlerts("/My Data/Pump.wbpz");
            // Only the download alert was switched on, so the modified alert stays off.
            Assert.True(alerts.GetReceiveDownloadAlerts() && !alerts.GetReceiveModifiedAlerts());
            Assert.Equal("analyst@example.com", RepositoryModel.Instance.Repository.GetUserEmailAddress());
        }

        [Fact]
        public void OpeningAnotherProjectOffersToSendTheChangesReopeningToGetThemAndSaveAsWarns()
        {
            string other = Path.Combine(root, "other", "Other.wbpj");
            Directory.CreateDirectory(Path.GetDirectoryName(other));
            // Another project is saved first so that there is something to switch to.
            Run("Project.Save FilePath=" + other + " Overwrite=true");
            string project = SavedProject();
            Run("gui \"Save to Repository\" answer=\"Current Project\" answer=\"Repository=/My Data; Save\" answer=OK");
            string archive = ServerFile("Pump.wbpz");
            DateTime sent = File.GetLastWriteTimeUtc(archive);
            Thread.Sleep(1100);
            // The changed repository project is replaced by opening the other one. Yes sends the
            // changes and OK acknowledges, so the server copy becomes newer.
            Run("Project.Save FilePath=" + project + " Overwrite=true", "gui \"Open...\" file=" + other + " answer=Yes answer=OK");
            Assert.True(File.GetLastWriteTimeUtc(archive) > sent);
            Assert.Equal(other, runner.Session.Project.FileManager.GetProjectFilePath());

            Run("gui \"Open...\" file=" + project + " answer=Yes");
            // Every answer was used, so reopening the repository project asked exactly one
            // question.
            Assert.Equal(0, Melmedex.UI.Toolkit.DialogAnswers.Count);
            Assert.Equal("/Data/My Data/Pump.wbpz", RepositoryModel.Instance.Setting.FilePath);
            // Save As warns, and No cancels it, so no copy is written.
            Run("gui \"SaveAs\" file=" + Path.Combine(root, "Copy.wbpj") + " answer=No");
            Assert.False(File.Exists(Path.Combine(root, "Copy.wbpj")));
        }

        [Fact]
        public void TheWebClientOpensAtTheOnlyTheOpenOrThePickedConnectionsServer()
        {
            string browser = Path.Combine(root, "browser.sh"), opened = Path.Combine(root, "opened.txt");
            // Appends rather than overwrites, so that each of the three launches leaves a line.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
            Environment.SetEnvironmentVariable("MELMEDEX_BROWSER", browser);
            // Same listener, but a URL string that can be told apart from Local's.
            string other = url.Replace("127.0.0.1", "localhost");
            // First launch: Local is closed and the only connection, so its URL is used. Second:
            // Other is the open one. Third: none is open and there are two, so the connection is
            // picked in the dialog.
            Run(Connect(), "CloseConnection Name=Local", "gui \"Launch EKM Web Client...\"",
                "AddConnection Name=Other Url=" + other + " Workspace=Default UserName=analyst Password=pump-2026 CredentialsSaved=true",
                "gui \"Launch EKM Web Client...\"", "CloseConnection Name=Other",
                "gui \"Launch EKM Web Client...\" answer=\"Connection Name=Local; OK\"");
            // Waits up to 5 s for all three lines.
            for (int i = 0; i < 100 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 3); i++) Thread.Sleep(50);
            // Lines may arrive in any order, so they are sorted with the localhost URL last before
            // comparing.
            Assert.Equal(new[] { url + "/ekm", url + "/ekm", other + "/ekm" }, File.ReadAllLines(opened).OrderBy(l => l.Contains("localhost")).ToArray());
        }
    }
}
