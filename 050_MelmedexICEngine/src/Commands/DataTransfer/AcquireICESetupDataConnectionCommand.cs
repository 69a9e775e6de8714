using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.ICEngine.Commands.DataTransfer
{
    /// <summary>
    /// Appends a new key to the entity's "Guids" list on every call, with no DataType check.
    /// </summary>
    [Command]
    [ArgumentList]
    public class AcquireICESetupDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;
        [Parameter]
        public string DataType;
        [Parameter(IsReturnValue = true)]
        public Output<Guid> ConnectionKey;

        public void Execute(IFullContext context)
        {
            List<System.Guid> guids = new List<Guid>();
            System.Guid newGuid = Guid.NewGuid();
            // A null "Guids" property makes the Add below throw. The list is read, extended and
            // stored under one write lock, so concurrent calls keep each other's keys.
            using (context.ContainerWriteLock(Entity.Container))
            {
                guids = (List<Guid>)(context.Project.GetProperty(Entity, "Guids"));
                guids.Add(newGuid);
                context.Project.SetProperty(Entity, "Guids", guids);

            }
            ConnectionKey.Set(newGuid);
        }
    }
}
