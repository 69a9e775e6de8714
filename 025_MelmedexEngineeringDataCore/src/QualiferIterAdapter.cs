// Missing from the first commit: written from its caller (the MatML writer), which hands a list of qualifiers
// to QualifierCollHelper.CreateQualifierColl(IQualifierIter).
using System.Collections.Generic;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>Iterates a list of qualifiers as an IQualifierIter.</summary>
    public class QualiferIterAdapter : IQualifierIter
    {
        private readonly List<IQualifier> _items;
        private int _position = -1;

        public QualiferIterAdapter(IEnumerable<IQualifier> qualifiers)
        {
            _items = new List<IQualifier>(qualifiers);
        }

        public IQualifier Current
        {
            get { return _items[_position]; }
        }

        public bool MoveNext()
        {
            return ++_position < _items.Count;
        }

        public void Reset()
        {
            _position = -1;
        }
    }
}
