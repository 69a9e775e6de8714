/*
 * Saves and reopens a project holding a fitted response surface. It checks that the reopened DOE
 * and surface models are the objects the engine session holds by their IDs, and that both still
 * accept new settings and update.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ObjectManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class ReopenUpdateTests
    {
        [Fact]
        public void AReopenedDesignOfExperimentsAndResponseSurfaceAreUpdatedOnTheResumedEngineSession()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wbpj");
            try
            {
                // An empty array adds no lines after the fitted response surface is built. The
                // callback does the save, reopen and update itself.
                ChartTests.OnAFittedResponseSurface(new string[0], (runner, output) =>
                {
                    var project = runner.Session.Project;
                    // Binds the single model of the given template's cell. The type test accepts
                    // either model kind, so the same function serves both the DOE and the response
                    // surface cells.
                    Func<string, ModelDataObject> model = template => project.Bind<ModelDataObject>(project.GetAllDataReferences(TemplateCells.Of(project, template).Single())
                        .Single(r => r.Type == "DOEModel" || r.Type == "ResponseSurfaceModel"));
                    // Opening the file just saved replaces the session's project, so the models
                    // are looked up only after this run.
                    Assert.Equal(0, runner.Run(new[]
                    {
                        "Project.Save FilePath=\"" + file + "\" Overwrite=true",
                        "Project.Open FilePath=\"" + file + "\"",
                    }));
                    // The opened cells' models are joined to the resumed session's (their hooks find them by their saved IDs).
                    ModelDataObject doe = model("DXDOECellTemplate"), rsm = model("DXResponseSurfaceCellTemplate");
                    // Assert.Same requires the exact object the engine's object manager holds
                    // under the saved ID, not an equal copy.
                    Assert.Same(new ObjectMgr().GetObject(doe.ID), doe.AdaptedObject);
                    Assert.Same(new ObjectMgr().GetObject(rsm.ID), rsm.AdaptedObject);

                    // The DOE's method and the surface's fitting changed, both cells are updated: the DOE places and
                    // calculates its new points (AREA = LENGTH*WIDTH), and the surface is fitted on them.
                    Assert.Equal(0, runner.Run(new[]
                    {
                        "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                        "Parameters.GetModel Container=$doec -> doem",
                        "SetEntityProperty Entity=$doem PropertyName=MethodName Value=MELMEDEX_OSFD",
                        "SetEntityProperty Entity=$rsm PropertyName=FittingType Value=Kriging",
                        "Schematic.UpdateComponent Component=$doe",
                        "Schematic.UpdateComponent Component=$rsc",
                    }));
                    // Reads every design set the DOE placed. The 0xFF filter argument is passed as
                    // it stands.
                    IListCpp placed = (IListCpp)((IDXContext)doe.AdaptedObject.Context).DesignSetManager.get_DesignSets(doe.AdaptedObject, null, 0xFF);
                    var points = Enumerable.Range(0, placed.Count).Select(i => (IDesignSet)placed[i]).ToList();
                    Assert.Equal("MELMEDEX_OSFD", doe.AdaptedObject.Setting["ID_MethodName"]);
                    // The central composite design placed 9 points for two inputs, so any other
                    // count shows that the new method placed its own points.
                    Assert.NotEqual(9, points.Count);
                    Assert.All(points, p => Assert.True(p.IsSolved));
                    // P3 is AREA, so each solved point's P1 * P2 must equal its P3 to 9 decimal
                    // places.
                    Assert.All(points, p => Assert.Equal((double)p.GetParameterValue("P1") * (double)p.GetParameterValue("P2"), (double)p.GetParameterValue("P3"), 9));
                    Assert.Equal(enumMMSolveStatus.eMMSOLVE_OK, rsm.AdaptedObject.SolveStatus);
                });
            }
            finally
            {
                File.Delete(file);
                // Path.ChangeExtension with null drops the extension, so a saved file such as
                // x.wbpj leaves a folder x_files next to it. The folder is deleted only if it
                // exists, because Directory.Delete throws on a missing folder.
                string files = Path.ChangeExtension(file, null) + "_files";
                if (Directory.Exists(files)) Directory.Delete(files, true);
            }
        }
    }
}
