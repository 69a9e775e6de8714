using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
  /// <summary>
  /// Restart FileSystemMonitor services of SelectableField context objects found in the current DX project.
  /// </summary>
  [Command("RestartAllRomBuilderFsm",
          Namespace = "Parameters",
          Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
  public partial class RestartAllRomBuilderFileSystemMonitorCommand :
    ICommand
  {
    /// <summary>Runs the command as its invoker does (callers name the command).</summary>
    public static void InvokeAndWait(IProtectedContext context)
    {
        RestartAllRomBuilderFsmInvoker.InvokeAndWait(context);
    }

    public void Execute(IFullContext context)
    {
        // Only containers of the DOE type are visited; an empty project does nothing.
        var DoeContainers = context.Project.GetContainersByType( "Melmedex.DesignXplorer.Commands.Addin:DOE" );

        foreach( var Containerref in DoeContainers ) 
        {
            // A container object that is not a ModelContainer gives null and the next line throws.
            var modelContainer = (context.Project.GetContainerObject(Containerref, "DesignXplorer_MagicKey")) as ModelContainer;
            // Every data object returned here is cast to SelectableFieldContextDataObject below,
            // so a mismatched type throws.
            var PropertyiesCollection = modelContainer.GetDataObjectsByType( "SelectableFieldContext" );
            foreach( var properties in PropertyiesCollection ) 
            { 
                // Restart service
                ( (SelectableFieldContextDataObject)properties ).RestartInfoFileListener( context );
            }
        }
    }
  }
}
