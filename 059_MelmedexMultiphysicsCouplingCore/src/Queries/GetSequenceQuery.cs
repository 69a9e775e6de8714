using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;


namespace Melmedex.MultiphysicsCoupling.Core.Queries
{
	[Query("GetSequence", Namespace = "MultiphysicsCoupling", Exposure = ExposureLevel.Hidden)]
	[DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "SequenceControl", "GetSequence")]
	public class GetSequenceQuery : IQuery
	{
		/// <summary>
		/// Sequence controls entity.
		/// </summary>
		/// <type>DataReference</type>
		[Parameter]
		public DataReference SequenceControls;

		/// <summary>
		/// The participant for which to get the sequence.
		/// </summary>
		/// <type>DataReference</type>
		[Parameter]
		public DataReference Participant;

		/// <summary>
		/// Sequence value for the given participant.
		/// </summary>
		/// <type>Integer</type>
		[Parameter(IsReturnValue = true)]
		public Output<int> Value;


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		// utility data bound to this command
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IQueryContext context)
		{
			ValidateArguments();

			var sequenceDict = (Dictionary<DataReference, int>)GetEntityPropertyQuery.InvokeAndWait(context, SequenceControls, "Sequence");

			Output.SetIfNotNull(Value, sequenceDict[Participant]);
		}

		private void ValidateArguments()
		{
			if (SequenceControls == null)
			{
				throw new ArgumentException("Sequence Controls cannot be null.");
			}

			if (Participant == null)
			{
				throw new ArgumentException("Participant cannot be null.");
			}
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<int> InvokeAsync(IQueryContext context, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			context.InvokeAsync(query);
			return VALUE;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static int InvokeAndWait(IQueryContext context, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, query).Wait();
			return VALUE.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="progressMonitor">progressMonitor to use for progress notifications</param>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<int> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			context.InvokeAsync(progressMonitor, query);
			return VALUE;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="progressMonitor">progressMonitor to use for progress notifications</param>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static int InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, query).Wait();
			return VALUE.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<int> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			context.InvokeAsync(invokeConfiguration, query);
			return VALUE;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static int InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return VALUE.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<int> InvokeAsync(DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			CurrentContext.AsQueryContext.InvokeAsync(query);
			return VALUE;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static int InvokeAndWait(DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			var config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
			return VALUE.Get();
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<int> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return VALUE;
		}

		/// <summary>
		/// Executes the query and waits for completion on the calling thread
		/// </summary>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static int InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return VALUE.Get();
		}

		/// <summary>
		/// Creates a new instance of the command
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetSequenceQuery Create()
		{
			return new GetSequenceQuery();
		}

		/// <summary>
		/// Creates a new instance of the command
		/// </summary>
		/// <param name="SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <param name="Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetSequenceQuery Create(DataReference SequenceControls, DataReference Participant)
		{
			var query = new GetSequenceQuery();
			query.SetSequenceControls(SequenceControls);
			query.SetParticipant(Participant);
			var VALUE = new Output<int>();
			query.SetValue(VALUE);
			return query;
		}

		/// <summary>
		/// Sets the SequenceControls parameter and returns this command
		/// </summary>
		/// <param name="new_SequenceControls">
		/// Sequence controls entity.
		/// </param>
		/// <returns>This command for fluent-style method chaining</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetSequenceQuery SetSequenceControls(DataReference new_SequenceControls)
		{
			this.SequenceControls = new_SequenceControls;
			_arguments_.Add("SequenceControls");
			return this;
		}

		/// <summary>
		/// Sets the Participant parameter and returns this command
		/// </summary>
		/// <param name="new_Participant">
		/// The participant for which to get the sequence.
		/// </param>
		/// <returns>This command for fluent-style method chaining</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetSequenceQuery SetParticipant(DataReference new_Participant)
		{
			this.Participant = new_Participant;
			_arguments_.Add("Participant");
			return this;
		}

		/// <summary>
		/// Sets the Value output argument and returns this command
		/// </summary>
		/// <param name="new_Value">
		/// User-supplied object that will be filled in when this command is invoked.
		/// </param>
		/// <returns>This command for fluent-style method chaining</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetSequenceQuery SetValue(Output<int> new_Value)
		{
			this.Value = new_Value;
			_arguments_.Add("Value");
			return this;
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public int InvokeAndWait(IQueryContext context)
		{
			if (this.Value == null)
			{
				this.SetValue(new Output<int>());
			}
			context.InvokeAsync(this).Wait();
			return this.Value.Get();
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <param name="context">Command context to use for execution</param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<int> InvokeAsync(IQueryContext context)
		{
			if (this.Value == null)
			{
				this.SetValue(new Output<int>());
			}
			context.InvokeAsync(this);
			return Value;
		}

		/// <summary>
		/// Executes the query
		/// </summary>
		/// <param name="context">Query context to use for execution</param>
		/// <param name="progressMonitor">progressMonitor to use for progress notifications</param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public int InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.Value == null)
			{
				this.SetValue(new Output<int>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return this.Value.Get();
		}

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <param name="context">Command context to use for execution</param>
		/// <param name="progressMonitor">ProgressMonitor to use for progress notifications</param>
		/// <returns>
		/// Sequence value for the given participant.
		/// </returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<int> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (this.Value == null)
			{
				this.SetValue(new Output<int>());
			}
			context.InvokeAsync(progressMonitor, this);
			return Value;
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
 Returns the sequence value for a participant.
 </summary>";
			}
			if (paramName == "SequenceControls")
			{
				return
@"Sequence controls entity.";
			}
			if (paramName == "Participant")
			{
				return
@"The participant for which to get the sequence.";
			}
			if (paramName == "Value")
			{
				return
@"Sequence value for the given participant.";
			}
			return null;
		}
	}
}
