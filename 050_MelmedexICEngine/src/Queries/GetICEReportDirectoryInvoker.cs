using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.ICEngine.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetICEReportDirectoryInvoker
    {
        public static string Name = "GetICEReportDirectory";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference ContainerRefrence)
        {
            var inv = new GetICEReportDirectoryInvoker();
            inv.SetContainerRefrence(ContainerRefrence);
            var ReportDirPath = new Output<string>();
            inv.SetReportDirPath(ReportDirPath);
            context.InvokeAsync(Name, inv._args);
            return ReportDirPath;
        }

        public static string InvokeAndWait(IQueryContext context, DataContainerReference ContainerRefrence)
        {
            var inv = new GetICEReportDirectoryInvoker();
            inv.SetContainerRefrence(ContainerRefrence);
            var ReportDirPath = new Output<string>();
            inv.SetReportDirPath(ReportDirPath);
            context.InvokeAsync(Name, inv._args).Wait();
            return ReportDirPath.Get();
        }

        public static GetICEReportDirectoryInvoker Create()
        {
            return new GetICEReportDirectoryInvoker();
        }

        public GetICEReportDirectoryInvoker SetContainerRefrence(DataContainerReference ContainerRefrence)
        {
            _args["ContainerRefrence"] = ContainerRefrence;
            return this;
        }

        public GetICEReportDirectoryInvoker SetReportDirPath(Output<string> ReportDirPath)
        {
            _args["ReportDirPath"] = ReportDirPath;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
