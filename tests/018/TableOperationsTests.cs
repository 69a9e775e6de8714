using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI.Workspaces;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P018
{
    /// <summary>The workpage's operations on a response surface's table rows.</summary>
    public class TableOperationsTests
    {
        /// <summary>A Response Surface system over an input file's LENGTH and WIDTH (AREA an output), its DOE and
        /// response surface updated, a response point made, and its workpage open on the response surface cell.</summary>
        private static string[] ResponseSurfaceWorkpage(string input)
        {
            return new[]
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
                "gui EditModelContainer select=$rscc",
                "select select=$rscc",
            };
        }

        internal static string Run(string[] lines, out int failed)
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            // The session's messages are written to the console.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                failed = HostRun.Start(output).Run(ResponseSurfaceWorkpage(input).Concat(lines).ToArray());
                return output.ToString();
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(input);
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }

        /// <summary>The labels of the rows of the workpage's table.</summary>
        private static string[] TableRows()
        {
            var table = (Melmedex.UI.Views.TableModel)Workspace.Default.GetView("TabularDataView").Model;
            return table.GetRows().Select(r => table.GetCellData(r, table.GetColumns()[0]).Value as string).ToArray();
        }

        [Fact]
        public void TheInsertAsOperationsMakeADesignPointAResponsePointAndAVerificationPointOfTheSelectedRows()
        {
            string[] rows = null;
            int failed;
            string text = Run(new[]
            {
                // A refinement point's row (the DOE's third point) as a design point of the project.
                "select view=Data select=\"Refinement Points\"",
                "gui \"Insert as Design Point\" view=TabularDataView select=DS3",
                // The min-max search's rows: the response surface explored at the minimum, and its maximum inserted as a
                // verification point.
                "select view=Data select=\"Min-Max Search\"",
                "gui \"Explore Response Surface at Point\" view=TabularDataView select=MinP3",
                "gui \"Insert as Verification Point\" view=TabularDataView select=MaxP3",
                "select view=Data select=\"Verification Points\"",
            }, out failed);
            rows = TableRows();

            Assert.True(failed == 0, text);
            Assert.Contains("The Design Point 'DP1' has been created in the Parameter Set of the project.", text);
            Assert.Contains("The Response Point 'ResponsePoint:2' has been created in the Response Surface component 'Response Surface'", text);
            // The verification point's row (a design point of the engine, its output not calculated yet), then the
            // table's new row.
            Assert.Equal(2, rows.Length);
            Assert.StartsWith("DS", rows[0]);
        }

        [Fact]
        public void ExportTableDataWritesTheResponsePointsWhichImportVerificationPointsReadsBack()
        {
            string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            try
            {
                int failed;
                string text = Run(new[]
                {
                    "select view=Data select=\"Response Points\"",
                    "gui \"Export Table Data as CSV\" view=TabularDataView select=DS10 file=\"" + csv + "\"",
                    // The outline's response surface imports the file's row as a verification point.
                    "gui \"Import Verification Points...\" view=Data select=\"Response Surface\" file=\"" + csv + "\"",
                    "select view=Data select=\"Verification Points\"",
                }, out failed);
                string[] rows = TableRows();

                Assert.True(failed == 0, text);
                // A header of the parameters' ids, then the response point's row.
                Assert.Equal(new[] { "Name,P1,P2,P3", "DS10,10,2,0" }, File.ReadAllLines(csv).Where(l => !l.StartsWith("#") && l.Length > 0));
                // The imported verification point (its output not calculated yet), then the table's new row.
                Assert.Equal(2, rows.Length);
                Assert.StartsWith("DS", rows[0]);
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void TheObjectivesTableShowsARangeConstraintsLowerBoundUnderLowerBound()
        {
            int failed;
            string text = Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Direct Optimization\" -> dop",
                "Schematic.GetContainer System=$dop ComponentName=Optimization -> oc",
                "Parameters.GetModel Container=$oc -> om",
                "Parameters.GetDXParameter Model=$om Name=P1 -> len",
                "Parameters.CreateOptimizationCriterion Parameter=$len -> c",
                "SetEntityProperty Entity=$c PropertyName=ConstraintType Value=InsideBounds",
                "SetEntityProperty Entity=$c PropertyName=ConstraintFirstValue Value=9.5",
                "SetEntityProperty Entity=$c PropertyName=ConstraintSecondValue Value=10.5",
                "gui EditModelContainer select=$oc",
                "select select=$oc",
                "select view=Data select=\"Objectives and Constraints\"",
            }, out failed);
            var table = (Melmedex.UI.Views.TableModel)Workspace.Default.GetView("TabularDataView").Model;
            var row = table.GetRows()[2];
            Assert.True(failed == 0, text);
            // The header's "Lower Bound" and "Upper Bound" columns.
            Assert.Equal(new[] { "9.5", "10.5" }, new[] { 5, 6 }.Select(c => table.GetCellData(row, table.GetColumns()[c]).Value as string));
        }

        [Fact]
        public void TheUpdateOrderColumnIsShownOnRequestAndDeleteRemovesTheSelectedResponsePoint()
        {
            int failed;
            string[] columns = null;
            string text = Run(new[]
            {
                "select view=Data select=\"Refinement Points\"",
                "gui \"Toggle Update Order Column Visibility\" view=TabularDataView select=\"11\"",
                "gui \"Set Update Order by Row\" view=TabularDataView select=\"11\"",
            }, out failed);
            var table = (Melmedex.UI.Views.TableModel)Workspace.Default.GetView("TabularDataView").Model;
            columns = table.GetColumns().Select(c => c.Label).ToArray();
            Assert.True(failed == 0, text);
            // The design points' update order, right after their names.
            Assert.Equal(5, columns.Length);
            Assert.DoesNotContain("P", columns[1]);

            // A session of its own (the first one ends as the next starts).
            HostRun.TestEnded();
            text = Run(new[]
            {
                "select view=Data select=\"Response Points\"",
                "gui \"Delete\" view=TabularDataView select=\"10\"",
            }, out failed);
            Assert.True(failed == 0, text);
            // Only the table's new row is left.
            Assert.Equal(new[] { string.Empty }, TableRows());
        }
    }
}
