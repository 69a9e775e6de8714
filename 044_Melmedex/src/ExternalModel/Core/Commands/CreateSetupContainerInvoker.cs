#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSetupContainerInvoker
    {
        public static string Name = "CreateSetupContainer";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, DataReference System, Output<DataContainerReference> CreatedContainer, System.Object AllSystemProperties)
        {
            CreateSetupContainerInvoker obj = new CreateSetupContainerInvoker();
            obj.SetName(Name);
            obj.SetSystem(System);
            obj.SetCreatedContainer(CreatedContainer);
            obj.SetAllSystemProperties(AllSystemProperties);
            
            return context.InvokeAsync(CreateSetupContainerInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, System.String Name, DataReference System, Output<DataContainerReference> CreatedContainer, System.Object AllSystemProperties)
        {
            CreateSetupContainerInvoker obj = new CreateSetupContainerInvoker();
            obj.SetName(Name);
            obj.SetSystem(System);
            obj.SetCreatedContainer(CreatedContainer);
            obj.SetAllSystemProperties(AllSystemProperties);
            
            context.InvokeAsync(CreateSetupContainerInvoker.Name, obj._args).Wait();
        }
        
        public static CreateSetupContainerInvoker Create()
        {
            return new CreateSetupContainerInvoker();
        }
        
        public CreateSetupContainerInvoker SetName(System.String Name)
        {
            _args[nameof(Name)] = Name;
            return this;
        }
        
        public CreateSetupContainerInvoker SetSystem(DataReference System)
        {
            _args[nameof(System)] = System;
            return this;
        }
        
        public CreateSetupContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args[nameof(CreatedContainer)] = CreatedContainer;
            return this;
        }
        
        public CreateSetupContainerInvoker SetAllSystemProperties(System.Object AllSystemProperties)
        {
            _args[nameof(AllSystemProperties)] = AllSystemProperties;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(CreateSetupContainerInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(CreateSetupContainerInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
