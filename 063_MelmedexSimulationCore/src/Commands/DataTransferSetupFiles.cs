/*
 * Registers setup files as data references, links each to the container given at construction and
 * keeps it in the inherited list; the default set is chosen by six extensions.
 */
using Melmedex.Simulation.Core.DataTransfer;
namespace Melmedex.Simulation.Core.Commands
{
    internal class DataTransferSetupFiles : DataTransferFilesBase
    {
        public DataTransferSetupFiles(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
            : base(context, container)
        {
        }

        protected override void RegisterFileReference(string filePath)
        {
            // Registration must come first, since it yields the reference the association call
            // needs.
            var dataReference = Melmedex.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, filePath, null, null);
            Melmedex.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, dataReference, container);
            dataReferences.Add(dataReference);
        }

        public override void GetDefaultRequiredFiles()
        {
            // Extensions are passed without a leading dot.
            GetByExtension("db");
            GetByExtension("rst");
            GetByExtension("emat");
            GetByExtension("esav");
            GetByExtension("mode");
            GetByExtension("full");
        }
    }
}
