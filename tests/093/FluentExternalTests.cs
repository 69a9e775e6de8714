/*
 * Starts the host with captured output, checks the output reports loading the Fluent External
 * add-in, finds that add-in among the session's add-ins, and unloads it through an unload context
 * for the session.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P093
{
    public class FluentExternalTests
    {
        [Fact]
        public void TheStartLoadsAndUnloadsTheAddin()
        {
            StringWriter output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);

            Assert.Contains("loaded add-in Melmedex.Fluent.External.Addin", output.ToString());
            AddinBase addin = runner.Session.Addins.Single(a => a.GetType().FullName == "Melmedex.Fluent.External.Addin");
            addin.Unload(new AddinUnloadContext(runner.Session));
        }
    }
}
