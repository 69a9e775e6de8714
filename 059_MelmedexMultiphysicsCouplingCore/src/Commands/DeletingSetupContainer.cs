using System;
using Melmedex.Core.DataModel;
using System.Collections.Concurrent;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// This is the implementation of the DeletingSetupContainer command.
    /// </summary>
    [Command("DeletingSetupContainer",
             Namespace = "MultiphysicsCoupling",
             Exposure = Melmedex.Core.DataSpecs.ExposureLevel.InternalUse)]
    public partial class DeletingSetupContainer : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// This is the implementation of the IPC Command "DeletingSetupContainer".
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // check if the container was already activated
            // meaning that a grid has been created...
            CouplingComponent couplingComponent = CouplingComponentsFactory.Instance.GetComponent(this.Container);

            // A null component means the setup was never activated, so there is nothing
            // component-specific to clean up.
            if (couplingComponent != null)
            {
                // perform component specific cleanup
                couplingComponent.PrepareForDelete(context);

                // remove coupling component
                CouplingComponentsFactory.Instance.RemoveComponent(this.Container);
            }
            else
            {
                // if not activated, still need to remove the cached SystemConnectionDataList
                // because it could be a created data object 

                // can be there only one
                DataReference couplingConnectionsDataObjectDataReference =
                 ProjectSchematicHelper.GetDataReferencesByType(context, this.Container, "CouplingConnectionsDataObject").TryFirst();

                // lock the container for write
                if (couplingConnectionsDataObjectDataReference != null)
                using (context.ContainerWriteLock(couplingConnectionsDataObjectDataReference.Container))
                {
                    // get the data entity
                    CouplingConnectionsDataObject couplingConnectionsDataObject =
                        context.Project.TryBind<CouplingConnectionsDataObject>(couplingConnectionsDataObjectDataReference);

                    // A reference found above binds, so the bound object is not checked for null.
                    couplingConnectionsDataObject.PrepareForContainerDelete();
                }
                // remove the coupling component only when the
                // container has been disposed
            }
        }

        /// <summary>
        /// This is the implementation to validate the arguments for the command "DeletingSetupContainer".
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            // Only Setup containers are accepted, so the factory lookup and the connections object
            // search run against a setup.
            string actualType = context.Project.GetContainerType(this.Container);
            if (actualType != "Melmedex.MultiphysicsCoupling.Core.Addin:Setup")
            {
                throw new ArgumentException(
                    Message.Format("Invalid container type: {0}.  Please use a container of type {1}.", actualType,
                                   "Melmedex.MultiphysicsCoupling.Core.Addin:Setup"));
            }
            // Reaching here means the type matched; the message in the exception above names both
            // the actual and the expected type.
            return;
        }
    }
}
