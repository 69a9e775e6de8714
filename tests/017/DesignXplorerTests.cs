using System.IO;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P017
{
    public class DesignXplorerTests
    {
        [Fact]
        public void ASystemFromItsTemplateMakesItsFirstCellUpToTheNativeEngine()
        {
            StringWriter output = new StringWriter();
            int failed = HostRun.Start(output).Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"Response Surface\" -> rs",
            });

            // The add-in's template names its DOE cell's creating command, which runs until 092 asks for the engine.
            Assert.Equal(1, failed);
            Assert.Contains("COMException: Class not registered: Melmedex.DesignXplorer.ParameterManager.ParameterManagerItf", output.ToString());
        }
    }
}
