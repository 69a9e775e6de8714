using System.IO;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P045
{
    public class CellTests
    {
        [Fact]
        public void AnAddedMeshLeavesTheCellUnavailableUntilItIsImported()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            int failed = runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()));
            failed += runner.Run(new[] { "GetFEMInputMesh Container=$setup Name=UserInputMesh", "FEModeler.SetupCellStatus Container=$setup DefaultState=UpToDate", "FEModeler.HasGeometryQuery Container=$setup" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("InputMesh = FEMUserInputMesh:", output.ToString());
            Assert.Contains("State = Unavailable", output.ToString());
            // Nothing is imported yet: no geometry.
            Assert.Contains("HasAGeometry = False", output.ToString());
        }

        [Fact]
        public void ACellWithoutMeshesAsksForARefresh()
        {
            var output = new StringWriter();
            JournalRunner runner = FEModelerHost.Start(output);
            int failed = runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()));
            failed += runner.Run(new[] { "FEModeler.RemoveInputMesh InputMesh=$mesh", "FEModeler.SetupCellStatus Container=$setup DefaultState=UpToDate" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("State = Refresh", output.ToString());
        }
    }
}
