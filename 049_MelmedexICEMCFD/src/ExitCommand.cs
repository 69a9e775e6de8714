/*
 * Closes the meshing session tied to a container. It finds the container's connector, pushes any
 * global properties returned by the parameter retrieval command, then sends an exit command
 * flagged to save or discard. Only when saving does it output parameters, signal with the reply
 * and return that reply.
 */
using System;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.ICEMCFD
{
    [CommandAttribute("Exit"), DataContainerMethodForJournaling("Melmedex.ICEMCFD.Addin:MeshingContainer", "Exit")]
    public class ExitCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, Default = true)]
        public bool Save;

        [Parameter(IsReturnValue = true)]
        public Output<string> ret;

        public void Execute(IFullContext context)
        {
            // The default ret value is an empty string instead of null
            Output.SetIfNotNull(ret, string.Empty);

            Connector connector = Addin.GetConnectionByContainer(context, Container);
            // With no connection nothing is sent, and ret keeps its empty default.
            if (connector == null)
                return;

            string vars = RetrieveParameterCommand.InvokeAndWait(context, Container, string.Empty, 1);
            if (!string.IsNullOrEmpty(vars))
            {
                connector.SendCommand("ic_wb2_update_global_properties " + vars);
            }

            // Save maps to 1 and discard to 2, so with Save left at its default of true this sends
            // ic_wb2_exit_icemcfd 1.
            string output = connector.SendCommand(String.Format ("ic_wb2_exit_icemcfd {0}", Save ? 1 : 2));
            if (Save) // Exit & Save
            {
                var ic = new IC();
                ic.OutputParameters(context, Container);
                ic.Signal(context, Container, output);

                // Set the ret value to whatever is returned from ic_wb2_exit_icem only in save scenario
                Output.SetIfNotNull(ret, output);
            }
        }
    }
}
