using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.EKM.Commands
{
	[QueryAttribute("IsConnectionOpen", Exposure = ExposureLevel.Advanced)]
	public class IsConnectionOpenQuery : IQuery
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		[Parameter]
		public string Name
		{
			get;
			set;
		}

		[Parameter(IsReturnValue = true)]
		public Output<bool> ReturnValue
		{
			get;
			set;
		}

		public void Execute(IQueryContext context)
		{
			ReturnValue.Set(Models.RepositoryModel.Instance.IsConnectionOpen(Name));
		}

		/// <summary>
		/// Invokes this query with specified parameters. The query is invoked asynchronously.
		/// </summary>
		/// <returns>The <see cref="Output{T}"/> instance holding the return value that will be set at some later time.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(IQueryContext context, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			context.InvokeAsync(query);
			return output;
		}

		/// <summary>
		/// Invokes this query with specified parameters and waits for the query to complete.
		/// </summary>
		/// <returns>The return value of the query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(IQueryContext context, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, query).Wait();
			return output.Get();
		}

		/// <summary>
		/// Invokes this query with specified parameters and connects it to a given progress monitor. The query is invoked asynchronously.
		/// </summary>
		/// <param name="progressMonitor">The <see cref="IProgressMonitor"/> to connect the query to.</param>
		/// <returns>The <see cref="Output{T}"/> instance holding the return value that will be set at some later time.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			context.InvokeAsync(progressMonitor, query);
			return output;
		}

		/// <summary>
		/// Invokes this query with specified parameters and waits for the query to complete. It also takes an additional progress monitor parameter to connect to the query.
		/// </summary>
		/// <param name="progressMonitor">The <see cref="IProgressMonitor"/> to connect the query to.</param>
		/// <returns>The return value of the query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, query).Wait();
			return output.Get();
		}

		/// <summary>
		/// Invokes this query with specified parameters using a given invoke configuration. The query is invoked asynchronously.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a query.</param>
		/// <returns>The <see cref="Output{T}"/> instance holding the return value that will be set at some later time.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			context.InvokeAsync(invokeConfiguration, query);
			return output;
		}

		/// <summary>
		/// Invokes this query with specified parameters using a given invoke configuration and waits for the query to complete.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a query.</param>
		/// <returns>The return value of the query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return output.Get();
		}

		/// <summary>
		/// Invokes this query with specified parameters in the current context. The query is invoked asynchronously.
		/// </summary>
		/// <returns>The <see cref="Output{T}"/> instance holding the return value that will be set at some later time.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			CurrentContext.AsQueryContext.InvokeAsync(query);
			return output;
		}

		/// <summary>
		/// Invokes this query with specified parameters in the current context and waits for the query to complete.
		/// </summary>
		/// <returns>The return value of the query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
			return output.Get();
		}

		/// <summary>
		/// Invokes this query with specified parameters in the current context using a given invoke configuration. The query is invoked asynchronously.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a query.</param>
		/// <returns>The <see cref="Output{T}"/> instance holding the return value that will be set at some later time.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);

			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return output;
		}

		/// <summary>
		/// Invokes this query with specified parameters in the current context using a given invoke configuration and waits for the query to complete.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a query.</param>
		/// <returns>The return value of the query.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return output.Get();
		}

		/// <summary>
		/// Creates a new instance of this query.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsConnectionOpenQuery Create()
		{
			return new IsConnectionOpenQuery();
		}

		/// <summary>
		/// Creates a new instance of this query with the given parameters.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static IsConnectionOpenQuery Create(string Name)
		{
			IsConnectionOpenQuery query = new IsConnectionOpenQuery();
			query.SetName(Name);
			Output<bool> output = new Output<bool>();
			query.SetReturnValue(output);
			return query;
		}

		/// <summary>
		/// Sets the <see name="Name"/> parameter to given value.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsConnectionOpenQuery SetName(string new_Name)
		{
			Name = new_Name;
			_arguments_.Add("Name");
			return this;
		}

		/// <summary>
		/// Sets the <see name="ReturnValue"/> parameter to given value.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IsConnectionOpenQuery SetReturnValue(Output<bool> new_ReturnValue)
		{
			ReturnValue = new_ReturnValue;
			_arguments_.Add("ReturnValue");
			return this;
		}

		/// <summary>
		/// Invokes this query and gets the return value. If the return value is not already available, it waits until it is computed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait(IQueryContext context)
		{
			if (ReturnValue == null)
			{
				SetReturnValue(new Output<bool>());
			}

			context.InvokeAsync(this).Wait();
			return ReturnValue.Get();
		}

		/// <summary>
		/// Invokes this query and returns its return value without waiting for it to be available.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<bool> InvokeAsync(IQueryContext context)
		{
			if (ReturnValue == null)
			{
				SetReturnValue(new Output<bool>());
			}

			context.InvokeAsync(this);
			return ReturnValue;
		}

		/// <summary>
		/// Invokes this query and gets the return value. If the return value is not already available, it waits until it is computed.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (ReturnValue == null)
			{
				SetReturnValue(new Output<bool>());
			}

			context.InvokeAsync(progressMonitor, this).Wait();
			return ReturnValue.Get();
		}

		/// <summary>
		/// Invokes this query and returns its return value without waiting for it to be available.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<bool> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (ReturnValue == null)
			{
				SetReturnValue(new Output<bool>());
			}

			context.InvokeAsync(progressMonitor, this);
			return ReturnValue;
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
