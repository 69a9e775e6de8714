using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Melmedex.UI;
using Melmedex.UI.Workspaces;
using Xunit;

namespace Melmedex.Tests.P060
{
    /// <summary>The coupling GUI add-in's operations on a coupling system, run as the host's menus run them.</summary>
    public class CouplingGuiTests : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public CouplingGuiTests()
        {
            runner = HostRun.Start(output);
            Run("Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution");
        }

        public void Dispose()
        {
            runner.Exit();
        }

        private void Run(params string[] lines)
        {
            Assert.True(runner.Run(lines) == 0, output.ToString());
        }

        [Fact]
        public void TheStartLoadsTheGuiAddinAndItsOperations()
        {
            Assert.Contains("loaded add-in Melmedex.MultiphysicsCoupling.GUI.Addin", output.ToString());
            Assert.Equal(typeof(Melmedex.MultiphysicsCoupling.GUI.GUIOperations.ExportSCIFile), UIManager.Instance.FindOperation("Export SCI File"));
        }

        [Fact]
        public void EditOnTheSetupCellOpensTheCouplingWorkpageOnTheSetup()
        {
            Run("gui EditCouplingSetup select=$setup");

            DataContainerReference setup = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Single();
            Assert.True(Workspace.WorkpageExists("SystemCouplingWorkpage"), output.ToString());
            Assert.Equal("SystemCouplingWorkpage", Workspace.Default.Layout);
            Assert.Equal(setup, Workspace.Default.CurrentTab.Source);
        }

        [Fact]
        public void EditOnTheSolutionCellOpensTheWorkpageOnItsSetup()
        {
            Run("gui EditCouplingSolution select=$solution");

            DataContainerReference setup = runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:Setup").Single();
            Assert.Equal("SystemCouplingWorkpage", Workspace.Default.Layout);
            Assert.Equal(setup, Workspace.Default.CurrentTab.Source);
        }
    }
}
