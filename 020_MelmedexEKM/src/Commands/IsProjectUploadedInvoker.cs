using Melmedex.Core.Commands;

namespace Melmedex.EKM.Commands
{
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
	public class IsProjectUploadedInvoker
	{
		public static Melmedex.Core.Commands.Output<bool> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, string Name)
		{
			var invoker = new Melmedex.EKM.Commands.IsProjectUploadedInvoker();
			invoker.SetName(Name);
			var ReturnValue = new Melmedex.Core.Commands.Output<bool>();
			invoker.SetReturnValue(ReturnValue);
			context.InvokeAsync(Melmedex.EKM.Commands.IsProjectUploadedInvoker.Name, invoker._args);
			return ReturnValue;
		}
		public static bool InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, string Name)
		{
			var invoker = new Melmedex.EKM.Commands.IsProjectUploadedInvoker();
			invoker.SetName(Name);
			var ReturnValue = new Melmedex.Core.Commands.Output<bool>();
			invoker.SetReturnValue(ReturnValue);
			context.InvokeAsync(Melmedex.EKM.Commands.IsProjectUploadedInvoker.Name, invoker._args).Wait();
			return ReturnValue.Get();
		}
		public static Melmedex.EKM.Commands.IsProjectUploadedInvoker Create()
		{
			return new Melmedex.EKM.Commands.IsProjectUploadedInvoker();
		}
		public IsProjectUploadedInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		public IsProjectUploadedInvoker SetReturnValue(Melmedex.Core.Commands.Output<bool> ReturnValue)
		{
			_args["ReturnValue"] = ReturnValue;
			return this;
		}
		public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
		{
			context.InvokeAsync(Melmedex.EKM.Commands.IsProjectUploadedInvoker.Name, _args).Wait();
		}
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
		{
			return context.InvokeAsync(Melmedex.EKM.Commands.IsProjectUploadedInvoker.Name, _args);
		}
		private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
		public static string Name = "IsProjectUploaded";
	}
}
