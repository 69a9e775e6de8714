/*
 * Three tests share Run. It builds a response surface over LENGTH=10 and WIDTH=2, creates a
 * response point and a response chart on it, opens the cell's workpage and selects the chart in
 * the Data view. It then appends each test's lines, which pick a point in the Charts view and run
 * a chart operation on it. The check delegate runs only after Run has asserted that no line
 * failed. It gets the runner as well as the captured text, so it can query the session's project
 * directly. The finally block restores the process-wide state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Queries;
using Melmedex.UI.Workspaces;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P018
{
    /// <summary>A point picked on a chart in the Charts view, and an operation of the chart run on it.</summary>
    public class ChartPointTests
    {
        [Fact]
        public void ADesignPointPickedOnAResponseChartIsExploredAsAResponsePoint()
        {
            // $doepoints is the chart's DOE-point series, and point=2 picks one of its points for
            // the operation that follows.
            Run(new[]
            {
                "GetEntityProperty Entity=$response PropertyName=ChartXY_DOEVariable -> doepoints",
                "select view=Charts select=$doepoints point=2",
                "gui \"Explore Response Surface at Point\" view=Charts",
            }, (runner, text) =>
                // The response surface's own response point, and the one made at the picked DOE point.
                Assert.Equal(2, GetResponsePointsesQuery.InvokeAndWait(runner.Session.CommandManager.RootContext,
                    runner.Session.Project.GetDataReferencesByType(TemplateCells.Of(runner.Session.Project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single()).Count));
        }

        [Fact]
        public void APointPickedOnAResponseCurveIsInsertedAsAVerificationPoint()
        {
            // With 25 points over LENGTH's 9 to 11, the step is (11-9)/24 = 1/12. Index 4
            // therefore gives 9 + 4/12 = 9.33333333333333, which is the first value the check
            // expects in the verification row.
            Run(new[]
            {
                "GetEntityProperty Entity=$response PropertyName=ChartXY_Variables -> curves",
                "select view=Charts select=$curves[0] point=4",
                "gui \"Insert as Verification Point\" view=Charts",
                "Parameters.GetParametricTable Model=$rsm Name=VerificationPoints -> verification",
                "Parameters.GetParametricTableRowValues ParametricTable=$verification RowIndex=0",
            }, (runner, text) =>
                // The fifth of the curve's 25 points along LENGTH's range (9 to 11), WIDTH at the response point's value.
                Assert.Contains("RowValues = [9.33333333333333, 2, ", text));
        }

        [Fact]
        public void AVerificationPointInsertedFromAResponseCurveIsCalculatedByTheSurfacesUpdate()
        {
            // GetCellState runs before the update, and the check reads only the last "State = " in
            // the text, so it sees the state right after the insertion.
            Run(new[]
            {
                "GetEntityProperty Entity=$response PropertyName=ChartXY_Variables -> curves",
                "select view=Charts select=$curves[0] point=4",
                "gui \"Insert as Verification Point\" view=Charts",
                "Parameters.GetCellState Container=$rscc",
                "Schematic.UpdateComponent Component=$rsc",
                "Parameters.GetParametricTable Model=$rsm Name=VerificationPoints -> verification",
                "Parameters.GetParametricTableRowValues ParametricTable=$verification RowIndex=0",
            }, (runner, text) =>
            {
                // Out of date once the point is inserted; its update calculates the point's output.
                Assert.StartsWith("State = Update", text.Substring(text.LastIndexOf("State = ")));
                // The last "RowValues = " is printed after the update. A NaN there would mean the
                // point's output was never calculated.
                Assert.DoesNotContain("NaN", text.Substring(text.LastIndexOf("RowValues = ")));
            });
        }

        /// <summary>Runs the lines after a response chart ($response) of an updated response surface ($rsm) of LENGTH and
        /// WIDTH (10 and 2) is shown in the Charts view; no line may fail.</summary>
        private static void Run(string[] lines, Action<Melmedex.Host.JournalRunner, string> check)
        {
            // Snapshot of the shared preference defaults, put back in the finally block.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            try
            {
                // Unlike the other runs in this document, the console is not redirected here: only
                // the host writes into this buffer.
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                // Concat puts the test's lines after the setup, so $response, $rsm, $rscc and $rp
                // are bound before those lines run.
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
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                    "Parameters.CreateChart Model=$rsm ChartType=eChartResponse ResponsePoint=$rp -> response",
                    "Parameters.UpdateChart Chart=$response",
                    "GetEntityProperty Entity=$response PropertyName=DisplayText -> text",
                    "gui EditModelContainer select=$rscc",
                    "select select=$rscc",
                    "select view=Data select=$text",
                }.Concat(lines));
                // This is asserted before check is called, so each check sees only a journal that
                // fully succeeded. The message is the whole log.
                Assert.True(failed == 0, output.ToString());
                check(runner, output.ToString());
            }
            finally
            {
                File.Delete(input);
                // Workspace.Default lives for the whole process, so its selected model is cleared
                // to keep this session's model out of later tests.
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
