using Melmedex.Core.Commands;
using System;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.DataModel;
using System.Collections.Generic;
namespace Melmedex.DesignXplorer.Queries
{
	[Query("GetParameterDiscreteLevel",Namespace="Parameters",Exposure=ExposureLevel.None)]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "InputParameter", "GetDiscreteLevel")]
	[DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "GetDiscreteLevel")]
	public class GetParameterDiscreteLevelQuery : IQuery
	{
		[Parameter]
		public DataReference Parameter;
		[Parameter]
		public string Name;
		[Parameter(IsReturnValue = true)]
		public Output<DataReference> DiscreteLevel;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		public void Execute(IQueryContext context)
		{
			InputParameterDataObject item = context.Project.TryBind<InputParameterDataObject>(Parameter);
			if (item == null)
			{
				throw new ArgumentException("The Parameter is not an InputParameter entity", "Parameter");
			}
			if (item.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
			{
				throw new ArgumentException("The Parameter is not Discrete", "Parameter");
			}
			foreach (DataReference discreteLevel in item.DiscreteLevels)
			{
				if (discreteLevel.Name == Name)
				{
					Output.SetIfNotNull(DiscreteLevel, discreteLevel);
					return;
				}
			}
			throw new ArgumentException(Message.Format("The Discrete Level named {0} is not found on the parameter {1}.", Name, Parameter.Name));
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			context.InvokeAsync(getParameterDiscreteLevelQuery);
			return result;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, getParameterDiscreteLevelQuery).Wait();
			return result.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			context.InvokeAsync(progressMonitor, getParameterDiscreteLevelQuery);
			return result;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, getParameterDiscreteLevelQuery).Wait();
			return result.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			context.InvokeAsync(invokeConfiguration, getParameterDiscreteLevelQuery);
			return result;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, getParameterDiscreteLevelQuery).Wait();
			return result.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			CurrentContext.AsQueryContext.InvokeAsync(getParameterDiscreteLevelQuery);
			return result;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, getParameterDiscreteLevelQuery).Wait();
			return result.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, getParameterDiscreteLevelQuery);
			return result;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> result = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(result);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, getParameterDiscreteLevelQuery).Wait();
			return result.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetParameterDiscreteLevelQuery Create()
		{
			return new GetParameterDiscreteLevelQuery();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetParameterDiscreteLevelQuery Create(DataReference Parameter, string Name)
		{
			GetParameterDiscreteLevelQuery getParameterDiscreteLevelQuery = new GetParameterDiscreteLevelQuery();
			getParameterDiscreteLevelQuery.SetParameter(Parameter);
			getParameterDiscreteLevelQuery.SetName(Name);
			Output<DataReference> value = new Output<DataReference>();
			getParameterDiscreteLevelQuery.SetDiscreteLevel(value);
			return getParameterDiscreteLevelQuery;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetParameterDiscreteLevelQuery SetParameter(DataReference new_Parameter)
		{
			Parameter = new_Parameter;
			_arguments_.Add("Parameter");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetParameterDiscreteLevelQuery SetName(string new_Name)
		{
			Name = new_Name;
			_arguments_.Add("Name");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetParameterDiscreteLevelQuery SetDiscreteLevel(Output<DataReference> new_DiscreteLevel)
		{
			DiscreteLevel = new_DiscreteLevel;
			_arguments_.Add("DiscreteLevel");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IQueryContext context)
		{
			if (DiscreteLevel == null)
			{
				SetDiscreteLevel(new Output<DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return DiscreteLevel.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IQueryContext context)
		{
			if (DiscreteLevel == null)
			{
				SetDiscreteLevel(new Output<DataReference>());
			}
			context.InvokeAsync(this);
			return DiscreteLevel;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (DiscreteLevel == null)
			{
				SetDiscreteLevel(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return DiscreteLevel.Get();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (DiscreteLevel == null)
			{
				SetDiscreteLevel(new Output<DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return DiscreteLevel;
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
				this._argumentsList_ = new List<string>(value);
			}
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Get a discrete level by name from an input parameter. \r\n The parameter's full and ordered list of discrete levels is available as its \"DiscreteLevels\" property.\r\n </summary> \r\n <example>\r\n <para>\r\n The following example shows how the user can retrieve a discrete level of a discrete input parameter by its name.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"RSO\")\r\n     designofExperiment1 = system1.GetContainer(ComponentName=\"Design of Experiment\")\r\n     dOEModel1 = designofExperiment1.GetModel()\r\n     DiscreteInputParameter1 = dOEModel1.GetParameter(Name=\"P1\")\r\n     level = DiscreteInputParameter1.GetDiscreteLevel(Name=\"Level 1\")\r\n </code>\r\n </example>";
			}
			if (paramName == "Parameter")
			{
				return "The discrete input parameter to query for a level.";
			}
			if (paramName == "Name")
			{
				return "The name of the discrete level.";
			}
			if (paramName == "DiscreteLevel")
			{
				return "The DataReference of the discrete level entity.";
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
