using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    // A query to a data container. It gets routed to the container to get the result
    [Query("GetActiveTaskDirectory", Namespace = "ACT")]
    [DataContainerMethodForJournaling("Melmedex.ACT.WorkBench.Addin:ACTCustomComponentContainerType", "GetActiveDirectory")]
    public partial class GetActiveTaskDirectoryQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, Default = "ACT")]
        public string DirectoryName;

        [Parameter(IsReturnValue = true)]
        public Output<string> Directory;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            // The data container should determine the path to the
            // directory it wants to create a work directory for
            // it can call the service method like below
            string path = "";
            if (Container != null)
            {
                string systemDirectory = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(Container);
                if (string.IsNullOrEmpty(DirectoryName))
                {
                    path = context.Project.FileManager.GetActiveSystemDirectoryPath(systemDirectory);
                }
                else
                {
                    path = context.Project.FileManager.GetActiveAddinDirectoryPath(systemDirectory, DirectoryName); 
                }
            }
            Directory.Set(path);
        }

        // This is standard boilerplate code for executing the query in C# context
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            context.InvokeAsync(query);
            return query.Directory;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.Directory.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            context.InvokeAsync(progressMonitor, query);
            return query.Directory;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.Directory.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            context.InvokeAsync(invokeConfiguration, query);
            return query.Directory;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.Directory.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.Directory;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.Directory.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.Directory;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = Create(Container, DirectoryName);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.Directory.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetActiveTaskDirectoryQuery Create()
        {
            return new GetActiveTaskDirectoryQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetActiveTaskDirectoryQuery Create(DataContainerReference Container)
        {
            GetActiveTaskDirectoryQuery query = new GetActiveTaskDirectoryQuery();
            query.SetContainer(Container);
            query.SetDirectory(new Output<string>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetActiveTaskDirectoryQuery Create(DataContainerReference Container, string DirectoryName)
        {
            GetActiveTaskDirectoryQuery query = new GetActiveTaskDirectoryQuery();
            query.SetContainer(Container);
            query.SetDirectoryName(DirectoryName);
            query.SetDirectory(new Output<string>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetActiveTaskDirectoryQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetActiveTaskDirectoryQuery SetDirectoryName(string new_DirectoryName)
        {
            DirectoryName = new_DirectoryName;
            _arguments_.Add("DirectoryName");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetActiveTaskDirectoryQuery SetDirectory(Output<string> new_Directory)
        {
            Directory = new_Directory;
            _arguments_.Add("Directory");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IQueryContext context)
        {
            if ((object)Directory == null)
            {
                SetDirectory(new Output<string>());
            }
            context.InvokeAsync(this).Wait();
            return Directory.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IQueryContext context)
        {
            if ((object)Directory == null)
            {
                SetDirectory(new Output<string>());
            }
            context.InvokeAsync(this);
            return Directory;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)Directory == null)
            {
                SetDirectory(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return Directory.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if ((object)Directory == null)
            {
                SetDirectory(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this);
            return Directory;
        }

        #region Standard Query Boilerplate
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {

            get
            {
                return _argumentsList_;
            }

            set
            {
                _argumentsList_ = new List<string>(value);
            }

        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return
          "<summary>\r\n This query obtains the directory path to the task-specific directory for the active design point.\r\n </summary>";
            }
            if (paramName == "Container")
                return "The task container's reference";
            if (paramName == "DirectoryName")
                return "The task directory name";
            if (paramName == "Directory")
                return "The fully qualified active task directory path for the current design point.";

            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        #endregion
    }
}
