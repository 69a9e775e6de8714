using System.Linq;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;
using Xunit;

namespace Melmedex.Tests.P096
{
    public class LoadTests
    {
        [Fact]
        public void ARigidBodyForceInsertedInTheAnalysisListsItsComponentsThroughItsController()
        {
            using (var model = new LSDynaModel())
            {
                SimLoad load = model.Application.AddLoad(model.Extension, "Rigid Body Force", model.Analysis);

                // The analysis holds the editor's user load, which the deck writer reads by its name.
                IUserLoad userLoad = model.Analysis.LoadObjects.Single();
                Assert.Equal("Rigid Body Force", userLoad.Name);
                var component = (SimProperty)load.Properties.GetByName("Component");
                component.OnActivateProperty(true, 0, 0, 0, 0);
                Assert.Equal(new[] { "X Component", "Y Component", "Z Component" }, component.Options.Take(3));
            }
        }
    
        [Fact]
        public void ADynamicRelaxationIsNotOfferedWithoutASolverLicence()
        {
            using (var model = new LSDynaModel())
            {
                // The editor asks the object's canadd (the extension's script, over 096's hook) with the analysis: the
                // analysis (of the extension's solver) has none yet, but the licence server's stand-in refuses the solver licence.
                Assert.Equal("LSDYNA@LSDYNA", model.Analysis.SolverName);
                SimDataDefinition definition = model.Extension.SimulationDataManager.ObjectDefinitions.Single(d => d.Name == "DynamicRelaxation");
                var canAdd = new CanAdd(model.Application);
                canAdd.Initialize(model.Extension.ScriptScope, definition.CallbackNameCanAdd, model.Extension.ScriptEngine.Operations);
                Assert.True(canAdd.IsValid);
                Assert.False(canAdd.Invoke(model.Analysis, definition.Name));
                Assert.False(canAdd.IsInvokeException);
            }
        }
    }
}
