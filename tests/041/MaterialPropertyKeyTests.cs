/*
 * Checks MaterialPropertyKey: which part the no-qualifiers comparer passes over, that text not in
 * key form is rejected, and that equality and hashing ignore the letter case of the type name.
 */
using System;
using Melmedex.EngineeringData.Utilities;
using Xunit;

namespace Melmedex.Tests.P041
{
    /// <summary>Property keys: their text form and how they are compared.</summary>
    public class MaterialPropertyKeyTests
    {
        [Fact]
        public void ComparerWithoutQualifiersIgnoresOnlyQualifiers()
        {
            var comparer = new MaterialPropertyKeyComparerNoQualifiers();
            var plain = new MaterialPropertyKey("Density", "", "", null);
            // Only the fourth argument differs, and this comparer ignores it.
            Assert.True(comparer.Equals(plain, new MaterialPropertyKey("Density", "", "", "Field Variable::Temperature")));
            // Here the third argument differs, and that still makes the keys unequal.
            Assert.False(comparer.Equals(plain, new MaterialPropertyKey("Density", "", "Isotropic", null)));
            Assert.True(plain.HasTypeNameOnly);
            // Assert.Throws checks for exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => new MaterialPropertyKey("not a key"));
        }

        [Fact]
        public void KeysEqualButForCaseAreFoundInAHashSet()
        {
            var keys = new System.Collections.Generic.HashSet<MaterialPropertyKey> { new MaterialPropertyKey("Density", "", "", null) };
            // The upper-case key is found, so hash codes and equality agree across letter case.
            Assert.Contains(new MaterialPropertyKey("DENSITY", "", "", null), keys);
        }
    }
}
