namespace Melmedex.CFX.Foundation.Commands
{
	using System;

	using Melmedex.CFX.CFXCore.Data;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataSpecs;
	using Melmedex.Core.Locale;
	using Melmedex.Utilities;

	/// <summary>
	/// <para>
	/// Instruct the CFX solver to create a backup file at the end of the current iteration.
	/// </para>
	/// </summary>
	[Command("BackupRun", Namespace = "CFX", Exposure = ExposureLevel.Public)]
	[DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "BackupRun")]
	public class BackupRunCommand : ICommand
	{
		/// <summary>
		/// Data Container for a CFX Solution component.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Active run directory for CFX Solver where backup should be performed.
		/// </summary>
		[Parameter(SpecType = typeof(DirectoryPathSpec))]
		public string DirectoryPath;

		/// <summary>Work method to execute the command.</summary>
		public void Execute(IFullContext context)
		{
			// Validate arguments
			if (!System.IO.Directory.Exists(DirectoryPath))
			{
				// The directory is checked before the container is locked, so a bad path fails
				// without touching the project data.
				throw new ApplicationException(Message.Format("Invalid DirectoryPath argument: could not locate directory {0}", DirectoryPath));
			}

			CFXSolutionSource solution = null;

			// Assumes first DataReference is the CFX Solution properties
			using (IDisposable rl = ((IReadLockContainer)context).ContainerReadLock(Container))
			{
				// Only the first data reference of this type is used; when the container has none,
				// the result stays null.
				DataReference dr = context.Project.GetDataReferencesByType(Container, "CFXSolutionProperties").TryFirst();
				if (dr != null)
				{
					// Binding happens inside the read lock so the container cannot change while
					// the solution is resolved.
					solution = context.Project.Bind<CFXSolutionSource>(dr);
				}
			}

			// An empty container and a failed bind both lead here and raise the same error.
			if (solution == null)
			{
				throw new ApplicationException(Message.Format("Invalid Container argument: Could not locate CFX Solution object in Container."));
			}

			// Invoke CFXSolution.BackupRun() method
			solution.BackupRun(context, DirectoryPath);
		}
	} // class
} // namespace
