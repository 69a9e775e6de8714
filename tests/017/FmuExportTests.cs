using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Melmedex.Tests.P017
{
    /// <summary>A fitted response surface exported as an FMU: 017 packs the engine's files and the
    /// installation's FMU runtime libraries into one archive.</summary>
    public class FmuExportTests
    {
        [Fact]
        public void AFittedResponseSurfaceIsExportedAsAnFmuArchiveWithItsRuntimeLibraries()
        {
            string folder = TableAndExportTests.NewFolder();
            try
            {
                StringWriter output = new StringWriter();
                int failed = TableAndExportTests.Run(output, folder, out var project,
                    "Parameters.ExportResponseSurface Model=$rsm FilePath=\"" + Path.Combine(folder, "rs.fmu") + "\" FileFormat=FMU");

                // The archive holds the model description, the licence, the ROM data under resources/ and both runtime
                // libraries (the model library without its "lib") under binaries/linux64; the loose files are gone.
                Assert.True(failed == 0, output.ToString());
                // Its model description names the two inputs and the output.
                using (ZipArchive fmu = ZipFile.OpenRead(Path.Combine(folder, "rs.fmu")))
                {
                    Assert.Equal(new[] { "License.txt", "binaries/linux64/DXFMUVersion1.so", "binaries/linux64/libDXROM.so", "modelDescription.xml", "resources/data.dxrom" },
                        fmu.Entries.Select(e => e.FullName).OrderBy(n => n, System.StringComparer.Ordinal));
                    using (Stream description = fmu.GetEntry("modelDescription.xml").Open())
                        Assert.Equal(new[] { "input", "input", "output" }, System.Xml.Linq.XDocument.Load(description).Descendants("ScalarVariable")
                            .Select(v => (string)v.Attribute("causality")));
                }
                Assert.Empty(new[] { "License.txt", "binaries", "modelDescription.xml", "resources", "data.dxrom" }
                    .Intersect(Directory.GetFileSystemEntries(folder).Select(Path.GetFileName)));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
