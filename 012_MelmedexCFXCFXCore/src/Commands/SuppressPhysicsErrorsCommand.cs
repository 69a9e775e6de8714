using System;
using Melmedex.Core.Commands;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// <para>
    ///  Suppresses physics validation errors for the current CFX Setup component.
    /// </para>
    /// <para>
    ///  Normally, a CFX Setup component will not permit an update to proceed while
    ///  validation errors exist in the case.  However, in certain special situations,
    ///  it may be that particular validation errors are tolerable and the case should be solvable.
    /// </para>
    /// <para>
    ///  This command can be used on CFX Setup components to bring the component from
    ///  Attention Required to Up-to-Date, allowing the downstream Solution component
    ///  to be updated.
    /// </para>
    /// </summary>
    [ Command("SuppressPhysicsErrors", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Default, Namespace="CFX")]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "SuppressPhysicsErrors")]
    public class SuppressPhysicsErrorsCommand : ICommand
    {

        /// <summary>
        /// Data Container for the CFX Setup component.
        /// </summary>
        [Parameter(DeprecatedAlias="Setup")]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// Implements the execution.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Resolve the setup object to update
            Melmedex.Core.DataModel.DataObjects.DataObjectContainer setupContainer =
              context.Project.GetContainerObject( this.Container,
                Melmedex.CFX.Foundation.FoundationAddin.ContainerKey ) as Melmedex.Core.DataModel.DataObjects.DataObjectContainer;

            // Stays null unless a matching object is found, which the check below relies on.
            Melmedex.CFX.CFXCore.Data.CFXSetupSource setup = null;

            // If the container lookup does not yield a DataObjectContainer, the cast gives null
            // and this call throws before the explicit check below is reached.
            foreach (Melmedex.Core.DataModel.DataObjects.DataObject data in
              setupContainer.GetDataObjectsByType( "CFXSetupProperties" ))
            {
              // Objects registered under the type name but of another class are skipped; only the
              // first real setup source is used.
              if (data is Melmedex.CFX.CFXCore.Data.CFXSetupSource)
              {
                setup = (Melmedex.CFX.CFXCore.Data.CFXSetupSource) data;
                break;
              }
            }
            // A container with no setup source fails here instead of silently doing nothing.
            if (setup == null)
            {
               throw new Exception("Could not find CFXSetup object for Cell!");
            }

            // Call the suppress physics errors method on the data object itself.
            // We must pass the command context through for this method
            setup.SuppressPhysicsErrors(context);
        }
    }
}
