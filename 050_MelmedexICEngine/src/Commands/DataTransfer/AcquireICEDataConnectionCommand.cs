/*
 * Issues a new connection key for an entity whose connections are tracked in its "Connections"
 * property, a map from entity to its list of keys. The key is appended to that entity's list and
 * returned through ConnectionKey; nothing is set when DataType is not "ICEData" or the entity has
 * no entry yet.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.ICEngine.Commands.DataTransfer
{
    [Command]
    [ArgumentList]
    public class AcquireICEDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;
        [Parameter]
        public string DataType;
        [Parameter(IsReturnValue = true)]
        public Output<Guid> ConnectionKey;

        public void Execute(IFullContext context)
        {
            if (DataType == "ICEData")
            {
                Dictionary<DataReference, List<Guid>> Connections = new Dictionary<DataReference, List<Guid>>();
                // The map is read, extended and stored under one write lock, so concurrent calls
                // keep each other's keys.
                using (context.ContainerWriteLock(Entity.Container))
                {
                    Connections = (Dictionary<DataReference, List<Guid>>)(context.Project.GetProperty(Entity, "Connections"));
                    if (Connections.ContainsKey(Entity)) // If we have the Key, ie Entity Connected
                    {
                        List<Guid> ConnectionList = Connections[Entity];
                        // NewGuid gives a random key, so each call adds a distinct entry to the
                        // entity's list.
                        Guid newGuid = System.Guid.NewGuid();
                        ConnectionList.Add(newGuid);
                        Connections[Entity] = ConnectionList;
                        // The whole map is written back while the lock is still held, so the
                        // stored property already holds the new key before another caller reads
                        // it.
                        context.Project.SetProperty(Entity, "Connections", Connections);
                        ConnectionKey.Set(newGuid);

                    }
                }
            }
        }
    }
}
