/*
 * Deletes the mesh elements of a meshing container, through its live connection when one exists
 * and otherwise through Batch, then calls Signal with 1 on either path.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEMCFD
{
    [CommandAttribute("Clean")]
    [DataContainerMethodForJournalingAttribute("Melmedex.ICEMCFD.Addin:MeshingContainer", "Clean")]
    public class CleanCommand : Melmedex.Core.Commands.ICommand
    {
        [ParameterAttribute]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            var icemcfdConnector = Addin.GetConnectionByContainer(context, Container);

            var iceProj = new IC();

            if (icemcfdConnector != null)
            {
                // The connected path sends only the delete; the save to the global file name
                // appears in the batch script alone.
                icemcfdConnector.SendCommand("ic_delete_elements");
            }
            else
            {
                using(context.ContainerReadLock(Container))
                {
                    iceProj.Batch(context, Container, "ic_delete_elements; ic_save_unstruct [ic_get_global file_name domain]");
                }
            }
            iceProj.Signal(context, Container, 1);
        }
    }
}
