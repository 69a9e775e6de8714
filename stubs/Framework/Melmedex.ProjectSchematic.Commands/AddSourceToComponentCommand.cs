// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Makes the source cell's container a source of the target cell.</summary>
    public static partial class AddSourceToComponentCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference sourceComponent, DataReference targetComponent)
        {
            var source = (ComponentEntity)context.Project.GetDataObject(sourceComponent);
            var target = (ComponentEntity)context.Project.GetDataObject(targetComponent);
            string type = context.Project.GetContainerType(source.DataContainer);
            List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> list;
            if (!target.Sources.TryGetValue(type, out list))
                target.Sources[type] = list = new List<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            if (list.Contains(source.DataContainer))
                return;
            list.Add(source.DataContainer);
            Schematic.SignalSourcesChanged(context, target);
        }
    }
}
