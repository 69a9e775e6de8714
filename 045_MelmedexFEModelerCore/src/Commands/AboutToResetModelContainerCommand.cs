using System;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using MessageBox = Melmedex.UI.Toolkit.MessageBox;


namespace Melmedex.FEModeler.Core.Commands
{
    /// <summary>
    /// This command is exposed only at Debug level and runs before a model container is reset.
    /// </summary>
    [Command("AboutToResetModel", Namespace = "FEModeler", Exposure = ExposureLevel.Debug)]
    public class AboutToResetModelContainerCommand : FEMCommand
    {
        /// <summary>
        /// The container that is scheduled to be resetted.
        /// </summary>
         [Parameter]
         public DataContainerReference Container = null;


         /// <summary>
         ///  This callback verifies a possible running FE Modeler Editor is not in a busy state before initiating a Reset command.
         /// </summary>
         /// <param name="context"> The context through which the command is executed </param>
         public override void ExecuteCommand(IFullContext context)
         {
             // The command passes the Container parameter to the busy check without changing it.
             CheckForEditorBusyness(context, this.Container);
         }

        /// <summary>
        ///  This command validates the input arguments submitted with the command.
        /// </summary>
        /// <param name="context"> The context through which the command is executed </param>
        public override void ValidateArguments(IFullContext context)
        {
            //verify container type matches the expected type
            string containerType = context.Project.GetContainerType(this.Container);
            // The type name must match exactly, because Equals compares ordinally and
            // case-sensitively. Any other container type stops the command before it runs.
            if (!containerType.Equals("Melmedex.FEModeler.Core.Addin:FEMSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

     }
}
