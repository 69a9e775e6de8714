using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Material;
using Xunit;

namespace Melmedex.Tests.P034
{
    /// <summary>The in-memory library: unique names, look-up by name, transfer id or glossary, similar materials.</summary>
    public class LibraryTests
    {
        [Fact]
        public void AddsMaterialsUnderUniqueNamesAndFindsThemAgain()
        {
            using (var library = new Library())
            {
                IMaterial first = new MaterialClass { DisplayName = "Steel" };
                IMaterial second = new MaterialClass { DisplayName = "Steel" };
                library.AddUniqueMaterial(first);
                string secondName = library.AddUniqueMaterial(second);

                Assert.NotEqual("Steel", secondName);
                Assert.Same(first, library.GetMaterialByName("Steel"));
                Assert.Same(second, library.GetMaterialByName(secondName));
                Assert.Same(second, library.GetMaterialByName(second.DataTransferID));
                Assert.Null(library.GetMaterialByName("Copper"));
                // A similar material has the same data under the same name stem.
                Assert.Same(first, library.GetSimilarMaterial(new MaterialClass { DisplayName = "Steel" }));
                Assert.Null(library.GetSimilarMaterial(new MaterialClass { DisplayName = "Copper" }));
            }
        }
    }
}
