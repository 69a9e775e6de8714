using System;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Commands
{
    ///<summary>
    ///Invoker used to invoke the command ConnectToServer
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0" )]
    public class ConnectToServerInvoker {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "ConnectToServer";
        ///<summary>
        ///Invoke command ConnectToServer
        ///</summary>
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Uri) {
            var invoker = new ConnectToServerInvoker();
            invoker.SetId(Id);
            invoker.SetUri(Uri);
            return context.InvokeAsync(Name, invoker._args);
        }
        ///<summary>
        ///Invoke command ConnectToServer
        ///</summary>
        static public void InvokeAndWait(IProtectedContext context, string Id, string Uri) {
            var invoker = new ConnectToServerInvoker();
            invoker.SetId(Id);
            invoker.SetUri(Uri);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        ///<summary>
        ///Create invoker for command ConnectToServer
        ///</summary>
        static public ConnectToServerInvoker Create() {
            return new ConnectToServerInvoker();
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public ConnectToServerInvoker SetId(string Id) {
            _args["Id"] = Id;
            return this;
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public ConnectToServerInvoker SetUri(string Uri) {
            _args["Uri"] = Uri;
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
