using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.MELMEDEX.Core.Queries
{
    /// <summary>
    ///  This query is used to obtain the ComponentSettingsForRsmDpUpdate object for Journaling and Scripting
    /// </summary>
    [Query("GetComponentSettingsForRsmDpUpdate", Namespace = "MAPDL", Exposure = ExposureLevel.Help)]
    [DataContainerMethodForJournaling(methodName: "GetComponentSettingsForRsmDpUpdate", dataContainer: "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")]
    public class GetComponentSettingsForRsmDpUpdateQuery : Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSettingsForRsmDpUpdateQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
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
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return context.InvokeAsync(query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration()
            { WillBeWaitedFor = true };
            context.InvokeAsync(invokeConfiguration, query: query).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return context.InvokeAsync(progressMonitor, query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration()
            { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(invokeConfiguration, query: query).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return context.InvokeAsync(invokeConfiguration, query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query: query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return (CurrentContext.AsQueryContext).InvokeAsync(query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration()
            { WillBeWaitedFor = true };
            (CurrentContext.AsQueryContext).InvokeAsync(invokeConfiguration, query: query).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return (CurrentContext.AsQueryContext).InvokeAsync(invokeConfiguration, query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            (CurrentContext.AsQueryContext).InvokeAsync(invokeConfiguration, query: query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetComponentSettingsForRsmDpUpdateQuery Create()
        {
            return new GetComponentSettingsForRsmDpUpdateQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set
            {
                _argumentsList_ = new List<string>(value);
            }
            get
            {
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This query is used to obtain the ComponentSettingsForRsmDpUpdate object for Journaling and Scripting\r\n </summary>";
            }
            else return null;
        }
    }
    /// <summary>
    ///  This query is used to obtain the solution settings object for Journaling and Scripting
    /// </summary>
    [Query("GetSolutionSettings", Namespace = "MAPDL", Exposure = ExposureLevel.User)]
    [DataContainerMethodForJournaling(methodName: "GetSolutionSettings", dataContainer: "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")]
    public class GetSolutionSettingsQuery : Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSolveSettingsQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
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
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            var query = new GetSolutionSettingsQuery();
            return context.InvokeAsync(query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context)
        {
            var query = new GetSolutionSettingsQuery();
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration()
            { WillBeWaitedFor = true };
            context.InvokeAsync(invokeConfiguration, query: query).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor)
        {
            var query = new GetSolutionSettingsQuery();
            return context.InvokeAsync(progressMonitor, query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor)
        {
            var query = new GetSolutionSettingsQuery();
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration()
            { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(invokeConfiguration, query: query).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            var query = new GetSolutionSettingsQuery();
            return context.InvokeAsync(invokeConfiguration, query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            var query = new GetSolutionSettingsQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query: query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            var query = new GetSolutionSettingsQuery();
            return (CurrentContext.AsQueryContext).InvokeAsync(query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            var query = new GetSolutionSettingsQuery();
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration()
            { WillBeWaitedFor = true };
            (CurrentContext.AsQueryContext).InvokeAsync(invokeConfiguration, query: query).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            var query = new GetSolutionSettingsQuery();
            return (CurrentContext.AsQueryContext).InvokeAsync(invokeConfiguration, query: query);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            var query = new GetSolutionSettingsQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            (CurrentContext.AsQueryContext).InvokeAsync(invokeConfiguration, query: query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionSettingsQuery Create()
        {
            return new GetSolutionSettingsQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            set
            {
                _argumentsList_ = new List<string>(value);
            }
            get
            {
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This query is used to obtain the solution settings object for Journaling and Scripting\r\n </summary>";
            }
            else return null;
        }
    }
}
