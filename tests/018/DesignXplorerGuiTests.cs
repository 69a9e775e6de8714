using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.Commands;
using Melmedex.UI.Workspaces;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P018
{
    public class DesignXplorerGuiTests
    {
        [Fact]
        public void TheHostLoadsTheGuiAddinAndEditOpensTheDesignXplorerWorkpageOnACorrelationCell()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            try
            {
                StringWriter output = new StringWriter();
                int failed = HostRun.Start(output).Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "Schematic.CreateSystemFromTemplate Template=\"Correlation Matrix\" -> corr",
                    "Schematic.GetContainer System=$corr ComponentName=DXCorrelationCellTemplate -> cell",
                    "gui EditModelContainer select=$cell",
                });

                // The schematic's "Edit ..." on the correlation cell opens the DesignXplorer workpage on that cell.
                Assert.Contains("loaded add-in Melmedex.DesignXplorer.GUI.Addin", output.ToString());
                Assert.True(failed == 0, output.ToString());
                Assert.Equal("DesignXplorerWorkpage", Workspace.Default.Layout);
                Assert.Equal("Melmedex.DesignXplorer.Commands.Addin:Correlation", ((DataContainerReference)Workspace.Default.CurrentTab.Source).Type);
            }
            finally
            {
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
