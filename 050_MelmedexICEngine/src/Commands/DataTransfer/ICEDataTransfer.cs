/*
 * Two commands remove a connection key from Guid lists stored as properties of a data entity, each
 * under a write lock on the entity's container. The first acts only on "ICEData" entities and
 * edits the list stored under the entity itself in its "Connections" dictionary. The second edits
 * the entity's "Guids" list directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ICEngine.Commands.DataTransfer
{
    [Command("ReleaseICEDataConnection")]
    public class ReleaseICEDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;
        [Parameter]
        public Guid ConnectionKey;
        public void Execute(IFullContext context)
        {
            // Entities of any other type are ignored without error.
            if (Entity.Type == "ICEData")
            {
                Dictionary<DataReference, List<Guid>> tempItems;
                // The dictionary is read, its list edited and stored back under one write lock.
                using (context.ContainerWriteLock(Entity.Container))
                {
                    tempItems = (Dictionary<DataReference, List<Guid>>)context.Project.GetProperty(Entity, "Connections");
                    // If the dictionary has no entry for this entity, nothing is written back.
                    if (tempItems.ContainsKey(Entity))
                    {
                        List<Guid> guids = tempItems[Entity];
                        // Remove drops only the first match, so a duplicated key leaves later
                        // copies in the list.
                        if (guids.Contains(ConnectionKey))
                            guids.Remove(ConnectionKey);
                        tempItems[Entity] = guids;
                        context.Project.SetProperty(Entity, "Connections", tempItems);
                    }
                }
            }
        }
    }
    [Command("ReleaseICESetupDataConnection")]
    public class ReleaseICESetupDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;
        [Parameter]
        public Guid ConnectionKey;
        public void Execute(IFullContext context)
        {
            List<Guid> guids;
            using (context.ContainerWriteLock(Entity.Container))
            {
                guids = (List<Guid>)context.Project.GetProperty(Entity, "Guids");
                if (guids.Contains(ConnectionKey))
                    guids.Remove(ConnectionKey);
                // The list is stored back even when the key was absent.
                context.Project.SetProperty(Entity, "Guids", guids);
            }
        }
    }
}
