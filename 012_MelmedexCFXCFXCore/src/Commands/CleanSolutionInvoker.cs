namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.CFXCore;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CleanSolutionInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanSolutionInvoker invokerInstance = new CleanSolutionInvoker();
            invokerInstance.SetContainer(Container);
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanSolutionInvoker invokerInstance = new CleanSolutionInvoker();
            invokerInstance.SetContainer(Container);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static CleanSolutionInvoker Create()
        {
            return new CleanSolutionInvoker();
        }
        
        public CleanSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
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
        /// Instantiate an CleanSolutionInvoker for the command named CleanSolution.
        /// </summary>
        public CleanSolutionInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named CleanSolution.
        /// </summary>
        public static string Name = "CleanSolution";
    }
}
