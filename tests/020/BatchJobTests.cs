/*
 * Drives the batch add-in through a JournalRunner, one command per journal line, against a
 * file-based server whose root comes from EKM_SERVER_ROOT and whose accounts are listed in
 * users.txt. The constructor writes the accounts, starts the host with its printing captured, and
 * adds the connection "Local" with saved credentials. Dispose removes every connection still
 * listed, exits the host and deletes the folder. Run demands that no line failed and shows the
 * captured output when one did, while Fail demands exactly one failure and returns the text from
 * the last error marker onward. Checks read the server's folder, the RepositoryModel singleton or
 * the last ReturnValue line printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.EKM.Models;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P020
{
    /// <summary>
    /// The EKM batch add-in's jobs, run from journal lines as the start runs them, against the
    /// connector's stand-in server in a folder of the test's own, whose accounts the test writes.
    /// </summary>
    public class BatchJobTests : IDisposable
    {
        /// <summary>
        /// Carries everything but the saved-credentials flag. The constructor appends true, and the
        /// refused sign-in test appends false.
        /// </summary>
        private const string Connect = "AddConnection Name=Local Url=http://localhost:8080/ekm Workspace=Default UserName=analyst Password=pump-2026";
        /// <summary>
        /// Quoted because the repository path contains a space.
        /// </summary>
        private const string Archive = "\"/My Data/Pump.wbpz\"";

        private readonly string root = Path.Combine(Path.GetTempPath(), "ekm-batch-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Never cleared, so checks look at its end or at the last error in it.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public BatchJobTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "server"));
            File.WriteAllLines(Path.Combine(root, "server", "users.txt"), new[] { "analyst pump-2026", "reviewer gate-7" });
            // The variable is process-wide, so it is set before the host is started.
            Environment.SetEnvironmentVariable("EKM_SERVER_ROOT", Path.Combine(root, "server"));
            runner = HostRun.Start(output);
            // Every fact starts with "Local" added and signed in as the first account.
            Run(Connect + " CredentialsSaved=true");
        }

        public void Dispose()
        {
            // Connections are removed through the host's own command so none is left for the next
            // fact.
            foreach (string name in com.melmedex.ingress.client.api.ConnectionFactory.GetConnectionNames()) runner.Run(new[] { "RemoveConnection Name=" + name });
            runner.Exit();
            Directory.Delete(root, true);
        }

        private void Run(params string[] lines)
        {
            // Run returns the number of lines that failed.
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        /// <summary>Runs a line that is to fail, and gives what it printed.</summary>
        private string Fail(string line)
        {
            // Exactly one failure is required, and only the newest error text is returned, because
            // the shared output also holds earlier lines.
            Assert.Equal(1, runner.Run(new[] { line }));
            return output.ToString().Substring(output.ToString().LastIndexOf("error at line", StringComparison.Ordinal));
        }

        /// <summary>
        /// The server keeps files under a folder named for the connection's host, port and path,
        /// then data/Data, then the repository path.
        /// </summary>
        private string ServerFile(string path) { return Path.Combine(root, "server", "localhost_8080_ekm", "data", "Data", "My Data", path); }

        private string SavedProject()
        {
            // The project is saved locally first so that the upload to "/My Data" has a project
            // named Pump to archive.
            string project = Path.Combine(root, "project", "Pump.wbpj");
            Directory.CreateDirectory(Path.GetDirectoryName(project));
            Run("Project.Save FilePath=" + project + " Overwrite=true", "SaveToRepository RepositoryFolderPath=\"/My Data\" Description=\"First design\"");
            return project;
        }

        [Fact]
        public void ConnectionsAreSavedClosedReopenedWithTheSavedPasswordAndRemoved()
        {
            // Three lines in one run: list the connections, close Local, and ask whether it is
            // open.
            Run("GetConnectionNames", "CloseConnection Name=Local", "IsConnectionOpen Name=Local");
            Assert.Contains("ReturnValue = [Local]", output.ToString());
            Assert.False(RepositoryModel.Instance.IsConnectionOpen("Local"));

            // Reopening needs no password on the line, because Local was added with its
            // credentials saved.
            Run("OpenConnection Name=Local");
            Assert.True(RepositoryModel.Instance.IsConnectionOpen("Local"));
            Assert.Equal("analyst", RepositoryModel.Instance.User);

            Run("RemoveConnection Name=Local");
            Assert.DoesNotContain("Local", com.melmedex.ingress.client.api.ConnectionFactory.GetConnectionNames());

            // The web client opens in the browser at the server's /ekm page.
            string browser = Path.Combine(root, "browser.sh"), opened = Path.Combine(root, "opened.txt");
            // The script takes the place of a browser by writing its first argument to a file.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
            // It is launched directly, so it needs the execute bit. This step relies on a Unix
            // shell and chmod.
            Process.Start("chmod", "+x " + browser).WaitForExit();
            Environment.SetEnvironmentVariable("MELMEDEX_BROWSER", browser);
            Run("LaunchWebUi ConnectionUrl=http://localhost:8080");
            // Polls for up to 100 × 50 ms = 5 s instead of assuming the file exists as soon as the
            // line returns.
            for (int i = 0; i < 100 && !File.Exists(opened); i++) Thread.Sleep(50);
            // The web client's path is appended to the URL given on the line.
            Assert.Equal("http://localhost:8080/ekm", File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void SignInIsRefusedForAWrongPasswordAndForAConnectionWhosePasswordWasNotSaved()
        {
            // A refused sign-in leaves no connection behind.
            Assert.Contains("Login failed for user 'analyst'", Fail("AddConnection Name=Other Url=http://localhost:8080/ekm Workspace=Default UserName=analyst Password=wrong"));
            Assert.DoesNotContain("Other", com.melmedex.ingress.client.api.ConnectionFactory.GetConnectionNames());

            // Local is added again without saved credentials and closed, so reopening it has no
            // password and fails. With no connection open, repository commands are refused before
            // they start.
            Run(Connect + " CredentialsSaved=false", "CloseConnection Name=Local");
            Assert.Contains("Login failed", Fail("OpenConnection Name=Local"));
            Assert.Contains("No repository connection is open.", Fail("CheckOut RepositoryPath=" + Archive));
        }

        [Fact]
        public void SaveToRepositoryStoresTheProjectArchiveOnceAndRefusesToOverwriteIt()
        {
            string project = SavedProject();

            using (ZipArchive archive = ZipFile.OpenRead(ServerFile("Pump.wbpz")))
            {
                // The archive holds the project file and the repository marker file under the
                // project's user files.
                Assert.Contains("Pump.wbpj", archive.Entries.Select(e => e.FullName));
                Assert.Contains("Pump_files/user_files/.ekmRepository.xml", archive.Entries.Select(e => e.FullName));
            }
            // The setting file kept beside the local project records the server path, with a /Data
            // prefix, after a save.
            Assert.Equal("/Data/My Data/Pump.wbpz", RepositorySetting.OpenXml(RepositorySetting.GetFileName(project)).FilePath);
            // A second save to the same folder is refused.
            Assert.Contains("already exists in the repository", Fail("SaveToRepository RepositoryFolderPath=\"/My Data\""));
        }

        [Fact]
        public void TheBatchFacadeUploadsAnArchiveUnderVersionControl()
        {
            string archive = Path.Combine(root, "Valve.wbpz");
            // A minimal archive with one empty project entry.
            using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create)) zip.CreateEntry("Valve.wbpj");

            // Flags are passed positionally. Only the resulting file, its version control and its
            // description are checked.
            using (var ekm = new melmedex.workbench.automation.batchcommands.EKM(archive))
                ekm.UploadToRepositoryAndWait(archive, "/My Data", false, true, false, "Valve study", true);

            Assert.True(File.Exists(ServerFile("Valve.wbpz")));
            Run("IsVersionControlled RepositoryPath=\"/My Data/Valve.wbpz\"");
            // The last line printed is the query's ReturnValue.
            Assert.EndsWith("ReturnValue = True", output.ToString().Trim());
            Assert.Equal("Valve study", RepositoryModel.Instance.Repository.GetDescriptionProperty("/My Data/Valve.wbpz"));
        }

        [Fact]
        public void DownloadedFilesAreTrackedOpenedProjectsKeepTheirOriginAndNewerCopiesAreFetched()
        {
            SavedProject();
            string download = Path.Combine(root, "download"), opened = Path.Combine(root, "opened");
            Run("DownloadFromRepository RepositoryPath=" + Archive + " LocalPath=" + download);
            Assert.True(File.Exists(Path.Combine(download, "Pump.wbpz")));
            // The download is recorded as exactly one tracked repository file.
            Assert.Single(GetRepositoryFilesQuery.InvokeAndWait(runner.Session.CommandManager.RootContext));

            Run("OpenFromRepository RepositoryPath=" + Archive + " ProjectPath=" + opened);
            string project = Path.Combine(opened, "Pump.wbpj");
            Assert.Equal(project, runner.Session.Project.FileManager.GetProjectFilePath());
            // The opened project's setting names the connection it came from.
            Assert.Equal("Local", RepositorySetting.OpenXml(RepositorySetting.GetFileName(project)).Connection);
            // Right after opening, the server copy is no newer, so fetching changes is refused.
            Assert.Contains("has not changed", Fail("GetChangesFromRepository"));

            // Opening the project again later takes up its repository settings again.
            RepositoryModel.Instance.ResetSettings();
            Run("Project.Open FilePath=" + project);
            Assert.Equal("/My Data/Pump.wbpz", RepositoryModel.Instance.Setting.FilePath);

            // Someone uploads a newer copy of the project.
            Thread.Sleep(1100);
            string newer = Path.Combine(root, "Pump.wbpz");
            // The new copy's project file holds recognisable text, so the fetch can be checked by
            // content.
            using (ZipArchive zip = ZipFile.Open(newer, ZipArchiveMode.Create))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("Pump.wbpj").Open())) writer.Write("impeller v2");
            using (var ekm = new melmedex.workbench.automation.batchcommands.EKM(newer))
                ekm.UploadToRepositoryAndWait(newer, "/My Data", false, false, false, "", true);

            // With no backup requested, the local project file is replaced by the newer content.
            Run("GetChangesFromRepository BackupProject=false");
            Assert.Equal("impeller v2", File.ReadAllText(project));
        }

        [Fact]
        public void AnOpenedProjectKeepsItsRepositoryTimeUnderALocaleWithAnotherTimeSeparator()
        {
            SavedProject();
            string opened = Path.Combine(root, "opened");
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The Finnish culture uses a period as its time separator. The culture is restored in
            // finally so later facts are unaffected. The check is that the stored time was not
            // lost as DateTime.MinValue.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fi-FI");
            try { Run("OpenFromRepository RepositoryPath=" + Archive + " ProjectPath=" + opened); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            Assert.NotEqual(DateTime.MinValue, RepositorySetting.OpenXml(RepositorySetting.GetFileName(Path.Combine(opened, "Pump.wbpj"))).RepositoryTime);
        }

        [Fact]
        public void VersionControlChecksOutAndInAndKeepsOthersOutOfACheckedOutOrLockedFile()
        {
            SavedProject();
            // Checking in with CheckOut=true keeps the file checked out, so history holds the add
            // and the check-in comment.
            Run("AddToVersionControl RepositoryPath=" + Archive, "CheckOut RepositoryPath=" + Archive,
                "CheckIn RepositoryPath=" + Archive + " Comments=Reviewed CheckOut=true");
            Assert.Equal(new[] { "Added to version control", "Reviewed" },
                RepositoryModel.Instance.Repository.GetVersionHistory("/My Data/Pump.wbpz").Select(v => v.Comment));
            // A file under version control cannot also be locked.
            Assert.Contains("File is under version control.", Fail("Lock RepositoryPath=" + Archive));

            // Adding Review signs in as the second account, which is refused the file the first
            // account holds.
            Run("AddConnection Name=Review Url=http://localhost:8080/ekm Workspace=Default UserName=reviewer Password=gate-7 CredentialsSaved=true");
            Assert.Contains("File is already checked out.", Fail("CheckOut RepositoryPath=" + Archive));

            // Back as the first account: undo, check out again, take the file out of version
            // control, and then lock it.
            Run("OpenConnection Name=Local", "UndoCheckOut RepositoryPath=" + Archive, "CheckOut RepositoryPath=" + Archive,
                "RemoveFromVersionControl RepositoryPath=" + Archive, "Lock RepositoryPath=" + Archive, "IsLocked RepositoryPath=" + Archive);
            Assert.EndsWith("ReturnValue = True", output.ToString().Trim());

            Run("OpenConnection Name=Review");
            // The second account can neither lock nor remove a locked file. The message names the
            // holder.
            Assert.Contains("File is already locked.", Fail("Lock RepositoryPath=" + Archive));
            Assert.Contains("locked by analyst", Fail("RemoveFromRepository RepositoryPath=" + Archive));
            // Only after the holder unlocks does removal delete the server file.
            Run("OpenConnection Name=Local", "Unlock RepositoryPath=" + Archive, "RemoveFromRepository RepositoryPath=" + Archive);
            Assert.False(File.Exists(ServerFile("Pump.wbpz")));
        }

        [Fact]
        public void AnUndoneCheckOutLeavesTheProjectOnTheRepositoryUnchanged()
        {
            SavedProject();
            // The project went up an hour ago, its setting says so.
            DateTime saved = DateTime.UtcNow.AddHours(-1);
            // Sub-second parts are dropped, so the file time and the setting time stay equal after
            // the file system stores the time.
            saved = new DateTime(saved.Year, saved.Month, saved.Day, saved.Hour, saved.Minute, saved.Second, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(ServerFile("Pump.wbpz"), saved);
            RepositoryModel.Instance.Setting.RepositoryTime = saved;

            // Neither the check-in of an unchanged file nor the undone check-out may make the
            // server copy look newer than the setting's time.
            Run("AddToVersionControl RepositoryPath=" + Archive, "CheckOut RepositoryPath=" + Archive, "CheckIn RepositoryPath=" + Archive,
                "CheckOut RepositoryPath=" + Archive, "UndoCheckOut RepositoryPath=" + Archive);
            Assert.Contains("has not changed", Fail("GetChangesFromRepository"));
        }

        [Fact]
        public void AlertsAndTheEmailAddressAreKeptForTheUser()
        {
            SavedProject();
            Run("SetAlerts RepositoryPath=" + Archive + " ModifyAlert=true VersionControlAlert=true", "SetEmail Email=analyst@example.com");

            RepositoryAlertSetting alerts = RepositoryModel.Instance.Repository.GetAlerts("/My Data/Pump.wbpz");
            Assert.True(alerts.GetReceiveModifiedAlerts() && alerts.GetReceiveVersionControlAlerts());
            // Alerts that were not set stay off.
            Assert.False(alerts.GetReceiveDownloadAlerts() || alerts.GetReceiveLifecycleAlerts());
            Assert.Equal("analyst@example.com", RepositoryModel.Instance.Repository.GetUserEmailAddress());

            // The repository's preferences (when to check for and send changes) are exported for the user.
            Run("EKM.GenerateRepositoryPreferences");
            // The preferences are written to the temp directory under a fixed name.
            string preferences = File.ReadAllText(Path.Combine(Path.GetTempPath(), "RepositoryPreferences.xml"));
            Assert.Contains("CheckRepositoryForProjectUpdate", preferences);
            Assert.Contains("SendProjectChangesToRepository", preferences);
        }

        [Fact]
        public void InitWorkbenchServerWritesTheServersConnectionOnlyWithAPortRange()
        {
            // Setting null removes the variable.
            Environment.SetEnvironmentVariable("workbenchServerPortRange", null);
            Assert.Contains("Blank Workbench server port range", Fail("InitWorkbenchServer"));

            Environment.SetEnvironmentVariable("workbenchServerPortRange", "50310-50330");
            Run("InitWorkbenchServer");
            // connection.txt is written to the current directory and starts with a port matching
            // the range's leading digits, followed by '@'.
            Assert.Matches(@"^503[1-3]\d@", File.ReadAllText("connection.txt"));
            File.Delete("connection.txt");
        }
    }
}
