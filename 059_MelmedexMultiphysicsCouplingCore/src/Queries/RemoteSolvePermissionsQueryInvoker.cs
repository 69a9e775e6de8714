#pragma warning disable 1591
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using System.CodeDom.Compiler;
	[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
	public class RemoteSolvePermissionsQueryInvoker
	{
		public static string Name = "RemoteSolvePermissionsQuery";
		private ArgumentDictionary _args = new ArgumentDictionary();
		public RemoteSolvePermissionsQueryInvoker()
		{
		}
		public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var invoker = new RemoteSolvePermissionsQueryInvoker();
			invoker.SetContainer(Container);
			invoker.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
			invoker.SetIsPortalUpdate(IsPortalUpdate);
			invoker.SetInfoMessage(InfoMessage);
			var AllowUpdate = new Output<bool>();
			invoker.SetAllowUpdate(AllowUpdate);
			context.InvokeAsync(Name, invoker._args);
			return AllowUpdate;
		}
		public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container, bool IncludesOnlyBaseDesignPoint, bool IsPortalUpdate, Output<string> InfoMessage)
		{
			var invoker = new RemoteSolvePermissionsQueryInvoker();
			invoker.SetContainer(Container);
			invoker.SetIncludesOnlyBaseDesignPoint(IncludesOnlyBaseDesignPoint);
			invoker.SetIsPortalUpdate(IsPortalUpdate);
			invoker.SetInfoMessage(InfoMessage);
			var AllowUpdate = new Output<bool>();
			invoker.SetAllowUpdate(AllowUpdate);
			context.InvokeAsync(Name, invoker._args).Wait();
			return AllowUpdate.Get();
		}
		public static RemoteSolvePermissionsQueryInvoker Create()
		{
			return new RemoteSolvePermissionsQueryInvoker();
		}
		public RemoteSolvePermissionsQueryInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		public RemoteSolvePermissionsQueryInvoker SetIncludesOnlyBaseDesignPoint(bool IncludesOnlyBaseDesignPoint)
		{
			_args["IncludesOnlyBaseDesignPoint"] = IncludesOnlyBaseDesignPoint;
			return this;
		}
		public RemoteSolvePermissionsQueryInvoker SetIsPortalUpdate(bool IsPortalUpdate)
		{
			_args["IsPortalUpdate"] = IsPortalUpdate;
			return this;
		}
		public RemoteSolvePermissionsQueryInvoker SetInfoMessage(Output<string> InfoMessage)
		{
			_args["InfoMessage"] = InfoMessage;
			return this;
		}
		public RemoteSolvePermissionsQueryInvoker SetAllowUpdate(Output<bool> AllowUpdate)
		{
			_args["AllowUpdate"] = AllowUpdate;
			return this;
		}
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(Name, _args);
		}
	}
}
#pragma warning restore 1591
