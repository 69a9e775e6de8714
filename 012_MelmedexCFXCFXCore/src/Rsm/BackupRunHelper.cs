using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.CFX.CFXCore.Rsm
{
	internal class BackupRunHelper
	{
		/// <summary>
		/// Backup the run in the Sandbox
		/// </summary>
		/// <param name="solverTask">The solver task</param>
		/// <param name="runDirectoryRelativePath">The run directory relative path</param>
		internal static void BackupRunInSandbox(Core.Commands.IFullContext context, SolverTask solverTask, string runDirectoryRelativePath)
		{
			// The tag carries only the path relative to the sandbox, because the sandbox root is
			// known only when the delegate runs.
			BackupRunTag backupRunTag = new BackupRunTag();
			backupRunTag.RunDirectoryRelativePath = runDirectoryRelativePath;
            // A read lock on the task's container is held while the sandbox operation is invoked.
            using (context.ContainerReadLock(solverTask.Container.ContainerReference))
			{
				solverTask.InvokeOperationOnSandbox(BackupRunInSandboxDelegate, backupRunTag, true);
            }
        }

		/// <summary>
		/// BackupRunInSandBoxDelegate
		/// </summary>
		/// <param name="sandboxDirectory">The sandbox directory</param>
		/// <param name="tag">The backup run tag</param>
		private static void BackupRunInSandboxDelegate(string sandboxDirectory, object tag)
		{
			BackupRunTag backupRunTag = (BackupRunTag)tag;
			BackupRunInDirectory( System.IO.Path.Combine(sandboxDirectory, backupRunTag.RunDirectoryRelativePath) );
		}

		/// <summary>
		/// Backup the run in the directory
		/// </summary>
		/// <param name="runDirectory">The run directory</param>
		internal static void BackupRunInDirectory(string runDirectory)
		{
            CUEAppArgList cueAppArgList = new CUEAppArgList();
			runDirectory = System.IO.Path.GetFullPath(runDirectory);
			// The path is wrapped in quotes so a run directory containing spaces stays a single
			// argument.
			cueAppArgList.addArg("\"" + runDirectory + "\"");
			cueAppArgList.addArg("-backup");
			
			CUEAppRunner appRunner = new CUEAppRunner();
            // cfx5control starts from the parent of the run directory, and the call does not wait
            // for it to finish.
            appRunner.Start(cueAppArgList, new CFXAppInfo(System.IO.Path.GetDirectoryName(runDirectory), "cfx5control"));
		}

		/// <summary>
		/// Private BackupRunTag class
		/// </summary>
		private class BackupRunTag
		{
			/// <summary>
			/// Gets or sets the RunDirectoryRelativePath
			/// </summary>
			public string RunDirectoryRelativePath
			{
				get;
				set;
			}
		}
	}
}
