namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.Foundation;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSetupCouplingConnectionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnectionInvoker invokerInstance = new ReleaseSetupCouplingConnectionInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetCouplingServerContainer(CouplingServerContainer);
            invokerInstance.SetShouldDeleteCouplingConnection(ShouldDeleteCouplingConnection);
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnectionInvoker invokerInstance = new ReleaseSetupCouplingConnectionInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetCouplingServerContainer(CouplingServerContainer);
            invokerInstance.SetShouldDeleteCouplingConnection(ShouldDeleteCouplingConnection);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static ReleaseSetupCouplingConnectionInvoker Create()
        {
            return new ReleaseSetupCouplingConnectionInvoker();
        }
        
        public ReleaseSetupCouplingConnectionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public ReleaseSetupCouplingConnectionInvoker SetCouplingServerContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference CouplingServerContainer)
        {
            _args["CouplingServerContainer"] = CouplingServerContainer;
            return this;
        }
        
        public ReleaseSetupCouplingConnectionInvoker SetShouldDeleteCouplingConnection(bool ShouldDeleteCouplingConnection)
        {
            _args["ShouldDeleteCouplingConnection"] = ShouldDeleteCouplingConnection;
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
        /// Instantiate an ReleaseSetupCouplingConnectionInvoker for the command named ReleaseSetupCouplingConnection.
        /// </summary>
        public ReleaseSetupCouplingConnectionInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named ReleaseSetupCouplingConnection.
        /// </summary>
        public static string Name = "ReleaseSetupCouplingConnection";
    }
}
