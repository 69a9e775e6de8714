using System;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Xunit;

namespace Melmedex.Tests.P037
{
    /// <summary>Job (b): a mixture file read through the Disk provider; the version rule of the MatML reader.</summary>
    public class MixtureAndVersionTests
    {
        private const string Mixtures = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<EngineeringData version=""18.2.0.126"">
  <Mixtures>
    <Mixture>
      <Name>Bronze Mix</Name>
      <Materials>
        <Material><Name>Copper</Name><Source>MELMEDEX::Disk::copper.xml</Source></Material>
        <Material><Name>Tin</Name><Source>MELMEDEX::Disk::tin.xml</Source></Material>
      </Materials>
    </Mixture>
  </Mixtures>
</EngineeringData>";

        [Fact]
        public void ReadsMixtureFileThroughDiskProvider()
        {
            DataProviderManager.Initialize("en-us", true);
            string source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(MatMLLibraryTests.WriteTemp(Mixtures, "mix.xml"), true);
            IMixtureColl mixtures = new MixtureCollClass();
            DataProviderManager.GetDataSourceReader().Load(source, mixtures, null, false, null);

            Assert.Equal(1, mixtures.Count);
            IMixture bronze = mixtures.Get(0);
            Assert.Equal("Bronze Mix", bronze.DisplayName);
            Assert.Equal(2, bronze.MaterialList.Count);
            Assert.Equal("MELMEDEX::Disk::tin.xml", bronze.MaterialList.GetByName("Tin").Source);
        }

        [Fact]
        public void RejectsLibraryWrittenByNewerVersion()
        {
            string newer = MatMLLibraryTests.Library.Replace(@"version=""18.2.0.126""", @"version=""19.0.0.1""");
            Exception error = Assert.ThrowsAny<Exception>(() => MatMLLibraryTests.ReadThroughDiskProvider(MatMLLibraryTests.WriteTemp(newer, "newer.xml")));
            Assert.Contains("newer than the current product version", error.ToString());
        }
    }
}
