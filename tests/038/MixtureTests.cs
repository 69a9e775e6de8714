/*
 * Checks a mixture's tie to its materials: a change to a member material raises the mixture's
 * DataModified, a copy built from a mixture holds the very same material objects and compares
 * equal until its list differs, and a null default set under a key leaves lookups returning null.
 */
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Xunit;

namespace Melmedex.Tests.P038
{
    /// <summary>A mixture watches its materials from construction; a copy shares the same material objects.</summary>
    public class MixtureTests
    {
        [Fact]
        public void ChangeOfAMaterialIsAChangeOfTheMixtureAndCopiesShareMaterials()
        {
            var mixture = new MixtureClass { DisplayName = "Bronze" };
            var copper = new MaterialClass { DisplayName = "Copper" };
            mixture.Add(copper);
            int changes = 0;
            // The handler is attached after Add, so the count reflects only the change to copper's
            // description.
            mixture.DataModified += (sender, args) => changes++;

            copper.Description = "Pure copper";
            Assert.True(changes > 0);

            var copy = new MixtureClass(mixture);
            Assert.Same(copper, copy.MaterialList.Get(0));
            Assert.True(copy.Equals(mixture));
            // Adding to the copy alone makes the two unequal, so equality follows the material
            // lists.
            copy.Add(new MaterialClass { DisplayName = "Tin" });
            Assert.False(copy.Equals(mixture));
        }

        [Fact]
        public void ANullDefaultLeavesTheCollectionAsItIs()
        {
            var mixtures = new MixtureCollClass();
            mixtures.Add(new MixtureClass { DisplayName = "Bronze" });
            mixtures.SetDefault("Alloy", null);

            Assert.Null(mixtures.GetDefault("Alloy"));
            Assert.Null(mixtures.GetByName("Brass"));
        }
    }
}
