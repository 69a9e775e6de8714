/*
 * Starts an FE Modeler host per test and checks the Model cell's state after its mesh changes, and
 * runs one migration handler on a hand-built XML container. Each test reads the text printed by
 * the query commands.
 */
using System.IO;
using System.Xml;
using Melmedex.Core.Persistence.Migration;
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
            // Run returns a failure count, so the two runs are summed and checked once.
            int failed = runner.Run(FEModelerHost.WithMesh(FEModelerHost.PlateMesh()));
            // The state is printed after asking for UpToDate as the default state; the added mesh
            // that is not yet imported still makes it Unavailable.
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
            // With its only mesh removed, the cell reports Refresh.
            failed += runner.Run(new[] { "FEModeler.RemoveInputMesh InputMesh=$mesh", "FEModeler.SetupCellStatus Container=$setup DefaultState=UpToDate" });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("State = Refresh", output.ToString());
        }

        [Fact]
        public void MigrationTo1210KeepsOnlyTheModelsMembersThatStay()
        {
            JournalRunner runner = FEModelerHost.Start(new StringWriter());
            // The handler is looked up by its registered name and cast to the base type that has
            // Visit.
            var handler = (MigrationHandlerBase)runner.Session.MigrationManager.Handlers["Melmedex.FEModeler.Core.Addin:FE1201to1210"];
            var document = new XmlDocument();
            document.LoadXml("<Container sub-name=\"FEM\" container-type=\"Melmedex.FEModeler.Core.Addin:FEMSetup\"><Object class-type=\"FEMModel\" /></Container>");
            ((XmlElement)document.DocumentElement.FirstChild).SetAttribute("member-data", "InputFileName=\"a.inp\" InputFileType=\"Abaqus\" UnitSystem=\"SI\" BodyGrouping=\"BodyName\" UsedBodyGrouping=\"BodyName\" LastInputFileName=\"a.inp\"");
            // Visit changes the XmlDocument in place, so the attribute is read back from the same
            // element.
            handler.Visit(new XmlStorageObject(document.DocumentElement), new XmlStorageVisitorContext(null));
            Assert.Equal("UnitSystem=\"SI\"", ((XmlElement)document.DocumentElement.FirstChild).GetAttribute("member-data"));
        }
    }
}
