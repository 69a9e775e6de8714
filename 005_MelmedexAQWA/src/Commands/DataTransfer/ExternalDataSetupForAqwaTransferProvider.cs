/*
 * Provides a data transfer provider that can be copied into another data object container. Copying
 * creates a same-named provider in the target container and, when the current transfer object
 * binds to an external data output in the current project, copies that output into the container
 * and attaches it to the new provider.
 */
#region Using Directives

using System;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;

#endregion

namespace Melmedex.AQWA.Commands.DataTransfer
{
    [Melmedex.Core.DataSpecs.DataEntity("ExternalDataSetupForAqwa", Usage = SpecUsage.Serializable, Exposure = ExposureLevel.Public)]
    public sealed class ExternalDataSetupForAqwaTransferProvider : DataTransferProvider, ICopyableToContainer
    {

        public const string Type = "ExternalDataSetupForAqwa";

        public ExternalDataSetupForAqwaTransferProvider(string name) : base(name)
        {
        }

        public ExternalDataSetupForAqwaTransferProvider(string name, DataObjectContainer container): base(name, container)
        {
        }

        Melmedex.Core.DataModel.DataReference ICopyableToContainer.CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            ExternalDataSetupForAqwaTransferProvider newProvider = new ExternalDataSetupForAqwaTransferProvider(this.Name, container);

            if (this.TransferDataObject != null)
            {
                // The transfer object is resolved through the current execution context's project;
                // if it does not bind as an ExternalDataOutput, the new provider keeps no transfer
                // object at all.
                ExternalDataOutput edOutput = ((IExecutionContext)CurrentContext.AsQueryContext).Project.TryBind<ExternalDataOutput>(this.TransferDataObject);
                if (edOutput != null)
                {
                    newProvider.TransferDataObject = edOutput.CopyToContainer(container, copyArgs);
                }
            }

            // Callers get a reference to the new provider, not the provider itself.
            return newProvider.GetDataReference();
        }
    }
}
