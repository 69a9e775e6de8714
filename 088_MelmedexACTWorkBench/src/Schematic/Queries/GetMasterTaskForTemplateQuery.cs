using Melmedex.ACT.WorkBench.Automation.Workflows;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
	// Query: GetMasterTaskForTemplateQuery
	[Query("GetMasterTaskForTemplate", Namespace = "ACT")]
	public class GetMasterTaskForTemplateQuery : IQuery
	{
		[Parameter]
		/// <summary>
		/// The task template's reference
		/// </summary>
		public DataReference Template;
		[Parameter(IsReturnValue = true)]
		/// <summary>
		/// The task templat wrapper
		/// </summary>
		public Output<Object> TaskTemplate;

		/// <summary>
		/// Executes the Query
		/// </summary>
		public void Execute(IQueryContext context)
		{
			var wrapper = Addin.SchematicManager._wrappers.GetWrapper<TaskTemplate>(
				Template.DataIdentifier, // key 
				Template.DataIdentifier  // args
			 );
			this.TaskTemplate.Set(wrapper);
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(IQueryContext context, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			context.InvokeAsync(query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(IQueryContext context, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			context.InvokeAsync(progressMonitor, query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			context.InvokeAsync(invokeConfiguration, query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			CurrentContext.AsQueryContext.InvokeAsync(query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return result.Get();
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery asynchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<Object> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return result;
		}

		/// <summary>
		/// Invokes the GetMasterTaskForTemplateQuery synchronously
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Object InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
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
		public static GetMasterTaskForTemplateQuery Create()
		{
			return new GetMasterTaskForTemplateQuery();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetMasterTaskForTemplateQuery Create(DataReference Template)
		{
			GetMasterTaskForTemplateQuery query = new GetMasterTaskForTemplateQuery();
			query.SetTemplate(Template);
			var result = new Output<Object>();
			query.SetTaskTemplate(result);
			return query;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetMasterTaskForTemplateQuery SetTemplate(DataReference new_Template)
		{
			this.Template = new_Template;
			_arguments_.Add("Template");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetMasterTaskForTemplateQuery SetTaskTemplate(Output<Object> new_TaskTemplate)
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
				return "<summary>\r\n  This query obtains the task template wrapper for the supplied component template\r\n </summary>";
			}
			if (paramName == "Template")
			{
				return "The task template's reference";
			}
			if (paramName == "TaskTemplate")
			{
				return "The task templat wrapper";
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
