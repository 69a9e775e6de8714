/*
 * Builds a MAPDL setup from a temporary input file, publishes LENGTH and WIDTH as inputs and AREA
 * as a direct output, creates a Response Surface system and updates only its Design of Experiments
 * cell through a scripted host session. It then binds the DOE cell's model and checks that its
 * solve status reads as solved. The finally block resets process-wide state (the addin's managers,
 * the unmanaged parameter helper, the preference defaults) so later tests start from the same
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.UI.Workspaces;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P018
{
    public class ModelUpdateTests
    {
        [Fact]
        public void ADesignOfExperimentsUpdateIsReadAsSucceededSoItsResultsAreGenerated()
        {
            // The finally block clears the defaults and refills them from this copy, so any
            // default the session adds or changes does not leak into later tests.
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            // A GUID name keeps repeated runs from sharing a file; its three lines give LENGTH 10,
            // WIDTH 2 and AREA 20.
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            // Collects the host's messages, which become the assertion message if any scripted
            // line fails; the console is not redirected here.
            StringWriter output = new StringWriter();
            try
            {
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
                    "Schematic.GetComponent System=$rs Name=\"Design of Experiments\" -> cell",
                    "Schematic.UpdateComponent Component=$cell",
                });
                Assert.True(failed == 0, output.ToString());

                // The run signals its model's solve status: the model reads it solved (it kept the status it read before
                // its run), so the update counts as succeeded and goes on to generate its results.
                var project = runner.Session.Project;
                // Single() throws unless there is exactly one DOE cell and exactly one DOEModel
                // reference under it.
                var model = project.Bind<ModelDataObject>(project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "DOEModel").Single());
                Assert.Equal(enumMMSolveStatus.eMMSOLVE_OK, model.SolveStatus);
            }
            finally
            {
                File.Delete(input);
                // ClearManagers is non-public and static, so it is reached through reflection with
                // a null target and no arguments.
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
