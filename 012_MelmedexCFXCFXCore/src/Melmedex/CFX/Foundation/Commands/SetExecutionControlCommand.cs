using System;
using System.Collections.Generic;

namespace Melmedex.CFX.Foundation.Commands
{
    /// <summary>
    /// <para>
    ///  Sets the CFX-Solver settings (in the form of Execution Control CCL) for a 
    ///  Solution component.
    /// </para>
    /// <para>
    ///  These settings will form the basis of a run definition for the Solution component.
    ///  However, certain settings, such as the Solver Input File, are always overridden
    ///  during Update.  Other settings, such as all Initialization settings, can be overridden
    ///  by the Solution component's Initialization Option property as well by as the presence of 
    ///  initialization data provided by other components on the project schematic.
    /// </para>
    /// <para>
    ///  The CCL argument must specify valid Execution Control CCL.
    /// </para>
    /// </summary>
    [Melmedex.Core.Commands.CommandAttribute("SetExecutionControl", Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Default )]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "SetExecutionControl")]
    public class SetExecutionControlCommand : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// Data Container for a CFX Solution component.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        /// <summary>
        /// CFX Command Language defining Execution Control for the CFX-Solver.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public System.String CCL;

        /// <summary>
        /// Main execute method
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Find a data source
            Melmedex.CFX.CFXCore.Data.CFXSolutionSource dataSource = null;
            // The read lock covers only the search and bind; it is released before the settings
            // are saved, so saving does not run under this lock.
            using( context.ContainerReadLock( this.Container ) ) {
                IEnumerable<Melmedex.Core.DataModel.DataReference> references = context.Project.GetAllDataReferences( this.Container );
                foreach (Melmedex.Core.DataModel.DataReference dataReference in references)
                {
                    // Only the first reference that implements the solution source type is used;
                    // any later matches in the same container are ignored.
                    if ( context.Project.Implements<Melmedex.CFX.CFXCore.Data.CFXSolutionSource>( dataReference ) )
                    {
                        dataSource = context.Project.Bind<Melmedex.CFX.CFXCore.Data.CFXSolutionSource>( dataReference );
                        break;
                    }
                }
            }
            // A container with no solution source, including an empty one, ends here with an
            // exception, so nothing is saved.
            if( dataSource == null )
            {
                // The message goes through the locale formatter, so it must stay a plain format
                // string.
                throw new ApplicationException( Melmedex.Core.Locale.Message.Format( "Invalid Container argument: Could not locate CFX Solution object in Container." ) );
            }
            // Hand off to a helper function inside the data source
            dataSource.SaveExecutionControl( context, this.CCL );
        }
    }
}
