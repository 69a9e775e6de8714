using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using CommandArguments = Melmedex.Core.Commands.ArgumentDictionary;

namespace Melmedex.CFX.CFDPost.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResultsReportInvoker
    {
        private CommandArguments _args = new CommandArguments();

        public static string Name = "GetResultsReport";

        public static Output<string> InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference DesignPoint)
        {
            var invoker = new GetResultsReportInvoker();
            invoker.SetContainer(Container);
            invoker.SetDesignPoint(DesignPoint);
            var output_ReportXmlFilePath = new Output<string>();
            invoker.SetReportXmlFilePath(output_ReportXmlFilePath);
            context.InvokeAsync(Name, invoker._args);
            return output_ReportXmlFilePath;
        }

        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference DesignPoint)
        {
            var invoker = new GetResultsReportInvoker();
            invoker.SetContainer(Container);
            invoker.SetDesignPoint(DesignPoint);
            var output_ReportXmlFilePath = new Output<string>();
            invoker.SetReportXmlFilePath(output_ReportXmlFilePath);
            context.InvokeAsync(Name, invoker._args).Wait();
            return output_ReportXmlFilePath.Get();
        }

        public static GetResultsReportInvoker Create()
        {
            return new GetResultsReportInvoker();
        }

        public GetResultsReportInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetResultsReportInvoker SetDesignPoint(DataReference DesignPoint)
        {
            _args["DesignPoint"] = DesignPoint;
            return this;
        }

        public GetResultsReportInvoker SetReportXmlFilePath(Output<string> ReportXmlFilePath)
        {
            _args["ReportXmlFilePath"] = ReportXmlFilePath;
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
