namespace Melmedex.DesignModeler.Core.Commands
{
	using Melmedex.Core;
	using Melmedex.Core.Commands;
	using Melmedex.DesignModeler.Core.DataModel;
	using Melmedex.Core.DataModel;
	using Melmedex.Core.DataModel.ProjectSystem;
	using Melmedex.Core.ProgressMonitoring;
	using Melmedex.Utilities;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	
	/// <summary>
	/// 
	/// 		CreateDMParameter Command: Creates a new Project Schematic parameter from a parameter promoted from the Geometry Editor
	///			
	/// </summary>
	[Melmedex.Core.Commands.Command("CreateDMParameter", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "CreateDMParameters")]
	public class CreateDMParameter : Melmedex.Core.Commands.ICommand
	{
		/// <summary>
		/// DataContainreference
		/// </summary>
		[Parameter]
		public DataContainerReference GeometryContainer;
		/// <summary>
		/// The dictionary for  parameter name, value, expressionId and expression
		/// </summary>
		[Parameter]
		public Dictionary<string,List<object>> parameterTable;
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _argumentsList_ = null;
		
		public void Execute(Melmedex.Core.Commands.IFullContext context)
		{
			DataReference dataReference = Addin.GetDataReferenceFromContainer(context, GeometryContainer, "Geometry");

			foreach(var parameter in parameterTable) {
				string token = "eGeometryParameterInput";
				double modelValue = (double) parameter.Value[0];
				string freeInputUnit = (string)parameter.Value[1];
				string expressionID = (string) parameter.Value[2];
				string expression = (string) parameter.Value[3];
				int nbrOfTemps = 3;
				int selectedScenarioNumber = -1; // indicate Model file is loaded
				CreateParameterInvoker.InvokeAndWait(context, dataReference, parameter.Key, token, modelValue, nbrOfTemps, 
				                selectedScenarioNumber, freeInputUnit, expressionID, expression);
			}

			if(parameterTable.Count > 0) {
				GeometryDataObject gdo = context.Project.Bind<GeometryDataObject>(dataReference);
				if( gdo != null ) {
					gdo.ParameterExist = true;
					gdo.AreParametersMigratedFromLegacyDatabaseImport = true;
				}
			}
		}
		
		#region GeneratedMethods

		// While invocation through a context is not mandatory (CurrentContext can
		// be used instead), using a context is recomended.
		// An example of invocation:
		// <example>
		// <code>
		//     InvokeAsync(protectedContext, GeometryContainer, parameterTable);
		// </code>
		// </example>
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			return context.InvokeAsync(command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}
		
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			return context.InvokeAsync(progressMonitor, command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		
		// An example of invocation:
		// <example>
		// <code>
		//     InvokeAsync(GeometryContainer, parameterTable);
		// </code>
		// </example>
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			var configuration = new Melmedex.Core.Commands.InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		
		// Methods to Create the Command, Set all the Parameters, and Invoke
		// An example of invocation:
		// <example>
		// <code>
		//     Create().SetGeometryContainer(value1).SetparameterTable(value2).InvokeAsync();
		// </code>
		// </example>
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateDMParameter Create()
		{
			return new CreateDMParameter();
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateDMParameter Create(DataContainerReference GeometryContainer, Dictionary<string,List<object>> parameterTable)
		{
			var command = new Melmedex.DesignModeler.Core.Commands.CreateDMParameter();
			command.SetGeometryContainer(GeometryContainer);
			command.SetparameterTable(parameterTable);
			return command;
		}
		
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateDMParameter SetGeometryContainer(DataContainerReference new_GeometryContainer)
		{
			this.GeometryContainer = new_GeometryContainer;
			_arguments_.Add("GeometryContainer");
			return this;
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public CreateDMParameter SetparameterTable(Dictionary<string,List<object>> new_parameterTable)
		{
			this.parameterTable = new_parameterTable;
			_arguments_.Add("parameterTable");
			return this;
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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

		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return @"<summary>
 CreateDMParameter Command: Creates a new Project Schematic parameter from a parameter promoted from the Geometry Editor
 !!! Is this command used any more or has it been deprecated by CreateCommand?
 </summary>";
			}
			if (paramName == "GeometryContainer")
			{
				return @"DataContainreference";
			}
			if (paramName == "parameterTable")
			{
				return @"The dictionary for  parameter name, value, expressionId and expression";
			}
			return null;
		}

		[GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
		#endregion // GeneratedMethods
	}
}
