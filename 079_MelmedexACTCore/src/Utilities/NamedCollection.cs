/*
 * Read-only view over a list of named items that adds lookup by name and a list of all names.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Core.Utilities
{
    [Published]
    public class NamedCollection<T> : ReadOnlyCollection<T>, INamedCollection<T> where T : INamed
    {
        public NamedCollection(IList<T> list) : base(list)
        {
        }

        [Published]
        public T this[string name]
        {
            // Scans in order for an exact, case-sensitive match, so duplicate names resolve to the
            // earliest item; returns default(T) when none matches.
            get { return this.FirstOrDefault(o => o.Name==name); }
        }
        ReadOnlyCollection<string> _names;
        [Published]
        public ReadOnlyCollection<string> Names
        {
            get
            {
                // Built once on first access and cached, so later changes to the wrapped list do
                // not appear in Names.
                if (_names == null)
                {
                    _names = this.Select(item => item.Name).ToList().AsReadOnly();
                }

                return _names;
            }
        }
    }
}
