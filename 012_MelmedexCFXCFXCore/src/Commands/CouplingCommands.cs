/*
 * Provides two hidden commands for CFX containers. InvalidateCoupledUpdate checks that its
 * container is a CFX solution container and then signals the project that the container was
 * modified. ReleaseSetupCouplingConnection takes a CFX setup container and finds the solution
 * container in the same system. When asked to, it deletes the coupling between that solution
 * container and a given coupling server container. Both commands throw ArgumentException when the
 * container's type string does not match the expected one.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using System;

namespace Melmedex.CFX.CFXCore.Commands
{
    #region Non-Data Commands 

    #region SolutionContainer

    #region Into WB

    /// <summary>
    /// Invalidates coupling mapping data.
    /// <input id="1" type="DataContainerReference">Container</input>
    /// </summary>
    [Command("InvalidateCoupledUpdate", Namespace = "CFXCoreAddin", Exposure = ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "InvalidateCoupledUpdate")]
    public partial class InvalidateCoupledUpdate : ICommand
    {
        /// Data Container for a CFX Solution component.
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// Executes InvalidateCoupledUpdate command.
        /// </summary>
        /// <param name="context">The context used for running the command.</param>
        public void Execute(IFullContext context)
        {
            ValidateArguments(context);
            // The write lock is held only while the modification is signalled, and the using block
            // releases it even if SignalModified throws.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }
        }

        /// <summary>
        /// Checks the Container type.
        /// </summary>
        /// <param name="context">Context in which the command is run.</param>
        private void ValidateArguments(IFullContext context)
        {
            // This is an exact, case-sensitive comparison of the full type string, so any other
            // container type is rejected before any lock is taken.
            if (context.Project.GetContainerType(Container) != "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer")
            {
                throw new ArgumentException(Message.Format("The Container parameter must be of type {0}.  It is of type {1}",
                        "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", context.Project.GetContainerType(Container)));
            }
        }
    }

    #endregion

    #endregion

    #region Setup Commands

    /// <summary>
    /// Releases setup coupling connection.
    /// </summary>
    [Command("ReleaseSetupCouplingConnection", Exposure = ExposureLevel.Hidden, Namespace = "CFX")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "ReleaseCouplingConnection")]
    public partial class ReleaseSetupCouplingConnection : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The setup container, used here only to find the system that owns it.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;
        /// <summary>
        /// The other end of the coupling; it is passed unchanged to the delete call.
        /// </summary>
        [Parameter()]
        public DataContainerReference CouplingServerContainer;
        /// <summary>
        /// When false, ExecuteCommand looks up the containers but changes nothing.
        /// </summary>
        [Parameter()]
        public bool ShouldDeleteCouplingConnection;

        /// <summary>
        /// Executes ReleaseSetupCouplingConnection command.
        /// </summary>
        /// <param name="context">The context used for running the command.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            var systemReference = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectHierarchyHelper.GetSystemReferenceFromContainer(context, Container);
            // The lookup is scoped to the setup container's system, so a solution container in
            // another system is never chosen.
            DataContainerReference solutionDataContainerRef = Melmedex.Addins.Infrastructure.StaticHelpers.ProjectHierarchyHelper.
                GetDataContainerReferenceByContainerType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", context, systemReference);
            // The delete is skipped without error if the flag is false or if the system has no
            // solution container.
            if (ShouldDeleteCouplingConnection && solutionDataContainerRef != null)
            {
                Melmedex.ProjectSchematic.Commands.DeleteContainerCouplingCommand.InvokeAndWait(context, solutionDataContainerRef, CouplingServerContainer);
            }
        }

        /// <inheritdoc />
        public override void ValidateArguments(IFullContext context)
        {
            // The type check is the same as in InvalidateCoupledUpdate, but it expects the setup
            // container type.
            if (context.Project.GetContainerType(Container) != "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer")
            {
                throw new ArgumentException(Message.Format("The Container parameter must be of type {0}.  It is of type {1}",
                        "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", context.Project.GetContainerType(Container)));
            }
        }
    }

    #endregion

    #endregion
}
