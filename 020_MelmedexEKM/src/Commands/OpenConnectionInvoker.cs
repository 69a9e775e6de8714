using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class OpenConnectionInvoker
	{
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string Name)
		{
			var invoker = new Melmedex.EKM.Commands.OpenConnectionInvoker();
			invoker.SetName(Name);
			return context.InvokeAsync(Melmedex.EKM.Commands.OpenConnectionInvoker.Name, invoker._args);
		}
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string Name)
		{
			var invoker = new Melmedex.EKM.Commands.OpenConnectionInvoker();
			invoker.SetName(Name);
			context.InvokeAsync(Melmedex.EKM.Commands.OpenConnectionInvoker.Name, invoker._args).Wait();
		}
		public static Melmedex.EKM.Commands.OpenConnectionInvoker Create()
		{
			return new Melmedex.EKM.Commands.OpenConnectionInvoker();
		}
		public OpenConnectionInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.OpenConnectionInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.OpenConnectionInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "OpenConnection";
	}
}
