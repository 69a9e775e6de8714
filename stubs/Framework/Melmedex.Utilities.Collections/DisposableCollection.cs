// Stand-in of the host framework (see README): disposables disposed together, last added first.
using System;
using System.Collections.Generic;

namespace Melmedex.Utilities.Collections
{
    public partial class DisposableCollection : IDisposable
    {
        private List<IDisposable> items = new List<IDisposable>();

        public void Add(IDisposable item)
        {
            items.Add(item);
        }

        /// <summary>Hands the items over to a new collection; this one is left empty.</summary>
        public DisposableCollection StealContents()
        {
            DisposableCollection result = new DisposableCollection { items = items };
            items = new List<IDisposable>();
            return result;
        }

        public void Dispose()
        {
            for (int i = items.Count - 1; i >= 0; i--)
                items[i]?.Dispose();
            items.Clear();
        }
    }
}
