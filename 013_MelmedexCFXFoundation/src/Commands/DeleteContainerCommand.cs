using System;
using System.ComponentModel;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

	



namespace Melmedex.CFX.Foundation.Commands
{
	[Command(Exposure=ExposureLevel.Advanced, Namespace="CFX")]
	public  partial class DeleteContainerCommand 
	{

		[Parameter]
		public DataContainerReference Container;

		
		
		/// <summary>
		/// This command can be called immediately before your container will be deleted,
		/// allowing cleanup of resources to take place.
		/// </summary>
		public void Execute(IFullContext context)
		{
			// Stays null unless the scan finds an implementing reference.
			Data.SourceDataObject dataSource = null;
			// The read lock is held only while scanning the container's data; shutdown and
			// deletion preparation run after it is released.
			using (IDisposable readLock = ((IReadLockContainer) (context)).ContainerReadLock(this.Container))
			{
				IEnumerable<DataReference> datarefs = context.Project.GetAllDataReferences(this.Container);
				foreach (DataReference dataRef in datarefs)
				{
					if (context.Project.Implements<Data.SourceDataObject>(dataRef))
					{
						dataSource = context.Project.Bind<Data.SourceDataObject>(dataRef);
						// Only the first source data object found is handled; any others in the
						// container are left alone.
						break;
					}
				}

			}

			// Containers without a source data object need no cleanup, so the command does nothing
			// for them.
			if (dataSource != null)
			{
				//if this is our CDO, then issue a ShutdownSourceDataObject, which will ask it to finish any asynchronous work.
				dataSource.ShutdownSourceDataObject();

				// Normally this will Wind down the system and be hooked up to ContainerParticipant "BeforeContainerDeletedFromDataModel" events
				// however the delete container command that we use: DeleteContainerCommand is marked as ExposureLevel.Advanced and so
				// we relay it here.
				dataSource.PrepareForDeletion(context);
			}
		}
	}
}
