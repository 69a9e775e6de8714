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
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.UpdateDataSources Protected command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateDataSourcesInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "UpdateDataSources";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the UpdateDataSources command invoker class.
        ///</summary>
        public UpdateDataSourcesInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the UpdateDataSources command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container,
            object SourceContainers)
        {
            UpdateDataSourcesInvoker invoker = new UpdateDataSourcesInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);


            return context.InvokeAsync(Name, invoker._args);

        }
        
        ///<summary>
        /// Static method to invoke the UpdateDataSources command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container,
            object SourceContainers)
        {
            UpdateDataSourcesInvoker invoker = new UpdateDataSourcesInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        ///<summary>
        /// Method to return a new instance of UpdateDataSources command invoker class.
        ///</summary>
        public static UpdateDataSourcesInvoker Create()
        {
            return new UpdateDataSourcesInvoker();
        }
        
        ///<summary>
        /// Sets the Container argument.
        ///</summary>
        public UpdateDataSourcesInvoker SetContainer(DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        ///<summary>
        /// Sets the SourceContainers argument.
        ///</summary>
        public UpdateDataSourcesInvoker SetSourceContainers(
            object SourceContainers) {
            _args["SourceContainers"] = SourceContainers;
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
