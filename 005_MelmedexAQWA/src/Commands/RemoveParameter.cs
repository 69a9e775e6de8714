/*
 * Deletes one AQWA parameter, found by ParameterId under Modelref, together with the data object
 * behind it. The command first locates the parameter and resolves the container that holds its
 * data object. That container is either the optional Container argument or one looked up from the
 * object's FolderDSId property. It then unlinks the parameter from the object's Value, deletes the
 * parameter, and removes the data object under a container write lock. ValidateArguments checks
 * only a supplied container; an omitted one is resolved during execution.
 */
using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.DataModel.Parameters;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.ParameterManager.Commands;
using Melmedex.Core.DataModel.DataObjects;
using core_locale = Melmedex.Core.Locale;


namespace Melmedex.AQWA.Commands
{
    [Command(
     "RemoveParameter",
     Namespace = "AQWA",
     Exposure = ExposureLevel.Hidden)]
    public class RemoveParameter : CommandHelper
    {
        [Parameter]
        public string ParameterId;

        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter]
        public DataReference Modelref;

        [Parameter(Default = null, IsOptional = true)]
        public DataContainerReference Container;

        /// <summary>
        /// Action when the ExecuteCommand method is hit
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            
            DynamicParameterObject paramObj = ParameterHelper.FindAQWAParameter(context, ParameterId, Modelref);

            // An unknown ParameterId makes the command a silent no-op.
            if (paramObj == null)
                return;

            DataContainerReference container = Container;
            if (container == null)
            {
                // Without an explicit container, the target is derived from the FolderDSId stored
                // on the parameter's own data object.
                container = CreateParameter.GetContainerForParameter(context,
                                                                     DataModelHelper.GetProperty<string>(context, paramObj.GetDataReference(), "FolderDSId"),
                                                                     Modelref);

                if (container == null)
                {

                    // Returning here happens before any unlinking or deletion, so the parameter is
                    // left fully intact.
                    return;
                }
            }
            var containerObject = context.Project.GetContainerObject(container, AQWACommandsStringConstants.MagicKey) as DataObjectContainer;
            
            // The link to the object's Value property is removed first, then the parameter itself,
            // and only then the data object that carried the link.
            DisassociateParameterCommand.InvokeAndWait(context, paramObj.ParamDataRef, paramObj.GetDataReference(), "Value");

            DeleteParameterCommand.InvokeAndWait(context, paramObj.ParamDataRef);

            // The lock covers only the object deletion and is released by the using block even if
            // the deletion throws.
            using (context.ContainerWriteLock(containerObject.ContainerReference))
            {
                containerObject.DeleteDataObject(paramObj);
            }

        }

        /// <summary>
        /// Check to see if any of the arguments need processing before the command is run
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            // A null Container passes validation and is resolved in ExecuteCommand.
            if (this.Container == null)
                return;

            string containerType = context.Project.GetContainerType(this.Container);
            // Any AQWA core-addin container type passes this prefix test, for example
            // "Melmedex.AQWA.CoreAddin:AqwaModel".
            if (!containerType.StartsWith("Melmedex.AQWA.CoreAddin:Aqwa"))
            {
                throw new InvalidOperationException(core_locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type.", new object[0]));
            }
        }


    }
    
}
