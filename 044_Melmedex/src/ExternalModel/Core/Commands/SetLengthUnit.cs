using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System.Windows;
using Melmedex.ExternalModel.Core.Commands;
using Melmedex.ExternalLoad.Core;

namespace Melmedex.ExternalModel.Core.Commands
{
	[Melmedex.Core.Commands.CommandAttribute("SetLengthUnit", Namespace = "ExternalModel", Exposure = ExposureLevel.Basic)]
	[Melmedex.Core.Commands.DataEntityMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileDataProperty", "SetLengthUnit")]
	public class SetLengthUnit : CommandHelper
	{
		/// <summary>
		/// Code generation internal field
		/// </summary>
		[Melmedex.Core.Commands.ParameterAttribute]
		public Melmedex.Core.DataModel.DataReference FileDataProperty;

		/// <summary>
		/// Command Parameter
		/// This parameter holds the unit we intend to set on the FileDataProperty. This should be a valid BaseUnit.  
		/// </summary>
		[Melmedex.Core.Commands.ParameterAttribute]
		public string Unit;

		/// <summary>
		/// Command Parameter
		/// This is an optional parameter that we are using to decide if we need unit switching to happen explicitly. Default setting is true. This option will be not be exposed and only available as a FEE command argument.   
		/// </summary>
		[Melmedex.Core.Commands.ParameterAttribute(IsOptional = true, Default = true, Exposure = ExposureLevel.Model)]
		public bool SetUnitSystem;

		/// <summary>
		/// Code generation internal field
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_ = false;


		/// <summary>
		/// Code generation internal field
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;
		///<exclude>
		/// <summary>
		/// Execute the command with the specified arguments.
		/// </summary>
		/// <param name="context">Specify the context</param>
		public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
		{
			if (FileDataProperty == null)
				throw new System.ArgumentException("FileDataProperty is null");

			string curLengthUnit = DataModelHelper.GetProperty<string>(context, FileDataProperty, "LengthUnit");
			if (curLengthUnit != Unit)
			{
				DataModelHelper.SetProperty(context, FileDataProperty, "LengthUnit", Unit);
			}


			if (SetUnitSystem == true)
			{
				string t = Melmedex.ExternalLoad.Core.Addin.GetUnitSystemForUnit("Length", Unit);
				Commands.SetUnitSystem.InvokeAndWait(context, FileDataProperty, t, false);
			}
		}


		///<summary>
		/// Validate the command arguments passed to the command
		/// This allows multiple code paths to force check the validity of a command before calling ExecuteCommand
		/// <summary>
		/// <param name="context">Specify the context</param>
		public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
		{
		}
  

		/// <summary>
		/// Execute this command asynchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			return context.InvokeAsync(commandInstance);
		}


		/// <summary>
		/// Execute this command synchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
		}


		/// <summary>
		/// Execute this command asynchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="progressMonitor">Monitors progress of command execution.</param>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			return context.InvokeAsync(progressMonitor, commandInstance);
		}


		/// <summary>
		/// Execute this command synchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="progressMonitor">Monitors progress of command execution.</param>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);


			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
		}


		/// <summary>
		/// Execute this command asynchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="invokeConfiguration">Defines behaviors and properties around command invokation.</param>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			return context.InvokeAsync(invokeConfiguration, commandInstance);
		}


		/// <summary>
		/// Execute this command synchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="invokeConfiguration">Defines behaviors and properties around command invokation.</param>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, commandInstance).Wait();
		}


		/// <summary>
		/// Execute this command asynchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// If the CurrentInvokeContext is null, the server will present an alert.
		/// </summary>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			return CurrentContext.AsCommandContext.InvokeAsync(commandInstance);
		}


		/// <summary>
		/// Execute this command synchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// If the CurrentInvokeContext is null, the server will present an alert.
		/// </summary>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandInstance).Wait();
		}


		/// <summary>
		/// Execute this command asynchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// If the CurrentInvokeContext is null, the server will present an alert.
		/// </summary>
		/// <param name="invokeConfiguration">Defines behaviors and properties around command invokation.</param>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandInstance);
		}


		/// <summary>
		/// Execute this command synchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// If the CurrentInvokeContext is null, the server will present an alert.
		/// </summary>
		/// <param name="invokeConfiguration">Defines behaviors and properties around command invokation.</param>
		/// <param name="FileDataProperty">
		/// FileDataProperty that needs to be modified
		/// </param>
		/// <param name="Unit">
		/// New Length Unit for the FileDataProperty
		/// </param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit commandInstance = new SetLengthUnit();

			commandInstance.SetFileDataProperty(FileDataProperty);
			commandInstance.SetUnit(Unit);
			commandInstance.SetSetUnitSystem(SetUnitSystem);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, commandInstance).Wait();
		}

		/// <summary>
		/// Create a CommandHelper for this command and return it.  Useful
		/// for stringing commands together for a macro command.
		/// </summary>
		/// <returns>this</returns>		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SetLengthUnit Create()
		{
			
			return new SetLengthUnit();
		}


		/// <summary>
		/// Create a CommandHelper for this command and return it.  Useful
		/// for stringing commands together for a macro command.
		/// </summary>
		/// <returns>this</returns>		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SetLengthUnit Create(Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit)
		{
			SetLengthUnit helper = new SetLengthUnit();

			helper.SetFileDataProperty(FileDataProperty);
			helper.SetUnit(Unit);
			return helper;
		}


		/// <summary>
		/// Create a CommandHelper for this command and return it.  Useful
		/// for stringing commands together for a macro command.
		/// </summary>
		/// <returns>this</returns>		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SetLengthUnit Create(Melmedex.Core.DataModel.DataReference FileDataProperty, System.String Unit, System.Boolean SetUnitSystem)
		{
			SetLengthUnit helper = new SetLengthUnit();

			helper.SetFileDataProperty(FileDataProperty);
			helper.SetUnit(Unit);
			helper.SetSetUnitSystem(SetUnitSystem);
			return helper;
		}
  

		/// <summary>
		/// Setter to assist with FEE command editing
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SetLengthUnit SetFileDataProperty(Melmedex.Core.DataModel.DataReference new_FileDataProperty)
		{
			FileDataProperty = new_FileDataProperty;

			_arguments_.Add("FileDataProperty");
			return this;
		}


		/// <summary>
		/// Setter to assist with FEE command editing
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SetLengthUnit SetUnit(System.String new_Unit)
		{
			Unit = new_Unit;

			_arguments_.Add("Unit");
			return this;
		}


		/// <summary>
		/// Setter to assist with FEE command editing
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SetLengthUnit SetSetUnitSystem(System.Boolean new_SetUnitSystem)
		{
			SetUnitSystem = new_SetUnitSystem;

			_arguments_.Add("SetUnitSystem");
			return this;
		}


		/// <summary>
		/// Execute this command synchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}


		/// <summary>
		/// Execute this command asynchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}


		/// <summary>
		/// Execute this command synchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="progressMonitor">Monitors progress of command execution.</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}


		/// <summary>
		/// Execute this command asynchronously with the specified arguments.
		/// If the command encounters an actionable error, a
		/// CommandFailedException runtime exception is thrown.  If the user
		/// requests that the command be canceled before it is complete, a
		/// CommandCanceledException is thrown. In either case, the
		/// server will present an alert describing the exception.  In 
		/// addition, if any transaction was active when the exception was 
		/// thrown,  the transaction will be canceled.
		/// </summary>
		/// <param name="progressMonitor">Monitors progress of command execution.</param>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}


		/// <summary>
		/// Gets or sets command arguments.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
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


		/// <summary>
		/// Gets the documentation.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0) return "<summary>\r\n Changes the Length Unit on the FileDataProperty\r\n </summary>";
			if (paramName == "FileDataProperty")
				return "FileDataProperty that needs to be modified";
			if (paramName == "Unit")
				return "New Length Unit for the FileDataProperty";
			return null;
		}


		/// <summary>
		/// Code generation internal property
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
	}
}
