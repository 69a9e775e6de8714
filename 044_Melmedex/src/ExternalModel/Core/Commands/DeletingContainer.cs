/*
 * Removes data objects from an ExternalModelSetup container. ValidateArguments first confirms the
 * container is non-null and of that type. ExecuteCommand then takes the first ExternalModelData
 * reference and the first ExternalModelOutput reference in the container, binds each one, and
 * deletes it through IDeletable. Only one object of each type is removed, and any further objects
 * of the same type stay in the container.
 */
using System;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.ExternalModel.Core.Commands
{
    [Command("DeletingContainer", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Development, Namespace = "ExternalModel")]
    public class DeletingContainer : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            DataReference externalModelDataReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalModelData"));
            ExternalModelData externalModelData = context.Project.Bind<ExternalModelData>(externalModelDataReference);
            // The data object is deleted before the output is looked up, so it is removed even
            // when the container holds no ExternalModelOutput.
            DeleteData(externalModelData);

            DataReference externalModelOutputReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ExternalModelOutput"));
            // A container without an output object ends the command here, and this is not treated
            // as an error.
            if (externalModelOutputReference == null)
                return;
            ExternalModelOutput externalLoad = context.Project.Bind<ExternalModelOutput>(externalModelOutputReference);
            DeleteData(externalLoad);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new System.ArgumentException("Container cannot be null.");
            }
            // The comparison below is exact and case-sensitive, so any other type string, even one
            // that differs only in case, raises InvalidOperationException.
            string type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        private static void DeleteData(DataObject dataObject)
        {
            // Null objects and objects that do not implement IDeletable are skipped, so DeleteData
            // itself raises no error for them.
            if (dataObject != null && dataObject is IDeletable)
            {
                IDeletable deletable = dataObject as IDeletable;
                deletable.Delete();
            }
        }

    }
}
