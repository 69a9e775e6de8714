using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignXplorer.Queries
{
	/// <summary>
	/// Get the DataReference of a Variable. 
	/// An exception is thrown if the entity is not found. 
	/// </summary> 
	/// <example>
	/// <para>
	/// The following example shows how the user can get a variable of a ROM model to change its value.
	/// </para>
	/// <code>
	///     system1 = GetSystem(Name="ROMS")
	///     container1 = system1.GetContainer(ComponentName="Analysis")
	///     model = container1.GetModel()
	///     inputVariable1 = model.GetVariable(Name="P1")
	///     inputVariable1.Value = "12 [mm]"
	/// </code>
	/// </example>
	[Melmedex.Core.Commands.QueryAttribute("GetDXVariable", Namespace = "Parameters", Exposure = (Melmedex.Core.DataSpecs.ExposureLevel)2)]
	[Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel", "ROModel", "GetVariable")]
	public class GetDXVariableQuery : IQuery
	{
		[Melmedex.Core.Commands.ParameterAttribute]
		public Melmedex.Core.DataModel.DataReference Model;
		        
		/// <summary>Parent Model. (Auto-generated documentation)</summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetDXVariableQuery SetModel(Melmedex.Core.DataModel.DataReference new_Model)
		{
			Model = new_Model;
			_arguments_.Add("Model");
			return this;
		}

		[Melmedex.Core.Commands.ParameterAttribute]
		public string Name;
		        
		/// <summary>Name of the Variable. (Auto-generated documentation)</summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetDXVariableQuery SetName(string new_Name)
		{
			Name = new_Name;
			_arguments_.Add("Name");
			return this;
		}

		[Melmedex.Core.Commands.ParameterAttribute(IsReturnValue = true)]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Variable;
		        
		/// <summary>The DataReference of the Variable. (Auto-generated documentation)</summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public GetDXVariableQuery SetVariable(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> new_Variable)
		{
			Variable = new_Variable;
			_arguments_.Add("Variable");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		        
		/// <summary>Holds the argument list if exist. (Auto-generated documentation)</summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		        
		/// <summary>Enumerates the specified arguments. (Auto-generated documentation)</summary>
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
		        
		/// <summary>Gets the documentation. (Auto-generated documentation)</summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			        if (string.Equals(paramName, ""))
			            {return @"<summary>
 Get the DataReference of a Variable. 
 An exception is thrown if the entity is not found. 
 </summary> 
 <example>
 <para>
 The following example shows how the user can get a variable of a ROM model to change its value.
 </para>
 <code>
     system1 = GetSystem(Name=""ROMS"")
     container1 = system1.GetContainer(ComponentName=""Analysis"")
     model = container1.GetModel()
     inputVariable1 = model.GetVariable(Name=""P1"")
     inputVariable1.Value = ""12 [mm]""
 </code>
 </example>";}
			if (string.Equals(paramName, "Model"))
			                          {return ("Parent Model.");}
			if (string.Equals(paramName, "Name"))
			                          {return ("Name of the Variable.");}
			if (string.Equals(paramName, "Variable"))
			                          {return ("The DataReference of the Variable.");}

		return null;
		      }

		public void Execute(Melmedex.Core.Commands.IQueryContext context)
		        {
			using (System.IDisposable readLock = ((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(Model.Container))
			{
				foreach (Melmedex.Core.DataModel.DataReference variable in ((Melmedex.Core.IExecutionContext)context).Project.GetDataReferencesByType(Model.Container, "ROMVariable"))
				{
					if (variable.Name == Name)
					{
						Melmedex.Core.Commands.Output.SetIfNotNull<Melmedex.Core.DataModel.DataReference>(Variable, variable);
						return;
					}
				}
			}
			throw new ArgumentException(Message.Format("Variable of name {0} not found in Model {1}.", new object[] { Name, Model.Name }));
			}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		        {
		            get
			{
		                if (_argumentsList_ == null)
		                    _argumentsList_ = new System.Collections.Generic.List<string>();
		                return _argumentsList_;
		            }
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            context.InvokeAsync(returnToken);
		            return returnedTokenParam;
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
		            config.WillBeWaitedFor = true;
		            context.InvokeAsync(config, returnToken).Wait();
		            return returnedTokenParam.Get();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            context.InvokeAsync(progressMonitor, returnToken);
		            return returnedTokenParam;
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
		            config.WillBeWaitedFor = true;
		            config.ProgressMonitor = progressMonitor;
		            context.InvokeAsync(config, returnToken).Wait();
		            return returnedTokenParam.Get();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            context.InvokeAsync(invokeConfiguration, returnToken);
		            return returnedTokenParam;
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            invokeConfiguration = invokeConfiguration.Clone();
		            invokeConfiguration.WillBeWaitedFor = true;
		            context.InvokeAsync(invokeConfiguration, returnToken).Wait();
		            return returnedTokenParam.Get();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(returnToken);
		            return returnedTokenParam;
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
		            config.WillBeWaitedFor = true;
		            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, returnToken).Wait();
		            return returnedTokenParam.Get();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, returnToken);
		            return returnedTokenParam;
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            invokeConfiguration = invokeConfiguration.Clone();
		            invokeConfiguration.WillBeWaitedFor = true;
		            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, returnToken).Wait();
		            return returnedTokenParam.Get();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetDXVariableQuery Create()
		        {
		            return new GetDXVariableQuery();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static GetDXVariableQuery Create(Melmedex.Core.DataModel.DataReference Model, string Name)
		        {
		            GetDXVariableQuery returnToken = new GetDXVariableQuery();
		            returnToken.SetModel(Model);
		            returnToken.SetName(Name);
		            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> returnedTokenParam = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
		            returnToken.SetVariable(returnedTokenParam);
		            return returnToken;
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
		        {
		            if(Variable == null)
		            SetVariable(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
		            context.InvokeAsync(this).Wait();
		            return Variable.Get();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
		        {
		            if(Variable == null)
		            SetVariable(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
		            context.InvokeAsync(this);
		            return Variable;
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		        {
		            if(Variable == null)
		            SetVariable(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
		            context.InvokeAsync(progressMonitor, this).Wait();
		            return Variable.Get();
		        }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
		        {
		            if(Variable == null)
		            SetVariable(new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>());
		            context.InvokeAsync(progressMonitor, this);
		            return Variable;
		        }
	}
}
