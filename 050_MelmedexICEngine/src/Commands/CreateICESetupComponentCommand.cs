/*
 * Creates an ICE setup component: a container is added to the project under the given name, an
 * ICESetupData object is built in it under a write lock, and the container reference is returned.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ICEngine.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ICEngine.Queries;
using Melmedex.ProjectSchematic;


namespace Melmedex.ICEngine.Commands
{
	[Command("CreateICESetupComponent", Namespace = "ICEngine")]
	public class CreateICESetupComponentCommand : ICommand
	{
		[Parameter]
		public String Name;

		[Parameter]
		public Output<DataContainerReference> CreatedContainer;

		public void Execute(IFullContext context)
		{
			var meshContainer = new DataObjectContainer("Melmedex.ICEngine.Addin:ICESetupContainer");
			DataContainerReference containerRef = context.Project.AddContainer(meshContainer, Name, Addin.key);
			using (context.ContainerWriteLock(meshContainer.ContainerReference))
			{
				// No reference to the new object is kept; constructing it with the container is
				// its only use here.
				new ICESetupData("TestMesh", meshContainer);
			}
			// The reference is written only if the caller supplied the output.
			Output.SetIfNotNull(CreatedContainer, containerRef);
		}
	}
}
