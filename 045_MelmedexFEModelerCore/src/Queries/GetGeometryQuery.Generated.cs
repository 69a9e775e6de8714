using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem; // [Melmedex.FEModeler.Core.Queries.GetGeometry - Parameter]



//
// WARNING: This code was generated.
//          It will be overwritten the next time this file is generated.
//          To change, edit the metadata and regenerate.
//



namespace Melmedex.FEModeler.Core.Queries
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetGeometryInvoker
	{
		public static string Name = "GetGeometry";

		private ArgumentDictionary _args = new ArgumentDictionary();

		public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
		{
			GetGeometryInvoker invoker = new GetGeometryInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);

			Output<Melmedex.Core.DataModel.DataReference> Geometry = new Output<Melmedex.Core.DataModel.DataReference>();
			invoker.SetGeometry(Geometry);
			context.InvokeAsync(GetGeometryInvoker.Name, invoker._args);
			return Geometry;
		}

		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
		{
			GetGeometryInvoker invoker = new GetGeometryInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);

			Output<Melmedex.Core.DataModel.DataReference> Geometry = new Output<Melmedex.Core.DataModel.DataReference>();
			invoker.SetGeometry(Geometry);
			context.InvokeAsync(GetGeometryInvoker.Name, invoker._args).Wait();
			return Geometry.Get();
		}

		public static GetGeometryInvoker Create()
		{
			return new GetGeometryInvoker();
		}

		public GetGeometryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}

		public GetGeometryInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		public GetGeometryInvoker SetGeometry(Output<Melmedex.Core.DataModel.DataReference> Geometry)
		{
			_args["Geometry"] = Geometry;
			return this;
		}

		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(GetGeometryInvoker.Name, _args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(GetGeometryInvoker.Name, _args);
		}
	}
}
