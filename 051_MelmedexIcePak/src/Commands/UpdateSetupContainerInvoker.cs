using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.IcePak.Commands
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class UpdateSetupContainerInvoker
	{
		public static string Name = "UpdateSetupContainer";
		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<UpdateState> InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			var cmd = new UpdateSetupContainerInvoker();
			cmd.SetContainer(Container);
			var UpdateState = new Output<UpdateState>();
			cmd.SetUpdateState(UpdateState);
			context.InvokeAsync(UpdateSetupContainerInvoker.Name, cmd._args);
			return UpdateState;
		}

		public static UpdateState InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			var cmd = new UpdateSetupContainerInvoker();
			cmd.SetContainer(Container);
			var UpdateState = new Output<UpdateState>();
			cmd.SetUpdateState(UpdateState);
			context.InvokeAsync(UpdateSetupContainerInvoker.Name, cmd._args).Wait();
			return UpdateState.Get();
		}

		public static UpdateSetupContainerInvoker Create()
		{
			return new UpdateSetupContainerInvoker();
		}

		public UpdateSetupContainerInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		/// <summary>
		///  Set the command argument UpdateState.
		///  <param name="UpdateState" >an object, a System.Object that can also be assigned the type Melmedex.Core.Commands.Output{Melmedex.ProjectSchematic.UpdateState} is also fine, the value will be set by the command.</param>
		/// </summary>
		public UpdateSetupContainerInvoker SetUpdateState(object UpdateState)
		{
			this._args[@"UpdateState"] = UpdateState;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(UpdateSetupContainerInvoker.Name, this._args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(UpdateSetupContainerInvoker.Name, this._args);
		}
	}
}
