using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class LaunchWebUiInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string ConnectionUrl)
		{
			var invoker = new Melmedex.EKM.Commands.LaunchWebUiInvoker();
			invoker.SetConnectionUrl(ConnectionUrl);
			return context.InvokeAsync(Melmedex.EKM.Commands.LaunchWebUiInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string ConnectionUrl)
		{
			var invoker = new Melmedex.EKM.Commands.LaunchWebUiInvoker();
			invoker.SetConnectionUrl(ConnectionUrl);
			context.InvokeAsync(Melmedex.EKM.Commands.LaunchWebUiInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.LaunchWebUiInvoker Create()
		{
			return new Melmedex.EKM.Commands.LaunchWebUiInvoker();
		}
		public LaunchWebUiInvoker SetConnectionUrl(string ConnectionUrl)
		{
			_args["ConnectionUrl"] = ConnectionUrl;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.LaunchWebUiInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.LaunchWebUiInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "LaunchWebUi";
	}
}
