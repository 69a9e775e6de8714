using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;

namespace Melmedex.DesignXplorer.Commands
{
	
	[Melmedex.Core.Commands.CommandAttribute("CreateCorrelationCell", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.System)]
	public class CreateCorrelationCellCommand : BaseCreateCellCommand
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		protected override string DataContainerType
		{
			get
			{
				return "Melmedex.DesignXplorer.Commands.Addin:Correlation";
			}
		}

		protected override enumMetaModelNature Nature
		{
			get
			{
				return enumMetaModelNature.enumCORRELATION;
			}
		}

		protected override System.Type ModelType
		{
			get
			{
				return typeof(Melmedex.DesignXplorer.DataModel.CorrelationModelDataObject);
			}
		}

		internal override void PostAddContainerToProject(Melmedex.Core.Commands.IFullContext context)
		{
			BaseCreateCellCommand.CreateDiscreteLevels(context, ContainerObj);
			base.PostAddContainerToProject(context);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			return context.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			return context.InvokeAsync(progressMonitor, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync()
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait()
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
		{
			CreateCorrelationCellCommand command = new CreateCorrelationCellCommand();
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateCorrelationCellCommand Create()
		{
			return new CreateCorrelationCellCommand();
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

	[Melmedex.Core.Commands.CommandAttribute("CreateDirectOptimizationCell", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.System)]
	public class CreateDirectOptimizationCellCommand : BaseCreateCellCommand
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		protected override string DataContainerType
		{
			get
			{
				return "Melmedex.DesignXplorer.Commands.Addin:Optimization";
			}
		}

		protected override enumMetaModelNature Nature
		{
			get
			{
				return enumMetaModelNature.enumOPTIMIZATION;
			}
		}

		protected override Type ModelType
		{
			get
			{
				return typeof(Melmedex.DesignXplorer.DataModel.OptimizationModelDataObject);
			}
		}

		internal override void PostAddContainerToProject(Melmedex.Core.Commands.IFullContext context)
		{
			BaseCreateCellCommand.CreateDiscreteLevels(context, ContainerObj);
			((OptimizationModelDataObject)MMObj).SetOptimizationCriteriaList(context);
			((OptimizationModelDataObject)MMObj).SetMethod(context, null);

			base.PostAddContainerToProject(context);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			return context.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			return context.InvokeAsync(progressMonitor, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync()
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait()
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
		{
			CreateDirectOptimizationCellCommand command = new CreateDirectOptimizationCellCommand();
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateDirectOptimizationCellCommand Create()
		{
			return new CreateDirectOptimizationCellCommand();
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

	[Melmedex.Core.Commands.CommandAttribute("CreateDOECell", Namespace = "Parameters", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.System)]
	public class CreateDOECellCommand : BaseCreateCellCommand
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		protected override string DataContainerType
		{
			get
			{
				return "Melmedex.DesignXplorer.Commands.Addin:DOE";
			}
		}

		protected override enumMetaModelNature Nature
		{
			get
			{
				return enumMetaModelNature.enumDOE;
			}
		}

		protected override System.Type ModelType
		{
			get
			{
				return typeof(Melmedex.DesignXplorer.DataModel.DOEModelDataObject);
			}
		}

		internal override void PostAddContainerToProject(Melmedex.Core.Commands.IFullContext context)
		{
			BaseCreateCellCommand.CreateDiscreteLevels(context, ContainerObj);
			((DOEModelDataObject)MMObj).SetMethod(context, null);
			base.PostAddContainerToProject(context);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			return context.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			return context.InvokeAsync(progressMonitor, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync()
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait()
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
		{
			CreateDOECellCommand command = new CreateDOECellCommand();
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CreateDOECellCommand Create()
		{
			return new CreateDOECellCommand();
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
