using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer
{
    /// <summary>
    /// Closes a connection AcquireDataConnection opened: its key leaves the entity's Guids, so
    /// RetrieveData no longer hands out the data for it.
    /// </summary>
    [Command("ReleaseDataConnection", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.DeveloperAccess)]
    public class ReleaseDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public object ConnectionKey;

        public void Execute(IFullContext context)
        {
            using (context.ContainerWriteLock(Entity.Container))
            {
                List<Guid> keys = new List<Guid>((List<Guid>)context.Project.GetProperty(Entity, "Guids") ?? new List<Guid>());
                keys.Remove((Guid)ConnectionKey);
                context.Project.SetProperty(Entity, "Guids", keys);
            }
        }
    }
}
