/*
 * The Edit operation either brings an already connected, running meshing process to the front, or
 * opens a new session through the open command and then refreshes. Port and process id are read
 * from the container's meshing transfer data object under a read lock. If Addin.ConnectionList has
 * that port and the process is alive, the operation stops after activating its window. Otherwise
 * the values are read again after opening, and the refresh runs last so connection state reflects
 * the new session. The context menu entry is shown only when the single selected container has the
 * add-in's container type.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;



namespace Melmedex.ICEMCFD
{

    [GuiOperation("Edit...", ImageName = "ICEMCFD")]
    [Visibility(Schematic = true, Project = false, DesignPoint = false, Data = false)]
    [ContextMenuEntry(Priority = 1.5f, IsDefault = true)]
    public class EditMesh : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        // This is the action activated by double clicking item in system window.
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            var container = context.View.GetSingleUISelection<DataContainerReference>();
            int port, pid;
            // Reads PID and Port from the first meshing transfer data reference; see
            // GetConnectionValues.
            GetConnectionValues(context.CommandContext, container, out port, out pid);

            Connector mesh;

            IC ic = new IC();
            // Both checks must pass: a connection registered under the port, and a process with
            // that pid answering on that port as judged by IC.ProcessIsRunning.
            if (Addin.ConnectionList.TryGetValue(port, out mesh) && ic.ProcessIsRunning(pid, port))
            {
                // The process handle is only used to bring its window forward and is disposed
                // right after.
                using (System.Diagnostics.Process process = System.Diagnostics.Process.GetProcessById(pid))
                {
                    Melmedex.UI.Application.ActivateWindow(process);
                }

                return;
            }

            // We are here because connection does not exist or process is not running.

            OpenInvoker.InvokeAndWait(context.CommandContext, container);

            // Read again because the open command can leave a different port and pid than those
            // read before.
            GetConnectionValues(context.CommandContext, container, out port, out pid);

            // The indexer throws KeyNotFoundException if no connection was registered under the
            // new port.
            mesh = Addin.ConnectionList[port];

            DataReference dataref;
            using (context.CommandContext.ContainerReadLock(container))
            {
                // First() throws InvalidOperationException if the container holds no data
                // reference of the meshing transfer type.
                dataref = context.CommandContext.Project.GetDataReferencesByType(container, Constants.MeshingTransferType).First();

                var connections = (System.Collections.Generic.Dictionary<DataReference, Guid>)context.CommandContext.Project.GetProperty(dataref, "Connections");

            }
            // This command will update the state in this container of all connections which are up to date.
            RefreshInvoker.InvokeAndWait(context.CommandContext, container, false, null);
        }

        // This defines whether the menu item appears when we right click the mesh object container.
        public void GuiItemCallBack(Melmedex.UI.GuiInformationContext guiInformation)
        {
            // Hidden by default, so a missing selection or another container type keeps it hidden.
            guiInformation.Visible = false;
            var dataContainer = guiInformation.View.GetSingleUISelection<DataContainerReference>();
            if (dataContainer != null && guiInformation.QueryContext.Project.GetContainerType(dataContainer) ==
                Constants.ContainerType)
            {
                guiInformation.Visible = true;
            }
        }


        /// <summary>
        /// Both values come from one read lock, so they reflect the same state; the unboxing casts
        /// require both properties to hold boxed ints.
        /// </summary>
        private void GetConnectionValues(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference container,
                                 out int port,
                                 out int pid)
        {
            DataReference dataRef;
            using (context.ContainerReadLock(container))
            {
                dataRef = context.Project.GetDataReferencesByType(container, Constants.MeshingTransferType).First();

                pid = (int)context.Project.GetProperty(dataRef, "PID");
                port = (int)context.Project.GetProperty(dataRef, "Port");
            }
        }

    }
}
