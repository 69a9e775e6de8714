/*
 * Checks that a curve-fit implementation registered with the curve-fit manager can be found again
 * from a material property table, and that it reports the test data it needs. It also checks that
 * a curve fit created by command is recorded on the registry found for that table. Both tests
 * build a material with one hyperelastic table whose definition method and Definition qualifier
 * carry the same text. They wrap the material in a data object, take the table's data reference
 * and then ask the manager by that reference.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.WelreTor;
using Melviren.ComponentSystem;
using Melmedex.EngineeringData.Commands.CurveFitting;
using Melmedex.Tests.Host;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P022
{
    /// <summary>The curve-fit adapter registered with the curve-fit manager, asked as 035's responders ask it.</summary>
    [Collection("EngineeringData session")]
    public class CurveFitTests
    {
        [Fact]
        public void OgdenFitsAgainstTheHyperelasticTestDataWithFixableSeeds()
        {
            IMaterial material = new MaterialClass();
            material.DisplayName = "Rubber";
            IVariableTable ogden = Setup.AddTable(material, "Ogden");
            ogden.DefinitionMethod = "1st Order";
            Setup.AddQualifier(ogden.QualifierColl, "Definition", "1st Order");
            // The data object is built only for what its constructor does. The result is not kept,
            // and the table reference below is taken after it.
            new MaterialDataObject(material, Setup.StartEngineeringData());
            DataReference table = Addin.GetPropertyDataDataReference(ogden);
            // The registry's model and definition strings match the table type and definition set
            // above.
            CurveFitManager.Instance.Register(new CurveFitRegistry("Ogden", "1st Order", new MelvirenCurveFitImpl()));

            ICurveFit curveFit = CurveFitManager.Instance.GetRegisteredCurveFitter(table).Option.CurveFit;
            IListCpp dependencies, types, definitions;
            bool canFixSeeds;
            // The parent relation passed here is the property that owns the table.
            Assert.True(curveFit.CanFitData(Session.Current.CommandManager.RootContext, Addin.GetParentRelation(table), table,
                out dependencies, out types, out definitions, out canFixSeeds));

            // Only the first four dependencies are compared, in this order, and any further
            // entries go unchecked.
            Assert.Equal(new object[] { "Uniaxial Test Data", "Biaxial Test Data", "Shear Test Data", "Volumetric Test Data" },
                new[] { dependencies[0], dependencies[1], dependencies[2], dependencies[3] });
            Assert.Equal("1st Order", definitions[0]);
            Assert.True(canFixSeeds);
        }

        [Fact]
        public void TheStartRegistersTheAdapterSoThatACurveFitMadeThereReachesIt()
        {
            HostRun.Start(System.IO.TextWriter.Null);
            var container = new DataObjectContainer("EngineeringData");
            Session.Current.Project.AddContainer(container, "EngineeringData", "test");
            IMaterial material = new MaterialClass();
            IVariableTable mooney = Setup.AddTable(material, "Mooney-Rivlin");
            mooney.DefinitionMethod = "5 Parameter";
            Setup.AddQualifier(mooney.QualifierColl, "Definition", "5 Parameter");
            new MaterialDataObject(material, container);
            DataReference table = Addin.GetPropertyDataDataReference(mooney);

            DataReference curveFit = CreateCurveFitting.InvokeAndWait(Session.Current.CommandManager.RootContext, table, "Mooney-Rivlin", "5 Parameter");

            // Nothing is registered in this test, so the registry found here comes from the start
            // or from the command.
            CurveFitRegistry registry = CurveFitManager.Instance.GetRegisteredCurveFitter(table);
            Assert.IsType<MelvirenCurveFitImpl>(registry.Option.CurveFit);
            // The fit reference the command returned must be the one the registry now holds.
            Assert.Equal(curveFit, registry.CurveFittedDataReference);
        }
    }
}
