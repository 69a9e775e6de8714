using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class DownloadFromRepositoryInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string RepositoryPath, string LocalPath, bool CheckOut)
		{
			var invoker = new Melmedex.EKM.Commands.DownloadFromRepositoryInvoker();
			invoker.SetRepositoryPath(RepositoryPath);
			invoker.SetLocalPath(LocalPath);
			invoker.SetCheckOut(CheckOut);
			return context.InvokeAsync(Melmedex.EKM.Commands.DownloadFromRepositoryInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string RepositoryPath, string LocalPath, bool CheckOut)
		{
			var invoker = new Melmedex.EKM.Commands.DownloadFromRepositoryInvoker();
			invoker.SetRepositoryPath(RepositoryPath);
			invoker.SetLocalPath(LocalPath);
			invoker.SetCheckOut(CheckOut);
			context.InvokeAsync(Melmedex.EKM.Commands.DownloadFromRepositoryInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.DownloadFromRepositoryInvoker Create()
		{
			return new Melmedex.EKM.Commands.DownloadFromRepositoryInvoker();
		}
		public DownloadFromRepositoryInvoker SetRepositoryPath(string RepositoryPath)
		{
			_args["RepositoryPath"] = RepositoryPath;
			return this;
		}
		public DownloadFromRepositoryInvoker SetLocalPath(string LocalPath)
		{
			_args["LocalPath"] = LocalPath;
			return this;
		}
		public DownloadFromRepositoryInvoker SetCheckOut(bool CheckOut)
		{
			_args["CheckOut"] = CheckOut;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.DownloadFromRepositoryInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.DownloadFromRepositoryInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "DownloadFromRepository";
	}
}
