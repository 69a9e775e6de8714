/*
 * Runs Forte journal commands through a started host and checks the properties they print and the
 * ForteSolution reference the setup container holds, then parses a session answer into a flat node
 * list.
 */
using System.IO;
using System.Linq;
using Melmedex.ForteAddin.RPC;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P091
{
    public class CellTests
    {
        [Fact]
        public void TheForteCellsHoldTheirEntities()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // Run returns how many commands failed; "-> name" binds a result to a variable that
            // later lines read as $name.
            int failed = runner.Run(new[]
            {
                "CreateForteSetupComponen Name=\"Forte\" -> forte",
                "GetForteSetupComponentProperties Container=$forte",
                "CreateForteSolutionComponent Name=\"Solution\" -> solution",
                "UpdateForteSolutuonComponent Container=$solution",
                "GetForteSolutionComponentProperties Container=$solution",
            });
            Assert.True(failed == 0, output.ToString());
            Assert.Contains("PropertiesEntities = [ForteSetupData:", output.ToString());
            Assert.Contains("PropertiesEntities = [ForteSolutionData:", output.ToString());
            var project = runner.Session.Project;
            // Single: the Forte setup container must hold exactly one ForteSolution data
            // reference.
            Assert.Single(project.GetContainers().Where(c => project.GetContainerType(c) == "Melmedex.ForteAddin.Addin:ForteSetupContainer")
                .SelectMany(c => project.GetDataReferencesByType(c, "ForteSolution")));
        }

        [Fact]
        public void AnAnswerOfTheSessionIsATreeInDocumentOrder()
        {
            Response response = Response.Parse("<about><name value=\"project\"/><value><path value=\"/p/ForteProject.ftsim\"/></value></about>");
            var nodes = response.Output.Nodes;
            // Nodes are numbered in document order: about 0, name 1, value 2, path 3.
            Assert.Equal(new[] { "about", "name", "value", "path" }, nodes.Select(n => n.Name).ToArray());
            // Only direct children are listed, so path, a child of value, is not among about's.
            Assert.Equal(new[] { 1, 2 }, nodes[0].ChildrenIds.ToArray());
            Assert.Equal("project", nodes[1].Attributes[0].Value);
            // nodes[2] is value, and its first child id is 3, the path node.
            Assert.Equal("/p/ForteProject.ftsim", nodes[nodes[2].ChildrenIds[0]].Attributes[0].Value);
            Assert.False(response.IsError);
        }
    }
}
