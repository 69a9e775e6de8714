using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
namespace Melmedex.EKM.Commands
{
	public partial class UndoCheckOutCommand : ICommand
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public bool _IsArgListProcessed_ = false;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private System.Collections.Generic.List<string> _argumentsList_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static string _GetDocumentation_(string paramName)
        {
            switch(paramName)
            {
            default:
                return null;
            }
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			return context.InvokeAsync(command);
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			return context.InvokeAsync(progressMonitor, command);
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			return context.InvokeAsync(invokeConfiguration, command);
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			var invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static UndoCheckOutCommand Create()
        {
            return new UndoCheckOutCommand();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public static UndoCheckOutCommand Create(string RepositoryPath)
        {
            var command = new UndoCheckOutCommand();
            command.SetRepositoryPath(RepositoryPath);
			return command;
			
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public UndoCheckOutCommand SetRepositoryPath(string new_RepositoryPath)
        {
            RepositoryPath = new_RepositoryPath;
            _arguments_.Add("RepositoryPath");
			return this;
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")] public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
	}
}
