using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using CommandArguments = Melmedex.Core.Commands.ArgumentDictionary;

namespace Melmedex.CFX.CFDPost.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateResultsAnalysisInvoker
    {
        private CommandArguments _args = new CommandArguments();

        public static string Name = "CreateResultsAnalysis";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, object UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateResultsAnalysisInvoker();
            invoker.SetName(Name);
            invoker.SetUpstreamContainers(UpstreamContainers);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(CreateResultsAnalysisInvoker.Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, string Name, object UpstreamContainers, Output<DataContainerReference> CreatedContainer)
        {
            var invoker = new CreateResultsAnalysisInvoker();
            invoker.SetName(Name);
            invoker.SetUpstreamContainers(UpstreamContainers);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(CreateResultsAnalysisInvoker.Name, invoker._args).Wait();
        }

        public static CreateResultsAnalysisInvoker Create()
        {
            return new CreateResultsAnalysisInvoker();
        }

        public CreateResultsAnalysisInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }

        public CreateResultsAnalysisInvoker SetUpstreamContainers(object UpstreamContainers)
        {
            _args["UpstreamContainers"] = UpstreamContainers;
            return this;
        }

        public CreateResultsAnalysisInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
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
