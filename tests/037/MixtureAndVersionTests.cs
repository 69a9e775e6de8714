/*
 * Reads engineering data files through the Disk data provider and checks what the MatML reader
 * builds from them. The cases are a mixture library with two material references, the same
 * mixtures saved twice into one library, an older-format material file whose parameters hold
 * comma-separated rows, and a library whose version is above the product's. Each test writes its
 * XML to a temporary file with MatMLLibraryTests.WriteTemp. It then turns that path into a
 * provider source string before loading, so the provider, not a direct file read, decides how the
 * file is parsed.
 */
using System;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Xunit;

namespace Melmedex.Tests.P037
{
    /// <summary>Job (b): legacy and mixture files read through the Disk provider; the version rule of the MatML reader.</summary>
    public class MixtureAndVersionTests
    {
        /// <summary>
        /// The version matches the one in MatMLLibraryTests.Library, which the newer-version test
        /// rewrites, so this file is read as current; each material entry carries a provider source
        /// string instead of inline data.
        /// </summary>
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
            // The manager is initialized before any source string is built or reader fetched,
            // since both go through it; each test repeats this so it does not depend on test
            // order.
            DataProviderManager.Initialize("en-us", true);
            string source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(MatMLLibraryTests.WriteTemp(Mixtures, "mix.xml"), true);
            IMixtureColl mixtures = new MixtureCollClass();
            // The collection passed in is filled in place; the null and false arguments leave
            // every optional part of the load unset.
            DataProviderManager.GetDataSourceReader().Load(source, mixtures, null, false, null);

            Assert.Equal(1, mixtures.Count);
            IMixture bronze = mixtures.Get(0);
            Assert.Equal("Bronze Mix", bronze.DisplayName);
            Assert.Equal(2, bronze.MaterialList.Count);
            // Members are found by name, and their Source keeps the text from the file unchanged.
            Assert.Equal("MELMEDEX::Disk::tin.xml", bronze.MaterialList.GetByName("Tin").Source);
        }

        [Fact]
        public void MixtureSavedAgainIntoItsLibraryReplacesItsEntry()
        {
            DataProviderManager.Initialize("en-us", true);
            string source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(MatMLLibraryTests.WriteTemp(Mixtures, "mix.xml"), true);
            IMixtureColl mixtures = new MixtureCollClass();
            DataProviderManager.GetDataSourceReader().Load(source, mixtures, null, false, null);

            // A fresh file name per run, so the first save starts with no library at all and the
            // second save meets the mixture the first one wrote.
            string library = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engdata-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            new Melmedex.EngineeringData.Core.MatMLReaderWriterClass().Save(mixtures, library, true, false, false, null);
            new Melmedex.EngineeringData.Core.MatMLReaderWriterClass().Save(mixtures, library, true, false, false, null);

            var written = new System.Xml.XmlDocument();
            written.Load(library);
            // Two saves of the same mixture leave one Mixture node: the second save replaces the
            // entry instead of appending another.
            Assert.Equal(1, written.SelectNodes("/EngineeringData/Mixtures/Mixture").Count);
        }

        /// <summary>
        /// Each ParameterValue holds one comma-separated list per parameter, and the ids pa0..pa2
        /// and pr0 tie each list to the names and units under Metadata.
        /// </summary>
        private const string Legacy = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<MELMEDEX_EnggData version=""12.0"">
  <MaterialData>
    <Material>
      <BulkDetails>
        <Name>Legacy Steel</Name>
        <PropertyData property=""pr0"">
          <Qualifier name=""Behavior"">Isotropic</Qualifier>
          <ParameterValue parameter=""pa0"">200000000000,190000000000</ParameterValue>
          <ParameterValue parameter=""pa1"">0.3,0.31</ParameterValue>
          <ParameterValue parameter=""pa2"">20,200</ParameterValue>
        </PropertyData>
      </BulkDetails>
      <Metadata>
        <ParameterDetails id=""pa0""><Name>Young's Modulus</Name><Units><Unit><Name>Pa</Name></Unit></Units></ParameterDetails>
        <ParameterDetails id=""pa1""><Name>Poisson's Ratio</Name><Unitless /></ParameterDetails>
        <ParameterDetails id=""pa2""><Name>Temperature</Name><Units><Unit><Name>C</Name></Unit></Units></ParameterDetails>
        <PropertyDetails id=""pr0""><Name>Elasticity</Name></PropertyDetails>
      </Metadata>
    </Material>
  </MaterialData>
</MELMEDEX_EnggData>";

        [Fact]
        public void ReadsLegacyEngineeringDataFile()
        {
            IMaterialColl materials = MatMLLibraryTests.ReadThroughDiskProvider(MatMLLibraryTests.WriteTemp(Legacy, "legacy.xml"));
            IMaterial steel = materials.GetByName("Legacy Steel");
            Melmedex.EngineeringData.Core.IVariableTable data = steel.GetPropertyByType("Elasticity").MaterialPropertyDatas.Get(0);
            // Index 1 picks the second item of every list: 190000000000 Pa is 1.9e11, Poisson's
            // ratio 0.31, temperature 200 C, so the lists are read as rows in step with one
            // another.
            Assert.Equal(1.9e11, data.GetVariableByType("Young's Modulus").GetDatum(1).Value);
            Assert.Equal(0.31, data.GetVariableByType("Poisson's Ratio").GetDatum(1).Value);
            Assert.Equal(200, data.GetVariableByType("Temperature").GetDatum(1).Value);
        }

        [Fact]
        public void RejectsLibraryWrittenByNewerVersion()
        {
            string newer = MatMLLibraryTests.Library.Replace(@"version=""18.2.0.126""", @"version=""19.0.0.1""");
            Exception error = Assert.ThrowsAny<Exception>(() => MatMLLibraryTests.ReadThroughDiskProvider(MatMLLibraryTests.WriteTemp(newer, "newer.xml")));
            // Exception.ToString includes the text of inner exceptions, so the message is found
            // whether or not the reader wraps the failure.
            Assert.Contains("newer than the current product version", error.ToString());
        }
    }
}
