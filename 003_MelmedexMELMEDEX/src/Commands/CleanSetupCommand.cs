/*
 * Resets a MAPDL setup's working directory to its inputs. It first refuses to run while a live
 * Mechanical APDL connection is attached to the setup. It then works out which files to keep,
 * backs up the container and deletes every other file in the system's add-in directory. Finally it
 * signals the container as modified. GetFilesToKeep builds the keep list from the setup's input
 * and reference file data objects plus a few fixed script names.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.DataModel;
using System.IO;

namespace Melmedex.MELMEDEX.Commands
{
    [Command("CleanSetup", Namespace = "MAPDL", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Interface)]
	public partial class CleanSetupCommand : ICommand
	{
		private DataContainerReference container;	

		[Parameter(IsOptional = true)]
		public DataContainerReference Container { get { return container; } set { container = value; } }

		public void Execute(IFullContext context)
		{

			var setupDataRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
			SetupDataObject setup;
			// The setup is bound and its connection checked while the container read lock is held.
			using (context.ContainerReadLock(setupDataRef.Container))
			{
				setup = context.Project.Bind<SetupDataObject>(setupDataRef);
				Connection conn = Connection.GetConnection(setup.ConnectionGuid);

				// Throwing here stops the command before any backup or deletion, so the directory
				// stays as it is while the session is alive.
				if (conn != null && conn.IsAlive())
				{
					throw new ApplicationBusyException(Message.Format("Please close Mechanical APDL to continue."));
				}
			}

			String uniqueDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
			var dirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueDirName, "MELMEDEX"); 
			var files= Directory.GetFiles(dirPath);
			Array.Sort(files);
				
			// Passing true keeps transfer data files as well. The same list drives both the backup
			// and the delete loop below.
			var filesToKeep = GetFilesToKeep(context, Container, true);
			ContainerHelpers.Backup(context, Container, true, filesToKeep);
			foreach (var fileName in Directory.GetFiles(dirPath))
			{
				// Entries are compared by bare file name with List.Contains, which is
				// case-sensitive. For example, a listed "params_pre.inp" keeps a file at any path
				// ending in params_pre.inp, but not one named PARAMS_PRE.INP.
				if (!filesToKeep.Contains(Path.GetFileName(fileName)))
				{
					File.Delete(fileName);
				}
			}
			// The modification is signalled under a write lock, and only after the files are gone.
			using ( context.ContainerWriteLock(Container))
			{
				context.Project.SignalModified(Container);
			}
		}

		/// <summary>
		/// Names come from every interface a file reference binds to, so one reference can add the
		/// same name more than once. That is harmless, because callers only test membership.
		/// </summary>
		internal static List<string> GetFilesToKeep(IFullContext context, DataContainerReference container, bool includeTransferFiles)
		{
			var setupDataRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", container);
			var setup = context.TryBind<SetupDataObject>(setupDataRef);
			var filesToKeep = new List<string>();

			foreach (var dataReference in setup.InputFiles)
			{
				// With includeTransferFiles false, any reference that binds as a
				// DataTransferDataObject is skipped completely, so none of its file names are
				// kept.
				if (!includeTransferFiles && context.TryBind<Core.DataTransfer.DataTransferDataObject>(dataReference) != null)
					continue;

				IMelmedexInputFile inputFile = context.TryBind<IMelmedexInputFile>(dataReference);
				if (null != inputFile)
				{
					filesToKeep.Add(inputFile.FileName);
				}

				IMelmedexFiles inputFiles = context.TryBind<IMelmedexFiles>(dataReference);
				if (null != inputFiles)
				{
					filesToKeep.AddRange(inputFiles.FileNames);
				}

				IMelmedexInputFiles inputInputFiles = context.TryBind<IMelmedexInputFiles>(dataReference);
				if (null != inputInputFiles)
				{
					filesToKeep.AddRange(inputInputFiles.FileNames);
				}
			}
			foreach (var dataReference in setup.ReferenceFiles)
			{
				if (!includeTransferFiles && context.TryBind<Core.DataTransfer.DataTransferDataObject>(dataReference) != null)
					continue;

				IMelmedexReferenceFile inputFile = context.TryBind<IMelmedexReferenceFile>(dataReference);
				if (null != inputFile)
				{
					filesToKeep.Add(inputFile.FileName);
				}

				IMelmedexFiles inputFiles = context.TryBind<IMelmedexFiles>(dataReference);
				if (null != inputFiles)
				{
					filesToKeep.AddRange(inputFiles.FileNames);
				}
			}
			// These four script names are always kept, whatever the setup's own file lists
			// contain.
			filesToKeep.Add("write_verify_update.inp");
			filesToKeep.Add("workbench_main.inp");
			filesToKeep.Add("params_post.inp");
			filesToKeep.Add("params_pre.inp");
			return filesToKeep;
		}
	}
	
}
