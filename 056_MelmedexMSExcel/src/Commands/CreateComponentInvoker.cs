using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MSExcel.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateComponentInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary> Command Name </summary>
        public static string Name = "CreateComponent";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, DataReference System, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateComponentInvoker invoker = new CreateComponentInvoker();
            invoker.SetName(Name);
            invoker.SetSystem(System);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateComponentInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, string Name, DataReference System, Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            CreateComponentInvoker invoker = new CreateComponentInvoker();
            invoker.SetName(Name);
            invoker.SetSystem(System);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateComponentInvoker.Name, invoker._args).Wait();
        }
        public static CreateComponentInvoker Create()
        {
            return new CreateComponentInvoker();
        }
        public CreateComponentInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        public CreateComponentInvoker SetSystem(DataReference System)
        {
            _args["System"] = System;
            return this;
        }
        public CreateComponentInvoker SetCreatedContainer(Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"] = CreatedContainer;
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
