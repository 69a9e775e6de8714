using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;

namespace Melmedex.Simulation.Core.Commands
{
	/// <summary>
	/// Close all hidden Mechanical Editors
	/// </summary>
	[Command("CloseAllHiddenMechanicalEditors", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
	public class CloseAllHiddenMechanicalEditors : CommandHelper
	{
		#region Constructors and Destructors

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CloseAllHiddenMechanicalEditors()
		{
		}

		#endregion

		#region Methods

		public override void ExecuteCommand(IFullContext context)
		{
			if (Addin.StaticHelper.ApplicationClient != null)
				Addin.StaticHelper.ApplicationClient.CloseAllHiddenMechanicalEditors(true);
		}

		public override void ValidateArguments(IFullContext context)
		{

		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
			return context.InvokeAsync(command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
		InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="progressMonitor">The ProgressMonitor to be used</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
			return context.InvokeAsync(progressMonitor, command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">Melmedex.Core.Commands.IProtectedContext context</param> 
		/// <param name="progressMonitor">The ProgressMonitor to be used</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
		InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		invokeConfiguration.ProgressMonitor = progressMonitor;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
			return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="context">The CommandContext in which the command will be executed</param> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}




		#region Convenience Methods

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync()
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
			IProtectedContext context = CurrentContext.AsCommandContext;
			return context.InvokeAsync(command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait()
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
			IProtectedContext context = CurrentContext.AsCommandContext;
		InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
			IProtectedContext context = CurrentContext.AsCommandContext;
			return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		/// <param name="invokeConfiguration">The InvokeConfiguration to use</param> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
		{
			CloseAllHiddenMechanicalEditors command = new CloseAllHiddenMechanicalEditors();
			IProtectedContext context = CurrentContext.AsCommandContext;
		invokeConfiguration = invokeConfiguration.Clone();
		invokeConfiguration.WillBeWaitedFor = true;
		context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary> 
		/// Executes this command with the specified parameters
		/// </summary> 
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CloseAllHiddenMechanicalEditors Create()
		{
			return new CloseAllHiddenMechanicalEditors();
		}
		#endregion
		#endregion

		#region Methods Invoked Internally

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			switch (paramName)
			{
				default:
					return null;
			}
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
		#endregion

	}
}
