using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.MELMEDEX.Core;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.MELMEDEX.Core.Commands
{
	/// <summary>
	/// <para>
	/// Switch the Update in progress into background mode.  This will enable operations that 
	/// are not allowed during an Update in foreground mode (e.g. Project Save).
	/// </para>
	/// <para>
	/// This command is not normally useful in a script.  Journals may record the invocation
	/// of this command after an Update invoke, as the result of GUI activity while the Update is in
	/// progress.  However, replay of these journals will always wait for the Update invoke to complete
	/// before invoking the next command, rendering this step ineffectual.
	/// </para>
	/// </summary>
	[Command("SwitchToBackgroundMode", // Command name
			Namespace = "MAPDL", // Command namespace
			DeprecatedAlias = "SwitchSolutionToBackgroundMode", // Old command name
			Exposure = default(ExposureLevel)
			)] // Exposure level
	[DataContainerMethodForJournaling("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "SwitchToBackgroundMode")]
	public class SwitchSolutionToBackgroundModeCommand : SwitchSolutionToBackgroundModeCommandBase
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

        /// <summary>
        /// The Data Container on which the Update is currently operating on in Foreground mode.
        /// </summary>
		[Parameter(DeprecatedAlias = "Solution")]
		public DataContainerReference Container { get; set; }

		protected override SolverTask GetSolverTask(Melmedex.Core.Commands.IFullContext context)
		{
			if (this.Container == null)
				return null;

			DataObjectContainer container = context.Project.GetContainerObject(this.Container, Addin.MelmedexMagicKey) as DataObjectContainer;
			var tasks = container.GetDataObjectsByType<SolverMultimodeForegroundTask>();
			
			if (tasks == null || tasks.Count == 0)
				return null;

			return tasks[0];
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			InvokeConfiguration config = invokeConfiguration.Clone();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
		{
			SwitchSolutionToBackgroundModeCommand command = Create(Container);
			InvokeConfiguration config = invokeConfiguration.Clone();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SwitchSolutionToBackgroundModeCommand Create()
		{
			return new SwitchSolutionToBackgroundModeCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SwitchSolutionToBackgroundModeCommand Create(DataContainerReference Container)
		{
			return new SwitchSolutionToBackgroundModeCommand().SetContainer(Container);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SwitchSolutionToBackgroundModeCommand SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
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

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return "<summary>\r\n <para>\r\n Switch the Update in progress into background mode.  This will enable operations that \r\n are not allowed during an Update in foreground mode (e.g. Project Save).\r\n </para>\r\n <para>\r\n This command is not normally useful in a script.  Journals may record the invocation\r\n of this command after an Update invoke, as the result of GUI activity while the Update is in\r\n progress.  However, replay of these journals will always wait for the Update invoke to complete\r\n before invoking the next command, rendering this step ineffectual.\r\n </para>\r\n </summary>";
			if (paramName == "Container")
				return "The Data Container on which the Update is currently operating on in Foreground mode.";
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
	}
}
