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
    /// Provides static methods to invoke the MELMEDEX.CFX.Foundation.CreateSystemForImport Protected command.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSystemForImportInvoker
    {
        ///<summary>
        /// Command name.
        ///</summary>
        public static string Name = "CreateSystemForImport";

        readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///<summary>
        /// Initializes an instance of the CreateSystemForImport command invoker class.
        ///</summary>
        public CreateSystemForImportInvoker()
        {
        }
        
        ///<summary>
        /// Static method to invoke the CreateSystemForImport command asynchronously.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static Output<DataReference> InvokeAsync(
            IProtectedContext context,
            string SystemName,
            string SystemDisplayName,
            string ComponentTemplateBaseName)
        {
            CreateSystemForImportInvoker invoker = new CreateSystemForImportInvoker();
            invoker.SetSystemName(SystemName);
            invoker.SetSystemDisplayName(SystemDisplayName);
            invoker.SetComponentTemplateBaseName(ComponentTemplateBaseName);
            Output<DataReference> _Cell = new Output<DataReference>();
            invoker.SetCell(_Cell);

            context.InvokeAsync(Name, invoker._args);

            return _Cell;
        }
        
        ///<summary>
        /// Static method to invoke the CreateSystemForImport command and wait for return.
        ///</summary>
        ///<returns>Output data to be returned when command has completed execution.</returns>
        public static DataReference InvokeAndWait(
            IProtectedContext context,
            string SystemName,
            string SystemDisplayName,
            string ComponentTemplateBaseName)
        {
            CreateSystemForImportInvoker invoker = new CreateSystemForImportInvoker();
            invoker.SetSystemName(SystemName);
            invoker.SetSystemDisplayName(SystemDisplayName);
            invoker.SetComponentTemplateBaseName(ComponentTemplateBaseName);
            Output<DataReference> _Cell = new Output<DataReference>();
            invoker.SetCell(_Cell);
            context.InvokeAsync(Name, invoker._args).Wait();

            return _Cell.Get();
        }
        
        ///<summary>
        /// Method to return a new instance of CreateSystemForImport command invoker class.
        ///</summary>
        public static CreateSystemForImportInvoker Create()
        {
            return new CreateSystemForImportInvoker();
        }
        
        ///<summary>
        /// Sets the SystemName argument.
        ///</summary>
        public CreateSystemForImportInvoker SetSystemName(string SystemName) {
            _args["SystemName"] = SystemName;
            return this;
        }
        
        ///<summary>
        /// Sets the SystemDisplayName argument.
        ///</summary>
        public CreateSystemForImportInvoker SetSystemDisplayName(string SystemDisplayName) {
            _args["SystemDisplayName"] = SystemDisplayName;
            return this;
        }
        
        ///<summary>
        /// Sets the ComponentTemplateBaseName argument.
        ///</summary>
        public CreateSystemForImportInvoker SetComponentTemplateBaseName(string ComponentTemplateBaseName) {
            _args["ComponentTemplateBaseName"] = ComponentTemplateBaseName;
            return this;
        }
        
        ///<summary>
        /// Sets the Cell argument.
        ///</summary>
        public CreateSystemForImportInvoker SetCell(Output<DataReference> Cell) {
            _args["Cell"] = Cell;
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
