/*
 * Starts a host with a journal runner, then runs a journal that sets up a Geometry cell with a
 * file, opens it in the modeler and saves it. The test then acts as a downstream consumer: it
 * acquires a data connection for the cell's "Geometry" reference and passes that key to the
 * retrieval command. Finally it closes the modeler and host and checks the returned data's file
 * path on disk.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Host;
using Xunit;

namespace Melmedex.Tests.P014
{
    /// <summary>A downstream cell takes the Geometry cell's geometry as the host's data transfer hands it over.</summary>
    public class DataTransferTests
    {
        [Fact]
        public void ADownstreamConnectionRetrievesTheSavedModelFile()
        {
            var output = new StringWriter();
            JournalRunner runner = GeometryHost.Start(output);
            // Run returns how many journal commands failed, so zero means every step succeeded.
            int failed = runner.Run(GeometryHost.WithFile(GeometryHost.Bracket()).Concat(new[]
            {
                "DesignModeler.EditGeometry GeometryContainer=$geom Interactive=true",
                "DesignModeler.Save GeometryContainer=$geom",
            }));
            // The captured output is the failure message, so a broken step shows the journal log.
            Assert.True(failed == 0, output.ToString());
            var context = runner.Session.CommandManager.RootContext;
            // Single also asserts the journal created exactly one Geometry cell.
            var cell = runner.Session.Project.GetContainersByType("Melmedex.DesignModeler.Core.Addin:Geometry").Single();
            DataReference geometry = runner.Session.Project.GetDataReferencesByType(cell, "Geometry").Single();

            var key = new Output<Guid>();
            // Wait blocks until the key is filled, since the retrieval below needs key.Get().
            context.InvokeAsync("DesignModeler.AcquireGeometryDataConnection", new ArgumentDictionary { { "Entity", geometry }, { "DataType", "Geometry" }, { "ConnectionKey", key } }).Wait();
            var data = new Output<DataReference>();
            context.InvokeAsync("DesignModeler.RetrieveGeometryData", new ArgumentDictionary { { "Entity", geometry }, { "ConnectionKey", key.Get() }, { "Data", data } }).Wait();
            // The modeler is exited before the host so the session closes in order.
            runner.Run(new[] { "DesignModeler.Exit GeometryContainer=$geom" });
            runner.Exit();

            // The "Geometry" transfer hands over the cell's geometry itself: its file is the model the modeler saved.
            Assert.NotNull(data.Get());
            string file = (string)runner.Session.Project.GetProperty(data.Get(), "GeometryFilePath");
            // Path.Combine keeps the expected suffix in the platform's separator.
            Assert.EndsWith(Path.Combine("SYS", "DM", "SYS.agdb"), file);
            Assert.True(File.Exists(file));
        }
    }
}
