using System.IO;
using Xunit;

namespace Melmedex.Tests.Host
{
    public class JournalRunnerTests
    {
        [Fact]
        public void AFailedLineIsReportedWithItsNumberAndTheRunGoesOn()
        {
            StringWriter output = new StringWriter();
            int failed = HostRun.Start(output).Run(new[]
            {
                "# comment",
                "Autodyn.NoSuchCommand Name=x",
                "Autodyn.CreateSetup Name=Setup -> setup",
                "Autodyn.GetAutodynSetup Container=$nothing",
            });

            Assert.Equal(2, failed);
            Assert.Contains("error at line 2: Autodyn.NoSuchCommand Name=x", output.ToString());
            Assert.Contains("CreatedContainer = Setup#1", output.ToString());
            Assert.Contains("error at line 4:", output.ToString());
        }

        [Fact]
        public void KeptOutputsAreReadByNameAndCommandsByTheirDeprecatedAlias()
        {
            StringWriter output = new StringWriter();
            int failed = HostRun.Start(output).Run(new[]
            {
                "Autodyn.CreateSolution Name=Old -> old",
                "Autodyn.GetSetup Container=$old.CreatedContainer",
                "Autodyn.GetSetup Container=$old.NoSuchOutput",
            });

            Assert.Equal(1, failed);
            Assert.Contains("Component = AutodynSetup:Old#1/Old", output.ToString());
            Assert.Contains("$old has no output NoSuchOutput", output.ToString());
        }
    }
}
