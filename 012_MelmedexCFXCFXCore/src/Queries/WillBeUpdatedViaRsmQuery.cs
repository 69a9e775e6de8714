using System;
using System.Collections.Generic;
using Melmedex.CFX.Foundation;
using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.JobManager.Data;

namespace Melmedex.CFX.CFXCore.Queries
{
	/// <summary>
	/// Answers whether this CFX component system is configured to solve via RSM
	/// </summary>
	[DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "WillBeUpdatedViaRsmQuery")]
	[Query("WillBeUpdatedViaRsmQuery", Namespace = "CFXCoreAddin")]
	public class WillBeUpdatedViaRsmQuery : IQuery
	{
		#region Passed in properties

		/// <summary>
		/// Data Container for a CFX Solution component.
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Special hack for the SC Addin, don't use this normally
		/// </summary>
		[Parameter(IsOptional=true)]
		public bool CheckingForSystemCoupling;

		#endregion

		#region Property

		/// <summary>
		/// Returns if this component is configured to solve via RSM
		/// </summary>
		[Parameter(IsReturnValue=true)]
		public Output<bool> WillBeUpdatedViaRsm;

		/// <summary>
		/// Returns the selected configured queue if this component is configured to solve via RSM
		/// </summary>
		[Parameter(IsOptional=true)]
		public Output<string> RsmQueue;

		#endregion

		#region Execute Method

		/// <summary>
		/// Query execution method.
		/// </summary>
		/// <param name="context">Query context</param>
		public void Execute(IQueryContext context)
		{
			WillBeUpdatedViaRsm.Set( false );
			Output.SetIfNotNull<string>( RsmQueue, null );
			DataObjectContainer container = context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey) as DataObjectContainer;
			ComponentSolveSettingsEntity componentSolveSettingsDataObject = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, container);
			if (componentSolveSettingsDataObject != null)
			{	
				if (componentSolveSettingsDataObject.UpdateOption == JobRunMode.SolveViaRem3DContinue || componentSolveSettingsDataObject.UpdateOption == JobRunMode.SolveViaRemFLContinue)
				{
					Output.SetIfNotNull<string>( RsmQueue, componentSolveSettingsDataObject.ConfiguredQueue );
				}
				if (componentSolveSettingsDataObject.UpdateOption == JobRunMode.SolveViaRem3DContinue || componentSolveSettingsDataObject.UpdateOption == JobRunMode.SolveViaRemFLContinue)
				{
					WillBeUpdatedViaRsm.Set(true);
				}
			}
		}

		#endregion
		#region Generated static methods

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<bool> InvokeAsync( IQueryContext context, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			context.InvokeAsync( _query_ );
			return _WillBeUpdatedViaRsm_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static bool InvokeAndWait( IQueryContext context, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
			_invokeConfiguration_.WillBeWaitedFor = true;
			context.InvokeAsync( _invokeConfiguration_, _query_ ).Wait();
			return _WillBeUpdatedViaRsm_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<bool> InvokeAsync( IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			context.InvokeAsync( progressMonitor, _query_ );
			return _WillBeUpdatedViaRsm_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static bool InvokeAndWait( IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
			_invokeConfiguration_.WillBeWaitedFor = true;
			_invokeConfiguration_.ProgressMonitor = progressMonitor;
			context.InvokeAsync( _invokeConfiguration_, _query_ ).Wait();
			return _WillBeUpdatedViaRsm_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<bool> InvokeAsync( IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			context.InvokeAsync( invokeConfiguration, _query_ );
			return _WillBeUpdatedViaRsm_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static bool InvokeAndWait( IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync( invokeConfiguration, _query_ ).Wait();
			return _WillBeUpdatedViaRsm_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<bool> InvokeAsync( DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			CurrentContext.AsQueryContext.InvokeAsync( _query_ );
			return _WillBeUpdatedViaRsm_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static bool InvokeAndWait( DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
			_invokeConfiguration_.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync( _invokeConfiguration_, _query_ ).Wait();
			return _WillBeUpdatedViaRsm_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<bool> InvokeAsync( InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, _query_ );
			return _WillBeUpdatedViaRsm_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static bool InvokeAndWait( InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync( invokeConfiguration, _query_ ).Wait();
			return _WillBeUpdatedViaRsm_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static WillBeUpdatedViaRsmQuery Create()
		{
			return new WillBeUpdatedViaRsmQuery();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static WillBeUpdatedViaRsmQuery Create( DataContainerReference Container )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			return _query_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static WillBeUpdatedViaRsmQuery Create( DataContainerReference Container, bool CheckingForSystemCoupling, Output<string> RsmQueue )
		{
			WillBeUpdatedViaRsmQuery _query_ = new WillBeUpdatedViaRsmQuery();
			_query_.SetContainer( Container );
			_query_.SetCheckingForSystemCoupling( CheckingForSystemCoupling );
			_query_.SetRsmQueue( RsmQueue );
			Output<bool> _WillBeUpdatedViaRsm_ = new Output<bool>();
			_query_.SetWillBeUpdatedViaRsm( _WillBeUpdatedViaRsm_ );
			return _query_;
		}

		#endregion
		#region Generated class

		#region Generated specify arguments methods

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public WillBeUpdatedViaRsmQuery SetContainer( DataContainerReference new_Container )
		{
			Container = new_Container;
			_arguments_.Add( "Container" );
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public WillBeUpdatedViaRsmQuery SetCheckingForSystemCoupling( bool new_CheckingForSystemCoupling )
		{
			CheckingForSystemCoupling = new_CheckingForSystemCoupling;
			_arguments_.Add( "CheckingForSystemCoupling" );
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public WillBeUpdatedViaRsmQuery SetRsmQueue( Output<string> new_RsmQueue )
		{
			RsmQueue = new_RsmQueue;
			_arguments_.Add( "RsmQueue" );
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public WillBeUpdatedViaRsmQuery SetWillBeUpdatedViaRsm( Output<bool> new_WillBeUpdatedViaRsm )
		{
			WillBeUpdatedViaRsm = new_WillBeUpdatedViaRsm;
			_arguments_.Add( "WillBeUpdatedViaRsm" );
			return this;
		}

		#endregion

		#region Generated InvokeAndWait method

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool InvokeAndWait( IQueryContext context )
		{
			if (WillBeUpdatedViaRsm == null)
			{
				SetWillBeUpdatedViaRsm( new Output<bool>() );
			}
			context.InvokeAsync( this ).Wait();
			return WillBeUpdatedViaRsm.Get();
		}

		#endregion
		#region Generated InvokeAsync method

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<bool> InvokeAsync( IQueryContext context )
		{
			if (WillBeUpdatedViaRsm == null)
			{
				SetWillBeUpdatedViaRsm( new Output<bool>() );
			}
			context.InvokeAsync( this );
			return WillBeUpdatedViaRsm;
		}

		#endregion
		#region Generated InvokeAndWait with progressMonitor method

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool InvokeAndWait( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context )
		{
			if (WillBeUpdatedViaRsm == null)
			{
				SetWillBeUpdatedViaRsm( new Output<bool>() );
			}
			context.InvokeAsync( progressMonitor, this ).Wait();
			return WillBeUpdatedViaRsm.Get();
		}

		#endregion
		#region Generated InvokeAsync with progressMonitor method

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<bool> InvokeAsync( Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context )
		{
			if (WillBeUpdatedViaRsm == null)
			{
				SetWillBeUpdatedViaRsm( new Output<bool>() );
			}
			context.InvokeAsync( progressMonitor, this );
			return WillBeUpdatedViaRsm;
		}

		#endregion

		#region Generated SpecifiedArguments,GetDocumentation methods
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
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

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static String _GetDocumentation_( String paramName )
		{
			if ( paramName == "Container" ) {
				return "Data Container for a CFX Solution component.";
			}
			if ( paramName == "CheckingForSystemCoupling" ) {
				return "Special hack for the SC Addin, don't use this normally";
			}
			if ( paramName == "RsmQueue" ) {
				return "Returns the selected configured queue if this component is configured to solve via RSM";
			}
			if ( paramName == "WillBeUpdatedViaRsm" ) {
				return "Returns if this component is configured to solve via RSM";
			}
			return null;
		}
		#endregion

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null) {
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool _IsArgListProcessed_ = false;

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private List<String> _argumentsList_ = null;

		#endregion
	}
}
