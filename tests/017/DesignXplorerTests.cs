/*
 * Checks DesignXplorer systems that are made and updated through host journals: correlation,
 * response surface, design of experiments, Six Sigma and reduced order model. Most tests write a
 * temporary input file that defines LENGTH 10, WIDTH 2 and AREA as their product, publish the
 * three as parameters, and give AREA the expression LENGTH*WIDTH on the host's parameter entity
 * before any update. They then update components and read the engine's model and design sets
 * through the project's data references. The assertions compare each point's inputs with their
 * parameters' ranges and its output with the product of its inputs. Each finally block puts back
 * the static state its test touched: the add-in's managers, the unmanaged parameter helper, the
 * preference defaults or an environment variable.
 */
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
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class DesignXplorerTests
    {
        [Fact]
        public void ACorrelationSystemAndAResponseSurfaceSystemAreMadeThroughTheEngine()
        {
            // Copy of the static preference defaults, restored in finally after the commands below
            // have run.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            try
            {
                // The runner writes its messages here; the text serves as the assertion message
                // and is searched for expected lines.
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                // Only systems are created and no update runs, so the checks concern what system
                // creation alone makes.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                });

                // The correlation cell's context, model (the engine's default settings) and evaluation container are made;
                // the response surface's DOE cell too, and its second cell, told its kind by its name in the system.
                Assert.True(failed == 0, output.ToString());
                // Matched as a substring anywhere in the runner's output.
                Assert.Contains("/Parameters Correlation", output.ToString());
                var project = runner.Session.Project;
                // Single requires exactly one response surface cell; its container type is written
                // as the full type name, a colon and the kind.
                Assert.Equal("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", project.GetContainerType(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single()));
            }
            finally
            {
                // The engine's session and parameter manager, and the preferences' defaults, as they were.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                // Clearing first removes keys that were added during the run before the saved
                // pairs are written back.
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void ADesignOfExperimentsWithoutInputParametersIsNotUpdated()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            try
            {
                StringWriter output = new StringWriter();
                // The runner is not kept because only the output text is checked afterwards.
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                    "Parameters.GetCellState Container=$doec",
                });

                // The cell's update (UpdateComponentSuspendable) refreshes the DOE model from the engine's design points
                // and asks it whether it can run: a design of no input parameter is unfulfilled, so nothing is generated
                // and the cell still asks for action.
                Assert.True(failed == 0, output.ToString());
                // The state line is matched verbatim, including the code in parentheses; failed is
                // still 0, so the unfulfilled design appears in the state and not as a command
                // failure.
                Assert.Contains("State = ActionRequired (wb2qh_DXDOEunf)", output.ToString());
            }
            finally
            {
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        [Fact]
        public void ADesignOfExperimentsPlacesItsPointsInsideTheInputsBoundsAndCalculatesThemThroughTheHostsDesignPoints()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            // Same input file as the other tests: LENGTH 10, WIDTH 2 and AREA their product.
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
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                });
                // The solver that gives AREA its value is not run by a design point's update: the output is given as the
                // expression of the inputs that the host's parameter manager evaluates (as an add-in's parameter made
                // with its expression is).
                var project = runner.Session.Project;
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // Only the DOE is updated, after AREA's expression is set, so its points are
                // calculated with that expression.
                failed += runner.Run(new[] { "Schematic.UpdateComponent Component=$doe" });

                // The host's parameters reach the DOE (two inputs, ranged 10% about their values, and an output); its
                // preview places the central composite design's 9 points inside those ranges, each calculated through a
                // design point of the host; the output's bounds are the engine's extrema of the points' values.
                Assert.True(failed == 0, output.ToString());
                // Single on the DOE cell and on its DOEModel reference fails the test unless each
                // is unique.
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "DOEModel").Single();
                IDXMetaModel model = project.Bind<DOEModelDataObject>(modelReference).AdaptedObject;
                // Inputs are picked by access, not by name, so their order in the list follows the
                // parameter set.
                List<IParameterItf> inputs = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i])
                    .Where(p => p.Access == ParameterAccess.eInput).ToList();
                Assert.Equal(2, inputs.Count);
                IParameterItf area = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).Single(p => p.Access == ParameterAccess.eOutput);
                // The design sets come from the model context's design set manager; the result is
                // cast to IListCpp for its count and index access.
                IListCpp points = (IListCpp)((IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, 0xFF);
                // A central composite design on two inputs has 4 corner points, 4 axial points and
                // 1 centre point, 9 in all.
                Assert.Equal(9, points.Count);
                var areas = new List<double>();
                for (int i = 0; i < points.Count; i++)
                {
                    IDesignSet point = (IDesignSet)points[i];
                    Assert.True(point.IsSolved);
                    foreach (IParameterItf parameter in inputs)
                    {
                        // The inputs are continuous, so their value container gives the lower and
                        // upper bounds.
                        IContinuousItf range = (IContinuousItf)parameter.ValueContainer;
                        // Assert.InRange includes both bounds, so a point lying on a bound passes.
                        Assert.InRange((double)point.GetParameterValue(parameter.ID), range.LowerBound, range.UpperBound);
                    }
                    areas.Add((double)point.GetParameterValue(area.ID));
                    // The last argument is a precision of 9 decimal places; inputs[0] times
                    // inputs[1] is LENGTH*WIDTH whichever order the inputs come in.
                    Assert.Equal((double)point.GetParameterValue(inputs[0].ID) * (double)point.GetParameterValue(inputs[1].ID), areas[i], 9);
                }
                // Single requires the DOE container to hold exactly one OutputParameter, which is
                // AREA.
                DataReference outputParameter = project.GetDataReferencesByType(modelReference.Container, "OutputParameter").Single();
                // The bound properties come back as objects and are converted before they are
                // compared with the least and greatest calculated areas.
                Assert.Equal(areas.Min(), Convert.ToDouble(project.GetProperty(outputParameter, "LowerBound")), 9);
                Assert.Equal(areas.Max(), Convert.ToDouble(project.GetProperty(outputParameter, "UpperBound")), 9);
                // Requires the areas to differ, so bounds collapsed to one repeated value would
                // fail.
                Assert.True(areas.Max() > areas.Min());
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

        [Fact]
        public void AResponseSurfaceIsTheChildOfItsDesignOfExperimentsAndIsFittedOnItsPoints()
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
                var project = runner.Session.Project;
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // The response surface's update follows the DOE's, which calculates the points it
                // fits; the response point is made last, on the model read from the response
                // surface's container.
                failed += runner.Run(new[]
                {
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                });

                // The response surface is the DOE model's child (the cell's sources, connected as the system is made, and
                // the DOE cell's parameters copied to it); the DOE's update calculates its points, the response surface's
                // update fits a polynomial per output on them, and a response point is made, one of the response
                // surface's own design points: its inputs the parameters' current values, its output the fit's value there
                // (the polynomial of second order holds LENGTH*WIDTH exactly).
                Assert.True(failed == 0, output.ToString());
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single();
                IDXMetaModel model = project.Bind<ModelDataObject>(modelReference).AdaptedObject;
                // The parent's nature shows the model hangs from a DOE model, and the OK solve
                // status shows the fit succeeded.
                Assert.Equal(enumMetaModelNature.eNatureDOE, model.Parent.Nature);
                Assert.Equal(enumMMSolveStatus.eMMSOLVE_OK, model.SolveStatus);
                // Response points are read from the soft design group, which must hold only the
                // one point just made.
                IListCpp responsePoints = (IListCpp)((IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, (uint)enumDesignGroupType.eDGTSoft);
                Assert.Equal(1, responsePoints.Count);
                IDesignSet point = (IDesignSet)responsePoints[0];
                List<IParameterItf> parameters = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).ToList();
                // Input values are read in parameter-set order, which is not known to put LENGTH
                // first.
                List<double> inputs = parameters.Where(p => p.Access == ParameterAccess.eInput).Select(p => Convert.ToDouble(point.GetParameterValue(p.ID))).ToList();
                // Sorting in descending order makes the check independent of that order; 10 and 2
                // are the values in the input file.
                Assert.Equal(new[] { 10.0, 2.0 }, inputs.OrderByDescending(v => v));
                // 10 * 2 = 20; a full quadratic in two inputs includes the cross term, so the fit
                // gives the product to 9 decimals.
                Assert.Equal(20.0, Convert.ToDouble(point.GetParameterValue(parameters.Single(p => p.Access == ParameterAccess.eOutput).ID)), 9);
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

        [Fact]
        public void AResponseSurfaceAskedForVerificationPointsPlacesThemInsideTheInputsBoundsAndCalculatesThem()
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
                var project = runner.Session.Project;
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // The model reference is fetched before any update, because the verification
                // settings must be on the model when the response surface updates.
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single();
                // Both settings are written on the project directly rather than by a journal
                // command.
                project.SetProperty(modelReference, "GenerateVerificationPoints", true);
                project.SetProperty(modelReference, "NumberVerificationPoints", 3);
                failed += runner.Run(new[]
                {
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                });

                // The response surface's update places its 3 verification points inside the inputs' ranges, its own
                // hard design points, and has them calculated through the host's design points (AREA = LENGTH*WIDTH).
                Assert.True(failed == 0, output.ToString());
                IDXMetaModel model = project.Bind<ModelDataObject>(modelReference).AdaptedObject;
                Assert.Equal(enumMMSolveStatus.eMMSOLVE_OK, model.SolveStatus);
                // Only the hard design group is read, and it must hold exactly 3 points, so the
                // DOE's 9 points are not counted here.
                IListCpp sets = (IListCpp)((IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, (uint)enumDesignGroupType.eDGTHard);
                List<IDesignSet> points = Enumerable.Range(0, sets.Count).Select(i => (IDesignSet)sets[i]).ToList();
                Assert.Equal(3, points.Count);
                List<IParameterItf> parameters = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).ToList();
                foreach (IDesignSet point in points)
                {
                    Assert.True(point.IsSolved);
                    // Starts at 1 and multiplies each input's value in turn, so with two inputs it
                    // ends as LENGTH*WIDTH; for example, 10.4 and 1.9 give 19.76.
                    double product = 1;
                    foreach (IParameterItf parameter in parameters.Where(p => p.Access == ParameterAccess.eInput))
                    {
                        IContinuousItf range = (IContinuousItf)parameter.ValueContainer;
                        double value = Convert.ToDouble(point.GetParameterValue(parameter.ID));
                        Assert.InRange(value, range.LowerBound, range.UpperBound);
                        product *= value;
                    }
                    Assert.Equal(product, Convert.ToDouble(point.GetParameterValue(parameters.Single(p => p.Access == ParameterAccess.eOutput).ID)), 9);
                }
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

        [Fact]
        public void ACorrelationsUpdateCalculatesItsSamplesThroughTheHostsDesignPointsAndGivesItsSampleSetSize()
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
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.GetComponent System=$corr Name=\"Parameters Correlation\" -> cc",
                });
                var project = runner.Session.Project;
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "AREA").Expression = "LENGTH*WIDTH";
                // The update runs after AREA has its expression, so each sample's output can be
                // checked against the product of its inputs.
                failed += runner.Run(new[] { "Schematic.UpdateComponent Component=$cc" });

                // The update previews the correlation's samples (its number of samples, a Latin hypercube inside the inputs'
                // ranges), each calculated through a design point of the host; the model's properties, its convergence
                // among them, are read from the engine's settings, and the size of the sample set is given back.
                Assert.True(failed == 0, output.ToString());
                DataReference modelReference = project.GetDataReferencesByType(TemplateCells.Of(project, "DXCorrelationCellTemplate").Single(), "CorrelationModel").Single();
                IDXMetaModel model = project.Bind<ModelDataObject>(modelReference).AdaptedObject;
                List<IParameterItf> parameters = Enumerable.Range(0, model.ParameterSet.Count).Select(i => model.ParameterSet[i]).ToList();
                List<IParameterItf> inputs = parameters.Where(p => p.Access == ParameterAccess.eInput).ToList();
                IParameterItf area = parameters.Single(p => p.Access == ParameterAccess.eOutput);
                // Read the same way as the DOE's points, from the model context's design set
                // manager.
                IListCpp points = (IListCpp)((IDXContext)model.Context).DesignSetManager.get_DesignSets(model, null, 0xFF);
                // 100 samples are expected from the settings in effect for this run, and every one
                // must be solved and lie inside the ranges.
                Assert.Equal(100, points.Count);
                for (int i = 0; i < points.Count; i++)
                {
                    IDesignSet point = (IDesignSet)points[i];
                    Assert.True(point.IsSolved);
                    foreach (IParameterItf parameter in inputs)
                    {
                        IContinuousItf range = (IContinuousItf)parameter.ValueContainer;
                        Assert.InRange((double)point.GetParameterValue(parameter.ID), range.LowerBound, range.UpperBound);
                    }
                    // Same product check as in the DOE test, to 9 decimal places.
                    Assert.Equal((double)point.GetParameterValue(inputs[0].ID) * (double)point.GetParameterValue(inputs[1].ID), (double)point.GetParameterValue(area.ID), 9);
                }
                // Both sides are compared as objects, so the property must come back as a boxed
                // int equal to 100, the number of samples counted above.
                Assert.Equal(100, project.GetProperty(modelReference, "SampleSetSize"));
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

        [Fact]
        public void ASixSigmaAnalysisSystemGivesItsInputsANormalDistributionOnTheirRanges()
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
                    "Schematic.CreateSystemFromTemplate Template=\"Six Sigma Analysis\" -> ssa",
                });

                // The Six Sigma DOE makes its inputs uncertain: the engine's distribution manager gives each a normal
                // distribution, placed on the input's range (mean in its middle, three deviations to either bound),
                // whose mean and deviation the input reads back through the engine's distribution helper.
                Assert.True(failed == 0, output.ToString());
                var project = runner.Session.Project;
                // The Six Sigma system's DOE cell must hold one InputParameter reference for each
                // published input, two here.
                List<DataReference> inputRefs = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellForSixSigmaTemplate").Single(), "InputParameter").ToList();
                Assert.Equal(2, inputRefs.Count);
                foreach (DataReference inputRef in inputRefs)
                {
                    // The input's engine parameter is reached through its data object's adapted
                    // object; its range comes from the continuous value container.
                    IParameterItf parameter = project.Bind<InputParameterDataObject>(inputRef).AdaptedObject;
                    IContinuousItf range = (IContinuousItf)parameter.ValueContainer;
                    Assert.Equal(E_DistType.eDistType_Normal, parameter.Distribution.Type);
                    // For a range of 9 to 11, the mean is (9 + 11) / 2 = 10.
                    Assert.Equal((range.LowerBound + range.UpperBound) / 2, (double)project.GetProperty(inputRef, "Mean"), 9);
                    // Three deviations on each side of the mean span the range, so the deviation
                    // is the width over 6: (11 − 9) / 6 ≈ 0.3333.
                    Assert.Equal((range.UpperBound - range.LowerBound) / 6, (double)project.GetProperty(inputRef, "StandardDeviation"), 9);
                }

                // An input made a design variable again is certain: the engine's parameter loses its distribution.
                project.SetProperty(inputRefs[0], "Type", Melmedex.DesignXplorer.API.Common.enumSimulationType.DesignVariable);
                // Only the first input's type is changed through the project; the engine parameter
                // behind it must then have no distribution.
                Assert.Null(project.Bind<InputParameterDataObject>(inputRefs[0]).AdaptedObject.Distribution);
                // The Type property reads back the value just set.
                Assert.Equal(Melmedex.DesignXplorer.API.Common.enumSimulationType.DesignVariable, project.GetProperty(inputRefs[0], "Type"));
                // The second input was not changed, so it must keep its distribution.
                Assert.NotNull(project.Bind<InputParameterDataObject>(inputRefs[1]).AdaptedObject.Distribution);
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

        [Fact]
        public void AReducedOrderModelIsMadeWithoutTheEngineAndItsImportOfAFileNotADatabaseFails()
        {
            // The variable's current value is saved so finally can restore it; if it was unset,
            // restoring null removes it again.
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            // Set before HostRun.Start, so the variable is in place for the whole run.
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.ExportRomDatabase");
            try
            {
                // GetTempFileName creates an empty file, so the import is given zero bytes.
                string file = Path.GetTempFileName();
                StringWriter output = new StringWriter();
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"Reduced Order Model\" -> rom",
                    "Schematic.GetContainer System=$rom ComponentName=DXROMComponentTemplate -> romc",
                    "Parameters.ImportFile Container=$romc FilePath=\"" + file + "\"",
                    "Parameters.DeleteROMComponent Container=$romc",
                });
                // Deleted right after the run, before any assertion can throw.
                File.Delete(file);

                Assert.Equal(1, failed);
                Assert.Contains("error at line 3", output.ToString());
                // The engine's session import reads no ROM database from an empty file.
                Assert.Contains("SerializationException", output.ToString());
            }
            finally
            {
                // This test changed no preference defaults, so only the managers and the
                // environment variable are put back.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
            }
        }
    }
}
