// Missing from the first commit: written from its callers (SetExtraMetaData, the MatML reader).
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Material
{
    public partial class MaterialPropertyClass
    {
        /// <summary>Makes a copy of the given qualifiers this property's active qualifiers.</summary>
        public void SetActiveQualifierColl(IQualifierColl qualifiers)
        {
            QualifierColl.RemoveAll();
            if (qualifiers == null)
                return;
            IQualifierIter iter = qualifiers.Iterator;
            while (iter.MoveNext())
                (QualifierColl as QualifierCollClass).Add(new QualifierClass(iter.Current));
        }
    }
}
