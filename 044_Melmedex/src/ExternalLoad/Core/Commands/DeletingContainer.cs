/*
 * Deletes the external-load data held in one container. ValidateArguments accepts only a non-null
 * container whose type string is exactly the ExternalLoadSetup addin type. ExecuteCommand binds
 * the ExternalLoadData and, when present, the ExternalDataOutput, ExternalDataTraceOutput and
 * ExternalDataCdbOutput objects, and passes each to DeleteData, which removes only those that
 * implement IDeletable.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.ExternalLoad.Core.Commands
{
    [Command("DeletingContainer", Namespace = "ExternalLoad", Exposure = ExposureLevel.Exposed)]
    public partial class DeletingContainer : CommandHelper
    {
        /// <summary>
        /// The container whose data objects are looked up by type name and deleted.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        public override void ExecuteCommand(IFullContext context)
        {
            // Only the first reference of each type is used, so further objects of the same type
            // in the container stay in place.
            DataReference dr = context.GetDataReferencesByType(Container, @"ExternalLoadData").TryFirst();
            ExternalLoadData extLoad = context.Project.Bind<ExternalLoadData>(dr);

            DeleteData(extLoad);

            // Each output type is optional; its delete is skipped when the container holds no
            // reference of that type.
            DataReference dataInput = context.GetDataReferencesByType(Container, @"ExternalDataOutput").TryFirst();
            if (dataInput != null)
            {
                ExternalDataOutput extData = context.Project.Bind<ExternalDataOutput>(dataInput);
                DeleteData(extData);
            }


            DataReference dataTraceInput = context.GetDataReferencesByType(Container, @"ExternalDataTraceOutput").TryFirst();
            if (dataTraceInput != null)
            {
                ExternalDataTraceOutput extTraceData = context.Project.Bind<ExternalDataTraceOutput>(dataTraceInput);
                DeleteData(extTraceData);
            }

            DataReference ExternalDataCdbOutputReference = context.GetDataReferencesByType(Container, @"ExternalDataCdbOutput").TryFirst();
            if (ExternalDataCdbOutputReference != null)
            {
                ExternalDataCdbOutput extCdbData = context.Project.Bind<ExternalDataCdbOutput>(ExternalDataCdbOutputReference);
                DeleteData(extCdbData);   
            }
     
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }
            string containerType = context.Project.GetContainerType(Container);
            // The match is exact and ordinal, so a type string that differs only in case is
            // rejected.
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
        /// <summary>
        /// Returns quietly on a null object, so callers can pass bind results without checking
        /// them, and does nothing for objects that are not IDeletable.
        /// </summary>
        private static void DeleteData(DataObject dataObject)
        {
            if (dataObject == null) return;
            IDeletable extDeletable = dataObject as IDeletable;
            if (extDeletable != null)
            {
                extDeletable.Delete();
            }
        }
    }

}
