using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Commands
{
    ///<summary>
    ///Invoker used to invoke the command ActivatePreviousStep
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0" )]
    public class ActivatePreviousStepInvoker {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "ActivatePreviousStep";
        ///<summary>
        ///Invoke command ActivatePreviousStep
        ///</summary>
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, object wizard) {
            var invoker = new ActivatePreviousStepInvoker();
            invoker.Setwizard(wizard);
            return context.InvokeAsync(Name, invoker._args);
        }
        ///<summary>
        ///Invoke command ActivatePreviousStep
        ///</summary>
        static public void InvokeAndWait(IProtectedContext context, object wizard) {
            var invoker = new ActivatePreviousStepInvoker();
            invoker.Setwizard(wizard);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        ///<summary>
        ///Create invoker for command ActivatePreviousStep
        ///</summary>
        static public ActivatePreviousStepInvoker Create() {
            return new ActivatePreviousStepInvoker();
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public ActivatePreviousStepInvoker Setwizard(object wizard) {
            _args["wizard"] = wizard;
            return this;
        }
        ///<summary>
        ///Invoke this command followed by others pending commands then wait for availability of the result
        ///</summary>
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        ///<summary>
        ///Invoke this command followed by others pending commands
        ///</summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
    }
}
