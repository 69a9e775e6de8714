/*
 * Equality comparer for MaterialPropertyKey that matches type name, definition method and behavior
 * with case-sensitive string tests and ignores qualifiers entirely.
 */
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Utilities
{
    public class MaterialPropertyKeyComparerNoQualifiers : IEqualityComparer<MaterialPropertyKey>
    {
        public bool Equals(MaterialPropertyKey x, MaterialPropertyKey y)
        {
            if (x.TypeName != y.TypeName)
            {
                return false;
            }
            if (x.DefinitionMethod != y.DefinitionMethod)
            {
                return false;
            }
            if (x.Behavior != y.Behavior)
            {
                return false;
            }
            return true;
        }

        public int GetHashCode(MaterialPropertyKey obj)
        {
            // Hashes the same "T:M:B::" string as MaterialPropertyKeyComparer but without the
            // qualifier sum, so keys that differ only in qualifiers hash alike.
            return 31 * (obj.TypeName +
                        MaterialPropertyKey.SEP_FLAG + obj.DefinitionMethod +
                        MaterialPropertyKey.SEP_FLAG + obj.Behavior +
                        MaterialPropertyKey.SEP_FLAG + MaterialPropertyKey.SEP_FLAG).GetHashCode();
        }
    }
}
