using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.CFX.CFXCore.Queries
{
	[QueryAttribute("GetComponentSettingsForRsmDpUpdate", Namespace = "CFXCoreAddin", Exposure = (ExposureLevel)1), DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "GetComponentSettingsForRsmDpUpdate")]

	public class GetComponentSettingsForRsmDpUpdateQuery : Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSettingsForRsmDpUpdateQuery
	{
       #region Static Methods
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(IQueryContext context)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              return context.InvokeAsync(query);
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(IQueryContext context)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              InvokeConfiguration configuration = new InvokeConfiguration();
              configuration.WillBeWaitedFor = true;
              context.InvokeAsync(configuration, query).Wait();
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              return context.InvokeAsync(progressMonitor, query);
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              InvokeConfiguration configuration = new InvokeConfiguration();
              configuration.WillBeWaitedFor = true;
              configuration.ProgressMonitor = progressMonitor;
              context.InvokeAsync(configuration, query).Wait();
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              return context.InvokeAsync(invokeConfiguration, query);
       }
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              invokeConfiguration = invokeConfiguration.Clone();
              invokeConfiguration.WillBeWaitedFor = true;
              context.InvokeAsync(invokeConfiguration, query).Wait();
       }
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync()
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              return CurrentContext.AsQueryContext.InvokeAsync(query);
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait()
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              InvokeConfiguration configuration = new InvokeConfiguration();
              configuration.WillBeWaitedFor = true;
              CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
       }
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(InvokeConfiguration invokeConfiguration)
       {
              GetComponentSettingsForRsmDpUpdateQuery query = new GetComponentSettingsForRsmDpUpdateQuery();
              invokeConfiguration = invokeConfiguration.Clone();
              invokeConfiguration.WillBeWaitedFor = true;
              CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
       }

       #endregion


       #region Constructor
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public GetComponentSettingsForRsmDpUpdateQuery Create()
              => new GetComponentSettingsForRsmDpUpdateQuery();
       #endregion

       #region Arguments

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       public bool _IsArgListProcessed_ = false;
       /// <summary>
       /// These are the arguments already set via the provided Property Getter and Setter.
       /// </summary>

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       private List<string> _argumentsList_ = null;
       /// <summary>
       /// This provides a list of all the arguments that have been set
       /// </summary>

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       public IEnumerable<string> _SpecifiedArguments_
       {
              get { return _argumentsList_; }
              set { _argumentsList_ = new List<string>(value); }
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public string _GetDocumentation_(string paramName)
       {
              switch (paramName)
              {
                     case "":
                            return "<summary>\r\n This query is used to obtain the ComponentSettingsForRsmDpUpdate object for Journaling and Scripting\r\n </summary>";
              }
              return null;
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       private List<string> _arguments_
       {
              get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); }
       }

       #endregion
	}


	[QueryAttribute("GetSolutionSettings", Namespace = "CFXCoreAddin", Exposure = (ExposureLevel)0), DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "GetSolutionSettings")]

	public class GetSolutionSettingsQuery : Melmedex.Addins.Infrastructure.Solving.Queries.BaseGetComponentSolveSettingsQuery
	{
       #region Static Methods
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(IQueryContext context)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              return context.InvokeAsync(query);
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(IQueryContext context)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              InvokeConfiguration configuration = new InvokeConfiguration();
              configuration.WillBeWaitedFor = true;
              context.InvokeAsync(configuration, query).Wait();
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              return context.InvokeAsync(progressMonitor, query);
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              InvokeConfiguration configuration = new InvokeConfiguration();
              configuration.WillBeWaitedFor = true;
              configuration.ProgressMonitor = progressMonitor;
              context.InvokeAsync(configuration, query).Wait();
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              return context.InvokeAsync(invokeConfiguration, query);
       }
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              invokeConfiguration = invokeConfiguration.Clone();
              invokeConfiguration.WillBeWaitedFor = true;
              context.InvokeAsync(invokeConfiguration, query).Wait();
       }
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync()
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              return CurrentContext.AsQueryContext.InvokeAsync(query);
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait()
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              InvokeConfiguration configuration = new InvokeConfiguration();
              configuration.WillBeWaitedFor = true;
              CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
       }
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public void InvokeAndWait(InvokeConfiguration invokeConfiguration)
       {
              GetSolutionSettingsQuery query = new GetSolutionSettingsQuery();
              invokeConfiguration = invokeConfiguration.Clone();
              invokeConfiguration.WillBeWaitedFor = true;
              CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
       }

       #endregion


       #region Constructor
       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public GetSolutionSettingsQuery Create()
              => new GetSolutionSettingsQuery();
       #endregion

       #region Arguments

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       public bool _IsArgListProcessed_ = false;
       /// <summary>
       /// These are the arguments already set via the provided Property Getter and Setter.
       /// </summary>

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       private List<string> _argumentsList_ = null;
       /// <summary>
       /// This provides a list of all the arguments that have been set
       /// </summary>

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       public IEnumerable<string> _SpecifiedArguments_
       {
              get { return _argumentsList_; }
              set { _argumentsList_ = new List<string>(value); }
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       static public string _GetDocumentation_(string paramName)
       {
              switch (paramName)
              {
                     case "":
                            return "<summary>\r\n This query is used to obtain the component solve settings object for Journaling and Scripting\r\n </summary>";
              }
              return null;
       }

       [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
       private List<string> _arguments_
       {
              get { return _argumentsList_ ?? (_argumentsList_ = new List<string>()); }
       }

       #endregion
	}
}
