/*
 * Creates a Forte setup component, then on its single ForteSolution reference acquires a data
 * connection, retrieves data with the key, checks the entity's data file, releases the key and
 * expects a further retrieval to fail.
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

namespace Melmedex.Tests.P091
{
    public class HandOffTests
    {
        [Fact]
        public void TheForteCellHandsOnItsAnalysisFileUntilTheConnectionIsReleased()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[] { "CreateForteSetupComponen Name=\"Forte\" -> forte" }) == 0, output.ToString());
            IFullContext context = runner.Session.CommandManager.RootContext;
            Project project = runner.Session.Project;
            // Single fails unless the project holds exactly one ForteSolution reference.
            DataReference entity = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "ForteSolution")).Single();

            // Filled by AcquireDataConnection; key.Get() then carries the key into the later
            // calls.
            var key = new Output<Guid>();
            context.InvokeMethodAndWait(entity, "AcquireDataConnection", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key } });
            var data = new Output<DataReference>();
            context.InvokeMethodAndWait(entity, "RetrieveData", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() }, { "Data", data } });
            Assert.Equal(entity, data.Get());
            var file = (DataReference)project.GetProperty(entity, "DataFile");
            // Backslashes are turned into slashes so the ending matches whichever path separator
            // the location uses.
            Assert.EndsWith("Nominal.ftind", ((string)project.GetProperty(file, "Location")).Replace('\\', '/'));

            // A released key gets no more data.
            context.InvokeMethodAndWait(entity, "ReleaseDataConnection", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() } });
            // Same arguments as the retrieval that succeeded, so only the release differs.
            Assert.ThrowsAny<Exception>(() => context.InvokeMethodAndWait(entity, "RetrieveData", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() }, { "Data", data } }));
        }
    }
}
