namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSolutionComponentPropertiesInvoker
	{
		public static string Name = "GetSolutionComponentProperties";
		
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetSolutionComponentPropertiesInvoker();
			invoker.SetContainer(Container);
            var PropertiesEntity = new Output<DataReference>();
			invoker.SetPropertiesEntity(PropertiesEntity);
			
			context.InvokeAsync(Name, invoker._args);
			return PropertiesEntity;
		}
		
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetSolutionComponentPropertiesInvoker();
			invoker.SetContainer(Container);
            var PropertiesEntity = new Output<DataReference>();
			invoker.SetPropertiesEntity(PropertiesEntity);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return PropertiesEntity.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetSolutionComponentPropertiesInvoker Create()
		{
			return new GetSolutionComponentPropertiesInvoker();
		}
		
        public GetSolutionComponentPropertiesInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
        public GetSolutionComponentPropertiesInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
		{
			_args["PropertiesEntity"] = PropertiesEntity;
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
