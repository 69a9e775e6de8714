using System;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Common.DataModel;
using System.Collections.Generic;
using Melmedex.ExternalLoad.Common;

namespace Melmedex.ExternalLoad.Core.Commands
{
	/// <summary>
	/// Inserts a support file to the associated FileData in the repository
	/// </summary>
	[Command("InsertRepositorySupportFile", Namespace = "ExternalLoad", Exposure = ExposureLevel.Auto)]
	[DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "InsertRepositorySupportFile")]
	public class InsertRepositorySupportFile : CommandHelper
	{
		/// <summary>
		/// Reference to the Setup container
		/// </summary>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// ExternalLoadFileData reference to add the support file
		/// </summary>
		[Parameter]
		public DataReference FileData;

		/// <summary>
		/// The support file path
		/// </summary>
		[Parameter]
		public DataReference File;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		/// <summary>
		/// Executes the command
		/// </summary>
		/// <param name="context">Current Context</param>
		public override void ExecuteCommand(IFullContext context)
		{
			DataReference supportFiles = FileCommandHelper.InsertSupportFile(context, Container, File);

			// get file data reference
			DataReference fileData = DataModelHelper.GetProperty<DataReference>(context, FileData, "FileDataProperty");

			//Add support file to filedata as repository approach
			List<DataReference> supportRepositoryFiles = DataModelHelper.GetProperty<List<DataReference>>(context, fileData, "SupportingFiles");
			supportRepositoryFiles.Add(supportFiles);
			DataModelHelper.SetProperty(context, fileData, "SupportingFiles", supportRepositoryFiles);


			// Get the data container object of type External Load
			DataObjectContainer containerObj = context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
			using (context.ContainerWriteLock(Container))
			{
				containerObj.SignalFilesRefreshed();
			}

		}

		/// <summary>
		/// Validate Arguments
		/// </summary>
		/// <param name="context">Current Context</param>
		public override void ValidateArguments(IFullContext context)
		{
			//  Validate Container
			if (Container == null)
			{
				throw new ArgumentException("Container cannot be null.");
			}
			string containerType = context.Project.GetContainerType(Container);

			if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
			{
				throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			return context.InvokeAsync(command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			return context.InvokeAsync(progressMonitor, command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference FileData, DataReference File)
		{
			InsertRepositorySupportFile command = Create(Container, FileData, File);
			InvokeConfiguration configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static InsertRepositorySupportFile Create()
		{
			return new InsertRepositorySupportFile();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static InsertRepositorySupportFile Create(DataContainerReference Container, DataReference FileData, DataReference File)
		{
			return new InsertRepositorySupportFile().SetContainer(Container).SetFileData(FileData).SetFile(File);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InsertRepositorySupportFile SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InsertRepositorySupportFile SetFileData(DataReference new_FileData)
		{
			FileData = new_FileData;
			_arguments_.Add("FileData");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public InsertRepositorySupportFile SetFile(DataReference new_File)
		{
			File = new_File;
			_arguments_.Add("File");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Inserts a support file to the associated FileData in the repository\r\n </summary>";
			}
			if (paramName == "Container")
			{
				return "Reference to the Setup container";
			}
			if (paramName == "FileData")
			{
				return "ExternalLoadFileData reference to add the support file";
			}
			if (paramName == "File")
			{
				return "The support file path";
			}
			return null;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
