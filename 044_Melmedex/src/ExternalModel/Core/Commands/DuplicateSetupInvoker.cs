#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateSetupInvoker
    {
        public static string Name = "DuplicateSetup";

        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, System.String Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, System.Boolean CanDestroySourceData, System.Object AllSystemProperties)
        {
            DuplicateSetupInvoker obj = new DuplicateSetupInvoker();
            obj.SetName(Name);
            obj.SetContainer(Container);
            obj.SetUpstreamContainerMap(UpstreamContainerMap);
            obj.SetCanDestroySourceData(CanDestroySourceData);
            Output<DataContainerReference> CreatedContainer_ = new Output<DataContainerReference>();
            obj.SetCreatedContainer(CreatedContainer_);
            obj.SetAllSystemProperties(AllSystemProperties);
            
            context.InvokeAsync(DuplicateSetupInvoker.Name, obj._args);
            return CreatedContainer_;
        }
        
        public static DataContainerReference InvokeAndWait(IProtectedContext context, System.String Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, System.Boolean CanDestroySourceData, System.Object AllSystemProperties)
        {
            DuplicateSetupInvoker obj = new DuplicateSetupInvoker();
            obj.SetName(Name);
            obj.SetContainer(Container);
            obj.SetUpstreamContainerMap(UpstreamContainerMap);
            obj.SetCanDestroySourceData(CanDestroySourceData);
            Output<DataContainerReference> CreatedContainer_ = new Output<DataContainerReference>();
            obj.SetCreatedContainer(CreatedContainer_);
            obj.SetAllSystemProperties(AllSystemProperties);
            
            context.InvokeAsync(DuplicateSetupInvoker.Name, obj._args).Wait();
            return CreatedContainer_.Get();
        }
        
        public static DuplicateSetupInvoker Create()
        {
            return new DuplicateSetupInvoker();
        }
        
        public DuplicateSetupInvoker SetName(System.String Name)
        {
            _args[nameof(Name)] = Name;
            return this;
        }
        
        public DuplicateSetupInvoker SetContainer(DataContainerReference Container)
        {
            _args[nameof(Container)] = Container;
            return this;
        }
        
        public DuplicateSetupInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args[nameof(UpstreamContainerMap)] = UpstreamContainerMap;
            return this;
        }
        
        public DuplicateSetupInvoker SetCanDestroySourceData(System.Boolean CanDestroySourceData)
        {
            _args[nameof(CanDestroySourceData)] = CanDestroySourceData;
            return this;
        }
        
        public DuplicateSetupInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args[nameof(CreatedContainer)] = CreatedContainer;
            return this;
        }
        
        public DuplicateSetupInvoker SetAllSystemProperties(System.Object AllSystemProperties)
        {
            _args[nameof(AllSystemProperties)] = AllSystemProperties;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(DuplicateSetupInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(DuplicateSetupInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
