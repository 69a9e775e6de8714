namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetConvergenceChartsQueryInvoker
    {
        /// <summary>
        ///  Gets all convergence charts in the container.
        /// </summary>
        /// <param name="context">The Query Context.</param>		
        /// <param name="Container">The container whose convergence charts are to be fetched.</param>
        /// <returns> The <see cref="$output"/> for convergence charts.</returns>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetConvergenceChartsQueryInvoker obj = new GetConvergenceChartsQueryInvoker();

            obj.SetContainer(Container);
    
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            obj.SetConvergenceCharts(result);
            
            context.InvokeAsync(GetConvergenceChartsQueryInvoker.Name, obj._args);
            return result;
        }
        
        /// <summary>
        ///  Gets all convergence charts in the container.
        /// </summary>
        /// <param name="context">The Query Context.</param>		
        /// <param name="Container">The container whose convergence charts are to be fetched.</param>
        /// <returns> An <see cref="$output"/> for convergence charts.</returns>
        public static Melmedex.Core.DataModel.DataReferenceSet InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetConvergenceChartsQueryInvoker obj = new GetConvergenceChartsQueryInvoker();

            obj.SetContainer(Container);
    
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet>();
            obj.SetConvergenceCharts(result);
            
            context.InvokeAsync(GetConvergenceChartsQueryInvoker.Name, obj._args).Wait();
            return result.Get();
        }
        
        /// <summary>
        /// Creates builder used to construct invoker for GetConvergenceChartsQuery query.
        /// </summary>
        /// <returns> A <see cref="GetConvergenceChartsQueryInvoker"/> object.</returns>
        public static GetConvergenceChartsQueryInvoker Create()
        {
            return new GetConvergenceChartsQueryInvoker();
        }
        
        /// <summary>
        /// Builder method to set value for Container parameter of GetConvergenceChartsQuery.
        /// </summary>
        /// <param name="Container">The container whose convergence charts are to be fetched.</param>
        /// <returns>Modified builder object.</returns>
        public GetConvergenceChartsQueryInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for ConvergenceCharts parameter of GetConvergenceChartsQuery.
        /// </summary>
        /// <param name="ConvergenceCharts">The output for convergence charts.</param>
        /// <returns>Modified builder object.</returns>
        public GetConvergenceChartsQueryInvoker SetConvergenceCharts(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReferenceSet> ConvergenceCharts)
        {
            _args["ConvergenceCharts"] = ConvergenceCharts;
            return this;
        }
        
        /// <summary>
        /// Invokes GetConvergenceChartsQuery query, and waits for completion.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetConvergenceChartsQueryInvoker.Name, _args).Wait();
        }
        
        /// <summary>
        /// Invokes GetConvergenceChartsQuery query.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        /// <returns>The <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> object.</returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetConvergenceChartsQueryInvoker.Name, _args);
        }        
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// The name for GetConvergenceChartsQuery.
        /// </summary>
        public static string Name = "GetConvergenceChartsQuery";
    }
} // namespace Melmedex.MultiphysicsCoupling.Core.Queries
