/*
 * Creates, queries, clones and renames AUTODYN cells through journal commands run by HostRun's
 * runner, then inspects the project's containers and each setup's AUTODYNSolutionDataObject. Setup
 * fetches that object from a container. The tests compare the source setup with its clone and read
 * the system name that a rename leaves for the program.
 */
using System.IO;
using System.Linq;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P008
{
    public class AutodynJobTests
    {
        /// <summary>
        /// Single throws unless the container holds exactly one solution object.
        /// </summary>
        private static AUTODYNSolutionDataObject Setup(Project project, DataContainerReference container)
        {
            return ((DataObjectContainer)project.GetContainerObject(container, "test")).GetDataObjectsByType<AUTODYNSolutionDataObject>().Single();
        }

        [Fact]
        public void CreatesReadsClonesAndDeletesTheCells()
        {
            StringWriter output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // The two GetSetupStatus calls differ only in DefaultState, which shows which states
            // the command rewrites. The clone is given an empty UpstreamContainerMap.
            int failed = runner.Run(new[]
            {
                "Autodyn.CreateSetup Name=Setup -> setup",
                "Autodyn.CreateAnalysis Name=Analysis -> analysis",
                "Autodyn.GetAutodynSetup Container=$setup",
                "Autodyn.GetSetupStatus Container=$setup DefaultState={State: State.UpToDate}",
                "Autodyn.GetSetupStatus Container=$setup DefaultState={State: State.Attention}",
                "Autodyn.GetSetupPropertyData Container=$setup",
                "Autodyn.CloneSetup Container=$setup Name=Copy UpstreamContainerMap={} -> copy",
                "Autodyn.DeleteSSetup Container=$copy",
            });

            Assert.Equal(0, failed);
            Project project = runner.Session.Project;
            // The assertions expect two solution containers, in the order Setup then Copy, and a
            // single results container.
            DataContainerReference[] setups = project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution").ToArray();
            Assert.Equal(new[] { "Setup", "Copy" }, setups.Select(c => c.BaseName));
            Assert.Single(project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results"));
            string text = output.ToString();
            // GetAutodynSetup and GetSetupPropertyData report the same reference for the setup.
            Assert.Contains("Component = AutodynSetup:Setup#1/Setup", text);
            Assert.Contains("PropertiesEntity = AutodynSetup:Setup#1/Setup", text);
            // An up-to-date setup without a model file has no data; any other state is kept.
            Assert.Contains("State = NoData", text);
            Assert.Contains("State = Attention", text);
            AUTODYNSolutionDataObject source = Setup(project, setups[0]), copy = Setup(project, setups[1]);
            // The clone is marked as duplicating, gets a UniqueIdentifier of its own and copies
            // Precision from the source.
            Assert.True(copy.bDuplicating);
            Assert.NotEqual(source.UniqueIdentifier, copy.UniqueIdentifier);
            Assert.Equal(source.Precision, copy.Precision);
            // The copy holds exactly one upstream-connections reference, even though the map it
            // was given was empty.
            Assert.Single(project.GetAllDataReferences(setups[1]), r => r.Type == "MelvirenAUTODYNDataModelConnectionsUpstreamConnections");
        }

        [Fact]
        public void ASystemRenamedWithCharactersAFolderCannotHoldIsNamedAutodynForTheProgram()
        {
            StringWriter output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=AUTODYN -> sys",
                "Schematic.RenameSystem System=$sys NewName=\"Blast/1\"",
            });

            Assert.True(failed == 0, output.ToString());
            Project project = runner.Session.Project;
            DataContainerReference setup = project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution").Single();
            // For such a system, the setup object's SystemName reads "AUTODYN".
            Assert.Equal("AUTODYN", Setup(project, setup).SystemName);
        }
    }
}
