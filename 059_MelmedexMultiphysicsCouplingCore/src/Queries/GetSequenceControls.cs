using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;


namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	[Query("GetSequenceControls", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Hidden)]
	[DataContainerMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetSequenceControls")]
	public class GetSequenceControls : IQuery
	{
		/// <summary>
		/// System coupling setup container.
		/// </summary>
		/// <type>DataContainerReference</type>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Data reference of the sequence controls in the container.
		/// </summary>
		/// <type>DataReference</type>
		[Parameter(IsReturnValue = true)]
		public Output<DataReference> SequenceControls;


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		// utility data bound to this command
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IQueryContext context)
		{
			QueryHelper.ValidateContainerArgument(Container);
			Output.SetIfNotNull(SequenceControls, QueryHelper.GetDataReferenceFromContainer(context, Container, "SequenceControl"));
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			context.InvokeAsync(query);
			return SEQUENCECONTROLS;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, query).Wait();
			return SEQUENCECONTROLS.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="progressMonitor">progressMonitor to use for progress notifications</param>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			context.InvokeAsync(progressMonitor, query);
			return SEQUENCECONTROLS;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="progressMonitor">progressMonitor to use for progress notifications</param>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, query).Wait();
			return SEQUENCECONTROLS.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			context.InvokeAsync(invokeConfiguration, query);
			return SEQUENCECONTROLS;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return SEQUENCECONTROLS.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			CurrentContext.AsQueryContext.InvokeAsync(query);
			return SEQUENCECONTROLS;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
			return SEQUENCECONTROLS.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return SEQUENCECONTROLS;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return SEQUENCECONTROLS.Get();
		}

		/// <summary>
		/// Creates a new instance of the command
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetSequenceControls Create()
		{
			return new GetSequenceControls();
		}

		/// <summary>
		/// Creates a new instance of the command
		/// </summary>
		/// <param name="Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetSequenceControls Create(DataContainerReference Container)
		{
			var query = new GetSequenceControls();
			query.SetContainer(Container);
			var SEQUENCECONTROLS = new Output<DataReference>();
			query.SetSequenceControls(SEQUENCECONTROLS);
			return query;
		}

		/// <summary>
		/// Sets the Container parameter and returns this command
		/// </summary>
		/// <param name="new_Container">
		/// System coupling setup container.
		/// </param>
		/// <returns>This command for fluent-style method chaining</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetSequenceControls SetContainer(DataContainerReference new_Container)
		{
			this.Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		/// <summary>
		/// Sets the SequenceControls output argument and returns this command
		/// </summary>
		/// <param name="new_SequenceControls">
		/// User-supplied object that will be filled in when this command is invoked.
		/// </param>
		/// <returns>This command for fluent-style method chaining</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetSequenceControls SetSequenceControls(Output<DataReference> new_SequenceControls)
		{
			this.SequenceControls = new_SequenceControls;
			_arguments_.Add("SequenceControls");
			return this;
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IQueryContext context)
		{
			if (this.SequenceControls == null)
			{
				this.SetSequenceControls(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return this.SequenceControls.Get();
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <param name="context">Command context to use for execution</param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IQueryContext context)
		{
			if (this.SequenceControls == null)
			{
				this.SetSequenceControls(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return SequenceControls;
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="progressMonitor">progressMonitor to use for progress notifications</param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.SequenceControls == null)
			{
				this.SetSequenceControls(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.SequenceControls.Get();
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <param name="context">Command context to use for execution</param>
		/// <param name="progressMonitor">ProgressMonitor to use for progress notifications</param>
		/// <returns>
		/// Data reference of the sequence controls in the container.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.SequenceControls == null)
			{
				this.SetSequenceControls(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return SequenceControls;
		}

		// utility method supporting the _SpecifiedArguments_ property defined further below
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

		/// <summary>
		/// Reports the names of arguments that have been explicitly set.  Suitable for use when reconstructing
		/// this query.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		/// <summary>
		/// Gets the reference documentation for this query parameter
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return
@"<summary>
 Returns the sequence controls from a system coupling setup container.
 </summary>";
			}
			if (paramName == "Container")
			{
				return
@"System coupling setup container.";
			}
			if (paramName == "SequenceControls")
			{
				return
@"Data reference of the sequence controls in the container.";
			}
			return null;
		}
	}
}
