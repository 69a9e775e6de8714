namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetConvergenceChartInvoker
    {
        /// <summary>
        ///  Gets convergence chart.
        /// </summary>
        /// <param name="context">The Query Context.</param>		
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <param name="Name">Name of convergence chart.</param>
        /// <returns> The <see cref="$output"/> for convergence chart.</returns>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            GetConvergenceChartInvoker obj = new GetConvergenceChartInvoker();

            obj.SetContainer(Container);
    
            obj.SetName(Name);
    
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetConvergenceChart(result);
            
            context.InvokeAsync(GetConvergenceChartInvoker.Name, obj._args);
            return result;
        }
        
        /// <summary>
        ///  Gets convergence chart.
        /// </summary>
        /// <param name="context">The Query Context.</param>		
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <param name="Name">Name of convergence chart.</param>
        /// <returns> An <see cref="$output"/> for convergence chart.</returns>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            GetConvergenceChartInvoker obj = new GetConvergenceChartInvoker();

            obj.SetContainer(Container);
    
            obj.SetName(Name);
    
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetConvergenceChart(result);
            
            context.InvokeAsync(GetConvergenceChartInvoker.Name, obj._args).Wait();
            return result.Get();
        }
        
        /// <summary>
        /// Creates builder used to construct invoker for GetConvergenceChart query.
        /// </summary>
        /// <returns> A <see cref="GetConvergenceChartInvoker"/> object.</returns>
        public static GetConvergenceChartInvoker Create()
        {
            return new GetConvergenceChartInvoker();
        }
        
        /// <summary>
        /// Builder method to set value for Container parameter of GetConvergenceChart.
        /// </summary>
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <returns>Modified builder object.</returns>
        public GetConvergenceChartInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for Name parameter of GetConvergenceChart.
        /// </summary>
        /// <param name="Name">Name of convergence chart.</param>
        /// <returns>Modified builder object.</returns>
        public GetConvergenceChartInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for ConvergenceChart parameter of GetConvergenceChart.
        /// </summary>
        /// <param name="ConvergenceChart">The output for convergence chart.</param>
        /// <returns>Modified builder object.</returns>
        public GetConvergenceChartInvoker SetConvergenceChart(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> ConvergenceChart)
        {
            _args["ConvergenceChart"] = ConvergenceChart;
            return this;
        }
        
        /// <summary>
        /// Invokes GetConvergenceChart query, and waits for completion.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetConvergenceChartInvoker.Name, _args).Wait();
        }
        
        /// <summary>
        /// Invokes GetConvergenceChart query.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        /// <returns>The <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> object.</returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetConvergenceChartInvoker.Name, _args);
        }        
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// The name for GetConvergenceChart.
        /// </summary>
        public static string Name = "GetConvergenceChart";
    }
} // namespace Melmedex.MultiphysicsCoupling.Core.Queries
