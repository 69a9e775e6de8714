using Melmedex.Addins.Infrastructure;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.DataTransfer;
using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.Linq;

namespace Melmedex.AQWA.Core.Migration
{
	internal class ExternalDataAqwaOutputMigrator
	{
		internal static void Migrate(PersistenceContext context, CoreAddin addin)
		{
			Version version = new Version(18, 0, 0, 0);
			if (addin.PersistedVersion >= version)
			{
				return;
			}
			ExternalDataAqwaOutputMigrator.CreateExternalDataSolutionOutput(context);
		}

		private static void CreateExternalDataSolutionOutput(PersistenceContext context)
		{
			DataContainerReference[] solutionContainers = context.CommandContext.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaSolution").ToArray<DataContainerReference>();
			for (int i = 0; i < solutionContainers.Length; i++)
			{
				DataContainerReference reference = solutionContainers[i];
				// The container object is fetched before the write lock is taken; only the
				// provider construction runs inside it.
				DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(reference, AQWACommandsStringConstants.MagicKey);
				using (context.CommandContext.ContainerWriteLock(reference))
				{
					new ExternalDataSetupForAqwaTransferProvider("ExternalDataSetupForAqwa", container);
				}
			}
		}
	}
}
