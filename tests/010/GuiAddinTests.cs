/*
 * Runs the add-in's GUI command and its system template through a host journal. A gui line names a
 * menu entry, selects a journal variable and may supply a file as if chosen in a picker. A second
 * run without a file clears the user executable. Selecting a cell of the wrong kind makes the
 * operation unavailable and counts as a failed line.
 */
using System.IO;
using System.Linq;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P010
{
    public class GuiAddinTests
    {
        [Fact]
        public void SelectUserExecutableSetsItFromTheFilePickerAndASecondRunRemovesIt()
        {
            StringWriter output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            AUTODYNSolutionDataObject setup = null;
            int failed = runner.Run(new[]
            {
                "Autodyn.CreateSetup Name=Setup -> setup",
                "gui \"Select user executable...\" select=$setup file=/opt/solver/mysolver.exe",
            });
            // The setup is taken from the last container in the project, which is where the
            // CreateSetup line just placed it.
            setup = ((DataObjectContainer)runner.Session.Project.GetContainerObject(runner.Session.Project.GetContainers().Last(), "test"))
                .GetDataObjectsByType<AUTODYNSolutionDataObject>().Single();
            Assert.Equal(0, failed);
            Assert.Equal("/opt/solver/mysolver.exe", setup.strUserExecutable);

            // Without file= nothing is picked, and the executable is set to the empty string.
            failed = runner.Run(new[] { "gui \"Select user executable...\" select=$setup" });

            Assert.Equal(0, failed);
            Assert.Equal("", setup.strUserExecutable);
        }

        [Fact]
        public void TheRegisteredSystemTemplateMakesASetupAndAnAnalysisCell()
        {
            JournalRunner runner = HostRun.Start(new StringWriter());
            int failed = runner.Run(new[] { "Schematic.CreateSystemFromTemplate Template=AUTODYN -> system" });

            Assert.Equal(0, failed);
            Project project = runner.Session.Project;
            SystemEntity system = Schematic.StaticContainer(project).GetDataObjectsByType<SystemEntity>().Single();
            // Assert.Equal on sequences also checks order: the solution cell comes first, then the
            // results cell.
            Assert.Equal(new[] { "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results" },
                system.ContainsContainers.Select(project.GetContainerType));
            Assert.Equal("Autodyn", system.Properties["SystemType"].Single());
        }

        [Fact]
        public void AnOperationIsNotAvailableWithoutASetupSelected()
        {
            StringWriter output = new StringWriter();
            int failed = HostRun.Start(output).Run(new[]
            {
                "Autodyn.CreateAnalysis Name=Analysis -> analysis",
                "gui \"Select user executable...\" select=$analysis file=/opt/solver/mysolver.exe",
            });

            // The selection is an analysis cell, so the gui line fails and its message is written
            // to the output.
            Assert.Equal(1, failed);
            Assert.Contains("is not available for this selection", output.ToString());
        }
    }
}
