/*
 * Resets a ROM container by unpublishing its published ROM variables, removing every file tied to
 * the container, and then deleting the container's data objects. Published variables are collected
 * under a read lock, and that lock is released before each one is unpublished through a separate
 * command. Files are handled next, and the write lock is taken only for the final data-object
 * cleanup. The static InvokeAndWait is the entry point that runs this command.
 */
namespace Melmedex.DesignXplorer.Commands
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.FileManagement;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.DesignXplorer.Queries;
    using Melmedex.DesignXplorer.DataModel;

    /// <summary>
    /// Reset of a container.
    /// </summary>
    [CommandAttribute("ResetROMComponent", Namespace = "Parameters", Exposure = Core.DataSpecs.ExposureLevel.Developer)]
    public class ResetROMComponentCommand : ICommand
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // Forwards the container unchanged to ResetROMComponentInvoker, which runs the
            // command.
            ResetROMComponentInvoker.InvokeAndWait(context, Container);
        }

        [ParameterAttribute]
        public DataContainerReference Container = null;
        public void Execute(IFullContext context)
        {
            List<DataReference> publishedParameters = new List<DataReference>();
            using (context.ContainerReadLock(this.Container))
            {
                // retrieve parameters that were published
                foreach (DataReference romVariableRef in context.Project.GetDataReferencesByType(this.Container, "ROMVariable"))
                {
                    // The cast requires every ROMVariable to carry a boolean IsPublished value; a
                    // null or non-bool value throws here and stops the reset before anything is
                    // changed.
                    bool isPublished = (bool)context.Project.GetProperty(romVariableRef, "IsPublished");
                    if (isPublished)
                    {
                        publishedParameters.Add(romVariableRef);
                    }
                }
            }
                
            // delete the parameters
            if (publishedParameters.Count > 0)
            {
                // The model is looked up only when at least one variable needs unpublishing, and
                // the same model is reused for every variable.
                DataReference model = GetModelQuery.InvokeAndWait(context, this.Container);
                foreach (DataReference param in publishedParameters)
                {
                    UnpublishParameterCommand.InvokeAndWait(context, model, param);
                }
            }

            // remove files
            DataReferenceSet files = GetFilesForContainerQuery.InvokeAndWait(context, this.Container);
            foreach (DataReference fileRef in files)
            {
                // Each file is unregistered and then disassociated from this container, so no file
                // is left linked to the container.
                UnregisterFileCommand.InvokeAndWait(context, fileRef, true, true);
                DisassociateFileWithContainerCommand.InvokeAndWait(context, fileRef, this.Container);
            }

            // trigger the container destructors
            using (context.ContainerWriteLock(this.Container))
            {
                // delete all the data objects related to the extension
                DataObjectContainer doc = (DataObjectContainer)context.Project.GetContainerObject(this.Container, "DesignXplorer_MagicKey");
                // This runs after the parameters and files are gone. The reset signal follows the
                // deletion so that new outputs are produced.
                doc.DeleteAndDisposeAllDataObjects();
                // force new outputs
                doc.SignalOutputsReset();
            }
        }
    }
}
