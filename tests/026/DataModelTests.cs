/*
 * Wraps materials as data objects in an engineering data container and checks them through the
 * project's property access. The checks cover reading and setting the display name, the parent
 * chain from table to property to material, and the rule that names stay unique within one
 * container.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P026
{
    /// <summary>Materials exposed to the project as data objects: properties read and written by name, references kept.</summary>
    [Collection("EngineeringData session")]
    public class DataModelTests
    {
        /// <summary>
        /// Each wrapped material gets one Isotropic elasticity table, returned through the out
        /// parameter so tests can take its reference.
        /// </summary>
        private static MaterialDataObject Wrap(string name, DataObjectContainer container, out IVariableTable elasticity)
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = name;
            elasticity = Setup.AddTable(material, "Elasticity", "Isotropic");
            return new MaterialDataObject(material, container);
        }

        [Fact]
        public void MaterialIsReadAndRenamedThroughTheProject()
        {
            DataObjectContainer container = Setup.StartEngineeringData();
            IVariableTable elasticity;
            MaterialDataObject steel = Wrap("Steel", container, out elasticity);
            DataReference reference = steel.GetDataReference();
            var project = Session.Current.Project;

            Assert.Equal("Steel", project.GetProperty(reference, "DisplayName"));
            project.SetProperty(reference, "DisplayName", "Stainless Steel");
            // Setting the name through the project reaches the adapted material itself.
            Assert.Equal("Stainless Steel", steel.AdaptedObject.DisplayName);

            // The property's table is a child of the property, the property a child of the material.
            DataReference table = Addin.GetPropertyDataDataReference(elasticity);
            DataReference property = Addin.GetParentRelation(table);
            Assert.Equal(reference, Addin.GetParentRelation(property));
            // The material's property collection holds exactly this one property.
            Assert.Equal(new[] { property }, (DataReferenceSet)project.GetProperty(reference, "MaterialPropertyColl"));
        }

        [Fact]
        public void MaterialNamesStayUniqueInTheirContainer()
        {
            DataObjectContainer container = Setup.StartEngineeringData();
            IVariableTable elasticity;
            Wrap("Steel", container, out elasticity);
            MaterialDataObject copper = Wrap("Copper", container, out elasticity);
            var project = Session.Current.Project;

            // Renaming to a name another material in the container already holds throws Exception,
            // matched by exact type. An empty name raises nothing and leaves the old name in
            // place.
            Assert.Throws<Exception>(() => project.SetProperty(copper.GetDataReference(), "DisplayName", "Steel"));
            project.SetProperty(copper.GetDataReference(), "DisplayName", "");
            Assert.Equal("Copper", copper.AdaptedObject.DisplayName);
        }
    }
}
