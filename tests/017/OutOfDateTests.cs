using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class OutOfDateTests
    {
        [Fact]
        public void AResponseSurfaceIsOutOfDateWhenItsParentDesignOfExperimentsIsUpdatedAlone()
        {
            ChartTests.OnAFittedResponseSurface(new[]
            {
                "Parameters.GetCellState Container=$rscc",
                "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                "Parameters.GetModel Container=$doec -> doem",
                "SetEntityProperty Entity=$doem PropertyName=MethodName Value=MELMEDEX_OSFD",
                "Schematic.UpdateComponent Component=$doe",
                "Parameters.GetCellState Container=$rscc",
                "Schematic.UpdateComponent Component=$rsc",
            }, (runner, output) =>
            {
                // The fitted surface is up to date; its DOE set to another method and updated (a run takes the context's
                // next time stamp), the surface's parent is more recent: it is out of date.
                var states = Regex.Matches(output, @"State = (\w+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                Assert.True(states.Length == 2, output);
                Assert.Equal(new[] { "UpToDate", "Update" }, states);
                // Its own update is then more recent than its parent's.
                var project = runner.Session.Project;
                ModelDataObject rsm = project.Bind<ModelDataObject>(project.GetAllDataReferences(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single())
                    .Single(r => r.Type == "ResponseSurfaceModel"));
                Assert.True(rsm.AdaptedObject.TimeStamp > rsm.AdaptedObject.Parent.TimeStamp);
                Assert.False(rsm.State.IsTrue(ModelStateDetails.HasMoreRecentParent));
            });
        }
    }
}
