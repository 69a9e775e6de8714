using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// This is the implementation of the <see cref="DeletingSolutionContainer"/> command.
    /// </summary>
    [Namespace("MultiphysicsCoupling")]
    [Command(Exposure = ExposureLevel.Invisible)]
    public partial class DeletingSolutionContainer : CommandHelper
    {
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The context in which to execute the command.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // A container that has a registered coupling component is handled through that
            // component; otherwise the container's connection data object is prepared instead.
            CouplingComponent component = CouplingComponentsFactory.Instance.GetComponent(Container);

            if (component != null)
            {
                // The component is prepared for deletion before it leaves the factory, while it
                // can still be looked up by container.
                component.PrepareForDelete(context);
                CouplingComponentsFactory.Instance.RemoveComponent(Container);
            }
            else
            {
                // TryFirst takes the first connections object when several exist; the lock and
                // bind below are skipped when none is found.
                DataReference dataReference = context.GetDataReferencesByType(Container, "CouplingConnectionsDataObject").TryFirst();
                // The write lock covers the connections object's own container, which may differ
                // from the container being deleted.
                if (dataReference != null)
                using(context.ContainerWriteLock(dataReference.Container))
                {               
                    CouplingConnectionsDataObject connections = context.Project.TryBind<CouplingConnectionsDataObject>(dataReference);
                    connections.PrepareForContainerDelete();
                }

            }

            // Solution information is cleared last on both paths, so the preparation steps above
            // still see it.
            SolutionInformationModel.RemoveInstance(Container);

        }

        /// <summary>
        /// Validates the arguments of the command.  It ensures that it has the right kind of container.
        /// </summary>
        /// <param name="context">The context in which to validate the arguments.</param>
        public override void ValidateArguments(IFullContext context)
        {
            var containerType = context.Project.GetContainerType(Container);
            // Only solution containers of this add-in are accepted; any other type stops the
            // command before it executes.
            if (containerType != "Melmedex.MultiphysicsCoupling.Core.Addin:Solution")
            {
                throw new ArgumentException(Message.Format("Invalid container type: {0}.  Please use a container of type {1}.",
                    containerType, "Melmedex.MultiphysicsCoupling.Core.Addin:Solution"));
            }
        }
    }
}
