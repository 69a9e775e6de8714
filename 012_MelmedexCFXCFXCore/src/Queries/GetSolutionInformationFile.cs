using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.DataModel.ProjectSystem;

using System.Linq;
namespace Melmedex.CFX.CFXCore.Queries
{
    /// <summary>
    /// Queries the out file for the latest run.
    /// </summary>
    [Query("GetSolutionInformationFile", Namespace = "CFXCoreAddin", Exposure = ExposureLevel.Customer)]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "GetSolutionInformationFile")]
    public class GetSolutionInformationFile : IQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// The setup container whose solution is queried.
        /// </summary>
        [Parameter]
        public DataContainerReference Setup { get; set; }

        /// <summary>
        /// The out file of the latest run.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<string> File { get; set; }

        /// <summary>
        /// Execute the query. Before calling this method, any required data to be set as part of this Query should be set. (This is usually
        /// set using methods called SetXX).
        /// </summary>
        /// <param name="context">The query context. Please use the provided context.</param>
        public void Execute(IQueryContext context)
        {
            DataReference setupDataReference = ProjectHierarchyHelper.GetSystemReferenceFromContainer(context, Setup);
            DataContainerReference solutionDataReference =
                ProjectHierarchyHelper.GetDataContainerReferenceByContainerType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", context, setupDataReference);

            DataObjectContainer solution = (DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(
                solutionDataReference, FoundationAddin.ContainerKey);
            CFXSolutionSource solutionSource = solution.GetDataObjectsByType<CFXSolutionSource>().FirstOrDefault();

            string outFile = string.Empty;
            if (solutionSource != null)
            {
                if (!string.IsNullOrEmpty(solutionSource.CFXSolutionCurrentRunOutFile))
                {
                    outFile = solutionSource.CFXSolutionCurrentRunOutFile;
                }
                else if (solutionSource.CurrentResults != null)
                {
                    // Legacy
                    outFile = DataModelHelper.GetProperty<string>(context, solutionSource.CurrentResults.OutFile, "Location");
                }
            }
            Output.SetIfNotNull(File, outFile);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            context.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            context.InvokeAsync(progressMonitor, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            context.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<string> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionInformationFile Create()
        {
            return new GetSolutionInformationFile();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionInformationFile Create(DataContainerReference Setup)
        {
            GetSolutionInformationFile query = new GetSolutionInformationFile();
            query.SetSetup(Setup);
            Output<string> result = new Output<string>();
            query.SetFile(result);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionInformationFile SetSetup(DataContainerReference new_Setup)
        {
            Setup = new_Setup;
            _arguments_.Add("Setup");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionInformationFile SetFile(Output<string> new_File)
        {
            File = new_File;
            _arguments_.Add("File");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IQueryContext context)
        {
            if (File == null)
            {
                SetFile(new Output<string>());
            }
            context.InvokeAsync(this).Wait();
            return File.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IQueryContext context)
        {
            if (File == null)
            {
                SetFile(new Output<string>());
            }
            context.InvokeAsync(this);
            return File;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public string InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (File == null)
            {
                SetFile(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return File.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<string> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (File == null)
            {
                SetFile(new Output<string>());
            }
            context.InvokeAsync(progressMonitor, this);
            return File;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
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

        public GetSolutionInformationFile()
        {
        }
    }
}
