using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Commands
{
    ///<summary>
    ///Invoker used to invoke the command AttachToRemote
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0" )]
    public class AttachToRemoteInvoker {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "AttachToRemote";
        ///<summary>
        ///Invoke command AttachToRemote
        ///</summary>
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, string Url) {
            var invoker = new AttachToRemoteInvoker();
            invoker.SetUrl(Url);
            return context.InvokeAsync(Name, invoker._args);
        }
        ///<summary>
        ///Invoke command AttachToRemote
        ///</summary>
        static public void InvokeAndWait(IProtectedContext context, string Url) {
            var invoker = new AttachToRemoteInvoker();
            invoker.SetUrl(Url);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        ///<summary>
        ///Create invoker for command AttachToRemote
        ///</summary>
        static public AttachToRemoteInvoker Create() {
            return new AttachToRemoteInvoker();
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public AttachToRemoteInvoker SetUrl(string Url) {
            _args["Url"] = Url;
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
