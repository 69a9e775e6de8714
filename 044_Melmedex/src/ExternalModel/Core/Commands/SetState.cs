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
	/// <summary>
  /// This command is used when we intend to push the External Data cell state to out of date. This becomes important at times when we modify something internal to addin settings.
	/// </summary>
	[Melmedex.Core.Commands.CommandAttribute("SetState", Namespace = "ExternalModel", Exposure = ExposureLevel.Model)]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "SetState")]
	public class SetState : CommandHelper
	{
		/// <summary>
		/// Code generation internal field
		/// </summary>
		[Melmedex.Core.Commands.ParameterAttribute]
		public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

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
		  using (var writeLock = context.ContainerWriteLock(Container))
			{
				context.Project.SignalModified(Container);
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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);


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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState commandInstance = new SetState();

			commandInstance.SetContainer(Container);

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
		public static SetState Create()
		{
			
			return new SetState();
		}


		/// <summary>
		/// Create a CommandHelper for this command and return it.  Useful
		/// for stringing commands together for a macro command.
		/// </summary>
		/// <returns>this</returns>		
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SetState Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			SetState helper = new SetState();

			helper.SetContainer(Container);
			return helper;
		}
  

		/// <summary>
		/// Setter to assist with FEE command editing
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SetState SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;

			_arguments_.Add("Container");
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
			if (paramName.Length == 0) return "<summary>\r\n This command will push the External Data setup cell out of date.\r\n </summary>";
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
