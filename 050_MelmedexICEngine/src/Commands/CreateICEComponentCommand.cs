/*
 * Creates an ICE component: a new data container is added to the project under the given name, an
 * ICEData object is built inside it, and its scheme file is then added through
 * AddSchemeFileCommand. After that the component's status is queried, and the container is
 * signalled as updated only when that status is Busy. The resulting container reference is
 * returned through the optional output parameter.
 */
using System;
using System.Collections.Generic;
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
	[Command("CreateICEComponent", Namespace = "ICEngine")]
	public class CreateICEComponentCommand : ICommand
	{
		[Parameter]
		public String Name;

		[Parameter]
		public Output<DataContainerReference> CreatedContainer;

		public void Execute(IFullContext context)
		{
			ICEData ice;
			DataObjectContainer container = new DataObjectContainer(Addin.ContainerName);
			// The reference returned here is reused for the status query, the second write lock
			// and the output.
			DataContainerReference containerRef = context.Project.AddContainer(container, Name, Addin.key);
			// ICEData is constructed while the container's write lock is held, and the lock is
			// released before the scheme command runs.
			using (context.ContainerWriteLock(container.ContainerReference))
			{
				ice = new ICEData("TestICE", container);
			}
			// The handler stays attached only across the scheme command and status query; removal
			// works because delegates with the same target and method compare equal.
			ice.PropertiesModified += new PropertiesModifiedHandler(iceObj_PropertiesModified);
			AddSchemeFileCommand.InvokeAndWait(context, ice.SchemeFilePath);
			ComponentState state = GetICEComponentStatusQuery.InvokeAndWait(context, containerRef, null);
			// Only a Busy state leads to SignalUpdated, which is also done under the container's
			// write lock.
			if (state.State == State.Busy)
			{
				using (context.ContainerWriteLock(containerRef))
				{
					container.SignalUpdated();
				}
			}
			ice.PropertiesModified -= new PropertiesModifiedHandler(iceObj_PropertiesModified);
			Output.SetIfNotNull(CreatedContainer, containerRef);
		}

		private void iceObj_PropertiesModified(DataObject obj, string[] propNames, string[] memberPaths, Dictionary<string, Melmedex.Core.DataSpecs.SpecUsage> propChangeUsages, Dictionary<string, Melmedex.Core.DataSpecs.SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified)
		{
			Console.Out.WriteLine("test");
		}

	}
}
