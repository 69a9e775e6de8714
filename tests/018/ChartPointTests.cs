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
    /// <summary>A point picked on a chart in the Charts view, and an operation run on it (issue 81).</summary>
    public class ChartPointTests
    {
        [Fact]
        public void APointPickedOnAnOptimizationsSamplesChartIsInsertedAsACustomCandidatePoint()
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
                    "Parameters.CreateChart Model=$om ChartType=eChartSamples -> samples",
                    "Parameters.UpdateChart Chart=$samples",
                    "GetEntityProperty Entity=$samples PropertyName=DisplayText -> text",
                    "select view=Data select=$text",
                    "select view=Charts select=$samples point=0",
                    "gui \"Insert as Custom Candidate Point\" view=Charts",
                });
                Assert.True(failed == 0, output.ToString());
                var project = runner.Session.Project;
                var model = project.GetDataReferencesByType(TemplateCells.Of(project, "DXOptimizationCellTemplate_GDO").Single(), "OptimizationModel").Single();
                Assert.Single(GetCustomCandidatePointsQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, model));
            }
            finally
            {
                File.Delete(input);
                Melmedex.DesignXplorer.GUI.UIExtensions.SetDXSelectedModel(Workspace.Default, null);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
