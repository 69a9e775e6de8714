using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ParameterManager.Data;
using Melmedex.Utilities.FormatWriter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;
namespace Melmedex.DesignXplorer.Commands
{
	/// <summary>
	/// Exports linked design points to csv file.
	/// <para>
	/// The property <see cref="P:Melmedex.DesignXplorer.Commands.ExportLinkCommand.FileName" /> specifies the file to which the design points
	/// will be saved. The property <see cref="P:Melmedex.DesignXplorer.Commands.ExportLinkCommand.AppendMode" /> specifies whether design points
	/// will be appended to the existing file or, in other words, whether the file will be
	///  overwritten.
	/// </para>
	/// </summary>
	[Command("ExportLink", Namespace = "Parameters", Exposure = ExposureLevel.Documented, Feature = "DesignXplorer.ParameterSetDataBaseObserver")]
	public class ExportLinkCommand : ExportLinkClass, ICommand, ICommandBase
	{
		/// <summary>
		/// Specifies the name of the file where design points are exported.
		/// </summary>
		/// <value>File name.</value>
		[Parameter(SpecType = typeof(FilePathSpec))]
		public string FileName;

		/// <summary>
		/// Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.
		/// </summary>
		[Parameter(IsOptional = true, Default = false)]
		public bool AppendMode;

		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		public void Execute(IFullContext context)
		{
			ExportLinkClass.CheckFilePath(FileName);
			Dictionary<string, DataReference> dictionary = new Dictionary<string, DataReference>();
			foreach (DataContainerReference container in context.Project.GetContainers())
			{
				if (container.IsParametricDXModelContainer(context))
				{
					DataReference metaModelFromContainer = Addin.GetMetaModelFromContainer(context, container);
					IDXMetaModel dXMetaModel = context.Project.Bind<IDXMetaModel>(metaModelFromContainer);
					string iD = dXMetaModel.ID;
					if (!dictionary.ContainsKey(iD))
					{
						dictionary.Add(iD, metaModelFromContainer);
					}
				}
			}
			Dictionary<DataReference, List<IDesignSet>> designPointDictionary = Addin.ParameterSetObserver.GetDesignPointDictionary();
			if (designPointDictionary == null || designPointDictionary.Count == 0)
			{
				return;
			}
			using CsvWriter csvWriter = new CsvWriter(FileName, AppendMode);
			((DelimitedFormatWriter)csvWriter).WriteCommentedLine("Design Points linked to DesignSet");
			CsvWriter csvWriter2 = csvWriter;
			LineFields val = new LineFields();
			((List<string>)(object)val).Add("Design Point");
			((List<string>)(object)val).Add("List of DesignSet linked");
			((DelimitedFormatWriter)csvWriter2).WriteLineFields(val);
			foreach (KeyValuePair<DataReference, List<IDesignSet>> item in designPointDictionary)
			{
				LineFields val2 = new LineFields(1 + item.Value.Count);
				DesignPointEntity val3 = ((IExecutionContext)global::Melmedex.Core.Commands.CurrentContext.AsQueryContext).Project.TryBind<DesignPointEntity>(item.Key);
				((List<string>)(object)val2).AddRange(item.Value.Select((IDesignSet designSet) => designSet.Caption + " (  " + dictionary[designSet.MetaModelID].Container.Name + "  )"));
				((List<string>)(object)val2).Sort();
				((List<string>)(object)val2).Insert(0, ((DataObject)val3).DisplayText);
				((DelimitedFormatWriter)csvWriter).WriteLineFields(val2);
			}
		}

		/// <summary>
		/// Invokes the command asynchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		/// <returns>An object used to monitor the asynchronous operation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			return context.InvokeAsync(exportLinkCommand);
		}

		/// <summary>
		/// Invokes the command synchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, exportLinkCommand).Wait();
		}

		/// <summary>
		/// Invokes the command asynchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		/// <param name="progressMonitor">Monitor for tracking the progress of the command being executed</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		/// <returns>An object used to monitor the asynchronous operation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			return context.InvokeAsync(progressMonitor, exportLinkCommand);
		}

		/// <summary>
		/// Invokes the command synchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		/// <param name="progressMonitor">Monitor for tracking the progress of the command being executed</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			invokeConfiguration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(invokeConfiguration, exportLinkCommand).Wait();
		}

		/// <summary>
		/// Invokes the command asynchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		/// <param name="invokeConfiguration">Configures how the command is executed</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		/// <returns>An object used to monitor the asynchronous operation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			return context.InvokeAsync(invokeConfiguration, exportLinkCommand);
		}

		/// <summary>
		/// Invokes the command synchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		/// <param name="invokeConfiguration">Configures how the command is executed</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, exportLinkCommand).Wait();
		}

		/// <summary>
		/// Invokes the command asynchronously
		/// </summary>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		/// <returns>An object used to monitor the asynchronous operation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(exportLinkCommand);
		}

		/// <summary>
		/// Invokes the command synchronously
		/// </summary>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
			global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, exportLinkCommand).Wait();
		}

		/// <summary>
		/// Invokes the command asynchronously
		/// </summary>
		/// <param name="invokeConfiguration">Configures how the command is executed</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		/// <returns>An object used to monitor the asynchronous operation.</returns>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, exportLinkCommand);
		}

		/// <summary>
		/// Invokes the command synchronously
		/// </summary>
		/// <param name="invokeConfiguration">Configures how the command is executed</param>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, exportLinkCommand).Wait();
		}

		/// <summary>
		/// Creates instance of this command class
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ExportLinkCommand Create()
		{
			return new ExportLinkCommand();
		}

		/// <summary>
		/// Creates instance of this command class
		/// </summary>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ExportLinkCommand Create(string FileName)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			return exportLinkCommand;
		}

		/// <summary>
		/// Creates instance of this command class
		/// </summary>
		/// <param name="FileName">Specifies the name of the file where design points are exported.</param>
		/// <param name="AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ExportLinkCommand Create(string FileName, bool AppendMode)
		{
			ExportLinkCommand exportLinkCommand = new ExportLinkCommand();
			exportLinkCommand.SetFileName(FileName);
			exportLinkCommand.SetAppendMode(AppendMode);
			return exportLinkCommand;
		}

		/// <summary>
		/// Returns documentation for the specified parameter - see the other overload for more information
		/// </summary>
		/// <param name="paramName">Name of parameter</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Export the link to design set to a csv file. \r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how the user can export the dictionary of linked point.\r\n </para>\r\n <code>\r\n     Parameters.ExportLink(FileName=\"Link.csv\")\r\n </code>\r\n </example>";
			}
			if (paramName == "FileName")
			{
				return "The exported file name.";
			}
			if (paramName == "AppendMode")
			{
				return "True to append to an existing csv file, False to overwrite it.";
			}
			return null;
		}

		/// <summary>
		/// Set the specified argument - see the overloads for more information
		/// </summary>
		/// <param name="new_FileName">Specifies the name of the file where design points are exported.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ExportLinkCommand SetFileName(string new_FileName)
		{
			FileName = new_FileName;
			_arguments_.Add("FileName");
			return this;
		}

		/// <summary>
		/// Set the specified argument - see the overloads for more information
		/// </summary>
		/// <param name="new_AppendMode">Specifies whether the design points will be appended to the existing
		/// file or, in other words, whether the file will be overwritten.</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ExportLinkCommand SetAppendMode(bool new_AppendMode)
		{
			AppendMode = new_AppendMode;
			_arguments_.Add("AppendMode");
			return this;
		}

		/// <summary>
		/// Invokes command synchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		/// <summary>
		/// Invokes command asynchronously
		/// </summary>
		/// <param name="context">The context in which to execute</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		/// <summary>
		/// Invokes this command synchronously
		/// </summary>
		/// <param name="progressMonitor">Monitor for tracking the progress of the command being executed</param>
		/// <param name="context">The context in which to execute</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		/// <summary>
		/// Invokes this command asynchronously
		/// </summary>
		/// <param name="progressMonitor">Monitor for tracking the progress of the command being executed</param>
		/// <param name="context">The context in which to execute</param>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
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

		/// <summary>
		/// Represents the named arguments that were set on this instance of the command. Useful if the command
		/// was created using a method such as 'Create' or 'With...'
		/// </summary>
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

		/// <summary>
		/// The flag indicating that the argument externally provided list is already processed or no arguments
		/// were passed externally
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		/// <summary>
		/// Represents the named arguments that were set on this instance of the command. Useful if the command
		/// was created using a method such as 'Create' or 'With...'
		/// </summary>
		[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;
	}
}
