using Melmedex.ACT.Core.Application.UI;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// A toolbar entry that creates a user object; it is enabled while the active object may
    /// take one.
    /// </summary>
    public class ToolbarFactoryEntry
    {
        public ToolbarFactoryEntry(IApplicationEntry entry, string objectName)
        {
            Entry = entry;
            ObjectName = objectName;
        }

        public IApplicationEntry Entry { get; private set; }

        public string ObjectName { get; private set; }
    }
}
