/*
 * Runs the internal-combustion engine cells through journals in a fresh host session for each
 * test, one journal per test. Each test writes the runner's output to a StringWriter, checks the
 * failure count that runner.Run returns and searches the printed text. Results bound with "->
 * name" are reused as $name in later lines of the same journal. Some tests write temporary input
 * files and pass their paths in; the reset test also reads the project model after the run and
 * clears the shared UI selection afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P050
{
    /// <summary>
    /// Each test starts its own session instead of sharing one through a constructor.
    /// </summary>
    public class CellTests
    {
        [Fact]
        public void TheIceAndIceSetupCellsHoldTheirEntities()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // runner.Run returns the number of journal lines that failed, and the assertion shows
            // the whole output if any did.
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "ICEngine.CreateICESetupComponent Name=\"ICE Solver Setup\" -> setup",
                "GetICEComponentProperties Container=$ice",
                "GetICESetupComponentProperties Container=$setup",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("PropertiesEntity = ICEData:", output.ToString());
            // The ICE cell reports one PropertiesEntity, while the setup cell reports a list of
            // PropertiesEntities.
            Assert.Contains("PropertiesEntities = [ICESetupData:", output.ToString());
        }

        [Fact]
        public void AnIceCellWithoutItsSchemeFileIsUnfulfilledAfterAnUpdateToo()
        {
            // The ICE cell's scheme file is the add-in's customization file, which is not shipped with the part.
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "ICEngine.UpdateICEComponent Container=$ice",
                "GetICEComponentStatus Container=$ice",
            });
            Assert.True(failed == 0, output.ToString());
            // The update itself does not count as a failure, yet the status afterwards is Error
            // with the unfulfilled message key.
            Assert.Contains("State = Error (wb2qh_iceunful)", output.ToString());
        }

        [Fact]
        public void TheIceSolverSetupCellNeedsAttentionWhileItsMeshIsNotUpToDate()
        {
            // The schematic asks the cell's status query with the state it keeps (the query reads it as its default).
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetComponent System=$sys Name=\"ICE Solver Setup\" -> cell",
                "Schematic.GetSystemComponentState Component=$cell",
            });
            Assert.True(failed == 0, output.ToString());
            // A new setup cell in the Forte template reports that its input data is missing.
            Assert.Contains("State = NeedsAttention (Input data is missing.)", output.ToString());
        }

        [Fact]
        public void AnIceSolverSetupMarkedModifiedByItsCellCommandIsAChangedSourceOfTheForteCell()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "Schematic.GetContainer System=$sys ComponentName=\"Forte\" -> forte",
                "GetModifiedUpstreamContainers Container=$forte",
                "ICEngine.ICEUpdateComponentCell contRef=$setup command=Modified",
                "GetModifiedUpstreamContainers Container=$forte",
            });
            Assert.True(failed == 0, output.ToString());
            // Contains does not check order: the empty list comes from the first query, since the
            // second one lists the setup.
            Assert.Contains("ModifiedContainers = []", output.ToString());
            Assert.Contains("ModifiedContainers = [ICE Solver Setup#", output.ToString());
        }

        [Fact]
        public void ActivatingForteOnAnIceSystemPutsTheForteCellsInPlaceOfFluents()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplate\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE\" -> ice",
                "ActivateICESolverCommand Container=$ice Solver=eForte ForteSim=eICAutoMesh",
                "Schematic.GetContainer System=$sys ComponentName=\"Forte\"",
                "Schematic.GetContainer System=$sys ComponentName=\"Setup\"",
            });
            // Only the last line is expected to fail, because activating Forte removed the Setup
            // component while the Forte lookup still prints its container.
            Assert.True(failed == 1, output.ToString());
            Assert.Contains("Container = Forte#", output.ToString());
            Assert.Contains("has no component 'Setup'", output.ToString());
        }

        [Fact]
        public void ALiftCurveIsKeptInTheCellsDesignPointFolderAndADuplicateCellKeepsIt()
        {
            // A unique name keeps runs apart and lets the expected relative path be built from the
            // file name alone.
            string curve = Path.Combine(Path.GetTempPath(), "lift-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(curve, new[] { "0 0", "90 5", "180 0" });
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "ICEngine.AddLiftCurve LiftCurvePath=\"" + curve + "\"",
                "ICEngine.DuplicateICEComponent Name=\"ICE copy\" Container=$ice -> copy",
                "GetICEComponentProperties Container=$copy -> p",
                "GetEntityProperty Entity=$p PropertyName=LiftCurvePath",
            });
            Assert.True(failed == 0, output.ToString());
            // The copy's lift curve path is relative, under ICE-1/ICE/ and the original file name,
            // so the duplicate keeps the original cell's folder.
            Assert.Contains("Value = ICE-1/ICE/" + Path.GetFileName(curve), output.ToString());
        }

        [Fact]
        public void AMissingLiftCurveFileLeavesTheCellsCurveAsItWas()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "ICEngine.CreateICEComponent Name=\"ICE\" -> ice",
                "ICEngine.AddLiftCurve LiftCurvePath=\"/nonexistent/missing-curve.txt\"",
                "GetICEComponentProperties Container=$ice -> p",
                "GetEntityProperty Entity=$p PropertyName=LiftCurvePath",
            });
            Assert.True(failed == 0, output.ToString());
            // A lift curve file that does not exist leaves the property without that file's name.
            Assert.DoesNotContain("/ICE/missing-curve.txt", output.ToString());
        }

        [Fact]
        public void ADuplicateOfAnIceSystemForAKeyGridIsAnIceSystemOfItsTemplateWithItsOwnMeshCell()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplate\" -> sys",
                "CreateDuplicateICESysCommand SystemIn=$sys -> keygrid",
                "GetEntityProperty Entity=$keygrid PropertyName=SystemType",
                "Schematic.GetContainer System=$keygrid ComponentName=\"Mesh\"",
            });
            Assert.True(failed == 0, output.ToString());
            // The duplicate's SystemType is the template of the system it was made from.
            Assert.Contains("Value = ICEComponentSystemTemplate", output.ToString());
            Assert.Contains("Container = Mesh#", output.ToString());
        }

        [Fact]
        public void TheResetOfAnIceSolverSetupSelectedInTheSchematicClearsItsCrankAngleMeshesAndTheirKeyGridFiles()
        {
            // The reset finds the setup it works on as the one selected in the schematic (its cell's menu), as the host has it.
            string mesh = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N") + ".msh");
            File.WriteAllLines(mesh, new[] { "(2 3)", "(12 (0 1 4 0))" });
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            try
            {
                // ICECopyMSHFile records the mesh for crank angle 30, and select makes the setup
                // the current selection that the reset reads.
                int failed = runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                    "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                    "Schematic.GetComponent System=$sys Name=\"ICE Solver Setup\" -> cell",
                    "ICEngine.ICECopyMSHFile contRef=$setup iFilePath=\"" + mesh + "\" iCrankAngle=30",
                    "select select=$setup",
                    "Schematic.ResetComponent Component=$cell",
                });
                Assert.True(failed == 0, output.ToString());
            }
            finally
            {
                // The selection belongs to the shared UIManager singleton, so it is cleared even
                // when the run fails, to keep it from the next test.
                Melmedex.UI.UIManager.Instance.View.Selected.Clear();
            }

            Project project = runner.Session.Project;
            // The first ICESetupData found in any container is the setup the journal created.
            DataReference setup = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ICESetupData")).First();
            // CAMeshFile maps crank angles to mesh files, and the reset leaves it empty.
            Assert.Empty((Dictionary<double, string>)project.GetProperty(setup, "CAMeshFile"));
            string keyGrids = Path.Combine(project.FileManager.GetAddinDirectoryPath(project.FileManager.DesignPointWorkDirectoryName, "SYS", "ICE", true), "KeyGrids");
            // The key grid file named after crank angle 30 is gone from the KeyGrids folder under
            // the design point's working directory.
            Assert.False(File.Exists(Path.Combine(keyGrids, "CA-30-keygrid.msh")));
        }

        [Fact]
        public void TheRefreshOfAnIceSolverSetupWhoseMeshIsUnchangedSignalsItRefreshedForTheForteCell()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // The setup is marked modified and then refreshed with its mesh unchanged.
            int failed = runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "Schematic.GetComponent System=$sys Name=\"ICE Solver Setup\" -> cell",
                "Schematic.GetContainer System=$sys ComponentName=\"Forte\" -> forte",
                "ICEngine.ICEUpdateComponentCell contRef=$setup command=Modified",
                "Schematic.RefreshComponent Component=$cell",
                "GetModifiedUpstreamContainers Container=$forte",
            });
            Assert.True(failed == 0, output.ToString());
            // After the refresh, the Forte cell no longer sees the setup as a modified upstream
            // container.
            Assert.Contains("ModifiedContainers = []", output.ToString());
        }
    }
}
