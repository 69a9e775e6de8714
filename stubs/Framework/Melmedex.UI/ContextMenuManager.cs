// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.UI
{
    /// <summary>The context menu being shown: entries added while it shows.</summary>
    public partial class ContextMenuManager
    {
        public sealed class Entity
        {
            public MenuEntityType Type;
            public string Name;
            public float Priority;
            public IGuiOperation Operation;
        }

        public ContextMenuManager() { Entities = new List<Entity>(); }

        public List<Entity> Entities { get; private set; }

        /// <summary>An entry of the menu. The host shows every entry added: 048 passes false for `visible` to each entry its
        /// outline's menus offer (its charts and their variables).</summary>
        public void AddDynamicEntity(MenuEntityType type, string name, bool singleton, string image, ImageLibrary library, float priority, IEnumerable<string> location = null, IGuiOperation guiOperation = null, bool visible = true, bool enabled = true)
        {
            Entities.Add(new Entity { Type = type, Name = name, Priority = priority, Operation = guiOperation });
        }

        /// <summary>An entry with a check mark and a tooltip (018's copy-to-DOE entries); the stand-in shows neither.</summary>
        public void AddDynamicEntity(MenuEntityType type, string name, bool singleton, string image, ImageLibrary library, float priority, IEnumerable<string> location, IGuiOperation guiOperation, bool visible, bool isChecked, string toolTip, bool enabled)
        {
            AddDynamicEntity(type, name, singleton, image, library, priority, location, guiOperation, visible, enabled);
        }
    }
}
