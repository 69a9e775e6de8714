using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSolutionDataTransferInvoker
    {
        public CreateSolutionDataTransferInvoker()
        {
        }
        
        ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, System.String TransferComponentName)
        {
            var invoker = new CreateSolutionDataTransferInvoker();
            invoker.SetContainer(Container);
            invoker.SetTransferComponentName(TransferComponentName);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, System.String TransferComponentName)
        {
            var invoker = new CreateSolutionDataTransferInvoker();
            invoker.SetContainer(Container);
            invoker.SetTransferComponentName(TransferComponentName);
            var result=context.InvokeAsync(Name, invoker._args);
            result.Wait();
        }
        
        public static CreateSolutionDataTransferInvoker Create()
        {
            return new CreateSolutionDataTransferInvoker();
        }
        
        public CreateSolutionDataTransferInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"]=Container;
            return this;
        }
        
        public CreateSolutionDataTransferInvoker SetTransferComponentName(System.String TransferComponentName)
        {
            _args["TransferComponentName"]=TransferComponentName;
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
        
        public static System.String Name="CreateSolutionDataTransfer";
    }
}
