using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    ///  Writes the system coupling input file at the specified path.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "ExportSCIFile")]
    [Command("ExportSCIFile", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Beginner)]
    public class ExportSCIFile : CommandHelper
    {
        /// <summary>
        /// Setup container
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// Fully qualified path of the SCI File.
        /// </summary>
        [Parameter()]
        public string Path;

        /// <inheritdoc/>
        public override void ExecuteCommand(IFullContext context)
        {
            State state = Addin.GetComponentState(Container);
            // Only the default component state runs the export; any other state fails without
            // writing a file.
            if (state != default(State))
                throw new InvalidOperationException($"The setup component is in state '{state}' and cannot export the file.");
            DataObjectContainer setupContainer = context.Project.GetContainerObject(Container, SCConstants.MagicKey) as DataObjectContainer;
            SCIWriter writer = new SCIWriter(setupContainer);

            try
            {
                var xDocument = writer.WriteSystemCouplingInputFile();
                xDocument.Save(Path);
            }
            catch (Exception e)
            {
                // Wraps any failure from building or saving the document, keeping the original as
                // the inner exception, so the user sees its message.
                var exception = new UserReadableFailureException(e.Message, e);
                // The user gets only the message, with no stack trace.
                exception.SetIncludeCallStack(false);
                throw exception;
            }
        }

        /// <inheritdoc/>
        public override void ValidateArguments(IFullContext context)
        {
            // Rejects a missing container before execution, since the export needs the setup
            // container to build the file.
            if (Container == null)
                throw new ArgumentException($"{nameof(Container)} cannot be null.");
        }
    }
}
