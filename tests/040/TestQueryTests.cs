/*
 * Loads the test queries add-in into a session that has the Engineering Data add-in. It then asks
 * the GetActiveMaterials command for the materials of an Engineering Data container in which one
 * of two materials is suppressed. The answer comes back through an Output argument as data
 * references, which the project binds back to materials to read their names.
 */
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Framework;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Xunit;
using Setup = Melmedex.Tests.P042.ValidationTests;

namespace Melmedex.Tests.P040
{
    /// <summary>The test queries add-in, loaded by the host, answering on an Engineering Data container.</summary>
    [Collection("EngineeringData session")]
    public class TestQueryTests
    {
        [Fact]
        public void ActiveMaterialsLeaveSuppressedOnesOut()
        {
            Setup.StartEngineeringData();
            AddinManager.LoadAddinObject(new Melmedex.EngineeringData.TestQueries.Addin());
            var container = new EDContainer("EngineeringData");
            // The reference returned here is what the command receives as EngDataContainer.
            DataContainerReference reference = Session.Current.Project.AddContainer(container, "EngineeringData", "test");
            foreach (string name in new[] { "Steel", "Copper" })
            {
                IMaterial material = container.Library.NewMaterial();
                material.DisplayName = name;
                container.Library.AddUniqueMaterial(material);
            }
            // Every library material gets a data object; Suppressed is set on that object, not on
            // the material.
            foreach (IMaterial material in container.Library.Materials)
                new MaterialDataObject(material, container);
            container.GetDataObjectsByType<MaterialDataObject>().Find(m => m.DisplayName == "Copper").Suppressed = true;

            var active = new Output<DataReferenceSet>();
            IFullContext context = Session.Current.CommandManager.RootContext;
            // The command runs asynchronously; Wait blocks until it has filled active.
            context.InvokeAsync("GetActiveMaterials", new ArgumentDictionary { { "EngDataContainer", reference }, { "Materials", active } }).Wait();

            // Exactly one reference comes back: Copper, being suppressed, is left out.
            DataReference steel = Assert.Single(active.Get());
            Assert.Equal("Steel", context.Project.TryBind<IMaterial>(steel).DisplayName);
        }
    }
}
