using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class RetrieveParameterInvoker
	{
		public static string Name = "RetrieveParameter";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, int Task)
		{
			var cmd = new RetrieveParameterInvoker();
			cmd.SetContainer(Container);
			cmd.SetName(Name);
			cmd.SetTask(Task);
			var Value = new Output<string>();
			cmd.SetValue(Value);
			context.InvokeAsync(RetrieveParameterInvoker.Name, cmd._args);
			return Value;
		}

		public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, int Task)
		{
			var cmd = new RetrieveParameterInvoker();
			cmd.SetContainer(Container);
			cmd.SetName(Name);
			cmd.SetTask(Task);
			var Value = new Output<string>();
			cmd.SetValue(Value);
			context.InvokeAsync(RetrieveParameterInvoker.Name, cmd._args).Wait();
			return Value.Get();
		}

		public static RetrieveParameterInvoker Create()
		{
			return new RetrieveParameterInvoker();
		}

		public RetrieveParameterInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		public RetrieveParameterInvoker SetName(string Name)
		{
			this._args[@"Name"] = Name;
			return this;
		}

		public RetrieveParameterInvoker SetTask(int Task)
		{
			this._args[@"Task"] = Task;
			return this;
		}

		public RetrieveParameterInvoker SetValue(Output<string> Value)
		{
			this._args[@"Value"] = Value;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(RetrieveParameterInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(RetrieveParameterInvoker.Name, this._args);
		}
	}
}
