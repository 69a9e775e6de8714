using System;
using System.IO;
using System.Linq;
using Melmedex.ACT.Interop;
using Melmedex.ACT.WorkBench;
using Melmedex.Core.Commands;
using Melmedex.Core.Framework;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P088
{
    /// <summary>
    /// The ACT add-in of the project run through the start: it finds the extensions of the user's
    /// ACT folder, loads and unloads one by command, and keeps its debug mode behind the licence
    /// check.
    /// </summary>
    public class ActWorkBenchTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "act-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly string userData;
        private readonly JournalRunner runner;

        public ActWorkBenchTests()
        {
            string extensions = Path.Combine(folder, "ACT", "extensions");
            Directory.CreateDirectory(Path.Combine(extensions, "Probe"));
            File.WriteAllText(Path.Combine(extensions, "Probe.xml"),
                "<extension version=\"2\" minorversion=\"1\" name=\"Probe\">\n" +
                "  <guid shortid=\"Probe\">5B2E61C4-7A3D-4E8F-9C10-2D4B6F8A0C13</guid>\n" +
                "  <script src=\"main.py\" />\n" +
                "  <interface context=\"Project\" />\n" +
                "</extension>\n");
            File.WriteAllText(Path.Combine(extensions, "Probe", "main.py"), "value = 6 * 7\n");
            userData = Environment.GetEnvironmentVariable("MELMEDEX_USERDATA");
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            runner.Exit();
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", userData);
            Directory.Delete(folder, true);
        }

        private static Addin ActAddin()
        {
            return (Addin)Session.Current.Addins.Single(a => a is Addin);
        }

        private static IExtensionDefinition Probe(NativeManager manager)
        {
            IExtensionDefinitionCollection definitions = manager.ExtensionManager.ExtensionDefinitionCollection;
            return Enumerable.Range(1, definitions.Count).Select(definitions.Item).Single(d => d.Name == "Probe");
        }

        [Fact]
        public void LoadAndUnloadExtensionByCommand()
        {
            NativeManager manager = ActAddin().Manager;
            Assert.NotNull(manager);
            IExtensionDefinition probe = Probe(manager);
            Assert.Equal(2, probe.Version.Major);

            int failed = runner.Run(new[] { "Extensions.LoadExtension Id=\"Probe\"" });
            Assert.Equal(0, failed);
            Assert.True(probe.Loaded, output.ToString());

            failed = runner.Run(new[] { "Extensions.UnloadExtension Id=\"Probe\"" });
            Assert.Equal(0, failed);
            Assert.False(Probe(manager).Loaded);
        }

        [Fact]
        public void DebugModeIsRefusedByTheLicenceCheck()
        {
            int failed = runner.Run(new[] { "Extensions.GetDebugMode -> debug" });
            Assert.Equal(0, failed);
            Assert.Contains("DebugMode = False", output.ToString());
            // The guarded check itself: the licence stand-in grants no capability.
            Assert.False(Melmedex.Core.Components.Validation.Validator.Check(Addin.ANSYSLI_CAP_MELVIREN_ACT));
        }
    }
}
