using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem; // [Melmedex.FEModeler.Core.Queries.GetFEMSetup - Parameter]



//
// WARNING: This code was generated.
//          It will be overwritten the next time this file is generated.
//          To change, edit the metadata and regenerate.
//



namespace Melmedex.FEModeler.Core.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetFEMSetupInvoker
	{
		public static string Name = "GetFEMSetup";

		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
		{
			GetFEMSetupInvoker invoker = new GetFEMSetupInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);

			Output<Melmedex.Core.DataModel.DataReference> Setup = new Output<Melmedex.Core.DataModel.DataReference>();
			invoker.SetSetup(Setup);
			context.InvokeAsync(GetFEMSetupInvoker.Name, invoker._args);
			return Setup;
		}

		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
		{
			GetFEMSetupInvoker invoker = new GetFEMSetupInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);

			Output<Melmedex.Core.DataModel.DataReference> Setup = new Output<Melmedex.Core.DataModel.DataReference>();
			invoker.SetSetup(Setup);
			context.InvokeAsync(GetFEMSetupInvoker.Name, invoker._args).Wait();
			return Setup.Get();
		}

		public static GetFEMSetupInvoker Create()
		{
			return new GetFEMSetupInvoker();
		}

		public GetFEMSetupInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public GetFEMSetupInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		public GetFEMSetupInvoker SetSetup(Output<Melmedex.Core.DataModel.DataReference> Setup)
		{
			_args["Setup"] = Setup;
			return this;
		}

		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(GetFEMSetupInvoker.Name, _args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(GetFEMSetupInvoker.Name, _args);
		}
	}
}
