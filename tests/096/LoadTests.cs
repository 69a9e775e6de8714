using System.Linq;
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
    }
}
