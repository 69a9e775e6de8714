/*
 * Copies a replay file to the container's rpl location under a read lock, then signals the client
 * to replay geometry from it.
 */
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEMCFD
{
    [CommandAttribute("Replay"), DataContainerMethodForJournaling("Melmedex.ICEMCFD.Addin:MeshingContainer", "Replay")]
    public class ReplayCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string File;

        public void Execute(IFullContext context)
        {
            // A null or empty File skips both the copy and the signal.
            if (!string.IsNullOrEmpty(File))
            {
                var ic = new IC();

                string in_file;
                using (context.ContainerReadLock(Container))
                {
                    in_file = ic.File(context, Container, "rpl");
                    // File.Copy without overwrite throws if the target exists, and the signal is
                    // then not sent.
                    System.IO.File.Copy(File, in_file);
                }
                // Signal the client to read the file copied from server.
                ic.Signal(context, Container, IcemcfdSignalFlag.ReplayGeometry);
            }            
        }
    }
}
