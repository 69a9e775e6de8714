using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
	public partial class UpdateSolutionAsync
	{
		#region Invocation methods
		#region  Context-specific

		#region  Protected context specific.
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			return context.InvokeAsync(command);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			return context.InvokeAsync(progressMonitor, command);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			return context.InvokeAsync(invokeConfiguration, command);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}
		#endregion

		#region  Command context specific.
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}
		#endregion
		#endregion

		#region  Context-free invocation helpers (these will use current context).
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static UpdateSolutionAsync Create()
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			return command;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static UpdateSolutionAsync Create(DataContainerReference Container)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			return command;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static UpdateSolutionAsync Create(DataContainerReference Container, UpdateOptions UpdateOptions)
		{
			UpdateSolutionAsync command = new UpdateSolutionAsync();
			command.SetContainer(Container);
			command.SetUpdateOptions(UpdateOptions);
			return command;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public UpdateSolutionAsync SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public UpdateSolutionAsync SetUpdateOptions(UpdateOptions new_UpdateOptions)
		{
			UpdateOptions = new_UpdateOptions;
			_arguments_.Add("UpdateOptions");
			return this;
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}
		#endregion
		#endregion
		#region  Input/output interface.
		#endregion

		#region  Arguments.
		[Parameter]
		public DataContainerReference Container;
		[Parameter(IsOptional=true,Default=null)]
		public UpdateOptions UpdateOptions;
		#endregion
		#region  Output data.
		#endregion

		#region  Information about which arguments were specified/omitted.
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
		#endregion

		#region  Finishing up.

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			set { _argumentsList_ = new List<string>(value); }
			get { return _argumentsList_; }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return "<summary>\r\n Used to make the component up-to-date. This command is used to pull in all upstream data if it has been modified. It also updated any outputs.\r\n </summary>";
			if (paramName == "Container")
				return "The container the command will operate on";
			if (paramName == "UpdateOptions")
				return "";
			return null;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();
				return _argumentsList_;
			}
		}
		#endregion
	}
}
