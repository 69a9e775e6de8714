using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.EKM.Models;
using com.melmedex.ingress.connector.model;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.EKM.Commands
{
	[CommandAttribute("RemoveFromRepository", Exposure = ExposureLevel.Advanced)]
	public class RemoveFromRepositoryCommand : ICommand
	{
		[Parameter(SpecType = typeof(FilePathSpec))]
		public string RepositoryPath;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IFullContext context)
		{
			RepositoryPath = CommandHelper.ReplaceBackslash(RepositoryPath);
			string repositoryPath = Repository.GetActualPath(RepositoryPath);
			ModelObject modelObj = ThrowIfInvalid(repositoryPath, true);
			RepositoryModel.Instance.Repository.DataManager.DeleteModelObject(modelObj.GetViewPath());
		}

		public static ModelObject ThrowIfInvalid(string path, bool refresh)
		{
			CommandHelper.ThrowIfNotConnected();
			ModelObject modelObj = CommandHelper.ThrowIfNotFound(path, refresh);
			CommandHelper.ThrowIfNoPermission(modelObj);
			CommandHelper.ThrowIfExtracting(path);
			return modelObj;
		}

		/// <summary>
		/// Invokes this command with specified parameters. The command is invoked asynchronously.
		/// </summary>
		/// <returns>The <see cref="CommandAsyncResult"/> object that can be used to track the command's status.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			return context.InvokeAsync(command);
		}

		/// <summary>
		/// Invokes this command with specified parameters and waits for the command to complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		/// <summary>
		/// Invokes this command with specified parameters and connects it to a given progress monitor. The command is invoked asynchronously.
		/// </summary>
		/// <param name="progressMonitor">The <see cref="IProgressMonitor"/> to connect the command to.</param>
		/// <returns>The <see cref="CommandAsyncResult"/> object that can be used to track the command's status.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			return context.InvokeAsync(progressMonitor, command);
		}

		/// <summary>
		/// Invokes this command with specified parameters and waits for the command to complete. It also takes an additional progress monitor parameter to connect to the command.
		/// </summary>
		/// <param name="progressMonitor">The <see cref="IProgressMonitor"/> to connect the command to.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
		}

		/// <summary>
		/// Invokes this command with specified parameters using a given invoke configuration. The command is invoked asynchronously.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a command.</param>
		/// <returns>The <see cref="CommandAsyncResult"/> object that can be used to track the command's status.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary>
		/// Invokes this command with specified parameters using a given invoke configuration and waits for the command to complete.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a command.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary>
		/// Invokes this command with specified parameters in the current context. The command is invoked asynchronously.
		/// </summary>
		/// <returns>The <see cref="CommandAsyncResult"/> object that can be used to track the command's status.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		/// <summary>
		/// Invokes this command with specified parameters in the current context and waits for the command to complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		/// <summary>
		/// Invokes this command with specified parameters in the current context using a given invoke configuration. The command is invoked asynchronously.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a command.</param>
		/// <returns>The <see cref="CommandAsyncResult"/> object that can be used to track the command's status.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary>
		/// Invokes this command with specified parameters in the current context using a given invoke configuration and waits for the command to complete.
		/// </summary>
		/// <param name="invokeConfiguration">The <see cref="InvokeConfiguration"/> to use when invoking a command.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		/// <summary>
		/// Creates a new instance of this command.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RemoveFromRepositoryCommand Create()
		{
			return new RemoveFromRepositoryCommand();
		}

		/// <summary>
		/// Creates a new instance of this command with the given parameters.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static RemoveFromRepositoryCommand Create(string RepositoryPath)
		{
			RemoveFromRepositoryCommand command = new RemoveFromRepositoryCommand();
			command.SetRepositoryPath(RepositoryPath);
			return command;
		}

		/// <summary>
		/// Sets the <see name="RepositoryPath"/> parameter to given value.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public RemoveFromRepositoryCommand SetRepositoryPath(string new_RepositoryPath)
		{
			RepositoryPath = new_RepositoryPath;
			_arguments_.Add("RepositoryPath");
			return this;
		}

		/// <summary>
		/// Invokes this command and waits for it to complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		/// <summary>
		/// Invokes the command and returns its running status.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		/// <summary>
		/// Invokes this command and waits for it to complete.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		/// <summary>
		/// Invokes the command and returns its running status.
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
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
				_argumentsList_ = new List<string>(value);
			}
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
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
