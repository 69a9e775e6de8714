// Stand-in of the structural editor's GUI-driver interop (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds. The menu listener keeps the external listeners by slot and
// answers whether a toolbar or menu entry (by its XPath) is shown, as the editor asks them before drawing one.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Common.Interop.WBGUIDriver
{
    public partial interface IWBMenuListenerExternal
    {
        bool hasVisibilityPredicate(IWBMenuListenerEntry pEntry);
        bool visibilityPredicate(IWBMenuListenerEntry pEntry);
    }

    public partial interface IWBMenuListenerEntry
    {
        string XPath { get; set; }
    }

    public partial interface IWBGUIDriver
    {
        dynamic MenuListener { get; set; }
    }

    public class WBMenuListenerEntry : IWBMenuListenerEntry
    {
        public string XPath { get; set; }
    }

    public class WBMenuListener
    {
        private readonly SortedDictionary<int, IWBMenuListenerExternal> _listeners = new SortedDictionary<int, IWBMenuListenerExternal>();

        public void AddListenerExternal(int slot, IWBMenuListenerExternal listener)
        {
            _listeners[slot] = listener;
        }

        public void RemoveListenerExternal(int slot)
        {
            _listeners.Remove(slot);
        }

        /// <summary>Whether the entry is shown: the first listener (by slot) with a predicate for it decides.</summary>
        public bool IsVisible(string xpath)
        {
            var entry = new WBMenuListenerEntry { XPath = xpath };
            var listener = _listeners.Values.FirstOrDefault(l => l.hasVisibilityPredicate(entry));
            return listener == null || listener.visibilityPredicate(entry);
        }
    }

    public class WBGUIDriver : IWBGUIDriver
    {
        public dynamic MenuListener { get; set; } = new WBMenuListener();
    }
}
