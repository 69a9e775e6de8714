using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class RemoveConnectionInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string Name)
		{
			var invoker = new Melmedex.EKM.Commands.RemoveConnectionInvoker();
			invoker.SetName(Name);
			return context.InvokeAsync(Melmedex.EKM.Commands.RemoveConnectionInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string Name)
		{
			var invoker = new Melmedex.EKM.Commands.RemoveConnectionInvoker();
			invoker.SetName(Name);
			context.InvokeAsync(Melmedex.EKM.Commands.RemoveConnectionInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.RemoveConnectionInvoker Create()
		{
			return new Melmedex.EKM.Commands.RemoveConnectionInvoker();
		}
		public RemoveConnectionInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.RemoveConnectionInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.RemoveConnectionInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "RemoveConnection";
	}
}
