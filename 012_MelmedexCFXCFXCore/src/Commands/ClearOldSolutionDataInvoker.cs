namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.Foundation;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ClearOldSolutionDataInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            ClearOldSolutionDataInvoker invokerInstance = new ClearOldSolutionDataInvoker();
            invokerInstance.SetSolution(Solution);
            invokerInstance.SetKeepReferenced(KeepReferenced);
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution, bool KeepReferenced)
        {
            ClearOldSolutionDataInvoker invokerInstance = new ClearOldSolutionDataInvoker();
            invokerInstance.SetSolution(Solution);
            invokerInstance.SetKeepReferenced(KeepReferenced);
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static ClearOldSolutionDataInvoker Create()
        {
            return new ClearOldSolutionDataInvoker();
        }
        
        public ClearOldSolutionDataInvoker SetSolution(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Solution)
        {
            _args["Solution"] = Solution;
            return this;
        }
        
        public ClearOldSolutionDataInvoker SetKeepReferenced(bool KeepReferenced)
        {
            _args["KeepReferenced"] = KeepReferenced;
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
        /// Instantiate an ClearOldSolutionDataInvoker for the command named ClearOldSolutionData.
        /// </summary>
        public ClearOldSolutionDataInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named ClearOldSolutionData.
        /// </summary>
        public static string Name = "ClearOldSolutionData";
    }
}
