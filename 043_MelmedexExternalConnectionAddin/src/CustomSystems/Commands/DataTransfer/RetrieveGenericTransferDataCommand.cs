/*
 * Resolves what a registered connection should receive from an entity: if ConnectionKey is in the
 * entity's "Guids" list, the result is the entity itself, or, for types in the
 * direct-property-access list, the DataReference held in one of its properties; otherwise the
 * output is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ExternalConnectionAddin.CustomSystems.Utilities;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands.DataTransfer
{
    [Command("RetrieveGenericTransferData")]
    public class RetrieveGenericTransferDataCommand : ICommand
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public System.Guid ConnectionKey;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        #region Implementation of ICommand

        public void Execute(IFullContext context)
        {
            List<Guid> guidInfo;
            DataReference Result = null;
            using (context.ContainerReadLock(Entity.Container))
                guidInfo = (List<Guid>)context.Project.GetProperty(Entity, "Guids");

            // An unregistered key leaves Result null, and that null is what gets returned.
            if (guidInfo.Contains(ConnectionKey))
            {
                Result = Entity;
                if (Utilities.Utilities.transferTypeDirectPropertyAccessList.Contains(Result.Type))
                {
                    string propName = "TransferFile";
                    Dictionary<String, String> proptoTypes = Utilities.Utilities.transferTypePropertyMap[Entity.Type];
                    // When the type's map has no "TransferFile" entry, the first entry typed
                    // "DataReference" in dictionary enumeration order is used; if there is none,
                    // propName stays "TransferFile".
                    if (!proptoTypes.ContainsKey(propName))
                    {
                        // Pick the first property whose data type is a DataReference
                        foreach (KeyValuePair<String, String> entry in proptoTypes)
                            if (entry.Value.Equals("DataReference"))
                            {
                                propName = entry.Key;
                                break;
                            }
                    }
                    // Result still equals Entity here, so this reads the property from the entity
                    // and replaces Result with its value.
                    using (context.ContainerReadLock(Result.Container))
                        Result = (DataReference)context.Project.GetProperty(Result, propName);
                }
            }

            Data.Set(Result);
        }

        #endregion
    }
}
