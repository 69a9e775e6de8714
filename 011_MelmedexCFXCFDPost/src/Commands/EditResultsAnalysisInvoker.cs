using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using CommandArguments = Melmedex.Core.Commands.ArgumentDictionary;

namespace Melmedex.CFX.CFDPost.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditResultsAnalysisInvoker
    {
        private CommandArguments _args = new CommandArguments();

        public static string Name = "EditResultsAnalysis";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool Interactive)
        {
            var invoker = new EditResultsAnalysisInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool Interactive)
        {
            var invoker = new EditResultsAnalysisInvoker();
            invoker.SetContainer(Container);
            invoker.SetInteractive(Interactive);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static EditResultsAnalysisInvoker Create()
        {
            return new EditResultsAnalysisInvoker();
        }

        public EditResultsAnalysisInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public EditResultsAnalysisInvoker SetInteractive(bool Interactive)
        {
            _args["Interactive"] = Interactive;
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
