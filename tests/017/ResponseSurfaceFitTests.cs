using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class ResponseSurfaceFitTests
    {
        /// <summary>Runs the lines on a response surface system over an input file's LENGTH and WIDTH, its AREA an output
        /// given as the expression of the inputs; the test then reads the project.</summary>
        private static void OnResponseSurface(string area, string[] lines, Action<JournalRunner, StringWriter, int> check)
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                });
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(runner.Session.Project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = area;
                failed += runner.Run(lines);
                check(runner, output, failed);
            }
            finally
            {
                File.Delete(input);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        private static readonly string[] FitLines =
        {
            "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
            "Schematic.UpdateComponent Component=$doe",
            "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
            "Schematic.UpdateComponent Component=$rsc",
            "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
            "Parameters.GetModel Container=$rscc -> rsm",
        };

        [Fact]
        public void AGoodnessOfFitGivesTheFitsMeasuresOnItsLearningPointsAndByCrossValidation()
        {
            OnResponseSurface("LENGTH*LENGTH*WIDTH", FitLines.Concat(new[] { "Parameters.CreateGoodnessOfFit Model=$rsm -> gof" }).ToArray(), (runner, output, failed) =>
            {
                // The goodness of fit's evaluations fill its tables: a row per measure (coefficient of determination,
                // adjusted, maximum relative residual, root mean square error, ...) and a column per output. The second
                // order fit does not hold LENGTH*LENGTH*WIDTH exactly: its coefficient of determination is below 1 and its
                // error above 0 on the learning points, and greater on each point left out (cross-validation); there is no
                // verification point.
                Assert.True(failed == 0, output.ToString());
                var project = runner.Session.Project;
                DataReference gofRef = project.GetContainers().SelectMany(c => project.GetDataReferencesByType(c, "GoodnessOfFit")).Single();
                GoodnessOfFitDataObject gof = project.Bind<GoodnessOfFitDataObject>(gofRef);
                Assert.True(gof.IsUpToDate);
                ParametricTableDataObject learning = project.Bind<ParametricTableDataObject>(gof.GOFTable);
                ParametricTableDataObject crossValidation = project.Bind<ParametricTableDataObject>(gof.CVGOFTable);
                Assert.Equal(7, learning.AdaptedObject.DimRow);
                Assert.Equal(1, learning.AdaptedObject.DimCol);
                Assert.InRange((double)learning.GetValue(0, 0), 0.9, 1 - 1e-9);
                Assert.True((double)learning.GetValue(3, 0) > 0);
                Assert.True((double)crossValidation.GetValue(3, 0) > (double)learning.GetValue(3, 0));
                Assert.Equal(0, project.Bind<ParametricTableDataObject>(gof.VPGOFTable).AdaptedObject.DimRow);
            });
        }

        [Fact]
        public void UpdateOutputBoundsFromMinMaxGivesTheOutputsTheResponseSurfacesExtremaInsideTheInputsRanges()
        {
            OnResponseSurface("LENGTH*WIDTH", FitLines, (runner, output, failed) =>
            {
                // The response surface's update runs its min-max search (enabled by default), which finds each output's
                // least and greatest value on the fit inside the inputs' ranges (LENGTH 9..11, WIDTH 1.8..2.2): AREA's are
                // at the ranges' corners, 16.2 and 24.2, outside the DOE's points (its factorial points lie inside the
                // ranges). The command makes them the bounds of the response surface cell's output again.
                var project = runner.Session.Project;
                DataReference area = project.GetDataReferencesByType(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "OutputParameter").Single();
                project.SetProperties(area, new Dictionary<string, object> { { "LowerBound", 0.0 }, { "UpperBound", 100.0 }, { "CalculatedExtremum", false } });
                failed += runner.Run(new[] { "Parameters.UpdateOutputBoundsFromMinMax Model=$rsm" });
                Assert.True(failed == 0, output.ToString());
                Assert.Equal(16.2, Convert.ToDouble(project.GetProperty(area, "LowerBound")), 6);
                Assert.Equal(24.2, Convert.ToDouble(project.GetProperty(area, "UpperBound")), 6);
                Assert.True((bool)project.GetProperty(area, "CalculatedExtremum"));
                DataReference doeArea = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "OutputParameter").Single();
                Assert.True(Convert.ToDouble(project.GetProperty(doeArea, "LowerBound")) > 16.2 + 1e-3);
            });
        }

        [Fact]
        public void ARefinementPointAddedToTheResponseSurfacesTableIsCalculatedAndFittedAtItsUpdate()
        {
            OnResponseSurface("LENGTH*LENGTH*WIDTH", FitLines.Concat(new[]
            {
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> rpt",
                "Parameters.CreateParametricTableRow ParametricTable=$rpt",
                "Parameters.SetParametricTableCellValue ParametricTable=$rpt RowIndex=9 ColumnIndex=0 Value=9.5",
                "Parameters.SetParametricTableCellValue ParametricTable=$rpt RowIndex=9 ColumnIndex=1 Value=1.9",
                "Schematic.UpdateComponent Component=$rsc",
            }).ToArray(), (runner, output, failed) =>
            {
                // The response surface's refinement points table (manual refinement, its default) lists the DOE's 9
                // points; a row added to it is a refinement point (LENGTH 9.5, WIDTH 1.9), which the response surface's
                // next update has calculated through the host's design points and fits with the DOE's points.
                Assert.True(failed == 0, output.ToString());
                var project = runner.Session.Project;
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single();
                Assert.Equal(1, project.GetProperty(modelReference, "NumberRefinementPoints"));
                IDXMetaModel model = project.Bind<ModelDataObject>(modelReference).AdaptedObject;
                IListCpp sets = (IListCpp)((IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, (uint)enumDesignGroupType.eDGTCustom);
                IDesignSet point = (IDesignSet)sets[0];
                Assert.True(point.IsSolved);
                List<IParameterItf> parameters = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).ToList();
                Assert.Equal(9.5 * 9.5 * 1.9, Convert.ToDouble(point.GetParameterValue(parameters.Single(p => p.Access == ParameterAccess.eOutput).ID)), 9);
                Assert.Equal(10, project.Bind<ParametricTableDataObject>(project.GetContainers()
                    .SelectMany(c => project.GetDataReferencesByType(c, "ParametricTable")).Single(t => t.DataIdentifier.Name == "DesignPoints" && t.Container.ToString().Contains("Response Surface"))).AdaptedObject.DimRow);
            });
        }

        [Fact]
        public void APolynomialResponseSurfaceOnEnoughPointsOfItsDesignOfExperimentsIsUpdated()
        {
            OnResponseSurface("LENGTH*WIDTH", new[]
            {
                FitLines[0], FitLines[1], FitLines[4], FitLines[5],
                "SetEntityProperty Entity=$rsm PropertyName=FittingType Value=ePOLYNOMIAL",
                FitLines[2], FitLines[3],
                "Parameters.GetCellState Container=$rscc",
            }, (runner, output, failed) =>
            {
                // A full second order polynomial of 2 inputs asks more than 2n + n(n-1)/2 + 2 = 7 points of the DOE
                // (017's RS_QRSNotEnoughSamples on the engine's ID_MinDPsPerSurface): its central composite design has 9.
                Assert.True(failed == 0, output.ToString());
                Assert.Contains("State = UpToDate", output.ToString());
            });
        }
    }
}
