using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.FEModeler.Core.DataModel;
using Melmedex.FEModeler.Core.Queries;

namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// The BringEditorToFrontCommand command will bring the Editor window on top of all other windows on the desktop
    /// </summary>
    [Command("BringEditorToFront", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class BringEditorToFrontCommand : FEMCommand
    {
        /// <summary>
        ///  The container which Editor must be brought to front.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Executes the BringEditorToFrontCommand command.
        /// </summary>
        /// <param name="context">The context for the framework.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            Output<bool> runResult = new Output<bool>();
            // The running state is written into runResult. The two trailing nulls are passed as
            // the query's remaining arguments.
            EditorStatusInvoker.InvokeAndWait(context, Container, runResult, null, null);
            // When the editor is not running, the command logs a message and returns without error
            // instead of throwing.
            if (!runResult.Get())
            {
                Console.WriteLine("FEM: The Editor must be running for the BringEditorToFrontCommand to succeed");
                return;
            }

            // The editor is running at this point, so a missing connection is treated as an
            // inconsistent state and raised as an error.
            EditorConnection editorConn = Addin.GetFEMEditorConnection(context, Container);
            if (editorConn == null)
            {
                throw new InvalidOperationException("The EditorConnection object should exist");
            }

            // The command forwards the request as the named member call on the editor.
            editorConn.CallEditorMember("BringFEToFront");
        }

        /// <summary>
        /// Validate the arguments of the command.
        /// </summary>
        /// <param name="context">The context for the framework.</param>
        public override void ValidateArguments(IFullContext context)
        {
            // Validate the container argument
            string containerType = context.Project.GetContainerType(this.Container);
            // The comparison is ordinal and case-sensitive. Any container type other than an
            // FEModeler setup is rejected.
            if (containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup") == false)
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
