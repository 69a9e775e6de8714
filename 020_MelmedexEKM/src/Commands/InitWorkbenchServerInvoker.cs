using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class InitWorkbenchServerInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var invoker = new Melmedex.EKM.Commands.InitWorkbenchServerInvoker();
			return context.InvokeAsync(Melmedex.EKM.Commands.InitWorkbenchServerInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			var invoker = new Melmedex.EKM.Commands.InitWorkbenchServerInvoker();
			context.InvokeAsync(Melmedex.EKM.Commands.InitWorkbenchServerInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.InitWorkbenchServerInvoker Create()
		{
			return new Melmedex.EKM.Commands.InitWorkbenchServerInvoker();
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "InitWorkbenchServer";
	}
}
