/*
 * Creates a new CFX system for a solver file chosen by path and then imports that file into it.
 * The system is named after the file, built from the CFX results template, and the returned
 * component reference is bound so that its data container can receive the file. Both steps run
 * synchronously through their invokers, and the import is skipped when no component comes back.
 */
#region Using directives

using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Data;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Commands;

#endregion

namespace Melmedex.CFX.CFXCore.Commands
{
  [Command(Namespace = FoundationAddin.CommandNamespace)]
  public class ImportSolutionFileToNewSystemCommand : ICommand
  {
    [Parameter(SpecType = typeof(FilePathSpec))]
    public string FilePath;

    #region ICommand Members

    /// <summary cref="ICommand.Execute">
    /// ImportSolutionFileToNewSystemCommand will create a CFX System and import the
    /// data from a CFX Solver state file into the system.
    /// </summary>
    /// <param name="context">Command Context</param>
    public void Execute(IFullContext context)
    {
      // The system takes the file's base name, so "C:\runs\pipe.res" yields a system named "pipe".
      string systemName = Path.GetFileNameWithoutExtension(FilePath);
      DataReference componentRef = CreateSystemForImportInvoker.InvokeAndWait(context,
                                                                              "CFX",
                                                                              systemName,
                                                                              FoundationAddin.CFXResultsTemplate);
      // A null reference means no component was returned by system creation, and the command ends
      // without importing anything.
      if (componentRef == null)
        return;
      ComponentEntity component = context.Project.Bind<ComponentEntity>(componentRef);
      // The bound component's DataContainer is the import target, and the same FilePath used for
      // naming is passed on as the file to import.
      ImportSolutionInvoker.InvokeAndWait(context, component.DataContainer, FilePath);
    }

    #endregion
  }
}
