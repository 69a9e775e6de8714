using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateSolutionInvoker
    {
        public CreateSolutionInvoker()
        {
        }
        
        ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String Name, System.Object UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetUpstreamContainers(UpstreamContainers);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateSolutionInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, System.String Name, System.Object UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateSolutionInvoker();
            invoker.SetName(Name);
            invoker.SetUpstreamContainers(UpstreamContainers);
            invoker.SetCreatedContainer(CreatedContainer);
            var result=context.InvokeAsync(CreateSolutionInvoker.Name, invoker._args);
            result.Wait();
        }
        
        public static CreateSolutionInvoker Create()
        {
            return new CreateSolutionInvoker();
        }
        
        public CreateSolutionInvoker SetName(System.String Name)
        {
            _args["Name"]=Name;
            return this;
        }
        
        public CreateSolutionInvoker SetUpstreamContainers(System.Object UpstreamContainers)
        {
            _args["UpstreamContainers"]=UpstreamContainers;
            return this;
        }
        
        public CreateSolutionInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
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
        
        public static System.String Name="CreateSolution";
    }
}
