using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using System;
using Number = System.Double;

namespace Melmedex.ForteAddin.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class LaunchForteSessionFreshInvoker
    {
        public static string Name = "LaunchForteSessionFresh";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, int Component)
        {
            var commandInvoker = new LaunchForteSessionFreshInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetComponent(Component);
            return context.InvokeAsync(Name, commandInvoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, int Component)
        {
            var commandInvoker = new LaunchForteSessionFreshInvoker();
            commandInvoker.SetContainer(Container);
            commandInvoker.SetComponent(Component);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
        }

        public static LaunchForteSessionFreshInvoker Create()
        {
            return new LaunchForteSessionFreshInvoker();
        }

        public LaunchForteSessionFreshInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public LaunchForteSessionFreshInvoker SetComponent(int Component)
        {
            _args["Component"] = Component;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
