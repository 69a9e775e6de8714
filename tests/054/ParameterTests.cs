using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Host;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Xunit;

namespace Melmedex.Tests.P054
{
    public class ParameterTests
    {
        [Fact]
        public void AParameterOfAnEditorObjectNoCellHoldsIsRefused()
        {
            var output = new StringWriter();
            JournalRunner runner = MeshingHost.Start(output);
            Assert.Equal(0, runner.Run(MeshingHost.System));
            DataReference connection = MeshingHost.Entity(runner, "SimulationConnection");
            // What the add-in makes of the editor's OnCreateParameter event: the folder is an editor object id,
            // and no model of the cell has been given that id (the cell was never meshed).
            var arguments = new ArgumentDictionary
            {
                { "Name", "Element Size" }, { "ParameterId", "7" }, { "FolderDSId", 1 },
                { "Access", ParameterAccess.eSimulationParameterInput }, { "Type", ParameterType.eSimulationParameterDouble },
                { "InitialValue", 0.5 }, { "Units", "" }, { "SimulationConnection", connection },
            };
            Exception refused = Assert.ThrowsAny<Exception>(() =>
                runner.Session.CommandManager.RootContext.InvokeAsync("Meshing.CreateParameter", arguments).Wait());
            Assert.Contains("paramater container could not be found", refused.Message);
            var cell = connection.Container;
            Assert.Empty(runner.Session.Project.GetDataReferencesByType(cell, "ParameterAdapter"));
        }
    }
}
