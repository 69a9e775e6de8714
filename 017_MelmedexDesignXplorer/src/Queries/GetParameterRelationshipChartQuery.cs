using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.DesignXplorer.Queries
{
	/// <summary>
	/// Get the DataReference of the ParameterRelationshipChart associated with a ParameterRelationship.
	/// An exception is thrown if the entity is not found.
	/// </summary>
	/// <example>
	/// <para>
	/// The following example shows how the user can get a ParameterRelationshipChart to export its data as .csv file.
	/// </para>
	/// <code>
	///     system1 = GetSystem(Name="RSO")
	///     optimization1 = system1.GetContainer(ComponentName="Optimization")
	///     optimizationModel1 = optimization1.GetModel()
	///     parameterRelationship1 = optimizationModel1.GetParameterRelationship(Name="ParameterRelationship")
	///     chart1 = parameterRelationship1.GetChart()
	///     Parameters.ExportData(Data=chart1,FileName="E:/Temp/Relationship.csv")
	/// </code>
	/// </example>
	[Query("GetParameterRelationshipChart", Namespace = "Parameters", Exposure = ExposureLevel.Normal)]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "ParameterRelationship", "GetChart")]
	public class GetParameterRelationshipChartQuery : IQuery
	{
		/// <summary>
		/// Performs the query operation.
		/// </summary>
		/// <param name="context">The context of the operation.</param>
		/// <exception cref="ArgumentException">@error_found ParameterRelationshipChart of ParameterRelationship {0} not found.</exception>
		public void Execute(IQueryContext context)
		{
			EvaluationContainer container = Addin.GetEvaluationContainerObject(context, ParameterRelationship);
			if (container != null)
			{
				foreach (ParameterRelationshipChartDataObject dataObject in container.GetDataObjectsByType<ParameterRelationshipChartDataObject>())
				{
					DataReference value = dataObject.GetDataReference();
					if (dataObject.ParameterRelationship == ParameterRelationship)
					{
						Output.SetIfNotNull(Chart, value);
						return;
					}
				}
			}

			throw new ArgumentException(Message.Format("ParameterRelationshipChart of ParameterRelationship {0} not found.", ParameterRelationship.Name));
		}

		/// <summary>
		/// Parent ParameterRelationship entity.
		/// </summary>
		[Parameter()]
		public DataReference ParameterRelationship;

		/// <summary>
		/// The DataReference of the ParameterRelationshipChart.
		/// </summary>
		[Parameter(IsReturnValue = true, ReturnValueVariableName = "chart")]
		public Output<DataReference> Chart;


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			context.InvokeAsync(query);
			return _Chart_out_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return _Chart_out_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			context.InvokeAsync(progressMonitor, query);
			return _Chart_out_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return _Chart_out_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			context.InvokeAsync(invokeConfiguration, query);
			return _Chart_out_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return _Chart_out_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			CurrentContext.AsQueryContext.InvokeAsync(query);
			return _Chart_out_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return _Chart_out_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
			return _Chart_out_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
			return _Chart_out_.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetParameterRelationshipChartQuery Create()
		{
			var query = new GetParameterRelationshipChartQuery();
			return query;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetParameterRelationshipChartQuery Create(DataReference ParameterRelationship)
		{
			var query = new GetParameterRelationshipChartQuery();
			query.SetParameterRelationship(ParameterRelationship);
			var _Chart_out_ = new Output<DataReference>();
			query.SetChart(_Chart_out_);
			return query;
		}


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetParameterRelationshipChartQuery SetParameterRelationship(DataReference new_ParameterRelationship)
		{
			ParameterRelationship = new_ParameterRelationship;
			_arguments_.Add("ParameterRelationship");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetParameterRelationshipChartQuery SetChart(Output<DataReference> new_Chart)
		{
			Chart = new_Chart;
			_arguments_.Add("Chart");
			return this;
		}
		/// <summary>
		/// This is internal only.
		/// </summary>
		/// <param name="context">The context of the query.</param>
		/// <returns>Return value</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IQueryContext context)
		{
			if (Chart == null)
			{
				SetChart(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return Chart.Get();
		}

		/// <summary>
		/// This is internal only.
		/// </summary>
		/// <param name="context">The context of the query.</param>
		/// <returns>Return value</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IQueryContext context)
		{
			if (Chart == null)
			{
				SetChart(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return Chart;
		}

		/// <summary>
		/// This is internal only.
		/// </summary>
		/// <param name="progressMonitor">The progress monitor of the operation.</param>
		/// <param name="context">The context of the query.</param>
		/// <returns>Return value</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Chart == null)
			{
				SetChart(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return Chart.Get();
		}

		/// <summary>
		/// This is internal only.
		/// </summary>
		/// <param name="progressMonitor">The progress monitor of the operation.</param>
		/// <param name="context">The context of the query.</param>
		/// <returns>Return value</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (Chart == null)
			{
				SetChart(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return Chart;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n" + " Get the DataReference of the ParameterRelationshipChart associated with a ParameterRelationship.\r\n" + " An exception is thrown if the entity is not found.\r\n" + " </summary>\r\n" + " <example>\r\n" + " <para>\r\n" + " The following example shows how the user can get a ParameterRelationshipChart to export its data as .csv file.\r\n" + " </para>\r\n" + " <code>\r\n" + "     system1 = GetSystem(Name=\"RSO\")\r\n" + "     optimization1 = system1.GetContainer(ComponentName=\"Optimization\")\r\n" + "     optimizationModel1 = optimization1.GetModel()\r\n" + "     parameterRelationship1 = optimizationModel1.GetParameterRelationship(Name=\"ParameterRelationship\")\r\n" + "     chart1 = parameterRelationship1.GetChart()\r\n" + "     Parameters.ExportData(Data=chart1,FileName=\"E:/Temp/Relationship.csv\")\r\n" + " </code>\r\n" + " </example>";
			}
			else if (paramName == nameof(ParameterRelationship))
			{
				return "Parent ParameterRelationship entity.";
			}
			else if (paramName == nameof(Chart))
			{
				return "The DataReference of the ParameterRelationshipChart.";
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
