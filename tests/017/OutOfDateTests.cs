using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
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
                "Parameters.CreateResponsePoint Model=$rsm -> rp2",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.GetCellState Container=$rscc",
            }, (runner, output) =>
            {
                // The fitted surface is up to date; its DOE set to another method and updated (a run takes the context's
                // next time stamp), the surface's parent is more recent: it is out of date. A response point made then
                // is no design point left unsolved: the surface's update brings it up to date.
                var states = Regex.Matches(output, @"State = (\w+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                Assert.True(states.Length == 3, output);
                Assert.Equal(new[] { "UpToDate", "Update", "UpToDate" }, states);
                // Its own update is then more recent than its parent's.
                var project = runner.Session.Project;
                ModelDataObject rsm = project.Bind<ModelDataObject>(project.GetAllDataReferences(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single())
                    .Single(r => r.Type == "ResponseSurfaceModel"));
                Assert.True(rsm.AdaptedObject.TimeStamp > rsm.AdaptedObject.Parent.TimeStamp);
                Assert.False(rsm.State.IsTrue(ModelStateDetails.HasMoreRecentParent));
            });
        }

        [Fact]
        public void ADesignOfExperimentsIsOutOfDateWhenABoundOfAnInputChanges()
        {
            ChartTests.OnAFittedResponseSurface(new[]
            {
                "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                "Parameters.GetModel Container=$doec -> doem",
                "Parameters.GetDXParameter Model=$doem Name=P1 -> length",
                "SetEntityProperty Entity=$length PropertyName=UpperBound Value=12",
                "Parameters.GetCellState Container=$doec",
                "Schematic.UpdateComponent Component=$doe",
            }, (runner, output) =>
            {
                // The host's data event of the change reaches the DOE's cell, which cleans its system: the DOE is to be
                // updated, and its update places its points up to LENGTH's new upper bound.
                Assert.Contains("State = Update", output);
                var project = runner.Session.Project;
                IDXMetaModel model = project.Bind<DOEModelDataObject>(project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "DOEModel").Single()).AdaptedObject;
                IParameterItf length = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).First(p => p.Access == ParameterAccess.eInput);
                IListCpp points = (IListCpp)((IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, 0xFF);
                Assert.Equal(12, Enumerable.Range(0, points.Count).Max(i => (double)((IDesignSet)points[i]).GetParameterValue(length.ID)), 9);
            });
        }
    }
}
