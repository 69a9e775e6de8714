namespace Melmedex.CFX.CFXCore.Commands
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.CFX.CFXCore;
    using Melmedex.Core.CodeGeneration;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCFXPreferencesInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            CreateCFXPreferencesInvoker invokerInstance = new CreateCFXPreferencesInvoker();
            return context.InvokeAsync(Name, invokerInstance._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            CreateCFXPreferencesInvoker invokerInstance = new CreateCFXPreferencesInvoker();
            context.InvokeAsync(Name, invokerInstance._args).Wait();
        }
        
        public static CreateCFXPreferencesInvoker Create()
        {
            return new CreateCFXPreferencesInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        /// <summary>
        /// Instantiate an CreateCFXPreferencesInvoker for the command named CreateCFXPreferences.
        /// </summary>
        public CreateCFXPreferencesInvoker()
        {
        }
        
        /// <summary>
        /// A string constant for the command named CreateCFXPreferences.
        /// </summary>
        public static string Name = "CreateCFXPreferences";
    }
}
