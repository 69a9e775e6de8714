using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CleanRomBuilderCellInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        { 
            var cmd = new CleanRomBuilderCellInvoker();
            cmd.SetContainer(Container);
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        { 
            var cmd = new CleanRomBuilderCellInvoker();
            cmd.SetContainer(Container);
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static CleanRomBuilderCellInvoker Create()
        {
            return new CleanRomBuilderCellInvoker();
        }

        public CleanRomBuilderCellInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        { 
            _args["Container"] = Container;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        { 
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) 
        { 
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "CleanRomBuilderCell";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
