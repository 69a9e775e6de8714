#region Using directives

using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Queries;

#endregion

namespace Melmedex.CFX.CFXCore.Commands
{
  /// <summary>
  /// <para>
  /// Imports CFX Solution data from an existing CFX Results file from a Repository location.
  /// </para>
  /// <para>
  /// The Results file, as well as all files associated with it (such as transient
  /// or multi-configuration files, if they exist), will be copied into the project
  /// as the generated data for the Solution component.
  /// </para>
  /// <para>
  /// This command is intended for use when no Setup has been defined.  If no
  /// data has been provided to an upstream Setup, or to any upstream Geometry
  /// or Mesh components (if they exist), then all of these components will automatically
  /// be deleted from the system as a result of this command.
  /// </para>
  /// </summary>
  [Command(Namespace = FoundationAddin.CommandNamespace, Exposure = ExposureLevel.Hidden)]
  [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "ImportRepositorySolution")]
  public class ImportRepositorySolutionCommand : ICommand
  {

    /// <summary>
    /// Data Container for a CFX Solution component.
    /// </summary>
    [Parameter]
    public DataContainerReference Container;

    /// <summary>
    /// Path of CFX-Solver Results file to be imported.
    /// </summary>
    [Parameter]
    public DataReference File;


    #region ICommand Members
    /// <summary cref="ICommand.Execute" />
    public void Execute(IFullContext context)
    {
      // The cast yields null when the container is not a DataObjectContainer, and the loop below
      // would then throw a NullReferenceException.
      DataObjectContainer container = context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey) as DataObjectContainer;
      CFXSolutionSource cfxSolutionData = null;
      // The first object of the properties type that is a CFXSolutionSource wins; any later ones
      // are ignored.
      foreach (DataObject obj in container.GetDataObjectsByType(CFXCoreAddin.CFXSolutionPropertiesType))
      {
        if (obj is CFXSolutionSource)
        {
          cfxSolutionData = (CFXSolutionSource)obj;
          break;
        }
      }
      if (cfxSolutionData == null)
      {
        throw new Exception("Could not find CFXSolutionSource entity for Component!");
      }
      // Existing outputs are removed before the import, so the imported Results file replaces the
      // generated data rather than adding to it.
      cfxSolutionData.RemoveOutputs(context);
      cfxSolutionData.ImportSolution(context, null, File);
      // The refresh signal is raised under a write lock on the container, and only after the
      // import has finished.
      using (context.ContainerWriteLock(Container))
      {
        container.SignalFilesRefreshed();
      }
    }
    #endregion
  }
}
