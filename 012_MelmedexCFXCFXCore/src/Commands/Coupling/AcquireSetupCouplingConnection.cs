namespace Melmedex.CFX.CFXCore.Commands.Coupling
{
    using System;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.CFX.CFXCore.Data;
    using static Melmedex.CFX.CFXCore.CFXCoreAddin;
    using Melmedex.CFX.CFXCore.Utils;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.ProjectSchematic.Commands;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Utilities;
    using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;

    /// <summary>
    /// The AcquireSetupCouplingConnection ensures that only one system coupling system is connected to a given CFX-Pre setup.
    /// </summary>
    [Command(Namespace = "CFX")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "AcquireCouplingConnection")]
    public class AcquireSetupCouplingConnection: CommandHelper
    {
        /// <summary>
        /// The instance of the CFX-Pre setup container type.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The instance of the System Coupling setup container type.
        /// </summary>
        [Parameter]
        public DataContainerReference CouplingServerContainer;
                
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The execution context.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // The solution container is found through the system that owns the setup, so both
            // belong to the same system.
            var sender = StaticHelpers.ProjectHierarchyHelper.GetSystemReferenceFromContainer(context, Container);

            var solutionContainer = StaticHelpers.ProjectHierarchyHelper.GetDataContainerReferenceByContainerType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", context, sender);

            var couplingServerContainer = GetCoupledServerContainerQuery.InvokeAndWait(context, solutionContainer);

            // A coupling server already attached to the solution means a link exists, so a second
            // link is refused before anything is changed.
            if (couplingServerContainer != null)
            {
                 throw new InvalidOperationException(Message.Format(@"The {0} may only be linked to one System Coupling system.", FormatUtilities.FormatComponentDisplayName(Container)));
            }

            // Clears earlier transfer data and participants before the new coupling is created, so
            // the rebuilt participant starts from an empty state rather than mixing with the old
            // link.
            SystemCouplingParticipantHelper.SetSystemCouplingTransferDataObject(context, Container, null);

            SystemCouplingParticipantHelper.RemoveOldCouplingParticipants(context, Container);

            // The coupling is made on the solution container, not the setup, while the participant
            // rebuild below works on the setup container.
            CreateContainerCouplingCommand.InvokeAndWait(context, solutionContainer, CouplingServerContainer);

            // execute the BuildSystemCouplingParticipantCommand to connect the CFX solver to System Coupling

            var ignoreListReference = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, Container, "PersistedSystemCouplingData").TryFirst();

            // The persisted XML lists solver endpoints already coupled; it is passed on so the
            // rebuild skips them.
            var ignoreList = ignoreListReference != null ? StaticHelpers.DataModelHelper.TryBind<PersistedSystemCouplingData>(context, ignoreListReference) : null;

            // exclude solver endpoints already coupled with System Coupling system
            if (ignoreList != null && !string.IsNullOrEmpty(ignoreList.Xml))
            {
                // When the XML is null or empty, no participant is rebuilt at all, so the command
                // ends with the coupling created but no rebuilt participant.
                BuildSystemCouplingParticipantCommand.InvokeAndWait(context, Container, ignoreList.Xml);
            }
        }
        
        /// <summary>
        /// Ensures the validity of the arguments.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void ValidateArguments(IFullContext context)
        {
            // Only a CFX-Pre setup container is accepted; any other type fails here before
            // execution.
            if (context.Project.GetContainerType(this.Container) != "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer")
            {
                throw new ArgumentException(Message.Format(@"The Container parameter must be of type {0}.  It is of type {1}", 
                    "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", context.Project.GetContainerType(this.Container)));
            }
        }
   }
}
