/*
 * Tests the App Builder's project files by running Python scripts in the App Launcher, which is
 * started through mono as a child process with its own user data folder. RunScript writes each
 * script after a fixed prelude that loads the App Builder assembly and defines folder. It waits up
 * to a minute for the launcher to end and returns its standard output followed by its standard
 * error, and tests assert on the lines the scripts print with Console.WriteLine. Some tests first
 * create and save a project in the test process, then start the launcher with -ide -project so the
 * script works on the open App Builder through IDEApp. Each test instance gets a fresh folder,
 * deleted in Dispose.
 */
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
        /// <summary>
        /// Unique per instance, this folder holds the script, the projects, their exports and
        /// builds, and the launcher's user data.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p075-" + Guid.NewGuid().ToString("N"));

        public ProjectFileTests()
        {
            // Created up front for MELMEDEX_USERDATA, where the launcher's preferences are later
            // read.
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
            // The prelude imports IDEProjectFile and Console and sets folder as a raw string, so
            // backslashes in Windows paths stay literal.
            File.WriteAllText(file,
                "import clr\n" +
                "clr.AddReference('Melmedex.ACT.AppBuilder')\n" +
                "from Melmedex.ACT.AppBuilder import IDEProjectFile\n" +
                "from System import Console\n" +
                "folder = r'" + _folder + "'\n" + script);
            // The launcher is looked for beside the test assembly.
            string launcher = Path.Combine(Path.GetDirectoryName(typeof(ProjectFileTests).Assembly.Location), "Melmedex.ACT.AppLauncher.exe");
            // -script_test names the script and -stop_after_script ends the launcher after it; the
            // caller's arguments, -batch by default, come first.
            var start = new ProcessStartInfo("mono", "\"" + launcher + "\" " + launcherArguments + " -script_test \"" + file + "\" -stop_after_script")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // Keeps the launcher's preferences inside the test folder.
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = Path.Combine(_folder, "userdata");
            using (Process process = Process.Start(start))
            {
                // Standard error is drained in the background while standard output is read to the
                // end, so neither pipe can fill up and stall the child.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                // The limit is 60000 ms, and a launcher still running after it fails the test.
                Assert.True(process.WaitForExit(60000), "the launcher did not end");
                return output + error.Result;
            }
        }

        [Fact]
        public void ANewProjectIsSavedOpenedAgainExportedAndImported()
        {
            // The script saves a new project, reopens it by its path, exports its XML and imports
            // that XML as a project named Copy; both new objects must carry the first project's
            // guid.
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
                // Entry names are normalised to forward slashes before matching.
                var names = package.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                Assert.Contains("Demo.xml", names);
                Assert.Contains(names, n => n.EndsWith(".appbuilder.save.xml"));
            }
            Assert.Contains("name=\"Demo\"", File.ReadAllText(Path.Combine(_folder, "exported", "Demo.xml")));
        }

        [Fact]
        public void OpeningAProjectThatIsNotThereFails()
        {
            // Only a FileNotFoundException prints the line; any other error leaves it out and the
            // test fails.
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
            // Created and saved in the test process, then opened by the launcher.
            var pump = new Melmedex.ACT.AppBuilder.IDEProjectFile(_folder, "Pump");
            pump.Save();
            string project = pump.FilePath;

            // The App Builder gives its scripts the IDE as IDEApp.
            string output = RunScript(
                "Console.WriteLine('recent: ' + ', '.join(p.Path for p in IDEApp.Preferences.RecentProjects))\n",
                "-ide -project \"" + project + "\"");

            // The path must come right after "recent: ", so it has to be the first recent project.
            Assert.Contains("recent: " + project, output);
            // The list is also written to the appbuilder preferences file under the user data
            // folder.
            string preferences = File.ReadAllText(Path.Combine(_folder, "userdata", "ACT", "preferences", "appbuilder"));
            Assert.Contains(project, preferences);
        }

        [Fact]
        public void ARenamedProjectIsKeptInTheRecentProjectsUnderItsNewPath()
        {
            var pump = new Melmedex.ACT.AppBuilder.IDEProjectFile(_folder, "Pump");
            pump.Save();

            // The project's Name property, as its properties pane applies it.
            RunScript(
                "clr.AddReference('Melmedex.ACT.AppBuilder')\n" +
                "from Melmedex.ACT.AppBuilder.Components import CProperties\n" +
                "component = IDEApp.Panel.ExtensionEntity.GetComponent[CProperties]()\n" +
                "properties = component.GetProperties()\n" +
                "properties.Get('Name').Value = 'Pump2'\n" +
                "component.ReadProperties(properties)\n",
                "-ide -project \"" + pump.FilePath + "\"");

            // The renamed file sits beside the old one as Pump2.actpj, and the old path must be
            // gone; because Pump.actpj is not a substring of Pump2.actpj, the two checks can tell
            // them apart.
            string preferences = File.ReadAllText(Path.Combine(_folder, "userdata", "ACT", "preferences", "appbuilder"));
            Assert.Contains(Path.Combine(_folder, "Pump2.actpj"), preferences);
            Assert.DoesNotContain(pump.FilePath, preferences);
        }

        [Fact]
        public void TheToolsOfAProductAreShownAgainAfterThePageOfTheProductsWhichHasNone()
        {
            var pump = new Melmedex.ACT.AppBuilder.IDEProjectFile(_folder, "Pump");
            pump.Save();

            // Workbench's features (two tools), back to the products (none) by the breadcrumb, then Workbench again.
            string output = RunScript(
                "from System.Reflection import BindingFlags\n" +
                "field = lambda obj, name: obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj)\n" +
                "panel = IDEApp.Panel\n" +
                "panel.GoToNewEntity([e for e in panel.CurrentEditor.Entities if e.Name == 'Workbench'][0])\n" +
                "crumb = field(panel, '_breadCrumb')\n" +
                "crumb.GetType().GetMethod('GoToIndex').Invoke(crumb, (1,))\n" +
                "panel.GoToNewEntity([e for e in panel.CurrentEditor.Entities if e.Name == 'Workbench'][0])\n" +
                "tools = field(field(field(panel, '_editorManagerPanel'), '_editorPanel'), 'ToolsComponent')\n" +
                "Console.WriteLine('%s tools shown %s' % (panel.CurrentEditor.GetType().Name, tools.IsVisible))\n",
                "-nosg -ide -feature_UICreation -project \"" + pump.FilePath + "\"");

            // GoToIndex(1) takes the breadcrumb back to the products page. After Workbench is
            // entered again, the editor is a FeaturesEditor and its tools component, reached
            // through three private fields, must be visible once more.
            Assert.Contains("FeaturesEditor tools shown True", output);
        }

        /// <summary>
        /// The App Builder's editing, as its pages drive it: each page's tools create the entities,
        /// the XML builder's attribute list and the toolbar's buttons are acted on as the page's
        /// script calls them back.
        /// </summary>
        private const string EditingScript = @"clr.AddReference('Melmedex.ACT.Core')
clr.AddReference('Melmedex.ACT.Core')
from System.Collections.Generic import List
from System.Reflection import BindingFlags
from Melmedex.ACT.Core.UI.HTMLRenderer import CallbackWebObject, CallWebObject
panel = IDEApp.Panel

def field(obj, name, type=None):
    t = type or obj.GetType()
    while t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static) is None:
        t = t.BaseType
    return t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(obj)

def call(callback, *args):
    # What the page sends when the user acts on a control.
    web = CallWebObject()
    web.Args = List[object](args)
    CallbackWebObject.OnCallbackCalled(callback.Id, web)

def create(editor, tool, **values):
    info = [t for t in editor.Tools if t.Name == tool][0]
    properties = info.GetProperties() if info.HaveToolProperties() else None
    for name in values:
        properties.Get(name).Value = values[name]
    return editor.CreateEntity(info, properties)

def enter(entity):
    panel.GoToNewEntity(entity)
    return panel.CurrentEditor

# The project's products, then the Workbench features: a layout and a wizard.
features = enter([e for e in panel.CurrentEditor.Entities if e.Name == 'Workbench'][0])
create(features, 'Add Layout', name='PumpLayout', Template='DefaultWizardLayout')
wizard = create(features, 'New Wizard', name='Pump', caption='Pump sizing')
step = create(enter(wizard), 'New Step', name='Inputs')
properties = enter(step.PropertiesEntity)
create(properties, 'Add Float Property', name='flow')
create(properties, 'Add Text Property', name='fluid')
update = [c for c in enter(step.CallbacksEntity).Entities if c.Name == 'Update'][0]
update.Code = 'ExtAPI.Log.WriteMessage(""flow set"")'

# A resource file, through the resource manager.
panel.ShowResourceManager()
manager = field(panel, '_resourceEditorManager')
create(manager.GetType().GetMethod('GetCurrentEditor').Invoke(manager, None), 'Add New File', Name='help.html')
panel.ShowAppBuilderView()

# Raw XML: the wizard's caption changed in the XML builder's attribute list.
panel.ShowXmlBuilder(wizard)
callbacks = field(None, '_callbacks', clr.GetClrType(CallbackWebObject))
for item in callbacks.Values:
    cb = item.Target
    if cb is not None and cb.Name == 'ValueChanged' and cb.Tag is not None and cb.Tag.Name == 'Caption':
        call(cb, 'Pump sizing tool')
panel.ShowAppBuilderView()

Console.WriteLine('saved %s' % panel.SaveCurrentExtension())
# Build: the toolbar's button opens the build dialog, whose Build writes the binary extension.
toolbar = field(panel, '_toolbar')
call(field(field(toolbar, '_buildButton'), '_data').Clicked, 0, 0, 28, 28)
call(field(field(toolbar, '_buildComponent'), '_data').BuildClicked, folder, 'cancopy')
";

        [Fact]
        public void AProjectIsEditedThroughTheAppBuilderSavedAndBuiltAsABinaryExtension()
        {
            // A saved, empty project named Pump, which the launcher opens for the editing script.
            var pump = new Melmedex.ACT.AppBuilder.IDEProjectFile(_folder, "Pump");
            pump.Save();

            // The script creates a layout, a wizard with one step, two properties and an Update
            // callback, and adds a resource file. It then changes the wizard's caption through the
            // XML builder, saves, and presses Build with the test folder as target.
            string output = RunScript(EditingScript, "-nosg -ide -feature_UICreation -project \"" + pump.FilePath + "\"");

            Assert.Contains("saved True", output);
            using (ZipArchive package = ZipFile.OpenRead(pump.FilePath))
            {
                // Pump.xml in the saved package holds the wizard with the caption changed through
                // the XML builder.
                string xml = new StreamReader(package.GetEntry("Pump.xml").Open()).ReadToEnd();
                Assert.Contains("<wizard name=\"Pump\" caption=\"Pump sizing tool\" version=\"1\" context=\"Project\">", xml);
                Assert.Contains("<property control=\"float\" name=\"flow\"", xml);
                Assert.Contains("<property control=\"text\" name=\"fluid\"", xml);
                // The step named Inputs gets its update callback named onupdateInputs.
                Assert.Contains("<onupdate>onupdateInputs</onupdate>", xml);
                Assert.Contains("<layout name=\"PumpLayout\">", xml);
                var names = package.Entries.Select(e => e.FullName.Replace('\\', '/')).ToList();
                // The resource file is stored under a folder named after the extension.
                Assert.Contains("Pump/help.html", names);
                string code = new StreamReader(package.GetEntry(names.First(n => n.EndsWith("IDEGeneratedMain.py"))).Open()).ReadToEnd();
                // The callback's code becomes the body of onupdateInputs, indented by four spaces.
                Assert.Contains("def onupdateInputs(wizardStep):\n    ExtAPI.Log.WriteMessage(\"flow set\")", code);
            }
            // The build wrote Pump.wbex into the folder passed to BuildClicked.
            using (ZipArchive binary = ZipFile.OpenRead(Path.Combine(_folder, "Pump.wbex")))
            {
                string xml = new StreamReader(binary.GetEntry("extension.xml").Open()).ReadToEnd();
                // The built extension carries the edited caption as well.
                Assert.Contains("caption=\"Pump sizing tool\"", xml);
            }
        }
    }
}
