namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataTransferInvoker
    {
        /// <summary>
        ///  Gets data transfer.
        /// </summary>
        /// <param name="context">The Query Context.</param>		
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <param name="Name">Name of data transfer.</param>
        /// <returns> The <see cref="$output"/> for data transfer.</returns>
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            GetDataTransferInvoker obj = new GetDataTransferInvoker();

            obj.SetContainer(Container);
    
            obj.SetName(Name);
    
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetDataTransfer(result);
            
            context.InvokeAsync(GetDataTransferInvoker.Name, obj._args);
            return result;
        }
        
        /// <summary>
        ///  Gets data transfer.
        /// </summary>
        /// <param name="context">The Query Context.</param>		
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <param name="Name">Name of data transfer.</param>
        /// <returns> An <see cref="$output"/> for data transfer.</returns>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            GetDataTransferInvoker obj = new GetDataTransferInvoker();

            obj.SetContainer(Container);
    
            obj.SetName(Name);
    
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> result = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            obj.SetDataTransfer(result);
            
            context.InvokeAsync(GetDataTransferInvoker.Name, obj._args).Wait();
            return result.Get();
        }
        
        /// <summary>
        /// Creates builder used to construct invoker for GetDataTransfer query.
        /// </summary>
        /// <returns> A <see cref="GetDataTransferInvoker"/> object.</returns>
        public static GetDataTransferInvoker Create()
        {
            return new GetDataTransferInvoker();
        }
        
        /// <summary>
        /// Builder method to set value for Container parameter of GetDataTransfer.
        /// </summary>
        /// <param name="Container">Specifies container, used to compute entities referenced by argument.</param>
        /// <returns>Modified builder object.</returns>
        public GetDataTransferInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for Name parameter of GetDataTransfer.
        /// </summary>
        /// <param name="Name">Name of data transfer.</param>
        /// <returns>Modified builder object.</returns>
        public GetDataTransferInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        
        /// <summary>
        /// Builder method to set value for DataTransfer parameter of GetDataTransfer.
        /// </summary>
        /// <param name="DataTransfer">The output for data transfer.</param>
        /// <returns>Modified builder object.</returns>
        public GetDataTransferInvoker SetDataTransfer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> DataTransfer)
        {
            _args["DataTransfer"] = DataTransfer;
            return this;
        }
        
        /// <summary>
        /// Invokes GetDataTransfer query, and waits for completion.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(GetDataTransferInvoker.Name, _args).Wait();
        }
        
        /// <summary>
        /// Invokes GetDataTransfer query.
        /// </summary>
        /// <param name="context">The Query Context.</param>
        /// <returns>The <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> object.</returns>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(GetDataTransferInvoker.Name, _args);
        }        
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// The name for GetDataTransfer.
        /// </summary>
        public static string Name = "GetDataTransfer";
    }
} // namespace Melmedex.MultiphysicsCoupling.Core.Queries
