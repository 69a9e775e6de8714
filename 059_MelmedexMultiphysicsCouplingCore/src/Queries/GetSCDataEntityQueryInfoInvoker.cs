namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSCDataEntityQueryInfoInvoker
    {
        /// <summary>
        ///  Gets a command to read data from a Co-Simulation Coupling Entity for further display 
        /// </summary>
        /// <param name="context">The Query Context.</param>		
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <param name="Entity">Co-Simulation Coupling Entity for which data needs to be displayed</param>
        /// <param name="ParentCommandName">The name of the command to be executed</param>
        /// <param name="ParentCommandArguments">Arguments that need to be passed along with parent command</param>
        /// <param name="Query">Command to get data for a data entity.</param>
        /// <param name="QueryArguments">Query arguments for the query command to fetch data.</param>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, string ParentCommandName, object ParentCommandArguments, object Query, object QueryArguments)
        {
            GetSCDataEntityQueryInfoInvoker obj = new GetSCDataEntityQueryInfoInvoker();

            obj.SetContainer(Container);
    
            obj.SetEntity(Entity);
    
            obj.SetParentCommandName(ParentCommandName);
    
            obj.SetParentCommandArguments(ParentCommandArguments);
    
            obj.SetQuery(Query);
    
            obj.SetQueryArguments(QueryArguments);

            return context.InvokeAsync(GetSCDataEntityQueryInfoInvoker.Name, obj._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, string ParentCommandName, object ParentCommandArguments, object Query, object QueryArguments)
        {
            GetSCDataEntityQueryInfoInvoker obj = new GetSCDataEntityQueryInfoInvoker();

            obj.SetContainer(Container);
    
            obj.SetEntity(Entity);
    
            obj.SetParentCommandName(ParentCommandName);
    
            obj.SetParentCommandArguments(ParentCommandArguments);
    
            obj.SetQuery(Query);
    
            obj.SetQueryArguments(QueryArguments);

            context.InvokeAsync(GetSCDataEntityQueryInfoInvoker.Name, obj._args).Wait();
        }
        
        /// <summary>
        /// Creates builder used to construct invoker for GetSCDataEntityQueryInfo query.
        /// </summary>
        /// <returns> A <see cref="GetSCDataEntityQueryInfoInvoker"/> object.</returns>
        public static GetSCDataEntityQueryInfoInvoker Create()
        {
            return new GetSCDataEntityQueryInfoInvoker();
        }
        
        /// <summary>
        /// Builder method to set value for Container parameter of GetSCDataEntityQueryInfo.
        /// </summary>
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <returns>Modified builder object.</returns>
        public GetSCDataEntityQueryInfoInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for Entity parameter of GetSCDataEntityQueryInfo.
        /// </summary>
        /// <param name="Entity">Co-Simulation Coupling Entity for which data needs to be displayed</param>
        /// <returns>Modified builder object.</returns>
        public GetSCDataEntityQueryInfoInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for ParentCommandName parameter of GetSCDataEntityQueryInfo.
        /// </summary>
        /// <param name="ParentCommandName">The name of the command to be executed</param>
        /// <returns>Modified builder object.</returns>
        public GetSCDataEntityQueryInfoInvoker SetParentCommandName(string ParentCommandName)
        {
            _args["ParentCommandName"] = ParentCommandName;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for ParentCommandArguments parameter of GetSCDataEntityQueryInfo.
        /// </summary>
        /// <param name="ParentCommandArguments">Arguments that need to be passed along with parent command</param>
        /// <returns>Modified builder object.</returns>
        public GetSCDataEntityQueryInfoInvoker SetParentCommandArguments(object ParentCommandArguments)
        {
            _args["ParentCommandArguments"] = ParentCommandArguments;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for Query parameter of GetSCDataEntityQueryInfo.
        /// </summary>
        /// <param name="Query">Command to get data for a data entity.</param>
        /// <returns>Modified builder object.</returns>
        public GetSCDataEntityQueryInfoInvoker SetQuery(object Query)
        {
            _args["Query"] = Query;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for QueryArguments parameter of GetSCDataEntityQueryInfo.
        /// </summary>
        /// <param name="QueryArguments">Query arguments for the query command to fetch data.</param>
        /// <returns>Modified builder object.</returns>
        public GetSCDataEntityQueryInfoInvoker SetQueryArguments(object QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
            return this;
        }
        
        /// <summary>
        /// Invokes GetSCDataEntityQueryInfo query, and waits for completion.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetSCDataEntityQueryInfoInvoker.Name, _args).Wait();
        }
        
        /// <summary>
        /// Invokes GetSCDataEntityQueryInfo query.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        /// <returns>The <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> object.</returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetSCDataEntityQueryInfoInvoker.Name, _args);
        }        
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// The name for GetSCDataEntityQueryInfo.
        /// </summary>
        public static string Name = "GetSCDataEntityQueryInfo";
    }
} // namespace Melmedex.MultiphysicsCoupling.Core.Queries
