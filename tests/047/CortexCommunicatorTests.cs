/*
 * Checks how the solver communicators behave: UI locking and licence messages sent to a running
 * solver, a launch that fails when the launcher is missing, a pending launch that writes commands
 * to a journal file instead of starting a process, and refusal of commands when no solver is
 * running. The first test reads the exact command stream from the transcript that
 * FluentJobTests.Transcript locates, while the later tests build a FluentCommunicator directly on
 * a setup made by journal.
 */
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Fluent.Cortex;
using Melmedex.Fluent.Data;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P047
{
    public class CortexCommunicatorTests
    {
        [Fact]
        public void AShownSolverIsUnlockedNestedLocksSendOnePairAndOnlyOtherSessionsAskForTheLicence()
        {
            StringWriter output = new StringWriter();
            JournalRunner runner = FluentJobTests.Start(output);
            Assert.Equal(0, runner.Run(new[] { "Fluent.CreateSetup Name=Setup -> setup", "Fluent.Edit Container=$setup Interactive=true" }));
            Project project = runner.Session.Project;
            SetupData setup = FluentJobTests.Setup(project);
            CortexCommunicator communicator = setup.Communicator;

            // The two nested lock scopes yield a single "(cx-lock-ui #t)" followed by "(cx-lock-ui
            // #f)", the third and fourth transcript lines; the first "(cx-lock-ui #f)" and
            // "(wb-get-acle)" come from the interactive Edit.
            using (communicator.GetApplicationLock)
            using (communicator.GetApplicationLock)
            {
            }
            // A release request naming this solver's own cortex process adds nothing to the
            // transcript.
            EventManager.FrameworkInstance.PublishAndWait(new RequestAcleReleaseEvent("cortex:" + communicator.GetCortexProcessId));
            // A request from another requester produces lock, "(wb-try-release-acle)" and unlock,
            // the sixth to eighth transcript lines, and leaves no licence held.
            EventManager.FrameworkInstance.PublishAndWait(new RequestAcleReleaseEvent("MECH"));
            Assert.False(communicator.IsLicenseAvailable);
            Assert.Equal(0, runner.Run(new[] { "Fluent.Stop Container=$setup" }));

            Assert.False(communicator.IsEditorAlive);
            // "(exit)" is written by the Stop.
            Assert.Equal("(cx-lock-ui #f)\n(wb-get-acle)\n(cx-lock-ui #t)\n(cx-lock-ui #f)\n"
                + "(cx-lock-ui #t)\n(wb-try-release-acle)\n(cx-lock-ui #f)\n(exit)\n",
                File.ReadAllText(FluentJobTests.Transcript(project, setup)));
        }

        [Fact]
        public void ALaunchFailsWhereTheLauncherIsNotInstalled()
        {
            StringWriter output = new StringWriter();
            // The new temp folder is empty, so root/bin/fluent does not exist.
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            JournalRunner runner = FluentJobTests.Start(output, root);

            // Only the Edit line fails, which makes the failure count 1.
            Assert.Equal(1, runner.Run(new[] { "Fluent.CreateSetup Name=Setup -> setup", "Fluent.Edit Container=$setup" }));
            Assert.Contains("CortexUserReadableException: Could not find " + Path.Combine(root, "bin", "fluent"), output.ToString());
        }

        [Fact]
        public void APendingLaunchWritesTheCommandsToTheJournalInsteadOfStartingTheSolver()
        {
            JournalRunner runner = FluentJobTests.Start(new StringWriter());
            runner.Run(new[] { "Fluent.CreateSetup Name=Setup" });
            SetupData setup = FluentJobTests.Setup(runner.Session.Project);
            FluentCommunicator communicator = new FluentCommunicator(setup, runner.Session.CommandManager.RootContext);
            string journal = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            // The call returns true without starting a process; the asserts below show the
            // communicator left in PendingLaunch mode.
            Assert.True(communicator.StartClient(true, LauncherEditMode.DoNotShowEditor, true, true, "/somewhere", new List<string>(), new List<string>(), null));
            communicator.SetPendingJournalPath(journal);
            // With a pending journal path set, each command goes into that file: batch mode is
            // wrapped in err-protect, UnlockApplication writes "(cx-lock-ui #f)" and Exit writes
            // "(exit)".
            communicator.SetBatchMode();
            communicator.UnlockApplication();
            communicator.Exit();

            Assert.Equal(CommunicatorMode.PendingLaunch, communicator.ConnectionMode);
            // No process exists, so the id is -1.
            Assert.Equal(-1, communicator.GetCortexProcessId);
            // The launch arguments carry no command port and no working directory.
            Assert.DoesNotContain("-cmd-port", communicator.LaunchInfo.Arguments);
            Assert.DoesNotContain("--working_dir", communicator.LaunchInfo.Arguments);
            Assert.StartsWith("--albion --run --fluent_options \"  -gu -driver null -workbench-session", communicator.LaunchInfo.Arguments);
            Assert.Equal("(err-protect (wb-set-in-batch-mode #t))\n(cx-lock-ui #f)\n(exit)\n", File.ReadAllText(journal));
            // A communicator built directly is not attached to the setup.
            Assert.Null(setup.Communicator);
        }

        [Fact]
        public void WithoutASolverACommandIsRefused()
        {
            JournalRunner runner = FluentJobTests.Start(new StringWriter());
            runner.Run(new[] { "Fluent.CreateSetup Name=Setup" });
            FluentCommunicator communicator = new FluentCommunicator(FluentJobTests.Setup(runner.Session.Project), runner.Session.CommandManager.RootContext);

            // With no solver running, SetBatchMode throws instead of sending anything.
            Assert.Throws<CortexNotAvailableException>(() => communicator.SetBatchMode());
            Assert.False(communicator.IsEditorAlive);
        }
    }
}
