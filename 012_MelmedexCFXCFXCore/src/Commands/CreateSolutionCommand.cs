/*
 * Adds a CFX solution container to the project under the given name and reports its reference
 * through the optional output. While holding a write lock on that container, it builds the
 * solution source from the upstream containers and creates the solve settings, expert properties
 * and update-helper entities. After the lock is released, it fills the source's properties from
 * preferences and populates its providers.
 */
using System.Collections.ObjectModel;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.CFXCore.Data;
using System.Reflection;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.UI;
using Melmedex.Utilities;
namespace Melmedex.CFX.CFXCore.Commands 
{
    /// <summary>
    /// Creates a CFX solver solution.
    /// </summary>
    [Command("CreateSolution", Namespace="CFX", Exposure=ExposureLevel.Advanced)]
    public class CreateSolutionCommand : ICommand
    {
        /// <summary>
        /// The Name of the System to create.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The upstream containers.
        /// </summary>
        [Parameter]
        public ReadOnlyCollection<DataContainerReference> UpstreamContainers;

        /// <summary>
        /// The Created Container or null.
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// Creates a new solution container.
        /// </summary>
        /// <param name="context">The context.</param>
        
        public void Execute ( IFullContext context )
        {

            // The container is built from the CFXCore add-in assembly with a type key string, and
            // it is not part of the project until the next call adds it.
            DataObjectContainer solutionContainer = new CFXDataObjectContainer ( Assembly.GetAssembly (typeof ( CFXCoreAddin ) ), "Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer" );

            string solutionName = Name;

            // The container is added to the project first, and the output, the write lock and the
            // source below all work from its ContainerReference afterwards.
            context.Project.AddContainer(
                solutionContainer,
                solutionName,
                FoundationAddin.ContainerKey
                );
            // CreatedContainer is optional, so a caller that passes no output holder gets nothing
            // reported back.
            if (CreatedContainer != null)
            {
              CreatedContainer.Set(solutionContainer.ContainerReference);
            }

            // Add a solution source on the newly added container.
            CFXSolutionSource solutionSource;
            // The source and the three settings entities are created together while the container
            // is write-locked, and the lock is released when the using block ends.
            using (context.ContainerWriteLock(solutionContainer.ContainerReference))
            {
              // The source name is the solution name with " Source" appended, so "Fluid" gives
              // "Fluid Source", and UpstreamContainers is passed through unchanged.
              solutionSource = new CFXSolutionSource (solutionName + " Source", solutionContainer, context, UpstreamContainers);
              new ComponentSolveSettingsEntityFactory ().Create ("ComponentSolveSettingsForAddin", solutionContainer);

              ExpertProperties.NewExpertProperties(solutionContainer);
              ComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance (solutionContainer);
            }

            // These calls run outside the lock, and preferences are applied to the source before
            // its providers are populated.
            solutionSource.InitPropertiesFromPreferences(context);
            solutionSource.PopulateProviders(context);
        }
    }

    [Command("CreateSolutionDataTransfer", Namespace = "CFX", Exposure = ExposureLevel.Advanced)]
    public class CreateSolutionDataTransferCommand : ICommand
    {
      [Parameter]
      public DataContainerReference Container;

      [Parameter]
      public string TransferComponentName;

      public void Execute(IFullContext context)
    {
    }
  }
}
