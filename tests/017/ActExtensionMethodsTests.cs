using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.Preference.Queries;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;
using Melviren.ParameterManager.Unmanaged;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    /// <summary>
    /// The samplings and the optimizer of an ACT extension (079, loaded by the ACT add-in 088): the extension's XML declares
    /// them for the "DesignXplorer" application that 017 registers, and 017 offers them as the methods of its models.
    /// </summary>
    public class ActExtensionMethodsTests
    {
        [Fact]
        public void AnExtensionsSamplingsAndOptimizerAreOfferedAsTheMethodsOfTheModelsTheySuit()
        {
            var defaults = new Dictionary<string, object>(GetPreferenceValueQuery.TypedDefaults);
            string input = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inp");
            File.WriteAllText(input, "LENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n");
            // A user folder whose ACT/extensions holds the example's extension DXMethods (samplings Grid, at most one
            // input, and Cloud; optimizer Walk).
            string folder = Path.Combine(Path.GetTempPath(), "p017act-" + Guid.NewGuid().ToString("N"));
            string example = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ActExtensionMethodsTests).Assembly.CodeBase).LocalPath), "../../../examples/designxplorer/ACT/extensions");
            Directory.CreateDirectory(Path.Combine(folder, "ACT", "extensions", "DXMethods"));
            foreach (string file in new[] { "DXMethods.xml", Path.Combine("DXMethods", "main.py") })
                File.Copy(Path.Combine(example, file), Path.Combine(folder, "ACT", "extensions", file));
            StringWriter output = new StringWriter();
            var runner = HostRun.Start(output);
            try
            {
                // Opening a project sets the ACT add-in up for it: it reads the extensions of the user folder.
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
                int failed;
                try
                {
                    failed = runner.Run(new[]
                    {
                        "Project.Save FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\" Overwrite=true",
                        "Project.Open FilePath=\"" + Path.Combine(folder, "p.wbpj") + "\"",
                    });
                }
                finally
                {
                    Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
                }
                failed += runner.Run(new[]
                {
                    "Parameters.GenerateDXPreferenceFile ExportDirectory=\"" + Path.GetTempPath() + "\"",
                    "MAPDL.CreateSetupContainer Name=Beam -> setup",
                    "MAPDL.AddInputFile SetupContainer=$setup FilePath=\"" + input + "\" -> input",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=LENGTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=WIDTH",
                    "MAPDL.PublishMapdlParameter Entity=$input Name=AREA IsDirectOutput=true",
                    "Schematic.CreateSystemFromTemplate Template=\"Goal-Driven Optimization\" -> gdo",
                    "Extensions.LoadExtension Id=\"DXMethods\"",
                });
                Assert.True(failed == 0, output.ToString());

                // The extension's definitions reach 017 (by their full names), and its models' method lists (the
                // properties view's choice of method) take them: the DOE of two inputs offers Cloud but not Grid, which
                // takes one input only; the optimization offers Walk after its own methods.
                var project = runner.Session.Project;
                Assert.Equal(new[] { "Cloud@DXMethods", "Grid@DXMethods" }, Addin.ExtensionMediator.SamplingNames.OrderBy(n => n));
                DataReference doe = project.GetDataReferencesByType(TemplateCells.Of(project, "DXDOECellTemplate").Single(), "DOEModel").Single();
                List<Pair<string, string>> samplings = project.Bind<IMethodWrapper>(doe).GetMethodsList();
                Assert.Contains(samplings, m => m.First == "Cloud@DXMethods" && m.Second == "Cloud");
                Assert.Contains(samplings, m => m.First == "MELMEDEX_CCD");
                Assert.DoesNotContain(samplings, m => m.First == "Grid@DXMethods");
                DataReference optimization = project.GetDataReferencesByType(TemplateCells.Of(project, "DXOptimizationCellTemplate_GDO").Single(), "OptimizationModel").Single();
                List<Pair<string, string>> optimizers = project.Bind<IMethodWrapper>(optimization).GetMethodsList();
                Assert.Equal("Walk@DXMethods", optimizers.Last().First);
                Assert.Contains(optimizers, m => m.First == "MELMEDEX_SCREENING");

                // Choosing the extension's sampling sets the DOE's MethodName, as the journal's SetEntityProperty does: the
                // DOE handles the change by swapping in a sampling object for it, whose extension entity 017 binds to its
                // DXUserSampling; choosing a built-in method again swaps that one back in.
                var context = runner.Session.CommandManager.RootContext;
                SetEntityPropertyCommand.InvokeAndWait(context, doe, "MethodName", "Cloud@DXMethods");
                var model = project.Bind<DOEModelDataObject>(doe);
                SamplingDataObject sampling = project.Bind<SamplingDataObject>(model.Method);
                Assert.Equal("Cloud@DXMethods", sampling.MethodType);
                Assert.IsType<DXUserSampling>(Addin.ExtensionMediator.GetSampling(sampling.SimEntityId).UserEntity);
                SetEntityPropertyCommand.InvokeAndWait(context, doe, "MethodName", "MELMEDEX_CCD");
                Assert.IsType<CCDMethodDataObject>(project.GetDataObject(model.Method));

                // Unloaded, the extension's definitions leave 017's registry (which outlives the session).
                runner.Run(new[] { "Extensions.UnloadExtension Id=\"DXMethods\"" });
                Assert.Empty(Addin.ExtensionMediator.SamplingNames);
                Assert.Empty(Addin.ExtensionMediator.OptimizerNames);
            }
            finally
            {
                if (Addin.ExtensionMediator != null && Addin.ExtensionMediator.SamplingNames.Count > 0)
                    runner.Run(new[] { "Extensions.UnloadExtension Id=\"DXMethods\"" });
                File.Delete(input);
                Directory.Delete(folder, true);
                typeof(Addin).GetMethod("ClearManagers", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                UnmanagedParameterHelper.Clear();
                GetPreferenceValueQuery.TypedDefaults.Clear();
                foreach (var d in defaults) GetPreferenceValueQuery.TypedDefaults[d.Key] = d.Value;
            }
        }
    }
}
