/*
 * Runs a Meshing duplicate as a command. ExecuteCommand records the duplicate type through
 * Addin.StaticHelper, picks one of two duplicate operations by CanDestroySourceData, runs it and
 * then closes the mechanical editor. InvokeAndWait builds the command with a fresh output, runs it
 * synchronously through the context and returns the created container.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// Duplicates a Mesh cell into a new container, or, where the source data may be given up, replaces a
    /// mechanical model by a mesh (Replace With).
    /// </summary>
    [Command("DuplicateModel", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class DuplicateModel : CommandHelper
    {
        [Parameter]
        public string Name;

        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary>
        /// Chooses the path: true records ReplaceWith and runs the model-to-mesh replacement, false
        /// (the default) records DuplicateModel and runs the mesh duplicate.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool CanDestroySourceData;

        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        public override void ExecuteCommand(IFullContext context)
        {
            // A caller may pass no output, so one is made here and the field is never null while
            // the operation, which is given this command, runs.
            if (CreatedContainer == null)
                CreatedContainer = new Output<DataContainerReference>();

            IDuplicateOperation duplicateOperation;
            if (CanDestroySourceData)
            {
                // The duplicate type is recorded before the operation is built and run.
                Addin.StaticHelper.SetDuplicateType(context, DuplicateType.ReplaceWith);
                duplicateOperation = new ReplaceFromMechanicalModelToMesh(this, context);
            }
            else
            {
                Addin.StaticHelper.SetDuplicateType(context, DuplicateType.DuplicateModel);
                duplicateOperation = new DuplicateModelForDuplicateMesh(this, context);
            }

            // The mechanical editor is closed only after Duplicate returns without throwing.
            duplicateOperation.Duplicate();
            duplicateOperation.CloseMechanicalEditor();
        }

        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container,
            Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, bool CanDestroySourceData,
            SystemPropertyDictionary AllSystemProperties)
        {
            var command = new DuplicateModel
            {
                Name = Name,
                Container = Container,
                UpstreamContainerMap = UpstreamContainerMap,
                CanDestroySourceData = CanDestroySourceData,
                AllSystemProperties = AllSystemProperties,
                CreatedContainer = new Output<DataContainerReference>()
            };
            // Wait blocks until the command has run, so the output is read only after it finished.
            context.InvokeAsync(command).Wait();
            return command.CreatedContainer.Get();
        }
    }
}
