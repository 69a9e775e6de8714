using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;
using Melmedex.MSExcel.Core;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MSExcel.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.MSExcel.Queries
{
    /// <summary>
    ///  Return the status of the container. 
	/// </summary>
    [Query("GetComponentStatus", Namespace = "MSExcel", Exposure = ExposureLevel.Internal)]
    public class GetComponentStatusQuery : IQuery
    {
        [Parameter]
		public DataContainerReference Container;
        [Parameter(IsOptional=true)]
		public Dictionary<string, object> DefaultState;
        [Parameter(IsOptional=true, IsReturnValue=true)]
		public Output<ComponentState> State;
    
        public void Execute(IQueryContext context)
        {
            State st = Melmedex.ProjectSchematic.State.Ready;
            string componentQuickHelpId = string.Empty;

            if (!Singleton<ExcelConnection>.Instance.Installed)
            {
                st = Melmedex.ProjectSchematic.State.NotInstalled;
            }
            else
            {
				if (DefaultState != null)
				{
					st = ((State)(DefaultState["State"]));
					componentQuickHelpId = ((string)(DefaultState["ComponentQuickHelpId"]));
				}
                IDisposable lockReadOnContainer;
                ReadOnlyCollection<DataReference> excelFileReferences;
                MSExcelFileDataObject.Status excelFileStatus;
                lockReadOnContainer = context.ContainerReadLock(Container);
                try
                {
                    excelFileReferences 
                        = context.Project.GetDataReferencesByType(Container, "MSExcelFile");
                    if (excelFileReferences.Count < 1) //there are no Excel files in this data container
                    {
                        st = Melmedex.ProjectSchematic.State.ActionRequired;
                        componentQuickHelpId = @"wb2qh_ExcelAR";
                    }
                    else
                    {
                        foreach (DataReference excelFileReference in excelFileReferences)
                        {
                            //check if Excel file is still up to date
                            excelFileStatus = (MSExcelFileDataObject.Status)context.Project.GetProperty(excelFileReference, "State");

                            //if Excel file is not current, component should be updated
                            if (excelFileStatus == MSExcelFileDataObject.Status.OutOfDate)
                            {
                                st = Melmedex.ProjectSchematic.State.Pending;
                                componentQuickHelpId = @"wb2qh_ExcelRR";
                                break;
                            }

                            //check if Excel file has errors
                            if (excelFileStatus == MSExcelFileDataObject.Status.ErrorsWhenCalculating)
                            {
                                st = Melmedex.ProjectSchematic.State.ActionRequired;
                                componentQuickHelpId = @"wb2qh_ExcelED";
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    if (lockReadOnContainer != null)
                    {
                        lockReadOnContainer.Dispose();
                    }
                }

                //if state is up to date, use the up-to-date help
                if (st == Melmedex.ProjectSchematic.State.UpToDate)
                {
                    componentQuickHelpId = @"wb2qh_uptodate";
                }
            }
            State.Set(new ComponentState(st, componentQuickHelpId));
        }
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query asynchronously.
        /// </summary>         
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            context.InvokeAsync(invokeStruct);
            return State;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query synchronously.
        /// </summary>       
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, invokeStruct)
                .Wait();
            return State.Get();
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query asynchronously and reports progress on the supplied monitor.
        /// </summary>         
        public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            context.InvokeAsync(progressMonitor, invokeStruct);
            return State;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query synchronously and reports progress on the supplied monitor.
        /// </summary>       
        public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, invokeStruct)
                .Wait();
            return State.Get();
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query asynchronously with the given invoke configuration.
        /// </summary>         
        public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            context.InvokeAsync(invokeConfiguration, invokeStruct);
            return State;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query synchronously with the given invoke configuration.
        /// </summary>       
        public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, invokeStruct)
                .Wait();
            return State.Get();
        }

				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query asynchronously in the current invocation context.
        /// </summary>         
        public static Output<ComponentState> InvokeAsync(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            CurrentContext.AsQueryContext.InvokeAsync(invokeStruct);
            return State;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query synchronously in the current invocation context.
        /// </summary>       
        public static ComponentState InvokeAndWait(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, invokeStruct)
                .Wait();
            return State.Get();
        }

				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query asynchronously in the current invocation context with the given invoke configuration.
        /// </summary>         
        public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, invokeStruct);
            return State;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes this query synchronously in the current invocation context with the given invoke configuration.
        /// </summary>       
        public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery invokeStruct = new GetComponentStatusQuery();
            invokeStruct.SetContainer(Container);
            invokeStruct.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            invokeStruct.SetState(State);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, invokeStruct)
                .Wait();
            return State.Get();
        }

				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Creates an instance of the query struct.
        /// </summary>
        public static GetComponentStatusQuery Create()
        {
            return new GetComponentStatusQuery();
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        /// <summary>
        /// Creates an instance of the query struct with the given values.
        /// </summary>       
        public static GetComponentStatusQuery Create(DataContainerReference Container)
        {
            GetComponentStatusQuery instance = new GetComponentStatusQuery();
            instance.SetContainer(Container);
            return instance;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        /// <summary>
        /// Creates an instance of the query struct with the given values.
        /// </summary>       
        public static GetComponentStatusQuery Create(DataContainerReference Container, Dictionary<string, object> DefaultState)
        {
            GetComponentStatusQuery instance = new GetComponentStatusQuery();
            instance.SetContainer(Container);
            instance.SetDefaultState(DefaultState);
            Output<ComponentState> State = new Output<ComponentState>();
            instance.SetState(State);
            return instance;
        }

				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Sets the value of the Container.
        /// </summary>
        public GetComponentStatusQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Sets the value of the DefaultState.
        /// </summary>
        public GetComponentStatusQuery SetDefaultState(Dictionary<string, object> new_DefaultState)
        {
            DefaultState = new_DefaultState;
            _arguments_.Add("DefaultState");
            return this;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Sets the value of the State.
        /// </summary>
        public GetComponentStatusQuery SetState(Output<ComponentState> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }

				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes the query synchronously, and returns the returned output.
        /// </summary>
        public ComponentState InvokeAndWait(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(this)
                .Wait();
            return State.Get();
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes the query asynchronously, and returns the returned output.
        /// </summary>
        public Output<ComponentState> InvokeAsync(IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(this);
            return State;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes the query synchronously, reporting progress on the supplied monitor, and returns the returned output.
        /// </summary>
        public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this)
                .Wait();
            return State.Get();
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		        /// <summary>
        /// Invokes the query asynchronously, reporting progress on the supplied monitor, and returns the returned output.
        /// </summary>
        public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (State == null)
            {
                SetState(new Output<ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this);
            return State;
        }
        
				[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        /// <summary>
        /// The arguments that were specified in the argument list. Required for operating as Workbench Glue.
        /// </summary>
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
        /// <summary>
        /// Returns documentation about the struct or the specified parameter.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
    return "<summary>\r\n Return the status of the container.\r\n </summary>";
            }
            else if (paramName == "Container")
            {
                return "";
            }
            else if (paramName == "DefaultState")
            {
                return "";
            }
            else if (paramName == "State")
            {
                return "";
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
        
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        /// <summary>
        /// Whether argument processing has been completed. Required for operating as Workbench Glue.
        /// </summary>
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
    }
}
