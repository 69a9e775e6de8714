using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P063
{
    public class UpstreamTests
    {
        [Fact]
        public void TheCellsTakeTheirSourcesAndRefreshWhileTheModelsRefreshAndTheSetupsAndResultsUpdatesAreRefusedWithoutTheLicence()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Schematic.GetSourcesForContainer Container=$setup -> setupSources",
                "Schematic.GetSourcesForContainer Container=$solution -> solutionSources",
                "Mechanical.ModelSourcesChanged Container=$model SourceContainers={}",
                "Mechanical.SetupSourcesChanged Container=$setup SourceContainers=$setupSources",
                "Mechanical.SolutionSourcesChanged Container=$solution SourceContainers=$solutionSources",
                "Mechanical.RefreshSetup Container=$setup",
                "Mechanical.RefreshSolution Container=$solution",
                "Mechanical.RefreshResults Container=$results",
                "Mechanical.RefreshModel Container=$model",
                "Mechanical.UpdateSetup Container=$setup",
                "Mechanical.UpdateResults Container=$results",
            }));
            // The model's refresh and the setup's and results' updates open the database in the editor with the licence required.
            Assert.True(failed == 3, output.ToString());
            Assert.Equal(3, Regex.Matches(output.ToString(), "failed to open the database: The Mechanical editor does not have a valid license").Count);
        }

        [Fact]
        public void TheModelsRefreshAttachesTheLinkedGeometrySoTheSetupsBranchesAreCreated()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(SimulationHost.GeometryAttached()).Concat(new[]
            {
                "Mechanical.AddSimulationBranches Container=$setup",
                "Mechanical.ExitSimulationEditor Container=$model SaveDatabase=false",
            }));
            // Without the geometry the branches are refused ("Geometry must be attached before branches can be created").
            Assert.True(failed == 0, output.ToString());
        }

        [Fact]
        public void TheSetupsAndTheSolutionsUpdateOfASystemWhoseEditorNeverOpenedAreRefusedAtTheLicenceCheck()
        {
            var output = new StringWriter();
            JournalRunner runner = SimulationHost.Start(output);
            int failed = runner.Run(SimulationHost.System.Concat(new[]
            {
                "Mechanical.UpdateSetup Container=$setup",
                "Mechanical.UpdateSolution Container=$solution",
            }));
            Assert.True(failed == 2, output.ToString());
            Assert.Equal(2, Regex.Matches(output.ToString(), "failed to open the database: The Mechanical editor does not have a valid license").Count);
        }
    }
}
