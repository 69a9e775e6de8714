// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Interfaces;

namespace Melmedex.UI
{
    public partial class ContextMenuManager
    {
        /// <summary>Adds an entry to a context menu of the session (menu: "Standard", the cells' menu), shown and enabled.</summary>
        public void AddSessionDynamicEntity(string menu, MenuEntityType type, string name, bool singleton, string image, Melmedex.UI.Toolkit.ImageLibrary library, double priority, List<string> location, IGuiOperation operation)
        {
            AddDynamicEntity(type, name, singleton, image, library, (float)priority, location, operation, true, true);
        }
    }
}
