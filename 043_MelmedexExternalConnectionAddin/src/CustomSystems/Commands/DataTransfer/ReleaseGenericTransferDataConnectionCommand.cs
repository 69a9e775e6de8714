/*
 * Unregisters a connection from an entity: under a write lock on the entity's container it reads
 * the entity's "Guids" list, drops ConnectionKey from it and stores the list back, so connection
 * lookups against that entity stop matching this key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands.DataTransfer
{
    [Command("ReleaseGenericTransferDataConnection")]
    public class ReleaseGenericTransferDataConnectionCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public System.Guid ConnectionKey;

        #region Implementation of ICommand
        public void Execute(IFullContext context)
        {
            List<Guid> guidInfo;
            using (context.ContainerWriteLock(Entity.Container))
            {
                guidInfo = (List<Guid>)context.Project.GetProperty(Entity, "Guids");
                // List.Remove drops only the first match, so a key stored twice stays registered
                // once.
                if (guidInfo.Contains(ConnectionKey))
                    guidInfo.Remove(ConnectionKey);

                context.Project.SetProperty(Entity, "Guids", guidInfo);
            }
        }
        #endregion
    }
}
