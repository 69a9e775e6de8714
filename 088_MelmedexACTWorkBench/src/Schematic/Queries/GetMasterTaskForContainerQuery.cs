using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	// Query: GetMasterTaskForContainerQuery
	[Query("GetMasterTaskForContainer", Namespace = "ACT")]
	public class GetMasterTaskForContainerQuery : IQuery
	{
		[Parameter]
		/// <summary>
		/// The task container.
		/// </summary>
		public DataContainerReference Container;
		[Parameter(IsReturnValue = true)]
		/// <summary>
		/// The task template wrapper
		/// </summary>
		public Output<Object> TaskTemplate;

		/// <summary>
		/// Executes the Query
		/// </summary>
		public void Execute(IQueryContext context)
		{
			var task = GetTaskForContainerQuery.InvokeAndWait(this.Container) as Melmedex.ACT.WorkBench.Automation.Workflows.Task;
			this.TaskTemplate.Set(task.Template);
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(IQueryContext context, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			context.InvokeAsync(query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(IQueryContext context, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			context.InvokeAsync(progressMonitor, query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			context.InvokeAsync(invokeConfiguration, query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			CurrentContext.AsQueryContext.InvokeAsync(query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForContainerQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetMasterTaskForContainerQuery Create()
		{
			return new GetMasterTaskForContainerQuery();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetMasterTaskForContainerQuery Create(DataContainerReference Container)
		{
			GetMasterTaskForContainerQuery query = new GetMasterTaskForContainerQuery();
			query.SetContainer(Container);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			return query;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetMasterTaskForContainerQuery SetContainer(DataContainerReference new_Container)
		{
			this.Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetMasterTaskForContainerQuery SetTaskTemplate(Output<Object> new_TaskTemplate)
		{
			this.TaskTemplate = new_TaskTemplate;
			_arguments_.Add("TaskTemplate");
			return this;
		}

		/// <summary>
		/// Invokes this query synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Object InvokeAndWait(IQueryContext context)
		{
			if ((object)this.TaskTemplate == null)
			{
				SetTaskTemplate(new Output<Object>());
			}
			context.InvokeAsync(this).Wait();
			return this.TaskTemplate.Get();
		}

		/// <summary>
		/// Invokes this query asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<Object> InvokeAsync(IQueryContext context)
		{
			if ((object)this.TaskTemplate == null)
			{
				SetTaskTemplate(new Output<Object>());
			}
			context.InvokeAsync(this);
			return this.TaskTemplate;
		}

		/// <summary>
		/// Invokes this query synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Object InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if ((object)this.TaskTemplate == null)
			{
				SetTaskTemplate(new Output<Object>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.TaskTemplate.Get();
		}

		/// <summary>
		/// Invokes this query asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<Object> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if ((object)this.TaskTemplate == null)
			{
				SetTaskTemplate(new Output<Object>());
			}
			context.InvokeAsync(progressMonitor, this);
			return this.TaskTemplate;
		}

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
				return "<summary>\r\n  This query obtains the ACT task template wrapper for the supplied component container\r\n </summary>";
			}
			if (paramName == "Container")
			{
				return "The task container.";
			}
			if (paramName == "TaskTemplate")
			{
				return "The task template wrapper";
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

	}

}
