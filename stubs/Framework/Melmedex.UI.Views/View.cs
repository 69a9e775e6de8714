// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.UI.Views
{
    /// <summary>A view of the project: what the user has selected in it.</summary>
    public partial class View
    {
        public View() { Selected = new List<object>(); }

        public List<object> Selected { get; private set; }

        public Selection<T> GetSelection<T>() { return new Selection<T>(Selected.OfType<T>()); }

        /// <summary>The one selected item of the type; null where there is none or several.</summary>
        public T GetSingleUISelection<T>() where T : class
        {
            List<T> items = Selected.OfType<T>().ToList();
            return items.Count == 1 ? items[0] : null;
        }
    }
}
