using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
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
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            try
            {
                StringWriter output = new StringWriter();
                var runner = HostRun.Start(output);
                int failed = runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
                });

                // The correlation cell's context, model (the engine's default settings) and evaluation container are made;
                // the response surface's DOE cell too, and its second cell, told its kind by its name in the system.
                Assert.True(failed == 0, output.ToString());
                Assert.Contains("/Parameters Correlation", output.ToString());
                var project = runner.Session.Project;
                Assert.Equal("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", project.GetContainerType(TemplateCells.Of(project, "DXResponseSurfaceCellTemplate").Single()));
            }
            finally
            {
                // The engine's session and parameter manager, and the preferences' defaults, as they were.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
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
        public void AReducedOrderModelIsMadeWithoutTheEngineAndItsImportStopsAtTheEnginesImport()
        {
            string features = Environment.GetEnvironmentVariable("MELMEDEX_FEATURES");
            Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", "DesignXplorer.ExportRomDatabase");
            try
            {
                string file = Path.GetTempFileName();
                StringWriter output = new StringWriter();
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"Reduced Order Model\" -> rom",
                    "Schematic.GetContainer System=$rom ComponentName=DXROMComponentTemplate -> romc",
                    "Parameters.ImportFile Container=$romc FilePath=\"" + file + "\"",
                    "Parameters.DeleteROMComponent Container=$romc",
                });
                File.Delete(file);

                Assert.Equal(1, failed);
                Assert.Contains("error at line 3", output.ToString());
                // The engine's stand-in has no session import (the COM call's E_NOTIMPL).
                Assert.Contains("NotImplementedException", output.ToString());
            }
            finally
            {
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
            }
        }
    }
}
