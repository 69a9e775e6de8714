using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class UnregisterSessionInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			var invoker = new Melmedex.EKM.Commands.UnregisterSessionInvoker();
			return context.InvokeAsync(Melmedex.EKM.Commands.UnregisterSessionInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			var invoker = new Melmedex.EKM.Commands.UnregisterSessionInvoker();
			context.InvokeAsync(Melmedex.EKM.Commands.UnregisterSessionInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.UnregisterSessionInvoker Create()
		{
			return new Melmedex.EKM.Commands.UnregisterSessionInvoker();
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "UnregisterSession";
	}
}
