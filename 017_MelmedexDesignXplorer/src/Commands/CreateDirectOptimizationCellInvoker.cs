using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDirectOptimizationCellInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        { 
            var cmd = new CreateDirectOptimizationCellInvoker();
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        { 
            var cmd = new CreateDirectOptimizationCellInvoker();
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static CreateDirectOptimizationCellInvoker Create()
        {
            return new CreateDirectOptimizationCellInvoker();
        }

        public static string Name = "CreateDirectOptimizationCell";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
