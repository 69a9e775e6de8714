/*
 * Reads a material's state from ResultCache after building materials in code. A strain-life table
 * with a non-zero strength coefficient is OK, a zero one needs an update and carries the
 * validation message, and a material with no properties is a warning. A second test moves
 * EngineeringData.config aside and expects OK for that same empty material. The shared xUnit
 * collection keeps these tests from running alongside the others that replace the session or touch
 * the config.
 */
using System.IO;
using System.Reflection;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.State;
using Melviren.ComponentSystem;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P039
{
    /// <summary>A material's state, told by the identifiers listed in EngineeringData.config.</summary>
    [Collection("EngineeringData session")]
    public class StateTests
    {
        /// <summary>
        /// Builds a material whose Strain-Life Parameters table has one row holding the given
        /// Strength Coefficient in Pa, then wraps it in a MaterialDataObject in the given
        /// container.
        /// </summary>
        private static IMaterial StrainLife(double strengthCoefficient, DataObjectContainer container)
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = "Steel";
            IVariableTable table = Setup.AddTable(material, "Strain-Life Parameters");
            IDataVariable coefficient = table.Variables.AddNew("Strength Coefficient", true, "Stress");
            coefficient.Unit = "Pa";
            table.AddRows(1);
            coefficient.SetDatum(0, strengthCoefficient, "Pa");
            new MaterialDataObject(material, container);
            return material;
        }

        [Fact]
        public void StateTellsAValidationFailureAndAMaterialWithoutProperties()
        {
            DataObjectContainer container = Setup.StartEngineeringData();
            Assert.Equal(EnumState.OK, ResultCache.GetState(StrainLife(9e8, container)).State);

            IState failed = ResultCache.GetState(StrainLife(0, container));
            Assert.Equal(EnumState.UpdateRequired, failed.State);
            Assert.Equal("The value(s) for Strain-Life Parameters must not be 0.", failed.Message);

            IMaterial empty = new MaterialClass();
            empty.DisplayName = "Empty";
            // With no property tables at all the state is Warning, where the zero coefficient gave
            // UpdateRequired.
            Assert.Equal(EnumState.Warning, ResultCache.GetState(empty).State);
        }

        [Fact]
        public void WithoutTheConfigAMaterialIsOK()
        {
            // Reached by reflection because the field is private and static.
            FieldInfo identifiers = typeof(ResultCache).Assembly.GetType("Melmedex.EngineeringData.State.StateCheck").GetField("identifiers", BindingFlags.NonPublic | BindingFlags.Static);
            string config = Path.Combine(Path.GetDirectoryName(typeof(ResultCache).Assembly.Location), "EngineeringData.config");
            // Renamed, not deleted, so the finally block puts the same file back even when the
            // assertion fails.
            File.Move(config, config + ".away");
            // Nulled before the check and again once the file is back, so neither this check nor
            // later tests keep a value gathered under the other config state.
            identifiers.SetValue(null, null);
            try
            {
                IMaterial empty = new MaterialClass();
                empty.DisplayName = "Empty";
                Assert.Equal(EnumState.OK, ResultCache.GetState(empty).State);
            }
            finally
            {
                File.Move(config + ".away", config);
                identifiers.SetValue(null, null);
            }
        }
    }
}
