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
    /// <summary>A point picked on a chart in the Charts view, and an operation of the chart run on it (issue 81).</summary>
    public class ChartPointTests
    {
        [Fact]
        public void ADesignPointPickedOnAResponseChartIsExploredAsAResponsePoint()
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
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> doe",
                    "Schematic.UpdateComponent Component=$doe",
                    "Schematic.GetComponent System=$rs Name=\"Response Surface\" -> rsc",
                    "Schematic.UpdateComponent Component=$rsc",
                    "Schematic.GetContainer System=$rs ComponentName=\"Response Surface\" -> rscc",
                    "Parameters.GetModel Container=$rscc -> rsm",
                    "Parameters.CreateResponsePoint Model=$rsm -> rp",
                    "Parameters.CreateChart Model=$rsm ChartType=eChartResponse ResponsePoint=$rp -> response",
                    "Parameters.UpdateChart Chart=$response",
                    "GetEntityProperty Entity=$response PropertyName=ChartXY_DOEVariable -> doepoints",
                    "GetEntityProperty Entity=$response PropertyName=DisplayText -> text",
                    "gui EditModelContainer select=$rscc",
                    "select select=$rscc",
                    "select view=Data select=$text",
                    "select view=Charts select=$doepoints point=2",
                    "gui \"Explore Response Surface at Point\" view=Charts",
                    "Parameters.GetResponsePoints Model=$rsm -> points",
                });
                Assert.True(failed == 0, output.ToString());
                // The response surface's own response point, and the one made at the picked DOE point.
                Assert.Equal(2, GetResponsePointsesQuery.InvokeAndWait(runner.Session.CommandManager.RootContext,
                    runner.Session.Project.GetDataReferencesByType(TemplateCells.Of(runner.Session.Project, "DXResponseSurfaceCellTemplate").Single(), "ResponseSurfaceModel").Single()).Count);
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
