/*
 * Reads a material document with the reader class and checks what it becomes in the material
 * model. The checks cover which properties the strength and equation-of-state entries map to,
 * their values and units, and which documents the reader accepts. Each read first initializes the
 * data provider manager for the en-us locale. The documents are written to temporary files through
 * the library tests' helper.
 */
using System;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace Melmedex.Tests.P024
{
    /// <summary>Job (c): an AUTODYN material file read into Engineering Data properties.</summary>
    public class AutoDynReaderTests
    {
        /// <summary>
        /// One material with two equation entries, a strength entry and a shock equation-of-state
        /// entry. Each property carries a float datum and a unit, and a Reference element is what
        /// the tests expect as the description.
        /// </summary>
        private const string MaterialFile = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Materials>
  <Material>
    <Name>TEST_STEEL</Name>
    <Equation>
      <Name>Strength</Name>
      <Type>von Mises</Type>
      <Property name=""Shear Modulus""><Data format=""float"">8.18e7</Data><Units>kPa</Units></Property>
      <Property name=""Yield Stress""><Data format=""float"">3.5e5</Data><Units>kPa</Units></Property>
    </Equation>
    <Equation>
      <Name>Equation of State</Name>
      <Type>Shock</Type>
      <Property name=""Reference density""><Data format=""float"">7.83</Data><Units>g/cm3</Units></Property>
      <Property name=""Gruneisen coefficient""><Data format=""float"">2.17</Data><Units>none</Units></Property>
      <Property name=""Parameter C1""><Data format=""float"">4569</Data><Units>m/s</Units></Property>
      <Property name=""Parameter S1""><Data format=""float"">1.49</Data><Units>none</Units></Property>
      <Property name=""Parameter Quadratic S2""><Data format=""float"">0</Data><Units>s/m</Units></Property>
      <Property name=""Parameter C2""><Data format=""float"">0</Data><Units>m/s</Units></Property>
    </Equation>
    <Reference>Test data</Reference>
  </Material>
</Materials>";

        private static IMaterialColl Read(string path)
        {
            DataProviderManager.Initialize("en-us", true);
            IMaterialColl materials = new MaterialCollClass();
            // Here the name argument is null and the target is a collection. The named-material
            // test passes a single material and a name instead.
            new AutoDynReaderClass().Load(path, materials, null, false, new MaterialClass());
            return materials;
        }

        private static double Value(IMaterialProperty property, string variable)
        {
            // Reads the first datum of the named variable in the property's first table.
            return property.MaterialPropertyDatas.Get(0).GetVariableByType(variable).GetDatum(0).Value;
        }

        [Fact]
        public void ReadsStrengthAndEquationOfStateModels()
        {
            IMaterialColl materials = Read(P037.MatMLLibraryTests.WriteTemp(MaterialFile, "steel.xml"));

            IMaterial steel = materials.GetByName("TEST_STEEL");
            Assert.Equal("Test data", steel.Description);
            IMaterialProperty hardening = steel.GetPropertyByType("Bilinear Isotropic Hardening");
            // The yield stress is expected as the file's own number, 3.5e5, and the tangent
            // modulus, which is absent from the file, as 0.
            Assert.Equal(3.5e5, Value(hardening, "Yield Strength"));
            Assert.Equal(0, Value(hardening, "Tangent Modulus"));
            // A C2 of zero selects the linear form of the shock equation of state.
            IMaterialProperty shock = steel.GetPropertyByType("Shock EOS");
            Assert.Equal("Linear", shock.DefinitionMethod);
            Assert.Equal(4569, Value(shock, "Parameter C1"));
            // The file's m/s arrives as the unit string m s^-1.
            Assert.Equal("m s^-1", shock.MaterialPropertyDatas.Get(0).GetVariableByType("Parameter C1").GetDatum(0).Unit);
        }

        [Fact]
        public void ANamedMaterialIsReadFromTheFileItIsAskedFrom()
        {
            DataProviderManager.Initialize("en-us", true);
            string first = P037.MatMLLibraryTests.WriteTemp(MaterialFile, "first.xml");
            // Only the C1 datum is changed, so the two files differ in that one value alone and
            // each result shows which file it came from.
            string second = P037.MatMLLibraryTests.WriteTemp(MaterialFile.Replace(">4569<", ">5328<"), "second.xml");
            IMaterial fromFirst = new MaterialClass(), fromSecond = new MaterialClass();
            new AutoDynReaderClass().Load(first, fromFirst, "TEST_STEEL", false, new MaterialClass());
            new AutoDynReaderClass().Load(second, fromSecond, "TEST_STEEL", false, new MaterialClass());

            Assert.Equal(4569, Value(fromFirst.GetPropertyByType("Shock EOS"), "Parameter C1"));
            Assert.Equal(5328, Value(fromSecond.GetPropertyByType("Shock EOS"), "Parameter C1"));
        }

        [Fact]
        public void RecognisesOnlyMaterialFilesAndRejectsOtherDocuments()
        {
            AutoDynReaderClass reader = new AutoDynReaderClass();
            string format, version;
            // CanRead is given the document text, not a path.
            Assert.True(reader.CanRead(MaterialFile, out format, out version));
            Assert.Equal("AUTODYN", format);
            Assert.False(reader.CanRead(P037.MatMLLibraryTests.Library, out format, out version));

            string other = P037.MatMLLibraryTests.WriteTemp("<Library><Material/></Library>", "other.xml");
            // Assert.Throws matches the exact type, so reading a document whose root is Library
            // must raise Exception itself.
            Assert.Throws<Exception>(() => Read(other));
        }
    }
}
