namespace Melmedex.CFX.CFXCore.Commands.Coupling
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.Foundation;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireSetupCouplingConnectionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            AcquireSetupCouplingConnectionInvoker invokerInstance = new AcquireSetupCouplingConnectionInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetCouplingServerContainer(CouplingServerContainer);
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            AcquireSetupCouplingConnectionInvoker invokerInstance = new AcquireSetupCouplingConnectionInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetCouplingServerContainer(CouplingServerContainer);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static AcquireSetupCouplingConnectionInvoker Create()
        {
            return new AcquireSetupCouplingConnectionInvoker();
        }
        
        public AcquireSetupCouplingConnectionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public AcquireSetupCouplingConnectionInvoker SetCouplingServerContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            _args["CouplingServerContainer"] = CouplingServerContainer;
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
        /// Instantiate an AcquireSetupCouplingConnectionInvoker for the command named AcquireSetupCouplingConnection.
        /// </summary>
        public AcquireSetupCouplingConnectionInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named AcquireSetupCouplingConnection.
        /// </summary>
        public static string Name = "AcquireSetupCouplingConnection";
    }
}
