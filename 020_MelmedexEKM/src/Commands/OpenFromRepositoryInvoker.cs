using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class OpenFromRepositoryInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string RepositoryPath, string ProjectPath, bool CheckOut)
		{
			var invoker = new Melmedex.EKM.Commands.OpenFromRepositoryInvoker();
			invoker.SetRepositoryPath(RepositoryPath);
			invoker.SetProjectPath(ProjectPath);
			invoker.SetCheckOut(CheckOut);
			return context.InvokeAsync(Melmedex.EKM.Commands.OpenFromRepositoryInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string RepositoryPath, string ProjectPath, bool CheckOut)
		{
			var invoker = new Melmedex.EKM.Commands.OpenFromRepositoryInvoker();
			invoker.SetRepositoryPath(RepositoryPath);
			invoker.SetProjectPath(ProjectPath);
			invoker.SetCheckOut(CheckOut);
			context.InvokeAsync(Melmedex.EKM.Commands.OpenFromRepositoryInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.OpenFromRepositoryInvoker Create()
		{
			return new Melmedex.EKM.Commands.OpenFromRepositoryInvoker();
		}
		public OpenFromRepositoryInvoker SetRepositoryPath(string RepositoryPath)
		{
			_args["RepositoryPath"] = RepositoryPath;
			return this;
		}
		public OpenFromRepositoryInvoker SetProjectPath(string ProjectPath)
		{
			_args["ProjectPath"] = ProjectPath;
			return this;
		}
		public OpenFromRepositoryInvoker SetCheckOut(bool CheckOut)
		{
			_args["CheckOut"] = CheckOut;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.OpenFromRepositoryInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.OpenFromRepositoryInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "OpenFromRepository";
	}
}
