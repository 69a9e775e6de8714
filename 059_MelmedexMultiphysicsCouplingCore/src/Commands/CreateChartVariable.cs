using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Rules;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
	/// <summary>
	/// <para>Creates a chart variable based on specified quailified name and adds it to the specified convergence chart. </para>
	/// <para>During System Coupling Solution cell Update or after Solution cell Update, user can create convergence chart and 
	///  add chart variables. A chart variable is based on specified fully qualified name. GetChartVariableNames query returns 
	/// a dictionary of fully qualified chart variable names and display names. This can be used to create charts.</para> 
	/// <para> Data transfer chart variable format</para>
	/// <list type=""> 
	/// <item>Qualified Name Format - "Target Participant Internal Name":"Data Transfer Internal Name":"Variable Name": "Operator Name"</item> 
	/// <item>Qualfied Name Example- "Solution 1:Data Transfer 1:Change:Maximum"</item>
	/// <item>Display Name Example- "Fluid Flow (FLUENT):Data Transfer 1:Change:Maximum"</item>
	/// </list>
	///  <para> Solver chart variable format</para>
	/// <list type=""> 
	/// <item>Qualified Name Format - "Participant Internal Name":"Variable Name"</item> 
	/// <item>Qualfied Name Example- "Solution 1:Continuity Convergence" </item>
	/// <item>Display Name Example- "Fluid Flow (FLUENT):Continuity Convergence"</item>
	/// </list>
	/// </summary>
	/// <example> <para>
	/// The following example demonstrates creation of chart variables. It is assumed that user has setup partcipants (e.g. Transient Structural 
	/// and Fluid Flow(Fluent) and System Coupling system, and also solved coupled analysis. 
	/// </para><code>
	/// # Get System Couplng Solution
	/// system1 = GetSystem(Name="SC")
	/// solution1 = system1.GetContainer(ComponentName="Solution")
	/// <para>
	/// # Create Convergence Chart 
	/// ConvergenceChart1 = solution1.CreateConvergenceChart(Name="Chart") 
	/// # Create a Data Transfer chart variable 
	/// ChartVariable1 = ConvergenceChart1.CreateVariable(QualifiedName="Solution 1:Data Transfer 1:Change:Maximum",DisplayName="Fluid Flow (FLUENT):Data Transfer 1:Change:Maximum")
	/// # Create a solver chart variable 
	/// ChartVariable2 = ConvergenceChart1.CreateVariable(QualifiedName="Solution 1:Continuity Convergence",DisplayName="Fluid Flow (FLUENT):Continuity Convergence") 
	/// </para></code>
	/// </example>
	[CommandAttribute("CreateChartVariable", Namespace="MultiphysicsCoupling", Exposure=ExposureLevel.None)]
	[Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.MultiphysicsCoupling.Core.Addin:Solution", "ConvergenceChart", "CreateVariable")]
	public class CreateChartVariable: Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
	{
		[ParameterAttribute]
		public DataReference ConvergenceChart;

		[ParameterAttribute(DeprecatedAlias="Name")]
		public string QualifiedName;

		[ParameterAttribute(IsOptional=true)]
		public string DisplayName;

		[ParameterAttribute(Exposure=ExposureLevel.Reserved, IsOptional=true)]
		public string QuantityName;

		[ParameterAttribute(IsReturnValue=true, IsOptional=true, ReturnValueVariableName="ChartVariable")]
		public Output<DataReference> ChartVariable;

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public bool _IsArgListProcessed_ = false;

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;

		public override void ExecuteCommand(IFullContext context)
		{
			ConvergenceChartEntity convergenceChart;
			using (((IWriteLockContainer)(context)).ContainerWriteLock(ConvergenceChart.Container))
			{
				convergenceChart = context.Project.TryBind<ConvergenceChartEntity>(ConvergenceChart);
				convergenceChart.IsUserTouched = true;
			}

			// Create chart variable 
			Output.SetIfNotNull<DataReference>(ChartVariable, convergenceChart.AddVariable(context, QualifiedName, DisplayName).GetDataReference());

			// Validate chart 
			SCRulesManager.GetInstance().ValidateChart(ConvergenceChart);

			using (((IWriteLockContainer)(context)).ContainerWriteLock(ConvergenceChart.Container))
				convergenceChart.Container.SignalModified(SpecUsage.Definition);
		}

		public override void ValidateArguments(IFullContext context)
		{
			// Validate convergence chart
			if (ConvergenceChart == null)
				throw new ArgumentException(Message.Format("Convergence Chart cannot be null"));


			// Validate convergence chart type
			if (ConvergenceChart.Type != "ConvergenceChart")
				throw new ArgumentException(Message.Format("Convergence Chart not of type : {0}", "ConvergenceChart"));
		}
#region GeneratedInvocations
		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			context.InvokeAsync(_command_);
			return ret;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			var _configuration_ = new InvokeConfiguration();
			_configuration_.WillBeWaitedFor = true;
			context.InvokeAsync(_configuration_, _command_).Wait();
			return ret.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			context.InvokeAsync(progressMonitor, _command_);
			return ret;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			var _configuration_ = new InvokeConfiguration();
			_configuration_.WillBeWaitedFor = true;
			_configuration_.ProgressMonitor = progressMonitor;
			context.InvokeAsync(_configuration_, _command_).Wait();
			return ret.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			context.InvokeAsync(invokeConfiguration, _command_);
			return ret;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, _command_).Wait();
			return ret.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			CurrentContext.AsCommandContext.InvokeAsync(_command_);
			return ret;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			var _configuration_ = new InvokeConfiguration();
			_configuration_.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(_configuration_, _command_).Wait();
			return ret.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
			return ret;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _command_ = new CreateChartVariable();
			_command_.SetConvergenceChart(ConvergenceChart);
			_command_.SetQualifiedName(QualifiedName);
			_command_.SetDisplayName(DisplayName);
			_command_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_command_.SetChartVariable(ret);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
			return ret.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CreateChartVariable Create()
		{
			return new CreateChartVariable();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CreateChartVariable Create(DataReference ConvergenceChart, string QualifiedName)
		{
			var _ret_ = new CreateChartVariable();
			_ret_.SetConvergenceChart(ConvergenceChart);
			_ret_.SetQualifiedName(QualifiedName);
			return _ret_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static CreateChartVariable Create(DataReference ConvergenceChart, string QualifiedName, string DisplayName, string QuantityName)
		{
			var _ret_ = new CreateChartVariable();
			_ret_.SetConvergenceChart(ConvergenceChart);
			_ret_.SetQualifiedName(QualifiedName);
			_ret_.SetDisplayName(DisplayName);
			_ret_.SetQuantityName(QuantityName);
			var ret = new Output<DataReference>();
			_ret_.SetChartVariable(ret);
			return _ret_;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateChartVariable SetConvergenceChart(DataReference new_ConvergenceChart)
		{
			ConvergenceChart = new_ConvergenceChart;
			_arguments_.Add("ConvergenceChart");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateChartVariable SetQualifiedName(string new_QualifiedName)
		{
			QualifiedName = new_QualifiedName;
			_arguments_.Add("QualifiedName");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateChartVariable SetDisplayName(string new_DisplayName)
		{
			DisplayName = new_DisplayName;
			_arguments_.Add("DisplayName");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateChartVariable SetQuantityName(string new_QuantityName)
		{
			QuantityName = new_QuantityName;
			_arguments_.Add("QuantityName");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public CreateChartVariable SetChartVariable(Output<DataReference> new_ChartVariable)
		{
			ChartVariable = new_ChartVariable;
			_arguments_.Add("ChartVariable");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public DataReference InvokeAndWait(IProtectedContext context)
		{
			if (ChartVariable == null)
				SetChartVariable(new Output<DataReference>());
			context.InvokeAsync(this).Wait();
			return ChartVariable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<DataReference> InvokeAsync(IProtectedContext context)
		{
			if (ChartVariable == null)
				SetChartVariable(new Output<DataReference>());
			context.InvokeAsync(this);
			return ChartVariable;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (ChartVariable == null)
				SetChartVariable(new Output<DataReference>());
			context.InvokeAsync(progressMonitor, this).Wait();
			return ChartVariable.Get();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
		{
			if (ChartVariable == null)
				SetChartVariable(new Output<DataReference>());
			context.InvokeAsync(progressMonitor, this);
			return ChartVariable;
		}
#endregion

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}

			set
			{
				_argumentsList_ = new System.Collections.Generic.List<string>(value);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if( paramName.Length == 0) return "<summary>\r\n <para>Creates a chart variable based on specified quailified name and adds it to the specified convergence chart.</para>\r\n <para>During System Coupling Solution cell Update or after Solution cell Update, user can create convergence chart and \r\n add chart variables. A chart variable is based on specified fully qualified name. GetChartVariableNames query returns \r\n a dictionary of fully qualified chart variable names and display names. This can be used to create charts.</para>\r\n <para> Data transfer chart variable format</para>\r\n <list type=\"\">\r\n <item>Qualified Name Format - \"Target Participant Internal Name\":\"Data Transfer Internal Name\":\"Variable Name\": \"Operator Name\"</item>\r\n <item>Qualfied Name Example- \"Solution 1:Data Transfer 1:Change:Maximum\"</item>\r\n <item>Display Name Example- \"Fluid Flow (FLUENT):Data Transfer 1:Change:Maximum\"</item>\r\n </list>\r\n <para> Solver chart variable format</para>\r\n <list type=\"\">\r\n <item>Qualified Name Format - \"Participant Internal Name\":\"Variable Name\"</item>\r\n <item>Qualfied Name Example- \"Solution 1:Continuity Convergence\" </item>\r\n <item>Display Name Example- \"Fluid Flow (FLUENT):Continuity Convergence\"</item>\r\n </list>\r\n </summary>\r\n <example>\r\n <para>\r\n The following example demonstrates creation of chart variables. It is assumed that user has setup partcipants (e.g. Transient Structural and Fluid Flow(Fluent) and \r\n System Coupling system, and also solved coupled analysis.  \r\n </para>\r\n <code>\r\n # Get System Couplng Solution\r\n system1 = GetSystem(Name=\"SC\")\r\n solution1 = system1.GetContainer(ComponentName=\"Solution\")\r\n <para>\r\n # Create Convergence Chart \r\n ConvergenceChart1 = solution1.CreateConvergenceChart(Name=\"Chart\") \r\n # Create a Data Transfer chart variable \r\n ChartVariable1 = ConvergenceChart1.CreateVariable(QualifiedName=\"Solution 1:Data Transfer 1:Change:Maximum\",DisplayName=\"Fluid Flow (FLUENT):Data Transfer 1:Change:Maximum\")\r\n # Create a solver chart variable \r\n ChartVariable2 = ConvergenceChart1.CreateVariable(QualifiedName=\"Solution 1:Continuity Convergence\",DisplayName=\"Fluid Flow (FLUENT):Continuity Convergence\") \r\n </para>\r\n </code>\r\n </example>";
			if(paramName == "ConvergenceChart") return "The convergence chart to add the variable.";
			if(paramName == "QualifiedName") return "<para>The fully qualified name for this chart variable.</para> \r\n <para>Please see summary documentation of this (CreateVariable) data entity method on details of format and example of fully qualified name. </para>";
			if(paramName == "DisplayName") return "The display name for this chart variable.";
			if(paramName == "QuantityName") return "Obsolete parameter";
			if(paramName == "ChartVariable") return "The new created chart variable.";
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if(_argumentsList_ == null) _argumentsList_ = new System.Collections.Generic.List<string>();
				return _argumentsList_;
			}
		}
	}
}
