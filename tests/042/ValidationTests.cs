/*
 * Validates materials with ResultCache under the rules in EngineeringData.config. The rules tested
 * are a zero strain-life parameter in an example library, damage initiation options that need
 * another property, the Hashin-only rule under continuum damage mechanics, and positive
 * definiteness of an anisotropic elasticity matrix. Helpers build materials one table at a time;
 * StartEngineeringData and AddTable also serve the state and test query tests. Validate starts a
 * fresh session and wraps the material in its container before asking.
 */
using System.IO;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Validation;
using Melviren.TabularData;
using Xunit;

namespace Melmedex.Tests.P042
{
    /// <summary>Materials validated with the rules listed in EngineeringData.config, as the add-in's state check asks.</summary>
    [Collection("EngineeringData session")]
    public class ValidationTests
    {
        /// <summary>A session with the EngineeringData add-in; each material is wrapped in its container as the add-in does.</summary>
        internal static DataObjectContainer StartEngineeringData()
        {
            // Replaces the current session, so every call starts from a project with no containers
            // and the add-in loaded once into it.
            Session.Current = new Session();
            AddinManager.LoadAddinObject(new Melmedex.EngineeringData.DataModel.Addin());
            var container = new DataObjectContainer("EngineeringData");
            Session.Current.Project.AddContainer(container, "EngineeringData", "test");
            return container;
        }

        /// <summary>
        /// The property and its one data table both get the type name; the table also gets the
        /// behavior, empty unless given.
        /// </summary>
        internal static IVariableTable AddTable(IMaterial material, string type, string behavior = "")
        {
            IMaterialProperty property = material.MaterialProperties.AddNew();
            property.TypeName = type;
            IVariableTable table = property.MaterialPropertyDatas.AddNew();
            table.TypeName = type;
            table.Behavior = behavior;
            return table;
        }

        internal static void AddQualifier(IQualifierColl qualifiers, string name, string qualification)
        {
            IQualifier qualifier = qualifiers.AddNew();
            qualifier.Name = name;
            qualifier.Qualification = qualification;
        }

        /// <summary>
        /// Because a session starts per call, only the one table is checked, and the remedy output
        /// is ignored.
        /// </summary>
        private static bool Validate(IMaterial material, IVariableTable table, out string message)
        {
            new MaterialDataObject(material, StartEngineeringData());
            IFixValidation fix;
            return ResultCache.GetValidation(table, material, out message, out fix);
        }

        [Fact]
        public void LibraryMaterialWithAZeroStrainLifeParameterIsInvalid()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            // CodeBase is a URI, so it is turned into a local path before the example library is
            // located relative to the test binaries; the copy keeps the example file untouched.
            string testDirectory = Path.GetDirectoryName(new System.Uri(typeof(ValidationTests).Assembly.CodeBase).LocalPath);
            File.Copy(Path.Combine(testDirectory, "../../../examples/EngineeringData/data/Validation_Library.xml"), path);
            // The session starts before the read so the data objects made below belong to this
            // container.
            DataObjectContainer container = StartEngineeringData();
            IMaterialColl materials = P037.MatMLLibraryTests.ReadThroughDiskProvider(path);
            string message;
            IFixValidation fix;
            foreach (IMaterial material in materials)
                new MaterialDataObject(material, container);

            // This overload checks a whole material, not one table.
            Assert.True(ResultCache.GetValidation(materials.GetByName("Test Steel"), out message, out fix));
            Assert.False(ResultCache.GetValidation(materials.GetByName("Bad Steel"), out message, out fix));
            Assert.Equal("The value(s) for Strain-Life Parameters must not be 0.", message);
        }

        /// <summary>
        /// One-row criteria table whose Tensile Fiber Failure Mode variable carries the given
        /// Failure Criteria Option as a qualifier; the datum 1 just fills the row.
        /// </summary>
        private static IMaterial DamageMaterial(string option, out IVariableTable criteria)
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = "Composite";
            criteria = AddTable(material, "Damage Initiation Criteria");
            IDataVariable fiber = criteria.Variables.AddNew("Tensile Fiber Failure Mode", true);
            AddQualifier(fiber.QualifierColl, "Failure Criteria Option", option);
            criteria.AddRows(1);
            fiber.SetDatum(0, 1, "");
            return material;
        }

        [Fact]
        public void DamageCriterionNeedsThePropertyItsOptionReads()
        {
            IVariableTable criteria;
            string message;
            Assert.False(Validate(DamageMaterial("Maximum Stress", out criteria), criteria, out message));
            // Maximum Stress with no Stress Limits table fails.
            Assert.StartsWith("The option Maximum Stress can only be used in conjunction with Stress Limits", message);

            IMaterial withLimits = DamageMaterial("Puck", out criteria);
            // Puck passes once a Puck Constants table exists.
            AddTable(withLimits, "Puck Constants");
            Assert.True(Validate(withLimits, criteria, out message), message);
        }

        [Fact]
        public void ContinuumDamageMechanicsAllowsOnlyHashin()
        {
            IVariableTable criteria;
            string message;
            IMaterial material = DamageMaterial("Puck", out criteria);
            AddTable(material, "Puck Constants");
            // A Damage Evolution Law table whose Active Table is Continuum Damage Mechanics makes
            // Puck fail even though its own Puck Constants are present.
            AddQualifier(AddTable(material, "Damage Evolution Law").QualifierColl, "Active Table", "Continuum Damage Mechanics");
            Assert.False(Validate(material, criteria, out message));
            Assert.StartsWith("Only Hashin initial damage criteria are allowed", message);

            IMaterial hashin = DamageMaterial("Hashin", out criteria);
            // Hashin passes with no extra table.
            AddQualifier(AddTable(hashin, "Damage Evolution Law").QualifierColl, "Active Table", "Continuum Damage Mechanics");
            Assert.True(Validate(hashin, criteria, out message), message);
        }

        /// <summary>Anisotropic elasticity with the lower triangle of D in columns D[*,1]..D[*,6].</summary>
        private static IMaterial Anisotropic(double d22, out IVariableTable table)
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = "Crystal";
            table = AddTable(material, "Elasticity", "Anisotropic");
            table.AddRows(6);
            // Column c holds D[*,c]; row r gets 2e11 on the diagonal (r = c-1), d22 there instead
            // in column 2, 1e10 below the diagonal and 0 above it. Column 2, rows 0..5, reads 0,
            // d22, 1e10, 1e10, 1e10, 1e10.
            for (int column = 1; column <= 6; column++)
            {
                IDataVariable variable = table.Variables.AddNew("D[*," + column + "]", true, "Stress");
                variable.Unit = "Pa";
                for (uint row = 0; row < 6; row++)
                    variable.SetDatum(row, row == column - 1 ? (column == 2 ? d22 : 2e11) : (row > column - 1 ? 1e10 : 0), "Pa");
            }
            return material;
        }

        [Fact]
        public void AnisotropicElasticityMustBePositiveDefinite()
        {
            IVariableTable table;
            string message;
            Assert.True(Validate(Anisotropic(2e11, out table), table, out message), message);
            // A diagonal of -1e9 at D[2,2] rules out positive definiteness, and the message names
            // that entry.
            Assert.False(Validate(Anisotropic(-1e9, out table), table, out message));
            Assert.Contains("D[2,2]", message);

            // Positive pivots all along, but D[3,1] outweighs D[1,1] and D[3,3] together.
            IMaterial crystal = Anisotropic(2e11, out table);
            // Row index 2 of column 1 is D[3,1]; the 2x2 minor of rows and columns 1 and 3 becomes
            // 2e11 * 2e11 - 5e11 * 5e11 = 4e22 - 2.5e23, below zero.
            table.GetVariableByType("D[*,1]").SetDatum(2, 5e11, "Pa");
            Assert.False(Validate(crystal, table, out message));
            Assert.Contains("D[3,3]", message);
        }
    }
}
