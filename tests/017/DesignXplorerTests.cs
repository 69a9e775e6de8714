using System;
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

        [Fact]
        public void AReducedOrderModelIsMadeWithoutTheEngineAndItsImportStopsThere()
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
                Assert.Contains("COMException: Class not registered", output.ToString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_FEATURES", features);
            }
        }
    }
}
