// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Sets the icon the schematic shows for a container's cell; the stand-in keeps the icon name.</summary>
    public static partial class SetIconForContainerCommand
    {
        public static readonly Dictionary<DataContainerReference, string> Icons = new Dictionary<DataContainerReference, string>();

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Icon)
        {
            lock (Icons) Icons[Container] = Icon;
        }
    }
}
