namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.Foundation;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ClearCachedSolutionDataInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool ClearAllDPs)
        {
            ClearCachedSolutionDataInvoker invokerInstance = new ClearCachedSolutionDataInvoker();
            invokerInstance.SetSolution(Solution);
            invokerInstance.SetClearAllDPs(ClearAllDPs);
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool ClearAllDPs)
        {
            ClearCachedSolutionDataInvoker invokerInstance = new ClearCachedSolutionDataInvoker();
            invokerInstance.SetSolution(Solution);
            invokerInstance.SetClearAllDPs(ClearAllDPs);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static ClearCachedSolutionDataInvoker Create()
        {
            return new ClearCachedSolutionDataInvoker();
        }
        
        public ClearCachedSolutionDataInvoker SetSolution(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution)
        {
            _args["Solution"] = Solution;
            return this;
        }
        
        public ClearCachedSolutionDataInvoker SetClearAllDPs(bool ClearAllDPs)
        {
            _args["ClearAllDPs"] = ClearAllDPs;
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
        /// Instantiate an ClearCachedSolutionDataInvoker for the command named ClearCachedSolutionData.
        /// </summary>
        public ClearCachedSolutionDataInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named ClearCachedSolutionData.
        /// </summary>
        public static string Name = "ClearCachedSolutionData";
    }
}
