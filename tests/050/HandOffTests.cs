/*
 * These tests call the data-connection methods an ICE cell's entity exposes: acquire a key,
 * retrieve data with it, release it. They also check that deleting a coupling removes the mesh
 * from the solver setup's sources. Method calls go through the root command context with
 * InvokeMethodAndWait and an ArgumentDictionary; Output<T> arguments act as out parameters that
 * the method fills and the test reads with Get or IsSet. Each test starts its own host session, so
 * entities come from that session's project alone.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P050
{
    public class HandOffTests
    {
        /// <summary>
        /// Returns the first data reference of the given type in any container of the project;
        /// Enumerable.First throws if no container holds one.
        /// </summary>
        private static DataReference Entity(Project project, string type)
        {
            return project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, type)).First();
        }

        [Fact]
        public void TheIceSetupCellHandsItsEntityOnUntilTheConnectionIsReleased()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[] { "ICEngine.CreateICESetupComponent Name=\"ICE Solver Setup\" -> setup" }) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            DataReference entity = Entity(runner.Session.Project, "ICESetupData");

            var key = new Output<Guid>();
            // AcquireDataConnection writes the new connection's key into the Output; key.Get()
            // below reads it for the later calls.
            context.InvokeMethodAndWait(entity, "AcquireDataConnection", new ArgumentDictionary { { "Entity", entity }, { "DataType", "SimulationGeneratedMesh" }, { "ConnectionKey", key } });
            var data = new Output<DataReference>();
            context.InvokeMethodAndWait(entity, "RetrieveData", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() }, { "Data", data } });
            // While the connection is held, the setup cell hands out its own entity as the data.
            Assert.Equal(entity, data.Get());

            context.InvokeMethodAndWait(entity, "ReleaseDataConnection", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() } });
            // The same key, once released, retrieves nothing: the Output is set to null instead of
            // keeping the earlier entity.
            context.InvokeMethodAndWait(entity, "RetrieveData", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() }, { "Data", data } });
            Assert.Null(data.Get());
        }

        [Fact]
        public void AnIceCellWithoutAConnectionEntryOfItsOwnGivesNoKeyAndNoData()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[] { "ICEngine.CreateICEComponent Name=\"ICE\" -> ice" }) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            DataReference entity = Entity(runner.Session.Project, "ICEData");

            var key = new Output<Guid>();
            context.InvokeMethodAndWait(entity, "AcquireDataConnection", new ArgumentDictionary { { "Entity", entity }, { "DataType", "ICEData" }, { "ConnectionKey", key } });
            // An ICE cell without a connection entry of its own never writes the key, so IsSet
            // stays false.
            Assert.False(key.IsSet);
            var data = new Output<DataReference>();
            // A freshly made Guid matches no connection, so retrieval gives null.
            context.InvokeMethodAndWait(entity, "RetrieveData", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", Guid.NewGuid() }, { "Data", data } });
            Assert.Null(data.Get());
        }

        [Fact]
        public void DeletingTheCouplingOfTheIceSolverSetupToItsMeshEndsTheMeshAsItsSource()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // GetSourcesForContainer runs once before and once after DeleteCoupling, and each run
            // prints a "Sources = " line.
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"ICEComponentSystemTemplateForte\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=\"ICE Solver Setup\" -> setup",
                "Schematic.GetContainer System=$sys ComponentName=\"Mesh\" -> mesh",
                "Schematic.GetSourcesForContainer Container=$setup",
                "ICEngine.DeleteCoupling CouplingServerContainer=$mesh CouplingClientContainer=$setup",
                "Schematic.GetSourcesForContainer Container=$setup",
            }) == 0, output.ToString());
            // The lines keep the journal's order, so sources[0] is the listing before the deletion
            // and sources[1] the listing after it.
            string[] sources = output.ToString().Split('\n').Where(l => l.Trim().StartsWith("Sources = ")).ToArray();
            Assert.Contains("Mesh#", sources[0]);
            // After the coupling is deleted, no source entry starting with "Mesh#" remains for the
            // setup.
            Assert.DoesNotContain("Mesh#", sources[1]);
        }
    }
}
