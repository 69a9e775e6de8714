namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.CFXCore;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InvalidateCoupledUpdateInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            InvalidateCoupledUpdateInvoker invokerInstance = new InvalidateCoupledUpdateInvoker();
            invokerInstance.SetContainer(Container);
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            InvalidateCoupledUpdateInvoker invokerInstance = new InvalidateCoupledUpdateInvoker();
            invokerInstance.SetContainer(Container);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static InvalidateCoupledUpdateInvoker Create()
        {
            return new InvalidateCoupledUpdateInvoker();
        }
        
        public InvalidateCoupledUpdateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        #region non-static methods
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// Instantiate an InvalidateCoupledUpdateInvoker for the command named InvalidateCoupledUpdate.
        /// </summary>
        public InvalidateCoupledUpdateInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named InvalidateCoupledUpdate.
        /// </summary>
        public static string Name = "InvalidateCoupledUpdate";
    }
}
