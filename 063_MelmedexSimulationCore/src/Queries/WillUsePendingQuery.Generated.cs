#pragma warning disable
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using ArgumentList = System.Collections.Generic.List<string>;

namespace Melmedex.Simulation.Core.Queries
{
	public partial class WillUsePendingQuery
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_ => _argumentsList_ ?? (_argumentsList_ = new List<string>());

		/// <summary>
		/// A static factory method for obtaining a new instance of the <see cref="WillUsePendingQuery"/>.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static WillUsePendingQuery Create()
		{
			return new WillUsePendingQuery();
		}

		/// <summary>
		/// A static factory method for obtaining a new instance of the <see cref="WillUsePendingQuery"/>.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static WillUsePendingQuery Create(DataContainerReference Container, Output<bool> WillBePending)
		{
			var result = new WillUsePendingQuery();
			result.SetContainer(Container);
			result.SetWillBePending(WillBePending);
			return result;
		}

		/// <summary>
		/// Sets the specified Container for this WillUsePendingQuery.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public WillUsePendingQuery SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add(nameof(Container));
			return this;
		}

		/// <summary>
		/// Sets the specified WillBePending for this WillUsePendingQuery.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public WillUsePendingQuery SetWillBePending(Output<bool> new_WillBePending)
		{
			WillBePending = new_WillBePending;
			_arguments_.Add(nameof(WillBePending));
			return this;
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the given context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			return context.InvokeAsync(query);
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the given context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			var invokeConfiguration = new InvokeConfiguration {WillBeWaitedFor = true};
			context.InvokeAsync(invokeConfiguration, query).Wait();
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the given context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			return context.InvokeAsync(progressMonitor, query);
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the given context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			var invokeConfiguration = new InvokeConfiguration {WillBeWaitedFor = true};
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, query).Wait();
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the given context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			return context.InvokeAsync(invokeConfiguration, query);
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the given context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the current context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			return CurrentContext.AsQueryContext.InvokeAsync(query);
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the current context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			var invokeConfiguration = new InvokeConfiguration {WillBeWaitedFor = true};
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the current context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
		}

		/// <summary>
		/// Invokes the <see cref="WillUsePendingQuery"/> in the current context with the specified arguments.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Output<bool> WillBePending)
		{
			var query = new WillUsePendingQuery();
			query.SetContainer(Container);
			query.SetWillBePending(WillBePending);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
		}

		/// <summary>
		/// Invokes this WillUsePendingQuery in the given context.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IQueryContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		/// <summary>
		/// Invokes this WillUsePendingQuery in the given context.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IQueryContext context)
		{
			return context.InvokeAsync(this);
		}

		/// <summary>
		/// Invokes this WillUsePendingQuery in the given context.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		/// <summary>
		/// Invokes this WillUsePendingQuery in the given context.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		/// <summary>
		/// Returns the names of arguments that were specified on command construction time.
		/// Unspecified arguments are assumed to have their default values.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		/// <summary>
		/// Return the documentation of the specific argument
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName == "WillBePending")
			{
			    return "The query to use for accessing the container.";
			}
			return null;
		}
	}
}
#pragma warning restore
