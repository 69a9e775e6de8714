/*
 * Adds a new data object container to the project under the given name, optionally reports its
 * reference, then fills it with meshing, meshing assembly and transfer data objects while holding
 * a write lock on it.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEMCFD {
   [Command("CreateContainer")]
   public partial class CreateContainerCommand : ICommand {
      [Parameter]
      public string Name;

      [Parameter]
      public Output<DataContainerReference> CreatedContainer;

      public void Execute(IFullContext context) {
         DataObjectContainer container = new DataObjectContainer("Melmedex.ICEMCFD.Addin:MeshingContainer");
         DataContainerReference containerRef = context.Project.AddContainer(container, Name, Addin.ContainerKey);
         // The output parameter is optional; when none is supplied, the reference is not reported.
         if(CreatedContainer != null)
            CreatedContainer.Set(containerRef);

         // Each object is only handed the container in its constructor and kept in no local.
         using(context.ContainerWriteLock(container.ContainerReference)) {
            new MeshingDataObject(Constants.MeshingReferenceName, container);
            new MeshingAssemblyDataObject("MeshingAssemblyTransferType", container);
            new TransferData(Constants.MeshingTransferType, container);
         }
      }
   }
}
