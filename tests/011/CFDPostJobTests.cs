using System;
using System.IO;
using System.Linq;
using Melmedex.CFX.CFDPost.Data;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P011
{
    /// <summary>The results cell's jobs through the start: the cell is made from its system template and edited in the post-processor's stand-in.</summary>
    public class CFDPostJobTests : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public CFDPostJobTests()
        {
            string directory = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("WB_CFX_CFDPOST_PATH", Path.Combine(directory, "cfx5post.exe"));
            // The add-in's talk with the post-processor is written to the console.
            Environment.SetEnvironmentVariable("WB_CFX_DEBUG_COMMS", "1");
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            runner.Exit();
            Environment.SetEnvironmentVariable("WB_CFX_DEBUG_COMMS", null);
        }

        [Fact]
        public void EditStartsThePostProcessorWhichRefusesLicensedCCL()
        {
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=Results -> sys",
                "Schematic.GetContainer System=$sys ComponentName=CFDPostTemplate -> post",
                "CFX.GetResultsProperties Container=$post",
            }) == 0, output.ToString());
            TextWriter console = Console.Out;
            StringWriter comms = new StringWriter();
            Console.SetOut(comms);
            try
            {
                Assert.True(runner.Run(new[] { "CFX.EditResultsAnalysis Container=$post Interactive=false" }) == 0, output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
            Project project = runner.Session.Project;
            DataContainerReference container = TemplateCells.Of(project, "CFDPostTemplate").Single();
            CFDResultsSource source = (CFDResultsSource)project.GetDataObject(project.GetDataReferencesByType(container, "CFDResults").Single());
            // The stand-in connected back and said it is ready; the editor is open.
            Assert.True(source.EditorOpen());
            Assert.Contains("socket received REDY", comms.ToString());
            // It holds no licence: the CCL sent for the licence is refused, the rest is answered.
            Assert.Contains("socket received DONE, ERROR: no licence (ACLE)", comms.ToString());
            Assert.DoesNotContain("unknown command", comms.ToString());
        }
    }
}
