using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpdateSolutionContainerInvoker
	{
		public static string Name = "UpdateSolutionContainer";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<UpdateState> InvokeAsync(IProtectedContext context, DataContainerReference Container, object UpdateOptions)
		{
			var cmd = new UpdateSolutionContainerInvoker();
			cmd.SetContainer(Container);
			cmd.SetUpdateOptions(UpdateOptions);
			var UpdateState = new Output<UpdateState>();
			cmd.SetUpdateState(UpdateState);
			context.InvokeAsync(UpdateSolutionContainerInvoker.Name, cmd._args);
			return UpdateState;
		}

		public static UpdateState InvokeAndWait(IProtectedContext context, DataContainerReference Container, object UpdateOptions)
		{
			var cmd = new UpdateSolutionContainerInvoker();
			cmd.SetContainer(Container);
			cmd.SetUpdateOptions(UpdateOptions);
			var UpdateState = new Output<UpdateState>();
			cmd.SetUpdateState(UpdateState);
			context.InvokeAsync(UpdateSolutionContainerInvoker.Name, cmd._args).Wait();
			return UpdateState.Get();
		}

		public static UpdateSolutionContainerInvoker Create()
		{
			return new UpdateSolutionContainerInvoker();
		}

		public UpdateSolutionContainerInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		/// <summary>
		///  Set the command argument UpdateOptions.
		///  <param name="UpdateOptions" >an object, a System.Object that can also be assigned the type Melmedex.ProjectSchematic.UpdateOptions is also fine.</param>
		/// </summary>
		public UpdateSolutionContainerInvoker SetUpdateOptions(object UpdateOptions)
		{
			this._args[@"UpdateOptions"] = UpdateOptions;
			return this;
		}

		/// <summary>
		///  Set the command argument UpdateState.
		///  <param name="UpdateState" >an object, a System.Object that can also be assigned the type Melmedex.Core.Commands.Output{Melmedex.ProjectSchematic.UpdateState} is also fine, the value will be set by the command.</param>
		/// </summary>
		public UpdateSolutionContainerInvoker SetUpdateState(object UpdateState)
		{
			this._args[@"UpdateState"] = UpdateState;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(UpdateSolutionContainerInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(UpdateSolutionContainerInvoker.Name, this._args);
		}
	}
}
