using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class GetChangesFromRepositoryInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, bool BackupProject, bool CheckOut)
		{
			var invoker = new Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker();
			invoker.SetBackupProject(BackupProject);
			invoker.SetCheckOut(CheckOut);
			return context.InvokeAsync(Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, bool BackupProject, bool CheckOut)
		{
			var invoker = new Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker();
			invoker.SetBackupProject(BackupProject);
			invoker.SetCheckOut(CheckOut);
			context.InvokeAsync(Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker Create()
		{
			return new Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker();
		}
		public GetChangesFromRepositoryInvoker SetBackupProject(bool BackupProject)
		{
			_args["BackupProject"] = BackupProject;
			return this;
		}
		public GetChangesFromRepositoryInvoker SetCheckOut(bool CheckOut)
		{
			_args["CheckOut"] = CheckOut;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.GetChangesFromRepositoryInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "GetChangesFromRepository";
	}
}
