/*
 * Tests of the schematic's context-menu commands for a simulation system, issued as "gui" journal
 * lines with selections, answers and files. A private helper runs the delete-solution command with
 * a given dialog answer and then looks up the solution, results and setup components, so the
 * confirm and cancel tests only read the text after that point. Other tests check which commands
 * are offered for which selection, and that editor-backed commands reach a licence check and are
 * refused. Where a command succeeds, they check what it leaves in the project: property records,
 * file copies or opened folders. Preferences, event handlers, translators and recently-used
 * entries set during a test are undone in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Host;
using Melmedex.Tests.P063;
using Melmedex.UI;
using Melmedex.Utilities;
using Xunit;

namespace Melmedex.Tests.P064
{
    public class SimulationGuiTests
    {
        /// <summary>
        /// Binds $solutionCell, which the helper and several tests pass as a second selection next
        /// to the solution container.
        /// </summary>
        private static readonly string[] Cells =
        {
            "Schematic.GetComponent System=$sys Name=Solution -> solutionCell",
        };

        /// <summary>
        /// Returns the whole captured output and hands the runner's failure count back through the
        /// out parameter; the answer goes to the dialog that confirms the deletion.
        /// </summary>
        private static string Run(string answer, out int failed)
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The three lookups after the delete bind no result, so their printed values show
            // which cells remain.
            failed = runner.Run(SimulationHost.System.Concat(Cells).Concat(new[]
            {
                "gui DeleteSolution select=$solution select=$solutionCell answer=" + answer,
                "Schematic.GetComponent System=$sys Name=Solution",
                "Schematic.GetComponent System=$sys Name=Results",
                "Schematic.GetComponent System=$sys Name=Setup",
            }));
            return output.ToString();
        }

        [Fact]
        public void DeleteSolutionRemovesTheSolutionAndResultsCellsAfterConfirmation()
        {
            string output = Run("OK", out int failed);
            Assert.True(failed == 0, output);
            // The search text ends in "Name=Solution\n", so it skips the earlier lookup that bound
            // $solutionCell, whose line continues with " -> solutionCell"; if it is not found,
            // IndexOf returns -1 and Substring throws.
            string after = output.Substring(output.IndexOf("> Schematic.GetComponent System=$sys Name=Solution\n"));
            // After the delete, the Solution and Results lookups each print "Component = null",
            // giving exactly two such lines, while Setup must still be found.
            Assert.Equal(2, after.Split('\n').Count(l => l.Trim() == "Component = null"));
            Assert.Matches(@"Component = Component:Schematic#\d+/Setup\n", after);
        }

        [Fact]
        public void EditOnTheModelAndTheSetupShowsThemInTheOpenEditor()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                "gui EditModel select=$model",
                "gui EditSetup select=$setup",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            // The editor's failures are written out, not thrown.
            Assert.True(failed == 0 && !output.ToString().Contains("ID_MechanicalError"), output.ToString());
        }

        [Fact]
        public void EditOnASetupWhoseModelIsToBeRefreshedStartsTheEditorWithTheLicenceRequiredAndIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The linked geometry is not yet taken up: Edit... refreshes the model first, in an editor that needs the licence.
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryLinked()).Concat(new[] { "gui EditSetup select=$setup" }));
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("failed to open the database: The Mechanical editor does not have a valid license", output.ToString());
        }

        [Fact]
        public void EditInReadOnlyModeStartsTheEditorReadOnlyOnceTheNormalOneIsClosed()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The normal editor is exited before the read-only command and the read-only editor is
            // exited after it, so the command runs with no normal-mode editor open.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
                "gui EditModelInReadOnlyMode select=$model",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            // Offered only while no editor runs in normal mode.
            Assert.True(failed == 0 && !output.ToString().Contains("ID_MechanicalError"), output.ToString());
        }

        [Fact]
        public void EditSetupInReadOnlyModeFindsNoAnalysisInTheDatabaseTheUnlicensedEditorNeverSaved()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The normal editor exits with SaveDatabase=false, so the read-only editor later finds
            // no analysis; that is reported as text, and the failure count stays at zero.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                "gui EditSetup select=$setup",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
                "gui EditSetupInReadOnlyMode select=$setup",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            // The read-only editor opens the model's database, which only a licensed save writes.
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("Unable to edit setup. The model has no analysis", output.ToString());
        }

        [Fact]
        public void EditOnTheSolutionAndTheResultsShowsThemInTheOpenEditor()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // Same pattern as the model and setup test, here for the solution and results
            // selections.
            int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                "gui EditSolution select=$solution",
                "gui EditResult select=$results",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }), output);
            Assert.True(failed == 0 && !output.ToString().Contains("ID_MechanicalError"), output.ToString());
        }

        [Fact]
        public void DuplicateAllAnalysesIsOfferedOnAModelAnotherSharesDataFromAndIsRefusedAtTheLicenceCheck()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The beta preference is set only for this test and is cleared in finally.
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", "true");
            try
            {
                // The shares connection makes the second system's model share the first one's; the
                // command is tried while the connection exists and again after it is deleted.
                int failed = SimulationHost.RunWithEditorErrors(runner, SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
                {
                    "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
                    "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> sys2",
                    "Schematic.GetComponent System=$sys2 Name=Model -> modelCell2",
                    "Schematic.CreateSharesConnection Component=$modelCell2 System=$sys2 SharedComponent=$modelCell SharedSystem=$sys",
                    // Not offered on a shared model.
                    "gui \"Duplicate All Analyses (Beta)\" select=$model select=$modelCell",
                    "Schematic.DeleteSharesConnection Component=$modelCell2",
                    "gui \"Duplicate All Analyses (Beta)\" select=$model select=$modelCell",
                }), output);
                // Two failures: the attempt on the shared model is not offered, and the one after
                // the delete reaches the licence check.
                Assert.True(failed == 2, output.ToString());
                Assert.Contains("is not available for this selection", output.ToString());
                Assert.Contains("failed to open the database: The Mechanical editor does not have a valid license", output.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", null);
            }
        }

        [Fact]
        public void OpenSystemDirectoryShowsTheSystemsFolder()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", "true");
            try
            {
                // OpenedFolders records the folders that commands asked to show; its count before
                // the run lets the test require exactly one new entry.
                int opened = FileSystem.OpenedFolders.Count;
                int failed = runner.Run(SimulationHost.System.Concat(new[] { "gui \"Open System Directory (Beta)\" select=$sys" }));
                Assert.True(failed == 0 && FileSystem.OpenedFolders.Count == opened + 1, output.ToString());
                string folder = FileSystem.OpenedFolders.Last();
                Assert.True(Directory.Exists(folder));
                // The opened folder's parent directory must be named dp0.
                Assert.Equal("dp0", Path.GetFileName(Path.GetDirectoryName(folder)));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_PREF_ShowBetaOptions", null);
            }
        }

        [Fact]
        public void CancellingDeleteSolutionLeavesTheCells()
        {
            // With Cancel, all three lookups after the delete find their cells, so no null
            // component is printed.
            string output = Run("Cancel", out int failed);
            Assert.True(failed == 0, output);
            string after = output.Substring(output.IndexOf("> Schematic.GetComponent System=$sys Name=Solution\n"));
            Assert.DoesNotContain("Component = null", after);
        }

        [Fact]
        public void SelectingTheSolutionCellShowsItsSolutionProcessInThePropertiesThroughTheAddinsTranslator()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The translator fetched below for the solution is unregistered in finally, so the
            // registration does not carry over into other tests.
            Assert.True(runner.Run(SimulationHost.System.Concat(Cells).Concat(new[] { "select select=$solutionCell" })) == 0, output.ToString());
            IQueryContext context = runner.Session.CommandManager.RootContext;
            DataContainerReference solution = SimulationHost.Cell(runner, "SimulationSolutionCellTemplate");
            try
            {
                DataReference settings = context.Project.GetDataReferencesByType(solution, "SimulationSolutionSettings").Single();
                var translator = DataReferenceTableModel.GetPropertyTranslator(solution);
                // The UpdateOption record of the solution settings is requested with null and 0 as
                // trailing arguments; its spec must be an OptionSpec, or the cast throws.
                PropertyRecord record = translator.GetPropertyRecord(context, settings, "UpdateOption", null, 0);
                var spec = (OptionSpec)record.Spec;
                // The group and label must match the properties view's "Solution Process" /
                // "Update Option" entry, and the options must include remote submission.
                Assert.Equal(new[] { "Solution Process", "Update Option" }, new[] { spec.Group, spec.Label });
                Assert.Contains("Submit to Remote Solve Manager", spec.Options);
                // The record must hold exactly one value: the property's current value.
                Assert.Equal(new[] { context.GetProperty<string>(settings, "UpdateOption") }, record.Values);
            }
            finally
            {
                DataReferenceTableModel.UnregisterPropertyTranslator(solution);
            }
        }

        [Fact]
        public void ReleaseLicenseOnAPendingSolutionWhoseBatchEditorWaitsSavesFirstAndIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The first Release License attempt fails because no solution is pending yet, so this
            // run expects exactly one failure.
            Assert.True(runner.Run(SimulationHost.System.Concat(Cells).Concat(new[]
            {
                "Mechanical.StartSimulationEditor ModelContainer=$model IsBatchMode=true RequireLicense=false StartReadOnly=false",
                // Offered only on a pending solution.
                "gui \"Release License\" select=$solution select=$solutionCell",
            })) == 1, output.ToString());
            // A solve sent to the remote solve manager leaves its cell pending while the batch editor waits; the refused
            // solve leaves none, so the test marks the cell pending as the schematic would.
            IFullContext context = runner.Session.CommandManager.RootContext;
            DataContainerReference solution = SimulationHost.Cell(runner, "SimulationSolutionCellTemplate");
            // The first component found for the solution container is bound as a ComponentEntity,
            // and its state is replaced with Pending and an empty message.
            DataReference component = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, solution, true)[0];
            context.Project.Bind<Melmedex.ProjectSchematic.Data.ComponentEntity>(component).State =
                new Melmedex.ProjectSchematic.Queries.ComponentState(Melmedex.ProjectSchematic.State.Pending, "");
            // The release is tried again on the now pending solution, then the editor is closed.
            int failed = runner.Run(new[]
            {
                "gui \"Release License\" select=$solution select=$solutionCell",
                "Mechanical.CloseSimulationEditor Container=$model",
            });
            // The release saves the database first: refused without the licence.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("Unable to save the Mechanical database for Model", output.ToString());
            // Exactly one "not available" line means the second release was offered and failed at
            // the save, not at the menu.
            Assert.Single(output.ToString().Split('\n'), l => l.Contains("is not available for this selection"));
        }

        [Fact]
        public void PreviewAssembledGeometryIsOfferedOnAModelAssembledFromAnExternalModelAndIsRefusedAtTheLicenceCheck()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The first preview is not offered and the second reaches the licence check, giving
            // two failures.
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.GetComponent System=$sys Name=Model -> modelCell",
                // Not offered on a model no external model is assembled into.
                "gui \"Preview Assembled Geometry\" select=$model select=$modelCell",
                "Schematic.CreateSystemFromTemplate Template=\"External Model\" -> externalModel",
                "Schematic.GetComponent System=$externalModel Name=Setup -> externalModelCell",
                "Schematic.CreateTransferConnection Source=$externalModelCell TransferName=ExternalModelOutputProvider Target=$modelCell",
                // The preview starts the editor with the licence required.
                "gui \"Preview Assembled Geometry\" select=$model select=$modelCell",
            }));
            Assert.True(failed == 2, output.ToString());
            Assert.Contains("is not available for this selection", output.ToString());
            Assert.Contains("failed to open the database: The Mechanical editor does not have a valid license", output.ToString());
        }

        [Fact]
        public void AUserDefinedAssessmentFileIsCopiedToTheDesignAssessmentSetupAndTheMenuIsNotOfferedOnAStructuralOne()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            // The example assessment file is located relative to the test assembly's directory and
            // made absolute for the journal lines.
            string testDirectory = Path.GetDirectoryName(new Uri(typeof(SimulationGuiTests).Assembly.CodeBase).LocalPath);
            string file = Path.GetFullPath(Path.Combine(testDirectory, "..", "..", "..", "examples", "simulation", "assessment.xml"));
            int failed;
            // Whatever the run's outcome, finally removes the file from the recently used list
            // under its Design Assessment category.
            try
            {
                // The first User Defined command targets the structural setup and is refused; the
                // second targets a Design Assessment setup and succeeds, hence one failure.
                failed = runner.Run(SimulationHost.System.Concat(new[]
                {
                    "gui \"User Defined\" select=$setup file=\"" + file + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Design Assessment\" -> da",
                    "Schematic.GetContainer System=$da ComponentName=Setup -> daSetup",
                    "gui \"User Defined\" select=$daSetup file=\"" + file + "\"",
                }));
            }
            finally
            {
                RecentlyUsedFilesManager.DeleteFile(file, "Design Assessment Files");
            }
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("is not available for this selection", output.ToString());
            IQueryContext context = runner.Session.CommandManager.RootContext;
            DataContainerReference setup = SimulationHost.Cell(runner, "SimulationSetupCellTemplate");
            // That setup must carry exactly one DesignAssessmentSetupSettingsType reference, and
            // its solver target and attribute file are compared by value.
            DataReference settings = context.Project.GetDataReferencesByType(setup, "DesignAssessmentSetupSettingsType").Single();
            Assert.Equal(new[] { "UserDefined", "assessment.xml" }, new[] { context.GetProperty<string>(settings, "SolverTarget"), context.GetProperty<string>(settings, "UserAttributeFile") });
            // The copy in the system's folder is the setup's file.
            var copy = context.Project.GetContainers().SelectMany(c => context.Project.GetAllDataReferences(c)).Select(context.Project.GetDataObject)
                .OfType<FileReference>().Single(f => f.Containers.Contains(setup));
            // The system directory name comes from a schematic query, so the expected path uses
            // the same naming as the copy.
            string systemDirectory = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, setup);
            Assert.EndsWith(Path.Combine(systemDirectory, "MECH", "assessment.xml"), copy.Location);
            Assert.True(File.Exists(copy.Location));
        }

        [Fact]
        public void TransferToADesignValidationSystemIsOfferedOnATopologyOptimizationsResultsAndTellsWhatItNeedsUpstream()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            var messages = new System.Collections.Concurrent.ConcurrentQueue<string>();
            // Only StandardMessageEvent publications are collected, into a ConcurrentQueue, which
            // accepts enqueues from any thread.
            EventHandler<EventPublishedArgs> listen = (sender, e) => { if (e.Event is StandardMessageEvent) messages.Enqueue(e.Event.ToString()); };
            // The handler is detached in finally, so it does not stay on the framework-wide event
            // manager after the test.
            EventManager.FrameworkInstance.Published += listen;
            int failed;
            try
            {
                failed = runner.Run(SimulationHost.System.Concat(new[]
                {
                    "gui \"Transfer to Design Validation System...\" select=$results",
                    "Schematic.CreateSystemFromTemplate Template=\"Topology Optimization\" -> to",
                    "Schematic.GetContainer System=$to ComponentName=Results -> toResults",
                    "Schematic.GetComponent System=$to Name=Results -> toResultsCell",
                    "gui \"Transfer to Design Validation System...\" select=$toResults select=$toResultsCell",
                }));
            }
            finally
            {
                EventManager.FrameworkInstance.Published -= listen;
            }
            // Not offered on a structural system's results; the optimization has no upstream system to duplicate.
            Assert.True(failed == 1, output.ToString());
            // The structural results selection gives the single failure.
            Assert.Contains("is not available for this selection", output.ToString());
            // The optimization's refusal arrives as a published message, not as a failed command,
            // which is why the failure count stays at one.
            Assert.Contains(messages, m => m.Contains("In order to create a Validation System, the Topology Optimization system must"));
        }
    }
}
