using Melmedex.MELMEDEX.Core;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.MELMEDEX.Commands
{
	/// <summary>
	/// Switches the order of two input files for the Mechanical APDL editor.
	/// </summary>
	[Command("SwitchInputOrder", // Command name
			 Namespace = "MAPDL", // Command namespace
			 Exposure = default(ExposureLevel))] // Exposure level
	[DataEntityMethodForJournalingAttribute("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", "MapdlInputFile", "SwitchInputOrder")]
	public class SwitchInputOrderCommand : ICommand
	{
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		/// <summary>
		/// Reference to the first input file entity.
		/// </summary>
		[Parameter] // Parameter
		public DataReference InputFile { get; set; }

		/// <summary>
		/// Reference to the second input file entity.
		/// </summary>
		[Parameter] // Parameter
		public DataReference OtherInputFile { get; set; }

		/// <summary>
		/// Implements ICommand.Execute, which describes the logic of the command.
		/// </summary>
		/// <param name="context"> Context, normally an object which implements IFullContext. </param>
		public void Execute(IFullContext context)
		{
			DataReference setupDataRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", InputFile.Container);
			SetupDataObject setupObj = context.TryBind<SetupDataObject>(setupDataRef);

			// Swap the indices
			using (((IWriteLockContainer)context).ContainerWriteLock(setupDataRef.Container))
			{
				int firstIndex = setupObj.InputFiles.IndexOf(InputFile);
				int otherIndex = setupObj.InputFiles.IndexOf(OtherInputFile);
				setupObj.InputFiles[firstIndex] = OtherInputFile;
				setupObj.InputFiles[otherIndex] = InputFile;

			}

			List<DataReference> inputFiles = context.GetProperty<List<DataReference>>(setupDataRef, "InputFiles");
			context.SetProperty(setupDataRef, "InputFiles", inputFiles);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			return context.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			return context.InvokeAsync(progressMonitor, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			config.ProgressMonitor = progressMonitor;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			InvokeConfiguration config = invokeConfiguration.Clone();
			config.WillBeWaitedFor = true;
			context.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			InvokeConfiguration config = new InvokeConfiguration();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference InputFile, DataReference OtherInputFile)
		{
			SwitchInputOrderCommand command = Create(InputFile, OtherInputFile);
			InvokeConfiguration config = invokeConfiguration.Clone();
			config.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SwitchInputOrderCommand Create()
		{
			return new SwitchInputOrderCommand();
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static SwitchInputOrderCommand Create(DataReference InputFile, DataReference OtherInputFile)
		{
			return new SwitchInputOrderCommand().SetInputFile(InputFile).SetOtherInputFile(OtherInputFile);
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SwitchInputOrderCommand SetInputFile(DataReference new_InputFile)
		{
			InputFile = new_InputFile;
			_arguments_.Add("InputFile");
			return this;
		}

		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public SwitchInputOrderCommand SetOtherInputFile(DataReference new_OtherInputFile)
		{
			OtherInputFile = new_OtherInputFile;
			_arguments_.Add("OtherInputFile");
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
				return "<summary>\r\n Switches the order of two input files for the Mechanical APDL editor.\r\n </summary>";
			if (paramName == "InputFile")
				return "Reference to the first input file entity.";
			if (paramName == "OtherInputFile")
				return "Reference to the second input file entity.";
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
