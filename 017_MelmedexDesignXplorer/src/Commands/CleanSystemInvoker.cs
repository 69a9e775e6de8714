using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CleanSystemInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference FirstContainer, object PropsModified)
        { 
            var cmd = new CleanSystemInvoker();
            cmd.SetFirstContainer(FirstContainer);
            cmd.SetPropsModified(PropsModified);
            return context.InvokeAsync(Name, cmd._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference FirstContainer, object PropsModified)
        { 
            var cmd = new CleanSystemInvoker();
            cmd.SetFirstContainer(FirstContainer);
            cmd.SetPropsModified(PropsModified);
            context.InvokeAsync(Name, cmd._args).Wait();
        }

        public static CleanSystemInvoker Create()
        {
            return new CleanSystemInvoker();
        }

        public CleanSystemInvoker SetFirstContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference FirstContainer)
        { 
            _args["FirstContainer"] = FirstContainer;
            return this;
        }

        public CleanSystemInvoker SetPropsModified(object PropsModified)
        { 
            _args["PropsModified"] = PropsModified;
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

        public static string Name = "CleanSystem";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
