using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Melmedex.Tests.P075
{
    /// <summary>
    /// The App Builder's project files (.actpj), driven by a script that the launcher (076) runs
    /// in its default scope, where the App Builder's assembly is loaded.
    /// </summary>
    public class ProjectFileTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p075-" + Guid.NewGuid().ToString("N"));

        public ProjectFileTests()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "userdata"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>Runs the script in the launcher and returns what the launcher printed.</summary>
        private string RunScript(string script, string launcherArguments = "-batch")
        {
            string file = Path.Combine(_folder, "drive.py");
            File.WriteAllText(file,
                "import clr\n" +
                "clr.AddReference('Melmedex.ACT.AppBuilder')\n" +
                "from Melmedex.ACT.AppBuilder import IDEProjectFile\n" +
                "from System import Console\n" +
                "folder = r'" + _folder + "'\n" + script);
            string launcher = Path.Combine(Path.GetDirectoryName(typeof(ProjectFileTests).Assembly.Location), "Melmedex.ACT.AppLauncher.exe");
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" " + launcherArguments + " -script_test \"" + file + "\" -stop_after_script")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            using (Process process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the launcher did not end");
                return output + error.Result;
            }
        }

        [Fact]
        public void ANewProjectIsSavedOpenedAgainExportedAndImported()
        {
            string output = RunScript(
                "p = IDEProjectFile(folder, 'Demo')\n" +
                "p.Save()\n" +
                "q = IDEProjectFile(p.FilePath)\n" +
                "Console.WriteLine('reopened ' + q.Tag.Name + ' same guid ' + str(q.Tag.Guid.Content == p.Tag.Guid.Content))\n" +
                "q.Export(folder + '/exported')\n" +
                "r = IDEProjectFile(folder, 'Copy', folder + '/exported/Demo.xml')\n" +
                "Console.WriteLine('imported ' + r.Tag.Name + ' same guid ' + str(r.Tag.Guid.Content == p.Tag.Guid.Content))\n");

            Assert.Contains("reopened Demo same guid True", output);
            Assert.Contains("imported Copy same guid True", output);
            // The project is a package: the extension's XML and the App Builder's own state.
            using (ZipArchive package = ZipFile.OpenRead(Path.Combine(_folder, "Demo.actpj")))
            {
                var names = package.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                Assert.Contains("Demo.xml", names);
                Assert.Contains(names, n => n.EndsWith(".appbuilder.save.xml"));
            }
            Assert.Contains("name=\"Demo\"", File.ReadAllText(Path.Combine(_folder, "exported", "Demo.xml")));
        }

        [Fact]
        public void OpeningAProjectThatIsNotThereFails()
        {
            string output = RunScript(
                "from System.IO import FileNotFoundException\n" +
                "try:\n" +
                "    IDEProjectFile(folder + '/missing.actpj')\n" +
                "except FileNotFoundException:\n" +
                "    Console.WriteLine('refused: no such project')\n");

            Assert.Contains("refused: no such project", output);
        }

        [Fact]
        public void TheAppBuilderOpensTheProjectItIsGivenAndKeepsItInItsRecentProjects()
        {
            var pump = new Melmedex.ACT.AppBuilder.IDEProjectFile(_folder, "Pump");
            pump.Save();
            string project = pump.FilePath;

            // The App Builder gives its scripts the IDE as IDEApp.
            string output = RunScript(
                "Console.WriteLine('recent: ' + ', '.join(p.Path for p in IDEApp.Preferences.RecentProjects))\n",
                "-ide -project \"" + project + "\"");

            Assert.Contains("recent: " + project, output);
            string preferences = File.ReadAllText(Path.Combine(_folder, "userdata", "ACT", "preferences", "appbuilder"));
            Assert.Contains(project, preferences);
        }
    }
}
