using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetRomBuilderPropertiesInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        { 
            var cmd = new SetRomBuilderPropertiesInvoker();
            cmd.SetContainerRef(ContainerRef);
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        { 
            var cmd = new SetRomBuilderPropertiesInvoker();
            cmd.SetContainerRef(ContainerRef);
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static SetRomBuilderPropertiesInvoker Create()
        {
            return new SetRomBuilderPropertiesInvoker();
        }

        public SetRomBuilderPropertiesInvoker SetContainerRef(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerRef)
        { 
            _args["ContainerRef"] = ContainerRef;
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

        public static string Name = "SetRomBuilderProperties";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
