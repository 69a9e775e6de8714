namespace Melmedex.AUTODYN.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSetupInvoker
    {
        public static string Name = "CreateSetup";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, String Name, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateSetupInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateSetupInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, String Name, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateSetupInvoker();
            invoker.SetName(Name);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateSetupInvoker.Name, invoker._args).Wait();
        }

        public static CreateSetupInvoker Create()
        {
            return new CreateSetupInvoker();
        }

        public CreateSetupInvoker SetName(String Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateSetupInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(CreateSetupInvoker.Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(CreateSetupInvoker.Name, _args);
        }
    }
}
