using System.Collections.Generic;
using Melmedex.Core.Commands;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.CFXCore.Commands
{
	[Melmedex.Core.Commands.Command("CleanSolution", Namespace = "CFX", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
	[Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "Clean")]
	public class CleanSolutionCommand :Melmedex.Core.Commands.ICommand, Melmedex.Core.Commands.ICommandBase
	{
		/// <summary>
		/// Data container on which to apply this command.
		///
		/// </summary>
		[Melmedex.Core.Commands.Parameter] public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
		

		public void Execute(IFullContext context)
		{
			string workDir = context.Project.FileManager.DesignPointWorkDirectoryName;
			string baseWorkDir = context.Project.FileManager.BaseDesignPointDirectoryName;

			//only base design point will clean the simulation results
			if (workDir == baseWorkDir)
			{
				Foundation.Commands.CleanContainerInvoker.InvokeAndWait(context, Container);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); return context.InvokeAsync(cmd);}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); context.InvokeAsync(new InvokeConfiguration{ WillBeWaitedFor = true }, cmd).Wait(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); return context.InvokeAsync(progressMonitor, cmd);}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context,  Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); context.InvokeAsync(new InvokeConfiguration{ WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, cmd).Wait(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,  Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); return context.InvokeAsync(invokeConfiguration, cmd);}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); invokeConfiguration = invokeConfiguration.Clone();invokeConfiguration.WillBeWaitedFor=true; context.InvokeAsync(invokeConfiguration, cmd).Wait(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); return CurrentContext.AsCommandContext.InvokeAsync(cmd); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration{ WillBeWaitedFor = true }, cmd).Wait(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,  Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); invokeConfiguration = invokeConfiguration.Clone();invokeConfiguration.WillBeWaitedFor=true; CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CleanSolutionCommand Create(){ return new CleanSolutionCommand(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CleanSolutionCommand Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container){ CleanSolutionCommand cmd = new CleanSolutionCommand(); cmd.SetContainer(Container); return cmd; }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CleanSolutionCommand SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container){Container = new_Container; _arguments_.Add("Container"); return this;}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context){context.InvokeAsync(this).Wait(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context){return context.InvokeAsync(this); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context){context.InvokeAsync(progressMonitor, this).Wait(); }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context){return context.InvokeAsync(progressMonitor, this); }


		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_;
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_;} set { _argumentsList_ = new List<string>(value); } }
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			return null;
		}
		
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _arguments_ { get { if (_argumentsList_ == null) { _argumentsList_ = new List<string>(); } return _argumentsList_; } }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		List<string> _argumentsList_;
	}
}
