using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ACT.WorkBench.Schematic.Commands.DataTransfer
{
    /// <summary>
    /// Opens a connection to a transfer entity's data: a new key is added to the entity's Guids,
    /// which RetrieveData checks before it hands out the data.
    /// </summary>
    [Command("AcquireDataConnection", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.DeveloperAccess)]
    public class AcquireDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter(IsOptional = true)]
        public string DataType;

        [Parameter(IsReturnValue = true)]
        public Output<Guid> ConnectionKey;

        public void Execute(IFullContext context)
        {
            Guid key = Guid.NewGuid();
            using (context.ContainerWriteLock(Entity.Container))
            {
                List<Guid> keys = (List<Guid>)context.Project.GetProperty(Entity, "Guids") ?? new List<Guid>();
                keys = new List<Guid>(keys) { key };
                context.Project.SetProperty(Entity, "Guids", keys);
            }
            ConnectionKey.Set(key);
        }
    }
}
