using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.CFX.Foundation.Commands
{
    ///<summary>
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.DeleteParameter Protected command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteParameterInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "DeleteParameter";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the DeleteParameter command invoker class.
        ///</summary>
        public DeleteParameterInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the DeleteParameter command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            object _Loc,
            string Name)
        {
            DeleteParameterInvoker invoker = new DeleteParameterInvoker();
            invoker.Set_Loc(_Loc);
            invoker.SetName(Name);


            return context.InvokeAsync(DeleteParameterInvoker.Name, invoker._args);

        }
        
        ///<summary>
        /// Static method to invoke the DeleteParameter command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static void InvokeAndWait(
            IProtectedContext context,
            object _Loc,
            string Name)
        {
            DeleteParameterInvoker invoker = new DeleteParameterInvoker();
            invoker.Set_Loc(_Loc);
            invoker.SetName(Name);
            context.InvokeAsync(DeleteParameterInvoker.Name, invoker._args).Wait();
        }
        
        ///<summary>
        /// Method to return a new instance of DeleteParameter command invoker class.
        ///</summary>
        public static DeleteParameterInvoker Create()
        {
            return new DeleteParameterInvoker();
        }
        
        ///<summary>
        /// Sets the _Loc argument.
        ///</summary>
        public DeleteParameterInvoker Set_Loc(
            object _Loc) {
            _args["_Loc"] = _Loc;
            return this;
        }
        
        ///<summary>
        /// Sets the Name argument.
        ///</summary>
        public DeleteParameterInvoker SetName(string Name) {
            _args["Name"] = Name;
            return this;
        }
        
        ///<summary>
        /// Invoke the command and wait for return.
        ///</summary>
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        ///<summary>
        /// Invoke the command asynchronously.
        ///</summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
    }
}
