// Stand-in of the host's interop type (not in the code base); members written from their callers.
using System.Collections;
using System.Collections.Generic;

namespace Melviren.ComponentSystem
{
    /// <summary>A typed list handed to native objects as its list component.</summary>
    public class ListCpp<T> : IEnumerable<T>
    {
        private readonly VariantColl _component = new VariantColl();

        /// <summary>The list as the native objects take it.</summary>
        public IListCpp Component { get { return _component; } }

        public void Add(T item) { _component.Add(item); }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < _component.Count; i++) yield return (T)_component[i];
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
