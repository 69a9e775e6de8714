using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCorrelationCellInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        { 
            var cmd = new CreateCorrelationCellInvoker();
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        { 
            var cmd = new CreateCorrelationCellInvoker();
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static CreateCorrelationCellInvoker Create()
        {
            return new CreateCorrelationCellInvoker();
        }

        public static string Name = "CreateCorrelationCell";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
