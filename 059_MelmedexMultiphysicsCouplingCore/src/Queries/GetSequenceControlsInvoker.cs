namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	using Melmedex.Core.Commands;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.ProjectSchematic.Queries;
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class GetSequenceControlsInvoker
	{
		public static string Name = "GetSequenceControls";
		
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetSequenceControlsInvoker();
			invoker.SetContainer(Container);
            var SequenceControls = new Output<DataReference>();
			invoker.SetSequenceControls(SequenceControls);
			
			context.InvokeAsync(Name, invoker._args);
			return SequenceControls;
		}
		
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			var invoker = new GetSequenceControlsInvoker();
			invoker.SetContainer(Container);
            var SequenceControls = new Output<DataReference>();
			invoker.SetSequenceControls(SequenceControls);
			
			context.InvokeAsync(Name, invoker._args).Wait();
			return SequenceControls.Get();
		}
		
		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static GetSequenceControlsInvoker Create()
		{
			return new GetSequenceControlsInvoker();
		}
		
        public GetSequenceControlsInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
        public GetSequenceControlsInvoker SetSequenceControls(Output<DataReference> SequenceControls)
		{
			_args["SequenceControls"] = SequenceControls;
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
