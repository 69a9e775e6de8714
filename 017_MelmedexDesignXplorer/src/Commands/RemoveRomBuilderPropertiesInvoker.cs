using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveRomBuilderPropertiesInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        { 
            var cmd = new RemoveRomBuilderPropertiesInvoker();
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        { 
            var cmd = new RemoveRomBuilderPropertiesInvoker();
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static RemoveRomBuilderPropertiesInvoker Create()
        {
            return new RemoveRomBuilderPropertiesInvoker();
        }

        public static string Name = "RemoveRomBuilderProperties";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
