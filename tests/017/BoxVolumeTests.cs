/*
 * Each test goes through Run. Run starts a host session and publishes BLEN, BWID and BHGT from a
 * temporary input file as inputs P1 to P3, with BVOL as output P4. It then runs the test's journal
 * lines and hands the runner and the printed text to a check. Afterwards it deletes the file and
 * resets the static state that outlives a session: the add-in's managers, the unmanaged parameters
 * and the preference defaults. Surface and Optimized are shared journal prefixes, Bounds writes
 * range lines, and GoalDriven, FirstCandidate and Candidates look up optimization models,
 * candidate points and their design sets in the project.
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
using Melmedex.DesignXplorer.Queries;
using Melmedex.Host;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    /// <summary>
    /// A box's inputs BLEN, BWID and BHGT (P1, P2, P3) and its volume BVOL = BLEN*BWID*BHGT (P4), which the host's design
    /// points compute: a direct optimization, an optimization after a bound's change, an extension's sampling in a new
    /// project, refinement rows given their outputs or deleted, a maximum matrix, and a candidate verified or inserted as a
    /// custom one from the workpage.
    /// </summary>
    public class BoxVolumeTests
    {
        [Fact]
        public void ADirectOptimizationsCandidatesAreItsBestPointsCalculatedByTheHost()
        {
            // Bounds("om") puts the ranges on criteria of the direct optimization's inputs, its
            // search domain. The volume P4 then gets a Maximize criterion before the Optimization
            // component is updated.
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Direct Optimization\" -> dop",
                "Schematic.GetContainer System=$dop ComponentName=Optimization -> oc",
                "Parameters.GetModel Container=$oc -> om",
            }.Concat(Bounds("om")).Concat(new[]
            {
                "Parameters.GetDXParameter Model=$om Name=P4 -> vol",
                "Parameters.CreateOptimizationCriterion Parameter=$vol -> objective",
                "SetEntityProperty Entity=$objective PropertyName=ObjectiveType Value=Maximize",
                "Schematic.GetComponent System=$dop Name=Optimization -> o",
                "Schematic.UpdateComponent Component=$o",
                "Parameters.GetCellState Container=$oc",
            }), (runner, text) =>
            {
                // Each candidate is a design point the host calculated (BVOL the product of its inputs), the largest first.
                Assert.Contains("State = UpToDate", text);
                // The values come from the Simulation design sets, which the host calculated, and
                // not from a fitted estimate.
                List<double[]> candidates = Candidates(runner, "DXDirectOptimizationCellTemplate", OutputSource.Simulation);
                Assert.Equal(3, candidates.Count);
                // The precision 9 means decimal places: BVOL must equal BLEN*BWID*BHGT, for
                // example 5*4*3 = 60.
                Assert.All(candidates, c => Assert.Equal(c[0] * c[1] * c[2], c[3], 9));
                // The volumes must not increase from the first candidate to the last.
                Assert.Equal(candidates.Select(c => c[3]).OrderByDescending(v => v), candidates.Select(c => c[3]));
                // With the ranges 3 to 5, 2 to 4 and 1 to 3, the largest volume possible is 5*4*3
                // = 60, and the best candidate must reach at least 45.
                Assert.InRange(candidates[0][3], 45, 60);
            });
        }

        [Fact]
        public void AGoalDrivenOptimizationSearchesTheBoundsItsParametersHaveWhenItRuns()
        {
            // The volume objective is created before BHGT's lower bound drops to 1. The DOE,
            // response surface and optimization updates that follow must still search down to the
            // new bound.
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Goal-Driven Optimization\" -> gdo",
                "Schematic.GetContainer System=$gdo ComponentName=Optimization -> oc",
                "Parameters.GetModel Container=$oc -> om",
                "Parameters.GetDXParameter Model=$om Name=P4 -> vol",
                "Parameters.CreateOptimizationCriterion Parameter=$vol -> objective",
                "SetEntityProperty Entity=$objective PropertyName=ObjectiveType Value=Minimize",
                "Schematic.GetContainer System=$gdo ComponentName=\"Design of Experiments\" -> doec",
                "Parameters.GetModel Container=$doec -> doem",
                "Parameters.GetDXParameter Model=$doem Name=P3 -> hgt",
                "SetEntityProperty Entity=$hgt PropertyName=LowerBound Value=1",
                "Schematic.GetComponent System=$gdo Name=\"Design of Experiments\" -> doe",
                "Schematic.UpdateComponent Component=$doe",
                "Schematic.GetComponent System=$gdo Name=\"Response Surface\" -> rs",
                "Schematic.UpdateComponent Component=$rs",
                "Schematic.GetComponent System=$gdo Name=Optimization -> o",
                "Schematic.UpdateComponent Component=$o",
            }, (runner, text) =>
            {
                // BHGT's range was 1.8 to 2.2 when the goals were made: the least volume found lies below 1.8.
                Assert.InRange(Candidates(runner, "DXOptimizationCellTemplate_GDO", OutputSource.ResponseSurface)[0][2], 1, 1.7);
            });
        }

        [Fact]
        public void AnExtensionsSamplingIsChosenForADesignOfExperimentsOfANewProject()
        {
            // The user folder holds the example's extension DXMethods, read as the session starts (no project opened).
            string folder = Path.Combine(Path.GetTempPath(), "p017box-" + Guid.NewGuid().ToString("N"));
            // The example extension folder is found relative to the test assembly's directory,
            // three levels up.
            string example = Path.Combine(Path.GetDirectoryName(new Uri(typeof(BoxVolumeTests).Assembly.CodeBase).LocalPath), "../../../examples/designxplorer/ACT/extensions");
            // Creating DXMethods inside ACT/extensions also creates both parents, so the XML and
            // DXMethods/main.py can be copied to the same relative paths.
            Directory.CreateDirectory(Path.Combine(folder, "ACT", "extensions", "DXMethods"));
            foreach (string file in new[] { "DXMethods.xml", Path.Combine("DXMethods", "main.py") })
                File.Copy(Path.Combine(example, file), Path.Combine(folder, "ACT", "extensions", file));
            // Set before Run starts the session, so the session reads this folder as it starts;
            // the outer finally clears it.
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // The sampling is chosen by its full name, name@extension, after LoadExtension has
                // run in the session that holds the Response Surface system.
                Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                    "Extensions.LoadExtension Id=\"DXMethods\"",
                    "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                    "Parameters.GetModel Container=$doec -> doem",
                    "SetEntityProperty Entity=$doem PropertyName=MethodName Value=Cloud@DXMethods",
                }, (runner, text) =>
                {
                    try
                    {
                        var project = runner.Session.Project;
                        // Finds the single DOE cell and its DOEModel reference, then binds the
                        // model; its Method refers to the sampling object whose MethodType is
                        // checked.
                        var model = project.Bind<DOEModelDataObject>(project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "DOEModel").Single());
                        Assert.Equal("Cloud@DXMethods", project.Bind<SamplingDataObject>(model.Method).MethodType);
                    }
                    finally
                    {
                        // The extension's definitions stay in 017's registry, which outlives the session, until it is unloaded.
                        runner.Run(new[] { "Extensions.UnloadExtension Id=\"DXMethods\"" });
                    }
                });
            }
            finally
            {
                // This runs even when Run throws, so no later test sees this user folder; the
                // folder and its copies are deleted.
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ARefinementRowGivenItsOutputLeavesTheResponseSurfaceUpToDateOnceUpdated()
        {
            // Bounds("doem") sets the DOE parameters' ranges. After the DOE and surface updates
            // the DOE's points take rows 0 to 14, so the created refinement row is 15. Its output
            // is the product, 3.2*2.9*1.9 = 17.632. Only the last "State = " printed is checked,
            // the one from the final GetCellState.
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                "Schematic.GetContainer System=$rs ComponentName=\"Design of Experiments\" -> doec",
                "Parameters.GetModel Container=$doec -> doem",
            }.Concat(Bounds("doem")).Concat(new[]
            {
                "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                "Schematic.UpdateComponent Component=$doe",
                "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                "Schematic.UpdateComponent Component=$rsc",
                "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                "Parameters.GetModel Container=$rscc -> rsm",
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> rpt",
                "Parameters.CreateParametricTableRow ParametricTable=$rpt",
                "Parameters.SetParametricTableRowValues ParametricTable=$rpt RowIndex=15 RowValues=[\"3.2\",\"2.9\",\"1.9\",\"17.632\"]",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.GetCellState Container=$rscc",
            }), (runner, text) => Assert.StartsWith("State = UpToDate", text.Substring(text.LastIndexOf("State = "))));
        }

        [Fact]
        public void ARefinementRowDeletedIsLeftOutOfTheResponseSurfacesNextFit()
        {
            // The refinement row 4.2, 3.1, 2.1 with 27.342 = 4.2*3.1*2.1 is fitted by one update,
            // then deleted, and the surface is updated again.
            Run(Surface.Concat(new[]
            {
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> t",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.SetParametricTableRowValues ParametricTable=$t RowIndex=15 RowValues=[\"4.2\", \"3.1\", \"2.1\", \"27.342\"]",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.DeleteParametricTableRow ParametricTable=$t Indices=[15]",
                "Schematic.UpdateComponent Component=$rsc",
            }), (runner, text) =>
            {
                // The delete leaves the response surface out of date: its update fits it on the DOE's points alone.
                var project = runner.Session.Project;
                // NumberRefinementPoints 0: the deleted row no longer counts in the fit.
                Assert.Equal(0, project.GetProperty(project.GetDataReferencesByType(
                    TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single(), "NumberRefinementPoints"));
            });
        }

        /// <summary>The lines that give the inputs of the model $name the ranges 3 to 5, 2 to 4 and 1 to 3: its parameters' bounds
        /// (a DOE's), or its input criteria's (a direct optimization's search domain, which widens its parameters').</summary>
        [Fact]
        public void ARowDeletedFromARefinementTableGoesAndItsUndoPutsItsValuesBack()
        {
            // Only the DOE is updated, which fills rows 0 to 14, so the row created and filled
            // here is 15.
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                "Schematic.UpdateComponent Component=$doe",
                "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                "Parameters.GetModel Container=$rscc -> rsm",
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> t",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.SetParametricTableRowValues ParametricTable=$t RowIndex=15 RowValues=[\"4.2\", \"3.1\", \"2.1\", \"27.342\"]",
            }, (runner, text) =>
            {
                // The table's cells are read through COM: the deleted row goes with its design point, and its
                // undo adds it again at the end with its values.
                var context = runner.Session.CommandManager.RootContext;
                var project = runner.Session.Project;
                // Gets the DesignPoints table of the single response surface model, the same table
                // the journal added row 15 to.
                DataReference table = GetParametricTableQuery.InvokeAndWait(context, project.GetDataReferencesByType(
                    TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single(), "DesignPoints");
                // The command object is kept so that its own Undo can be called after it has run.
                var delete = new DeleteParametricTableRowCommand { ParametricTable = table, Indices = new[] { 15 } };
                context.InvokeAsync(delete).Wait();
                var rows = project.Bind<ParametricTableDataObject>(table);
                // The 15 DOE rows, 0 to 14, are left.
                Assert.Equal(15, rows.DimRow);
                delete.Undo(context);
                // Row 15 holds 4.2, 3.1, 2.1 and 27.342 again; each cell value is converted to
                // double for the comparison.
                Assert.Equal(new[] { 4.2, 3.1, 2.1, 27.342 }, Enumerable.Range(0, 4).Select(c => Convert.ToDouble(rows.GetValue(15, c))));
            });
        }

        [Fact]
        public void TwoRowsDeletedTogetherFromARefinementTableAreBothPutBackByTheUndo()
        {
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                "Schematic.UpdateComponent Component=$doe",
                "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                "Parameters.GetModel Container=$rscc -> rsm",
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> t",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.SetParametricTableRowValues ParametricTable=$t RowIndex=15 RowValues=[\"4.2\", \"3.1\", \"2.1\", \"27.342\"]",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.SetParametricTableRowValues ParametricTable=$t RowIndex=16 RowValues=[\"3.2\", \"2.9\", \"1.9\", \"17.632\"]",
            }, (runner, text) =>
            {
                // The undo adds a row for each row deleted, at the end, the last deleted first: the table has 17 rows again.
                var context = runner.Session.CommandManager.RootContext;
                var project = runner.Session.Project;
                DataReference table = GetParametricTableQuery.InvokeAndWait(context, project.GetDataReferencesByType(
                    TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single(), "DesignPoints");
                // Both refinement rows are deleted by one command, so one Undo must restore them
                // both.
                var delete = new DeleteParametricTableRowCommand { ParametricTable = table, Indices = new[] { 15, 16 } };
                context.InvokeAsync(delete).Wait();
                delete.Undo(context);
                var rows = project.Bind<ParametricTableDataObject>(table);
                // 15 DOE rows plus the 2 restored rows make 17.
                Assert.Equal(17, rows.DimRow);
                // Because the last row deleted comes back first, index 15 now holds the old row 16
                // (3.2, 2.9, 1.9, 17.632) and index 16 holds the old row 15 (4.2, 3.1, 2.1,
                // 27.342).
                Assert.Equal(new[] { 3.2, 2.9, 1.9, 17.632, 4.2, 3.1, 2.1, 27.342 },
                    new[] { 15, 16 }.SelectMany(r => Enumerable.Range(0, 4).Select(c => Convert.ToDouble(rows.GetValue(r, c)))));
            });
        }

        [Fact]
        public void ARowIndexGivenTwiceDeletesThatRowOnly()
        {
            // Two empty rows, 15 and 16, are created before the delete that names index 15 twice.
            Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                "Schematic.UpdateComponent Component=$doe",
                "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                "Parameters.GetModel Container=$rscc -> rsm",
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> t",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.DeleteParametricTableRow ParametricTable=$t Indices=[15, 15]",
            }, (runner, text) =>
            {
                // Row 15 goes once; row 16, never asked for, stays.
                var project = runner.Session.Project;
                // 17 rows less the one deletion leaves 16.
                Assert.Equal(16, project.Bind<ParametricTableDataObject>(GetParametricTableQuery.InvokeAndWait(runner.Session.CommandManager.RootContext,
                    project.GetDataReferencesByType(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single(), "DesignPoints")).DimRow);
            });
        }

        [Fact]
        public void TheMaximumMatrixIsTheTableOfMaximums()
        {
            // Passes when the printed result names the EvaluateContainer/MaxDesignPoints table.
            Run(Surface.Concat(new[] { "Parameters.GetMaximumMatrix Model=$rsm" }),
                (runner, text) => Assert.Contains("EvaluateContainer/MaxDesignPoints", text));
        }

        [Fact]
        public void AnOutputTypedIntoAnEditableRowIsKeptByTheUpdateAndCalculatedOnceTheRowIsCalculatedAgain()
        {
            // Row 15 is given 27.342, then its output is made editable and typed over with 30. The
            // first update keeps 30, and once Editable is false the next update recalculates
            // 27.342 from the inputs.
            Run(Surface.Concat(new[]
            {
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> t",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.SetParametricTableRowValues ParametricTable=$t RowIndex=15 RowValues=[\"4.2\", \"3.1\", \"2.1\", \"27.342\"]",
                "Parameters.SetOutputValuesEditable ParametricTable=$t Editable=true RowIndices=[15]",
                "Parameters.SetParametricTableCellValue ParametricTable=$t RowIndex=15 ColumnIndex=3 Value=30",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.GetParametricTableRowValues ParametricTable=$t RowIndex=15",
                "Parameters.SetOutputValuesEditable ParametricTable=$t Editable=false",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.GetParametricTableRowValues ParametricTable=$t RowIndex=15",
            }), (runner, text) =>
            {
                Assert.Contains("RowValues = [4.2, 3.1, 2.1, 30]", text);
                Assert.Contains("RowValues = [4.2, 3.1, 2.1, 27.342]", text);
            });
        }

        [Fact]
        public void ARowCalculatedBeforeItsOutputsWereTypedIsCalculatedAgainOnceTheyAreSetAsCalculated()
        {
            // This row is calculated while its output holds a typed 30 rather than the product
            // 27.342, and only after that is the output made editable and typed again.
            Run(Surface.Concat(new[]
            {
                "Parameters.GetParametricTable Model=$rsm Name=DesignPoints -> t",
                "Parameters.CreateParametricTableRow ParametricTable=$t",
                "Parameters.SetParametricTableRowValues ParametricTable=$t RowIndex=15 RowValues=[\"4.2\", \"3.1\", \"2.1\", \"30\"]",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.SetOutputValuesEditable ParametricTable=$t Editable=true RowIndices=[15]",
                "Parameters.SetParametricTableCellValue ParametricTable=$t RowIndex=15 ColumnIndex=3 Value=30",
                "Parameters.GetCellState Container=$rscc",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.SetOutputValuesEditable ParametricTable=$t Editable=false",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.GetParametricTableRowValues ParametricTable=$t RowIndex=15",
                "Parameters.GetCellState Container=$rscc",
            }), (runner, text) =>
            {
                // The typed output leaves the surface to be fitted again; set back as calculated, the engine hands the row
                // to the host a second time (it had been calculated once): not left unsolved.
                Assert.Contains("State = Update", text);
                // 27.342 = 4.2*3.1*2.1: the host's value replaces the typed 30 once the output is
                // set back as calculated.
                Assert.Contains("RowValues = [4.2, 3.1, 2.1, 27.342]", text);
                // Only the last printed state must be UpToDate; the earlier query, made after the
                // typing, supplies the "State = Update" checked above.
                Assert.StartsWith("State = UpToDate", text.Substring(text.LastIndexOf("State = ")));
            });
        }

        [Fact]
        public void ACandidateVerifiedFromTheWorkpageIsCalculatedByTheHost()
        {
            // Optimized leaves the Candidate Points table shown, so the gui line can select the
            // first candidate by its row name.
            Run(Optimized.Concat(new[] { "gui \"Verify by Design Point Update\" view=TabularDataView select=\"Candidate Point 1\"" }), (runner, text) =>
            {
                DesignSetWrapper set;
                // Verifying gives the first candidate a Simulation design set, which must be
                // solved.
                Assert.True(FirstCandidate(runner).TryGetDesignSet(OutputSource.Simulation, out set));
                Assert.True(set.DesignSet.IsSolved);
            });
        }

        [Fact]
        public void ACandidateIsInsertedAsACustomOne()
        {
            // Exactly one custom candidate must exist after the insert.
            Run(Optimized.Concat(new[] { "gui \"Insert as Custom Candidate Point\" view=TabularDataView select=\"Candidate Point 1\"" }), (runner, text) =>
                Assert.Single(GetCustomCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, GoalDriven(runner))));
        }

        [Fact]
        public void ACustomCandidateMadeWithSomeInputsHasThemAndTheOthersAtTheirCurrentValues()
        {
            // Only $len (P1) is given, as 4.5. The other inputs keep their current values, BWID 3
            // and BHGT 2 from the input file, which the three checks below expect.
            Run(Optimized.Concat(new[]
            {
                "Parameters.CreateCustomCandidatePoint Model=$om Expressions={$len: \"4.5\"} -> custom",
                "Parameters.GetPointParameterValues Point=$custom",
            }), (runner, text) =>
            {
                string values = text.Substring(text.LastIndexOf("ParameterValues = "));
                Assert.Contains("/P1: 4.5, ", values);
                Assert.Contains("/P2: 3, ", values);
                Assert.Contains("/P3: 2}", values);
            });
        }

        [Fact]
        public void ACustomCandidateOfAResponseSurfaceOptimizationHasTheSurfacesOutputs()
        {
            // From the response surface, P4 at BLEN 4.5, BWID 3 and BHGT 2 is 4.5*3*2 = 27.
            Run(Optimized.Concat(new[]
            {
                "Parameters.CreateCustomCandidatePoint Model=$om Expressions={$len: \"4.5\"} -> custom",
                "Parameters.GetPointParameterValues Point=$custom Source=ResponseSurface",
            }), (runner, text) => Assert.Contains("/P4: 27}", text.Substring(text.LastIndexOf("ParameterValues = "))));
        }

        [Fact]
        public void ACustomCandidateUpdatedFromTheResponseSurfaceGivesItsOutputValues()
        {
            // The search starts at the last text naming Parameters.UpdatePoint, so it covers only
            // what that update printed.
            Run(Optimized.Concat(new[]
            {
                "Parameters.CreateCustomCandidatePoint Model=$om Expressions={$len: \"4.5\"} -> custom",
                "Parameters.UpdatePoint Point=$custom Source=ResponseSurface",
            }), (runner, text) => Assert.Contains("/P4: 27}", text.Substring(text.LastIndexOf("Parameters.UpdatePoint"))));
        }

        [Fact]
        public void ACustomCandidateIsVerifiedFromTheCandidatesTable()
        {
            // Selecting the Candidate Points table first shows the custom candidate's row in the
            // tabular view that the gui line selects from.
            Run(Optimized.Concat(new[]
            {
                "Parameters.CreateCustomCandidatePoint Model=$om Expressions={$len: \"4.5\"} -> custom",
                "select view=Data select=\"Candidate Points\"",
                "gui \"Verify by Design Point Update\" view=TabularDataView select=\"Custom Candidate Point\"",
            }), (runner, text) =>
            {
                DesignSetWrapper set;
                // The single custom candidate must have a solved Simulation design set after the
                // verify.
                Assert.True(runner.Session.Project.Bind<PointDataObject>(GetCustomCandidatePointsQuery.InvokeAndWait(
                    runner.Session.CommandManager.RootContext, GoalDriven(runner)).Single()).TryGetDesignSet(OutputSource.Simulation, out set));
                Assert.True(set.DesignSet.IsSolved);
            });
        }

        [Fact]
        public void TheCandidateValuesOfAResponseSurfaceOptimizationHaveTheSurfacesOutputs()
        {
            // Index 0 is the first candidate; the test checks only that a P4 value is printed.
            Run(Optimized.Concat(new[] { "Parameters.GetCandidateValues Model=$om Index=0" }), (runner, text) =>
                Assert.Contains("/P4: ", text.Substring(text.LastIndexOf("CandidateValues = "))));
        }

        /// <summary>A Response Surface system whose DOE and response surface are updated ($rsm its model, $rsc its cell).</summary>
        private static readonly string[] Surface =
        {
            "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
            "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
            "Schematic.UpdateComponent Component=$doe",
            "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
            "Schematic.UpdateComponent Component=$rsc",
            "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
            "Parameters.GetModel Container=$rscc -> rsm",
        };

        /// <summary>A Goal-Driven Optimization of the largest BLEN, updated, its candidate points shown in its workpage.</summary>
        private static readonly string[] Optimized =
        {
            "Schematic.CreateSystemFromTemplate Template=\"Goal-Driven Optimization\" -> gdo",
            "Schematic.GetComponent System=$gdo Name=\"Design of Experiments\" -> doe",
            "Schematic.UpdateComponent Component=$doe",
            "Schematic.GetComponent System=$gdo Name=\"Response Surface\" -> rs",
            "Schematic.UpdateComponent Component=$rs",
            "Schematic.GetContainer System=$gdo ComponentName=Optimization -> oc",
            "Parameters.GetModel Container=$oc -> om",
            "Parameters.GetDXParameter Model=$om Name=P1 -> len",
            "Parameters.CreateOptimizationCriterion Parameter=$len -> objective",
            "SetEntityProperty Entity=$objective PropertyName=ObjectiveType Value=Maximize",
            "Schematic.GetComponent System=$gdo Name=Optimization -> o",
            "Schematic.UpdateComponent Component=$o",
            "gui EditModelContainer select=$oc",
            "select select=$oc",
            "select view=Data select=\"Candidate Points\"",
        };

        /// <summary>
        /// The optimization model of the single goal-driven optimization cell; Single throws when
        /// there is none or more than one.
        /// </summary>
        private static DataReference GoalDriven(JournalRunner runner) => runner.Session.Project.GetDataReferencesByType(
            TemplateCells.Of(runner.Session.Project, "DXOptimizationCellTemplate_GDO").Single(), "OptimizationModel").Single();

        /// <summary>
        /// The first of the candidate points the query returns, bound as a PointDataObject so its
        /// design sets can be read.
        /// </summary>
        private static PointDataObject FirstCandidate(JournalRunner runner) => runner.Session.Project.Bind<PointDataObject>(
            GetCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, GoalDriven(runner)).First());

        /// <summary>
        /// For each of P1 to P3 this binds $p1 to $p3 and writes UpperBound 6-i and LowerBound 4-i.
        /// That gives P1 3 to 5, P2 2 to 4 and P3 1 to 3; for example, i = 2 gives upper 4 and
        /// lower 2.
        /// </summary>
        private static IEnumerable<string> Bounds(string name)
        {
            for (int i = 1; i <= 3; i++)
            {
                yield return "Parameters.GetDXParameter Model=$" + name + " Name=P" + i + " -> p" + i;
                // For "om", the direct optimization model, $p<i> is rebound to a new criterion, so
                // the two bound lines that follow set the criterion's range rather than the
                // parameter's.
                if (name == "om") yield return "Parameters.CreateOptimizationCriterion Parameter=$p" + i + " -> p" + i;
                yield return "SetEntityProperty Entity=$p" + i + " PropertyName=UpperBound Value=" + (6 - i);
                yield return "SetEntityProperty Entity=$p" + i + " PropertyName=LowerBound Value=" + (4 - i);
            }
        }

        /// <summary>The candidates of the optimization of the cell's template, best first: each its BLEN, BWID, BHGT and
        /// BVOL in its design set of that source.</summary>
        private static List<double[]> Candidates(JournalRunner runner, string template, OutputSource source)
        {
            var project = runner.Session.Project;
            DataReference model = project.GetDataReferencesByType(TemplateCells.Of(project, template).Single(), "OptimizationModel").Single();
            // The adapted engine model's ParameterSet maps each parameter's immutableID attribute,
            // P1 to P4, to the engine ID that the design sets key their values by.
            var engine = project.Bind<ModelDataObject>(model).AdaptedObject;
            var ids = Enumerable.Range(0, engine.ParameterSet.Count).Select(i => engine.ParameterSet[i])
                .ToDictionary(p => UnmanagedParameterHelper.GetStringAttributeByName(p, "immutableID", "immutableID"), p => p.ID);
            // Candidates are kept in the order the query returns them, which the tests treat as
            // best first.
            return GetCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, model).Select(c =>
            {
                DesignSetWrapper set;
                // Each candidate must have a design set of the requested source; otherwise the
                // assertion fails inside the Select.
                Assert.True(project.Bind<PointDataObject>(c).TryGetDesignSet(source, out set));
                // Each array holds BLEN, BWID, BHGT and BVOL, read by their P names.
                return new[] { "P1", "P2", "P3", "P4" }.Select(p => Convert.ToDouble(set.DesignSet.GetParameterValue(ids[p]))).ToArray();
            }).ToList();
        }

        /// <summary>Runs the lines after BLEN = 4, BWID = 3 and BHGT = 2 of an input file are published as
        /// inputs and BVOL as an output (its expression set as a host script does), then checks what they did and printed; no
        /// line may fail.</summary>
        private static void Run(IEnumerable<string> lines, Action<JournalRunner, string> check)
        {
            // TypedDefaults is static and shared between tests, so it is copied here and restored
            // in finally.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            // The published values are BLEN 4, BWID 3 and BHGT 2, which gives BVOL 4*3*2 = 24.
            File.WriteAllText(input, "BLEN = 4\nBWID = 3\nBHGT = 2\nBVOL = BLEN*BWID*BHGT\n");
            try
            {
                StringWriter output = new StringWriter();
                JournalRunner runner = HostRun.Start(output);
                // The preference file is generated before the setup. Publishing the parameters in
                // this order makes them P1 to P4, the names the tests use.
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Box -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=BLEN",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=BWID",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=BHGT",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=BVOL IsDirectOutput=true",
                });
                // Finds BVOL's parameter entity by its description and sets its expression
                // directly; Single fails unless exactly one entity has that description.
                Melmedex.ParameterManager.Data.ParameterEntity.Parameters(runner.Session.Project).GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>()
                    .Single(p => p.Description == "BVOL").Expression = "BLEN*BWID*BHGT";
                // Failures of the setup lines and the test's lines are added together, so any
                // failed line fails the test.
                failed += runner.Run(lines);
                Assert.True(failed == 0, output.ToString());
                // The check runs on the live session and sees everything printed, including the
                // setup lines.
                check(runner, output.ToString());
            }
            finally
            {
                File.Delete(input);
                // ClearManagers is private and static, so it is reached by reflection; it drops
                // the add-in's managers, which outlive the session.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                // The defaults are cleared and the saved copy written back, removing anything this
                // test added.
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
