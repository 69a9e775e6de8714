using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateCFXCoreContainerInvoker
    {
        public DuplicateCFXCoreContainerInvoker()
        {
        }
        
        ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, System.Object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new DuplicateCFXCoreContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(DuplicateCFXCoreContainerInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, System.String Name, DataContainerReference Container, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap, System.Object AllSystemProperties, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new DuplicateCFXCoreContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            var result=context.InvokeAsync(DuplicateCFXCoreContainerInvoker.Name, invoker._args);
            result.Wait();
        }
        
        public static DuplicateCFXCoreContainerInvoker Create()
        {
            return new DuplicateCFXCoreContainerInvoker();
        }
        
        public DuplicateCFXCoreContainerInvoker SetName(System.String Name)
        {
            _args["Name"]=Name;
            return this;
        }
        
        public DuplicateCFXCoreContainerInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"]=Container;
            return this;
        }
        
        public DuplicateCFXCoreContainerInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
        {
            _args["UpstreamContainerMap"]=UpstreamContainerMap;
            return this;
        }
        
        public DuplicateCFXCoreContainerInvoker SetAllSystemProperties(System.Object AllSystemProperties)
        {
            _args["AllSystemProperties"]=AllSystemProperties;
            return this;
        }
        
        public DuplicateCFXCoreContainerInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
        {
            _args["CreatedContainer"]=CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            var result=context.InvokeAsync(Name, _args);
            result.Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        
        public static System.String Name="DuplicateCFXCoreContainer";
    }
}
