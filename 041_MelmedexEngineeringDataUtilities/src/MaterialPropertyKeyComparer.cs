/*
 * Supplies an equality comparer for MaterialPropertyKey in hashed collections; it compares the
 * three names with case sensitivity and the qualifier collections in parsed form. The hash adds a
 * hash of the joined names to a sum of per-qualifier hashes built from each qualifier's name,
 * qualification and options.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Utilities
{
    public class MaterialPropertyKeyComparer : IEqualityComparer<MaterialPropertyKey>
    {
        public bool Equals(MaterialPropertyKey x, MaterialPropertyKey y)
        {
            // Unlike MaterialPropertyKey.Equals, these string tests are case-sensitive, so
            // "Density" and "density" differ here.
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
            if (x.QualifierColl == null)
            {
                return (y.QualifierColl == null);
            }

            // Qualifiers are compared through Equals2 on the parsed collections, not as strings.
            return ((QualifierCollHelper.CreateQualifierColl(x.QualifierColl) as QualifierCollClass).Equals2(QualifierCollHelper.CreateQualifierColl(y.QualifierColl)));
        }

        public int GetHashCode(MaterialPropertyKey obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // The name string ends with two separators, as in "T:M:B::". Its hash times 31 is
            // added to the qualifier sum, which wraps on overflow unless checked arithmetic is
            // enabled.
            return 31 * (obj.TypeName +
                        MaterialPropertyKey.SEP_FLAG + obj.DefinitionMethod +
                        MaterialPropertyKey.SEP_FLAG + obj.Behavior +
                        MaterialPropertyKey.SEP_FLAG + MaterialPropertyKey.SEP_FLAG).GetHashCode()
                        + GetQualifierCollHash(obj.QualifierColl);
        }

        private int GetQualifierCollHash(string qualifierColl)
        {
            int ret = 0;

            if (string.IsNullOrEmpty(qualifierColl))
            {
                return ret;
            }

            IQualifierColl qc = QualifierCollHelper.CreateQualifierColl(qualifierColl);

            // Because the per-qualifier hashes are summed, the result does not depend on qualifier
            // order.
            foreach (IQualifier iq in qc)
            {
                // Qualifiers named "Localized Name" add nothing to the hash.
                if (iq.Name == "Localized Name")
                {
                    continue;
                }

                StringBuilder sb = new StringBuilder();

                sb.Append(Util.Separator.EncodeString(iq.Name));
                sb.Append("::");

                int tmp;
                // A qualification that parses as an integer, or is the literal "int", is left out,
                // so qualifier N with value 5 or 7 hashes as "N::" either way.
                if (!int.TryParse(iq.Qualification, out tmp) && iq.Qualification != "int")
                {
                    sb.Append(Util.Separator.EncodeString(iq.Qualification));
                }

                string str = iq.QualificationOptions.ToString();
                if (!string.IsNullOrEmpty(str))
                {
                    sb.Append("::");
                    sb.Append(str);
                }

                ret += sb.ToString().GetHashCode();
            }

            return ret;
        }

    }
}
