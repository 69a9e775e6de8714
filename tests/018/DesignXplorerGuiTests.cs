/*
 * Tests of the GUI add-in's operations, driven through the journal host. They cover opening the
 * workpage on a correlation cell; Update, Preview, Refresh and Clear on a cell with no parameters;
 * inserting a correlation scatter chart; showing a snapshot file's information; dumping the DOE
 * cache; showing an optimization table; and opening the ROM viewer through a launcher.
 * Workspace.Default, the preference defaults, the managers and the environment are shared by every
 * test in the process. Each test therefore saves the defaults and any environment variable it
 * changes, and restores them with the other statics in finally. ProcessesNaming reads /proc so the
 * ROM viewer test can end the processes it started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI.Workspaces;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P018
{
    /// <summary>
    /// The tests need no instance state: each one sets up and tears down everything it uses within
    /// its own method body.
    /// </summary>
    public class DesignXplorerGuiTests
    {
        [Fact]
        public void TheHostLoadsTheGuiAddinAndEditOpensTheDesignXplorerWorkpageOnACorrelationCell()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            try
            {
                StringWriter output = new StringWriter();
                // The GUI add-in is loaded by the host at start, so the "loaded add-in" line in
                // the output is checked alongside the journal's result.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.GetContainer System=$corr ComponentName=DXCorrelationCellTemplate -> cell",
                    "gui EditModelContainer select=$cell",
                });

                // The schematic's "Edit ..." on the correlation cell opens the DesignXplorer workpage on that cell.
                Assert.Contains("loaded add-in Melmedex.DesignXplorer.GUI.Addin", output.ToString());
                Assert.True(failed == 0, output.ToString());
                // Layout is the name of the page the workspace shows, so this checks that Edit
                // switched to the DesignXplorer workpage.
                Assert.Equal("DesignXplorerWorkpage", Workspace.Default.Layout);
                // The current tab's source is cast to a container reference. Its Type names the
                // add-in's Correlation container, which shows the tab is opened on the cell itself
                // and not on the system.
                Assert.Equal("Melmedex.DesignXplorer.Commands.Addin:Correlation", ((DataContainerReference)Workspace.Default.CurrentTab.Source).Type);
            }
            finally
            {
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    
        [Fact]
        public void TheWorkpagesUpdatePreviewRefreshAndClearReachTheCoreOnACorrelationCellThatCanNotRun()
        {
            // This run does not assert on a failed count, because one of its lines is expected to
            // fail.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // The session's messages and message boxes are written to the console.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Update and Preview report their refusal as console messages rather than as journal
            // errors, so the console has to be captured to see them.
            Console.SetOut(output);
            try
            {
                HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.GetContainer System=$corr ComponentName=DXCorrelationCellTemplate -> cell",
                    "gui EditModelContainer select=$cell",
                    "gui Update select=$cell view=Data select=\"Parameters Correlation\"",
                    "gui Preview select=$cell view=Data select=\"Parameters Correlation\"",
                    "gui Refresh select=$cell view=Data select=\"Parameters Correlation\"",
                    "gui \"Clear Generated Data\" select=$cell view=Data select=\"Parameters Correlation\" answer=OK",
                });
                // Both the host's "error at line N" reports and the commands' own messages are
                // read from this one text.
                string text = output.ToString();

                // No parameter reaches the cell: the outline's Update and Preview reach the core's update and preview,
                // which refuse the cell; Refresh is offered only to a cell that can be updated.
                Assert.Contains("[Melmedex.DesignXplorer.Commands.UpdateComponentSuspendableCommand] The component Parameters Correlation can't be updated.", text);
                Assert.Contains("[Melmedex.DesignXplorer.Commands.CreateDesignPointsPreviewCommand] The component Parameters Correlation can't be updated.", text);
                // Journal lines are counted from 1, so the seventh is Refresh. It is the only line
                // rejected by the host.
                Assert.Contains("error at line 7", text);
                Assert.Contains("The operation 'Refresh' is not available for this selection.", text);
                // Clear Generated Data asks first, then cleans the cell (the engine's model cleaned after its design
                // points are removed).
                Assert.Contains("message [Question] : This operation will delete the component's generated data.", text);
                // Update (5) and Preview (6) log a refusal but still complete, and Clear (8)
                // succeeds after the answer. Only Refresh fails.
                Assert.DoesNotContain("error at line 5", text);
                Assert.DoesNotContain("error at line 6", text);
                Assert.DoesNotContain("error at line 8", text);
            }
            finally
            {
                Console.SetOut(console);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void ASchematicSelectionOfTheCorrelationCellSetsTheWorkpagesModelAndInsertChartAddsACorrelationScatter()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            try
            {
                StringWriter output = new StringWriter();
                // The plain "select" line reproduces a schematic selection. Without it, the
                // outline has no Charts group for the insert operation to act on.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.GetContainer System=$corr ComponentName=DXCorrelationCellTemplate -> cell",
                    "gui EditModelContainer select=$cell",
                    "select select=$cell",
                    "gui InsertCorrelationScatterChartOperation view=Data select=Charts",
                    "Parameters.GetModel Container=$cell -> model",
                    "Parameters.GetChart Model=$model Name=CorrelationScatter",
                });

                // The schematic's selection of the cell makes its model the workpage's: the outline shows its charts
                // group, where the correlation model's Insert Correlation Scatter makes that chart.
                Assert.True(failed == 0, output.ToString());
                // The chart's text joins its type with "DX" and the cell's display name,
                // "Parameters Correlation".
                Assert.Contains("Chart = CorrelationScatterChart:DXParameters Correlation", output.ToString());
            }
            finally
            {
                // The workspace (the process's) keeps no model of this session.
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void DisplayFileInfoInTheFilesViewShowsTheRomBuildersInformationOfASnapshotFile()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // The feature list is an environment variable read by the host, so the test saves it,
            // sets its own value, and restores it afterwards.
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            // A fresh folder per run. The finally block deletes it with everything in it.
            string dir = Path.Combine(Path.GetTempPath(), "p018-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A design point's snapshot in the snapshot API's form, and a file of another kind.
            string snapshot = Path.Combine(dir, "DP0.snp"), other = Path.Combine(dir, "DP0.txt");
            // The snapshot is tab-separated: a header naming a component, a Temperature field and
            // a node count of 3, then three node/value rows.
            File.WriteAllText(snapshot, "component\tTemperature\tnodes\t3\n1\t20\n2\t21\n3\t22\n");
            File.WriteAllText(other, "text");
            // The operation is offered with the ROM Builder feature; its snapshots are in the snapshot API's form (*.snp).
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.RomBuilder,DesignXplorer.RomApi");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The buffer is passed to the host and also holds the console, where the dialog's
                // text is written.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "gui \"Display File Info\" view=Files select=\"" + snapshot + "\"",
                    "gui \"Display File Info\" view=Files select=\"" + other + "\"",
                });
                string text = output.ToString();

                // A snapshot file selected in the Files view: the ROM builder is asked for its information, which the
                // dialog shows; another file is not offered the operation.
                Assert.True(text.Contains("dialog: File Info: DP0.snp"), text);
                Assert.DoesNotContain("error at line 1", text);
                // The inner quotes are kept because the host echoes the operation name as it
                // appears in the journal, quotes included.
                Assert.Contains("The operation '\"Display File Info\"' is not available for this selection.", text);
                // Only the second line, on the .txt file, fails, so exactly one failure is
                // counted.
                Assert.Equal(1, failed);
            }
            finally
            {
                Console.SetOut(console);
                Directory.Delete(dir, true);
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void DumpDesignPointsCacheToFileWritesTheEnginesCacheOfTheDesignOfExperimentsPoints()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            // ChangeExtension gives the dump the same GUID name as the input but ending in .txt,
            // so both temp files are easy to delete in finally.
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp"), dump = Path.ChangeExtension(input, ".txt");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            // The developer views are offered with their feature.
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.DumpDesignSetCache");
            try
            {
                StringWriter output = new StringWriter();
                // The dump operation takes the DOE container ($doec), not the component. The DOE
                // must be updated first so the engine's cache holds points.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                    "gui \"Dump DX Design Points Cache to File\" select=$doec file=\"" + dump + "\"",
                });
                Assert.True(failed == 0, output.ToString());

                // The DOE's 9 calculated points are in the engine's design-set cache, which the file lists.
                string[] lines = File.ReadAllLines(dump);
                // One line per design point, so 9 lines for the 9 points.
                Assert.Equal(9, lines.Length);
                // The first line starts with the first design set's label, so the lines are listed
                // starting from set 1.
                Assert.StartsWith("DesignSet 1: ", lines[0]);
            }
            finally
            {
                File.Delete(input);
                // The dump is deleted even if the run failed before writing it, since File.Delete
                // does nothing when the file is absent.
                File.Delete(dump);
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void ASchematicSelectionOfADirectOptimizationCellShowsItsOptimizationTable()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            try
            {
                StringWriter output = new StringWriter();
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Direct Optimization\" -> dop",
                    "Schematic.GetContainer System=$dop ComponentName=Optimization -> cell",
                    "gui EditModelContainer select=$cell",
                    "select select=$cell",
                });

                // The table view shows the optimization of the selected cell; its method, not run, has no convergence
                // status yet.
                Assert.True(failed == 0, output.ToString());
                // The tabular view's model is checked by its type name, so the test needs no
                // reference to the GUI's model types.
                Assert.Equal("OptimizationTableModel", Workspace.Default.GetView("TabularDataView").Model.GetType().Name);
                // The workpage's selected model is the optimization model of the selected cell.
                // The finally block clears it again.
                Assert.Equal("OptimizationModel", Melmedex.DesignXplorer.GUI.UIExtensions.GetDXSelectedModel(Workspace.Default).Type);
            }
            finally
            {
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        /// <summary>The command lines (arguments split) of this machine's processes that name the text.</summary>
        private static Dictionary<int, string[]> ProcessesNaming(string text)
        {
            // Maps each process id to its argument list.
            var found = new Dictionary<int, string[]>();
            // Each numeric folder under /proc is one running process.
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                int id;
                // Non-numeric entries such as "self" are not processes and are skipped.
                if (!int.TryParse(Path.GetFileName(folder), out id)) continue;
                try
                {
                    // cmdline holds the arguments separated by NUL with a trailing NUL. Trimming
                    // that last NUL first avoids an empty final element.
                    string[] line = File.ReadAllText(Path.Combine(folder, "cmdline")).TrimEnd('\0').Split('\0');
                    // A process matches if any one argument contains the text, for example the
                    // temporary root's path.
                    if (line.Any(a => a.Contains(text))) found[id] = line;
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            // Processes that exit during the scan (IOException) or cannot be read
            // (UnauthorizedAccessException) are simply missing from the result.
            return found;
        }

        [Fact]
        public void OpenInROMViewerStartsTheAppLauncherOnTheRomBuilderCellsRomFolder()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            // AWP_ROOT and PATH are saved because the test points both at its temporary
            // installation and must put them back.
            string awpRoot = Environment.GetEnvironmentVariable("AWP_ROOT");
            string path = Environment.GetEnvironmentVariable("PATH");
            // The installation the viewer is started from: its launcher script (aisol/.workbench, the DesignModeler
            // stand-in) and the ACT launcher under Addins/ACT/bin/<platform> (the build's, linked).
            string root = Path.Combine(Path.GetTempPath(), "p018-" + Guid.NewGuid().ToString("N"));
            // CodeBase of the host assembly gives the build's bin folder, from which both links
            // below are made.
            string bin = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            Directory.CreateDirectory(Path.Combine(root, "Addins", "ACT", "bin"));
            // WaitForExit makes sure each link exists before the journal runs.
            Process.Start("ln", "-s \"" + Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "stubs", "DesignModelerStandIn", "bin", "Debug", "aisol")) + "\" \"" + Path.Combine(root, "aisol") + "\"").WaitForExit();
            // Linking linx64 to the build's bin lets the launcher find
            // Melmedex.ACT.AppLauncher.exe under the root, as the argument check expects.
            Process.Start("ln", "-s \"" + bin + "\" \"" + Path.Combine(root, "Addins", "ACT", "bin", "linx64") + "\"").WaitForExit();
            // The "mono" that the launcher script runs keeps its arguments (a line each) and its environment.
            string mono = Path.Combine(root, "path", "mono");
            Directory.CreateDirectory(Path.GetDirectoryName(mono));
            // The script writes its environment to mono.env and its arguments one per line to
            // mono.tmp, then renames that file to mono.args. The rename means the .args file
            // appears only once it is complete.
            File.WriteAllText(mono, "#!/bin/sh\nenv > \"$0.env\"\nprintf '%s\\n' \"$@\" > \"$0.tmp\"\nmv \"$0.tmp\" \"$0.args\"\n");
            // The script must be executable to be found and run through PATH.
            Process.Start("chmod", "+x \"" + mono + "\"").WaitForExit();
            // The ROM Builder system is registered with its feature.
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.RomBuilder");
            try
            {
                StringWriter output = new StringWriter();
                JournalRunner host = HostRun.Start(output);
                // The environment is changed after Start and before Run, so the journal's
                // operation reads the temporary root.
                Environment.SetEnvironmentVariable("AWP_ROOT", root);
                // Prepending the folder makes the shell find this mono before any installed one.
                Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(mono) + ":" + path);
                int failed = host.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Rom Builder\" -> rbu",
                    "Schematic.GetContainer System=$rbu ComponentName=DXRomBuilderCellTemplate -> cell",
                    "gui \"Open in ROM Viewer\" select=$cell",
                });
                Assert.True(failed == 0, output.ToString());

                // The installation's launcher runs the ACT launcher under Mono with the ROMViewer application on the
                // cell's ROM folder (its snapshot folder, which the operation makes), the viewer's extension named.
                for (int wait = 0; wait < 600 && !File.Exists(mono + ".args"); wait++) System.Threading.Thread.Sleep(100);
                // The loop above polls every 100 ms, up to 600 times (60 s), until the launcher
                // has run. Because of the rename, the file is read only when complete.
                string[] arguments = File.ReadAllLines(mono + ".args");
                // The first four arguments are the launcher's path under linx64, the application
                // option with ROMViewer, and the ROM folder option.
                Assert.Equal(new[] { Path.Combine(root, "Addins", "ACT", "bin", "linx64", "Melmedex.ACT.AppLauncher.exe"), "-application", "ROMViewer", "-romfolder" }, arguments.Take(4));
                // The fifth argument is the ROM folder, which the operation must have created
                // before launching.
                Assert.True(Directory.Exists(arguments[4]), arguments[4]);
                // The ROM folder's last path part is SYS.
                Assert.Equal("SYS", Path.GetFileName(arguments[4]));
                // The environment must name the viewer's extension file under the temporary root.
                Assert.Contains("ACT_Default_Extension=" + Path.Combine(root, "Addins", "DesignXplorer", "extensions", "ROMViewer.xml"), File.ReadAllLines(mono + ".env"));
            }
            finally
            {
                // PATH is restored before the cleanup processes are started, so kill and rm run
                // with the normal PATH.
                Environment.SetEnvironmentVariable("PATH", path);
                // The viewer started is ended: the launcher script, then what it had started by then.
                for (int pass = 0; pass < 2; pass++)
                    foreach (int id in ProcessesNaming(root).Keys)
                    {
                        try
                        {
                            // GetProcessById throws ArgumentException when the process has already
                            // gone, and Kill throws InvalidOperationException when it exited just
                            // before. Either way it is done.
                            using (Process started = Process.GetProcessById(id)) { started.Kill(); started.WaitForExit(); }
                        }
                        catch (ArgumentException) { }
                        catch (InvalidOperationException) { }
                    }
                // rm does not follow the links into the build.
                Process.Start("rm", "-rf \"" + root + "\"").WaitForExit();
                // The root is restored after its folder is removed.
                Environment.SetEnvironmentVariable("AWP_ROOT", awpRoot);
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
