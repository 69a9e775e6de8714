using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Data;
using Melmedex.CFX.CFXCore;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// <para>
    /// Imports CFX Solution data from an existing CFX Results file.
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
    [CommandAttribute("ImportSolution", Namespace = "CFX", Exposure = ExposureLevel.None)]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "Import")]
    public class ImportSolutionCommand : ICommand
    {
        /// <summary>
        /// Assumes Container resolves to a DataObjectContainer; if the lookup or the cast gives
        /// null, the loop below throws before any output is removed.
        /// </summary>
        public void  Execute(IFullContext context)
        {
            // Find the solution source in this container.
            DataObjectContainer solutionContainer = context.Project.GetContainerObject(Container,
                FoundationAddin.ContainerKey) as DataObjectContainer;

            // Only the first CFXSolutionProperties object that is a CFXSolutionSource is used; any
            // later ones are ignored.
            CFXSolutionSource solutionSource = null;
            foreach (DataObject obj in solutionContainer.GetDataObjectsByType("CFXSolutionProperties"))
            {
                if (obj is CFXSolutionSource)
                {
                    solutionSource = obj as CFXSolutionSource;
                    break;
                }
            }

            // A container without a solution source is an error here rather than a silent no-op,
            // so nothing is imported.
            if (solutionSource == null)
                throw new Exception("Could not find CFXSolutionSource entity for Component!");

            // Previous outputs are cleared before the import so files from the old solution are
            // not kept alongside the imported Results file and its associated files.
            solutionSource.RemoveOutputs(context);
            solutionSource.ImportSolution(context, FilePath, null);
            
        }

        #region Arguments

        /// <summary>
        /// Data Container for a CFX Solution component.
        /// </summary>
        [Parameter(DeprecatedAlias = "Solution")]
        public DataContainerReference Container;

        /// <summary>
        /// Path of CFX-Solver Results file to be imported.
        /// </summary>
        [Parameter(DeprecatedAlias = "File", SpecType = typeof(FilePathSpec))]
        public string FilePath;

        #endregion Arguments
    }
}
