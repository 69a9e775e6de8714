/*
 * Drives a Fluent setup cell through launch, queries and stop in batch mode by journal, and
 * provides helpers that the other Fluent test classes reuse. Start points FLUENT_WB_ROOT at a root
 * folder before starting the host, Setup finds the single setup data object, and Transcript finds
 * that setup's Solution.trn among the project's files. The tests check the commands the
 * communicator recorded for the journal, the transcript written by the launched process, and how a
 * title update and an unlimited startup wait are handled.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Fluent.Data;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P047
{
    /// <summary>The Fluent setup cell driving the solver stand-in through the start, as a journal does.</summary>
    public class FluentJobTests
    {
        /// <summary>The start with FLUENT_WB_ROOT at the build directory, where the stand-in's bin/fluent is.</summary>
        internal static JournalRunner Start(StringWriter output, string root = null)
        {
            // CodeBase is a file URI; LocalPath turns it into a path, and its directory is the
            // folder of the test assembly.
            string directory = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            // The variable is process-wide and is set before the host starts; a null root falls
            // back to the assembly folder.
            Environment.SetEnvironmentVariable("FLUENT_WB_ROOT", root ?? directory);
            return HostRun.Start(output);
        }

        internal static SetupData Setup(Project project)
        {
            // Single throws on zero or several setup containers, so callers must have created
            // exactly one.
            DataContainerReference container = project.GetContainersByType(Melmedex.Fluent.Addin.SetupContainerType).Single();
            return ((DataObjectContainer)project.GetContainerObject(container, "test")).GetDataObjectsByType<SetupData>().Single();
        }

        internal static string Transcript(Project project, SetupData setup)
        {
            // Scans every current project file and keeps the one Solution.trn whose containers
            // include this setup's container; Single fails if there is none or more than one.
            return project.FileManager.CurrentFiles.Select(f => (FileReference)project.GetDataObject(f))
                .Single(f => f.FileName == "Solution.trn" && f.Containers.Contains(setup.Container.ContainerReference)).Location;
        }

        [Fact]
        public void LaunchesTheSolverInBatchModeTalksToItAndEndsIt()
        {
            StringWriter output = new StringWriter();
            JournalRunner runner = Start(output);
            // The process id is printed while the solver runs and again after Stop, and the second
            // query prints -1.
            int failed = runner.Run(new[]
            {
                "Fluent.CreateSetup Name=Setup -> setup",
                "Fluent.Edit Container=$setup Interactive=false",
                "Fluent.GetCortexProcessID Container=$setup -> pid",
                "Fluent.CheckFluentBusy Container=$setup",
                "Fluent.Stop Container=$setup",
                "Fluent.GetCortexProcessID Container=$setup",
            });

            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            SetupData setup = Setup(project);
            // Stop detaches the communicator from the setup.
            Assert.Null(setup.Communicator);
            Assert.Contains("ProcessID = -1", output.ToString());
            // The id is never reported as 0.
            Assert.DoesNotContain("ProcessID = 0", output.ToString());
            // The solver got the batch-mode switch and the licence request, recorded them for the
            // journal, and registered its transcript with the cell; it holds no licence to give.
            Assert.Equal(new[] { "(err-protect (wb-set-in-batch-mode #t))", "(wb-get-acle)" }, setup.JournalCommands);
            string transcript = File.ReadAllText(Transcript(project, setup));
            // The transcript holds the two recorded commands plus the "(exit)" from Stop, which is
            // not among JournalCommands.
            Assert.Equal("(err-protect (wb-set-in-batch-mode #t))\n(wb-get-acle)\n(exit)\n", transcript);
            // The transcript lies in the system's Fluent folder under Setup-1.
            Assert.Contains(Path.Combine("Setup-1", "Fluent", "Solution.trn"), Transcript(project, setup));
        }

        [Fact]
        public void TheRunningSolverTakesItsWindowsTitle()
        {
            StringWriter output = new StringWriter();
            JournalRunner runner = Start(output);
            // The title holds a colon and spaces inside quotes; the test passes if no line fails.
            int failed = runner.Run(new[]
            {
                "Fluent.CreateSetup Name=Setup -> setup",
                "Fluent.Edit Container=$setup Interactive=false",
                "Fluent.UpdateAppTitle Container=$setup Title=\"A:Manifold run 1\"",
                "Fluent.Stop Container=$setup",
            });

            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void ANegativeStartupWaitWaitsForTheSolverWithoutLimit()
        {
            StringWriter output = new StringWriter();
            // A negative value means no limit; it is cleared in finally because the variable is
            // process-wide.
            Environment.SetEnvironmentVariable("FLUENT_WB_MAX_STARTUP_WAIT", "-1");
            try
            {
                JournalRunner runner = Start(output);
                int failed = runner.Run(new[]
                {
                    "Fluent.CreateSetup Name=Setup -> setup",
                    "Fluent.Edit Container=$setup Interactive=false",
                    "Fluent.Stop Container=$setup",
                });

                Assert.True(failed == 0, output.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("FLUENT_WB_MAX_STARTUP_WAIT", null);
            }
        }
    }
}
