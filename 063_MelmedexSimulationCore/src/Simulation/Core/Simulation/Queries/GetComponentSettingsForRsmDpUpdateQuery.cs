using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Simulation.Core;
using Melmedex.Core.DataSpecs;


namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>
    /// This query is used to obtain the ComponentSettingsForRsmDpUpdate object for Journaling and Scripting
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "GetComponentSettingsForRsmDpUpdate")]
    [Query("GetComponentSettingsForRsmDpUpdate", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.UserCallable, Namespace = "Mechanical")]
    public class GetComponentSettingsForRsmDpUpdateQuery : BaseGetComponentSettingsForRsmDpUpdateQuery
    {
        #region Question asking

        #endregion
        

        

        #region Execution


        
        #region Context-less API
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context
)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return context.InvokeAsync(query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context
)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor
)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return context.InvokeAsync(progressMonitor, query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, IProgressMonitor progressMonitor
)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return context.InvokeAsync(invokeConfiguration, query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration
)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }

        #endregion
        
        #region Context-bound API

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            var query = new GetComponentSettingsForRsmDpUpdateQuery();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }

        #endregion
        #endregion
        
        #region Code generation
        #region Overloaded initialization methods
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetComponentSettingsForRsmDpUpdateQuery Create()
        {
            return new GetComponentSettingsForRsmDpUpdateQuery();
        }

        #endregion

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		#region Instance-based API
        #region Instance-based synchronous invocation methods

		#endregion
		#endregion

		#region Utility and setup

        #endregion

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		#region Argument list implementation
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); }
		}
		#endregion
        
        #region Documentation
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static new string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)return 
"<summary>\r\n This query is used to obtain the ComponentSettingsForRsmDpUpdate object for Journaling and Scripting\r\n </summary>";
            return null;
        }
        #endregion
        #endregion
    }
}
