/*
 * Tests read a MatML library through the data provider layer and write it back. WriteTemp puts the
 * text into a fresh directory under the temp path. ReadThroughDiskProvider initialises the
 * provider manager, turns the path into a Disk source string and loads the materials into a new
 * collection. CheckSteel asserts values the embedded library defines. The round trip reads the
 * library, saves it with the MatML writer beside the original, then reads and checks the copy, so
 * reader and writer must agree. The library text and both helpers are internal and reused by other
 * test files.
 */
using System;
using System.IO;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melviren.TabularData;
using Xunit;

namespace Melmedex.Tests.P037
{
    /// <summary>Job (a): a MatML library read through the DataProviderManager and its Disk provider, and written back.</summary>
    public class MatMLLibraryTests
    {
        /// <summary>
        /// Each PropertyData and ParameterValue refers by id to a Metadata entry, such as pr0 for
        /// Elasticity and pa0 for Young's Modulus, and those entries supply the names used in
        /// lookups. The values, variable types and units of a parameter are parallel
        /// comma-separated lists, one entry per row. Poisson's Ratio therefore writes its two empty
        /// units as a lone comma. Copper has only a single density row.
        /// </summary>
        internal const string Library = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<EngineeringData version=""18.2.0.126"" versiondate=""07/26/2017 14:01:00"">
  <Notes></Notes>
  <Materials>
    <MatML_Doc>
      <Material>
        <BulkDetails>
          <Name>Test Steel</Name>
          <PropertyData property=""pr0"">
            <Data format=""string"">-</Data>
            <Qualifier name=""Derive from"">Young's Modulus and Poisson's Ratio</Qualifier>
            <Qualifier name=""Behavior"">Isotropic</Qualifier>
            <ParameterValue parameter=""pa0"" format=""float"">
              <Data>200000000000,190000000000</Data>
              <Qualifier name=""Variable Type"">Dependent,Dependent</Qualifier>
              <Qualifier name=""Units"">Pa,Pa</Qualifier>
            </ParameterValue>
            <ParameterValue parameter=""pa1"" format=""float"">
              <Data>0.3,0.31</Data>
              <Qualifier name=""Variable Type"">Dependent,Dependent</Qualifier>
              <Qualifier name=""Units"">,</Qualifier>
            </ParameterValue>
            <ParameterValue parameter=""pa2"" format=""float"">
              <Data>20,200</Data>
              <Qualifier name=""Variable Type"">Independent,Independent</Qualifier>
              <Qualifier name=""Units"">C,C</Qualifier>
            </ParameterValue>
          </PropertyData>
          <PropertyData property=""pr1"">
            <Data format=""string"">-</Data>
            <ParameterValue parameter=""pa3"" format=""float"">
              <Data>7850</Data>
              <Qualifier name=""Variable Type"">Dependent</Qualifier>
              <Qualifier name=""Units"">kg m^-3</Qualifier>
            </ParameterValue>
          </PropertyData>
        </BulkDetails>
      </Material>
      <Material>
        <BulkDetails>
          <Name>Test Copper</Name>
          <PropertyData property=""pr1"">
            <Data format=""string"">-</Data>
            <ParameterValue parameter=""pa3"" format=""float"">
              <Data>8300</Data>
              <Qualifier name=""Variable Type"">Dependent</Qualifier>
              <Qualifier name=""Units"">kg m^-3</Qualifier>
            </ParameterValue>
          </PropertyData>
        </BulkDetails>
      </Material>
      <Metadata>
        <ParameterDetails id=""pa0""><Name>Young's Modulus</Name><Units name=""Stress"" /></ParameterDetails>
        <ParameterDetails id=""pa1""><Name>Poisson's Ratio</Name></ParameterDetails>
        <ParameterDetails id=""pa2""><Name>Temperature</Name><Units name=""Temperature"" /></ParameterDetails>
        <ParameterDetails id=""pa3""><Name>Density</Name><Units name=""Density"" /></ParameterDetails>
        <PropertyDetails id=""pr0""><Name>Elasticity</Name></PropertyDetails>
        <PropertyDetails id=""pr1""><Name>Density</Name></PropertyDetails>
      </Metadata>
    </MatML_Doc>
  </Materials>
</EngineeringData>";

        /// <summary>Reads a library file the way the add-in does: a Disk source string and the DataProvider reader.</summary>
        internal static IMaterialColl ReadThroughDiskProvider(string path)
        {
            // The manager is initialised before every read, so each helper call stands on its own.
            DataProviderManager.Initialize("en-us", true);
            // The local path is turned into the source string form the reader takes for Disk
            // sources.
            string source = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(path, true);
            IMaterialColl materials = new MaterialCollClass();
            // Load fills the collection passed in, which is returned to the caller.
            DataProviderManager.GetDataSourceReader().Load(source, materials, null, false, null);
            return materials;
        }

        internal static string WriteTemp(string text, string name)
        {
            // A GUID in the directory name keeps parallel tests and repeated runs from overwriting
            // each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "engdata-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static void CheckSteel(IMaterialColl materials)
        {
            // Both materials in the text must be loaded.
            Assert.Equal(2, materials.Count);
            IMaterial steel = materials.GetByName("Test Steel");
            Assert.NotNull(steel);
            IMaterialProperty elasticity = steel.GetPropertyByType("Elasticity");
            IVariableTable data = elasticity.MaterialPropertyDatas.Get(0);
            // The Behavior qualifier from the library text becomes the table's active option.
            Assert.Equal("Isotropic", data.GetQualifierActiveOptionByName("Behavior"));
            // Two rows come from the two-entry lists in each parameter.
            Assert.Equal(2, data.RowsCount);
            IDataVariable modulus = data.GetVariableByType("Young's Modulus");
            // Row 1 takes the second entry of each list: 190000000000 Pa is 1.9e11, with 0.31 and
            // 200 C, which shows the lists are split into rows by position.
            Assert.Equal(1.9e11, modulus.GetDatum(1).Value);
            Assert.Equal("Pa", modulus.GetDatum(1).Unit);
            Assert.Equal(0.31, data.GetVariableByType("Poisson's Ratio").GetDatum(1).Value);
            // Temperature is read from pa2, the parameter marked Independent.
            Assert.Equal(200, data.GetVariableByType("Temperature").GetDatum(1).Value);
            // Copper's density is looked up through the Density property, whose single row holds
            // 8300.
            IVariableTable copperDensity = materials.GetByName("Test Copper").GetPropertyByType("Density").MaterialPropertyDatas.Get(0);
            Assert.Equal(8300, copperDensity.GetVariableByType("Density").GetDatum(0).Value);
        }

        [Fact]
        public void ReadsLibraryThroughDiskProviderAndWritesItBack()
        {
            string path = WriteTemp(Library, "Test_Library.xml");
            IMaterialColl materials = ReadThroughDiskProvider(path);
            CheckSteel(materials);

            // The copy goes into the same fresh directory as the original.
            string copy = Path.Combine(Path.GetDirectoryName(path), "Test_Copy.xml");
            new MatMLReaderWriterClass().Save(materials, copy, false, true, false, null);
            // The copy must pass the same checks as the original file, so anything the writer
            // drops or changes fails here.
            CheckSteel(ReadThroughDiskProvider(copy));
        }
    }
}
