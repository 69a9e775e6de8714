/*
 * Removes an Excel file entity from its setup. It first disconnects the bound file from Excel. It
 * then rebuilds the file's path under the global design point directory of the container's system
 * directory, and uses that path to unregister the file from the file manager and disassociate it
 * from the container. Every range parameter is unpublished before a container write lock is taken;
 * inside the lock the command deletes the range objects, detaches the file from the setup's
 * events, and deletes the file object last. Static InvokeAsync and InvokeAndWait overloads build
 * the command with Create and pass it to a given or the current context, and SetSetup and SetFile
 * record which arguments were set.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MSExcel.DataModel;
using Melmedex.MSExcel.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Units.Commands;
using Melmedex.Units.Queries;
using Melmedex.MSExcel.ExcelDriver;
using Melmedex.ParameterManager.Commands;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using System.IO;

namespace Melmedex.MSExcel.Commands
{
	/// <remarks>
	/// <para>
	/// Deletes a file from an MSExcelSetup entity and from the Workbench project file management. All the MSExcelRange entities
	/// and associated Parameter entities are deleted as well.
	/// </para>
	/// <para>
	/// The following example shows how to delete a file from an MSExcelSetup entity.
	/// </para>
	/// <code>
	///     system1 = GetSystem(Name="XLS")
	///     analysis1 = system1.GetContainer(ComponentName="Analysis")
	///     setup1 = analysis1.GetExcelSetup()
	///     file = setup1.GetFile()
	///     setup1.DeleteFile(file)
	/// </code>
	/// </remarks>
	/// <param name="File">
	/// The DataReference of the MSExcelFile entity to be deleted.
	/// </param>
	/// <param name="Setup">
	/// The MSExcelSetup.
	/// </param>
	[Command("DeleteFile", Namespace="MSExcel", Exposure=ExposureLevel.Public)]
	[DataEntityMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelSetup", "DeleteFile")]
	public class DeleteFileCommand : ICommand
	{
		/// <summary>
		/// Reference to the setup; it is only resolved inside the write lock, to detach the file
		/// from its events.
		/// </summary>
		[Parameter]
		public DataReference Setup;

		/// <summary>
		/// Reference to the file entity; its Container drives the directory lookup, the file
		/// association, the lock and the object deletions.
		/// </summary>
		[Parameter]
		public DataReference File;

		public bool _IsArgListProcessed_;

		/// <summary>
		/// Backing list for _SpecifiedArguments_; it stays null until a setter or the property
		/// setter runs.
		/// </summary>
		private List<string> _argumentsList_;

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">
		/// The <see cref="IFullContext"/>.
		/// </param>
		public void Execute(IFullContext context)
    	{
		    // Binds the reference to the typed object so that DisconnectFromExcel, FileName and
		    // the later container calls have the file instance.
		    var file = context.Project.TryBind<MSExcelFileDataObject>(File);

			// unmonitor all excel ranges and close/unlock file
			file.DisconnectFromExcel();

			// compute the design point directory 
		    var directory = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, File.Container);
		    // The registration lookup below matches on this exact path string, so a file
		    // registered under any other path returns null and the file-manager cleanup is
		    // skipped.
		    var global_directory = context.Project.FileManager.GetSystemDirectoryPath(FileManager.GetGlobalDesignPointDirectoryName(), directory, false);
		    var full_path = Path.Combine(global_directory, file.FileName);

			
			// unregister/unassociate with fmgr, this will also delete the file from disk
		    var file_reference = GetRegisteredFileQuery.InvokeAndWait(context,full_path);
		    // An unregistered file skips only the file-manager step; its ranges and the entity are
		    // still removed below.
		    if (file_reference != null )
			{
				UnregisterFileCommand.InvokeAndWait(context, file_reference, true, true);
				DisassociateFileWithContainerCommand.InvokeAndWait(context, file_reference, File.Container);
			}


			// unpublish all exported ranges first, but keep a list of
			// ranges to be deleted later (after setup is disconnected).
		    var ranges_list = GetRangesQuery.InvokeAndWait(context, File);

		    // The range list is queried once and reused, so the same set of ranges is unpublished
		    // here and deleted inside the lock.
		    foreach (var rg in ranges_list)
			{
			    // Unpublishing runs before the container write lock is taken, so it happens
			    // outside that lock.
			    UnpublishParameterInvoker.InvokeAndWait(context,File,rg);
			}


		    // The lock covers the range deletions, the setup detach and the file deletion, and the
		    // using block releases it even if one of them throws.
		    using (context.ContainerWriteLock(File.Container))
			{
				// The cast exposes GetDataObject and DeleteDataObject, which turn the range and
				// setup references into objects of this container.
				var container = (DataObjectContainer)context.Project.GetContainerObject(File.Container, "MSExcel_MagicKey");

				// delete all MSExcelRanges
				foreach (var rg in ranges_list)
				{
                    var rg_obj = container.GetDataObject(rg);
					container.DeleteDataObject(rg_obj);
				}

				// disconnect setup
				var setup = container.GetDataObject(Setup);
				// This runs while the file object is still in the container, just before the final
				// DeleteDataObject removes it.
				file.DisconnectFromSetupEvents(setup);

				// finally delete file
				container.DeleteDataObject(file);
			}
		    
		}

		/// <summary>
		/// Each static overload builds a fresh command with both references set, so the recorded
		/// arguments are always Setup then File.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			return context.InvokeAsync(command);
		}

		/// <summary>
		/// The wait variants set WillBeWaitedFor on a new configuration and then block on Wait
		/// until the command finishes.
		/// </summary>
		public static void InvokeAndWait(IProtectedContext context, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			return context.InvokeAsync(progressMonitor, command);
		}

		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}

		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		/// <summary>
		/// The flag is set on the clone, not on the object the caller passed in.
		/// </summary>
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			var configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		/// <summary>
		/// These overloads take no context and dispatch through CurrentContext.AsCommandContext.
		/// </summary>
		public static CommandAsyncResult InvokeAsync(DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		public static void InvokeAndWait(DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			var configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Setup, DataReference File)
		{
			var command = Create(Setup, File);
			var configuration = invokeConfiguration.Clone();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		/// <summary>
		/// Leaves both references at their default and records no arguments, so
		/// _SpecifiedArguments_ returns null.
		/// </summary>
		public static DeleteFileCommand Create()
		{
			return new DeleteFileCommand();
		}

		public static DeleteFileCommand Create(DataReference Setup, DataReference File)
		{
			// The chained setters record "Setup" first and then "File".
			return new DeleteFileCommand().SetSetup(Setup).SetFile(File);
		}

		public DeleteFileCommand SetSetup(DataReference new_Setup)
		{
			Setup = new_Setup;
			// Each call appends the name again, so calling a setter twice adds a duplicate entry.
			_arguments_.Add("Setup");
			return this;
		}

		public DeleteFileCommand SetFile(DataReference new_File)
		{
			File = new_File;
			_arguments_.Add("File");
			return this;
		}

		/// <summary>
		/// Unlike the static wait overloads, this one passes no configuration and does not set
		/// WillBeWaitedFor.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		/// <summary>
		/// The getter returns the live list, not a copy. The setter copies the sequence into a new
		/// list, so a null value throws.
		/// </summary>
		public IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new List<string>(value); }
		}

		public static string _GetDocumentation_(string paramName)
		{
			// An empty name selects the whole-command text; a null name throws when Length is
			// read.
			if (paramName.Length == 0)
			{
				return "<summary>\r\n Deletes a file from an MSExcelSetup entity and from the Workbench project file management. All the MSExcelRange entities \r\n and associated Parameter entities are deleted as well.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to delete a file from an MSExcelSetup entity.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"XLS\")\r\n     analysis1 = system1.GetContainer(ComponentName=\"Analysis\")\r\n     setup1 = analysis1.GetExcelSetup()\r\n     file = setup1.GetFile()\r\n     setup1.DeleteFile(file)\r\n </code>\r\n </example>";
			}
			if (paramName == "Setup")
			{
				return "The MSExcelSetup.";
			}
			if (paramName == "File")
			{
				return "The DataReference of the MSExcelFile entity to be deleted.";
			}
			// Names are matched case-sensitively, and any other name returns null.
			return null;
		}

		private List<string> _arguments_
		{
			get
			{
				// Created on first use, so the setters can append without a null check.
				if (_argumentsList_ == null)
				{
					_argumentsList_ = new List<string>();
				}
				return _argumentsList_;
			}
		}
	}
}
