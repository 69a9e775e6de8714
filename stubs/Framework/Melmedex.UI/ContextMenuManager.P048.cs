// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    public partial class ContextMenuManager
    {
        /// <summary>Adds an entry under the menu path given as any sequence of names.</summary>
        public void AddDynamicEntity(MenuEntityType type, string name, bool singleton, string image, ImageLibrary library, float priority, IEnumerable<string> location, IGuiOperation operation, bool visible, bool enabled)
        {
            AddDynamicEntity(type, name, singleton, image, library, priority, location == null ? null : location.ToList(), operation, visible, enabled);
        }
    }
}
