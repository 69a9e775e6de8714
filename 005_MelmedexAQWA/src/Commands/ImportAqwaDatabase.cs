using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
namespace Melmedex.AQWA.Commands
{
	/// <summary>
	///  Imports AQWA database data into the AQWA editor from an existing AQWA .aqdb file.
	/// </summary>
	[CommandAttribute("ImportAqwaDatabase", Namespace = "AQWA", Exposure = ExposureLevel.ForDebugAndTesting)]
	public class ImportAqwaDatabase : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
	{
		/// <summary>
		/// Full path to the file to be imported.
		/// </summary>
		[Parameter(SpecType = typeof(FilePathSpec))]
		public string FilePath;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		/// <summary>
		///  Business logic of the command. "Context" is used to access information and services of the Platform. See the IProtectedContext Interface in the documentation
		/// </summary>
		public override void ExecuteCommand(IFullContext context)
		{
			//find the hydrodiffraction template
			DataReference hydroDiffractionTemplate = null;
			using (((IReadLockContainer)context).ContainerReadLock(context.Project.GetStaticContainer("Schematic")))
			{
				foreach (DataReference dr in context.Project.GetDataReferencesByType(context.Project.GetStaticContainer("Schematic"), "Template"))
				{
					//compare the names not the IDs as the IDs are not stable
					if (dr.Name == "Hydrodynamic Diffraction (AQWA)")
					{
						hydroDiffractionTemplate = dr;
						break;
					}
				}
			}

			//create the system from the template
			//by setting the projectName argument (2nd) to AQW only one system of AQWA type can exist in this addin
			DataReference createdSystem = CreateSystemFromTemplateCommand.InvokeAndWait(context, hydroDiffractionTemplate, "AQW");
			//get all the components data references in the system
			List<DataReference> components = DataModelHelper.GetProperty<List<DataReference>>(context, createdSystem, "Components");
			//get the data container reference of the model component (AQWA model)
			DataContainerReference sysModelDsc = HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, createdSystem);
			//get the data reference of the model component (AQWA model)
			DataReference modelObject = HelperClasses.ContainerHelper.GetModelObjectDataReference(context, sysModelDsc);

			//get the data container reference of the setup component (AQWA setup)
			DataContainerReference sysSetupDsc = HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, createdSystem);
			//get the data reference of the setup component (AQWA setup)
			DataReference setupObject = HelperClasses.ContainerHelper.GetSetupObjectDataReference(context, sysSetupDsc);

			//get the values of the model component (AQWA model) input points
			string XAxisString = DataModelHelper.GetProperty<string>(context, modelObject, "coordinate");
			string YAxisString = DataModelHelper.GetProperty<string>(context, modelObject, "coordinate");

			//get the systems directory
			string systemDir = string.Empty;
			string fileName = Path.GetFileNameWithoutExtension(CoreAddin.GetAQWAFilePath(context, modelObject.Container));
			foreach (DataReference dr in components)
			{
			    DataContainerReference dc = DataModelHelper.GetProperty<DataContainerReference>(context, dr, "DataContainer");
			    string containerType = context.Project.GetContainerType(dc);
			    if (containerType == "Melmedex.AQWA.CoreAddin:AqwaSetup")
			    {
			        systemDir = dr.Name;
			    }
			}

			context.Project.SetContainsSignificantData(sysModelDsc);

			//prepare the FilePath variable
			if (modelObject != null)
			{
				DataReference file_ref_aqdb = null;
				DataReference file_ref_mesh = null;
				string fileextension = System.IO.Path.GetExtension(FilePath);


				if (FilePath.Length > 0 && FilePath.EndsWith(".aqdb", System.StringComparison.OrdinalIgnoreCase))
				{
					file_ref_aqdb = CoreAddin.GetAQWAFileTypeRef(context, ".aqdb");
				}
				else
				{
					throw new CommandArgumentException("Invalid file type.");
				}

				// if model component already linked to file, get the old file location
				DataReference oldfile_ref = DataModelHelper.GetProperty<DataReference>(context, modelObject, "FileReference");
				string old_file_path = string.Empty;

				if (oldfile_ref != null)
				{
				    old_file_path = DataModelHelper.GetProperty<string>(context, oldfile_ref, "Location");
				}

				if (FilePath.Length == 0 && old_file_path.Length == 0)
				{
				    throw new CommandArgumentException("File name argument is not valid.");
				}

				// import only if the file differs from the linked one
				if (old_file_path.Length == 0 || old_file_path != FilePath)
				{
					DataReference fileRef = null;

				GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, sysModelDsc);
				string projectBaseDir = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("AQW");
				string targetDir = projectBaseDir;
				string postFix = "";
				string extToCheck = "";
					// check for mesh files to copy
					string aqMesh = FilePath + ".mesh";
					if (System.IO.File.Exists(aqMesh))
					{
						// copy mesh files to project directory
						extToCheck = System.IO.Path.GetExtension(FilePath);
						postFix = fileName;

						targetDir = projectBaseDir;
						if (!System.IO.Directory.Exists(projectBaseDir))
						{
							System.IO.Directory.CreateDirectory(projectBaseDir);
						}
						targetDir = targetDir + @"\" + postFix + extToCheck + @".mesh";

						// copy
						System.IO.File.Copy(aqMesh, targetDir, true);

						// switch to dst as next files are located there
						aqMesh = targetDir;
					}


					//copy data files to project directory
					string rootName = Path.GetFileNameWithoutExtension(FilePath);
					string fileDir = System.IO.Path.GetDirectoryName(FilePath);
					fileDir = fileDir + @"\" + rootName;
					if (System.IO.Directory.Exists(fileDir))
					{
						string[] dataFiles = System.IO.Directory.GetFiles(fileDir);

						targetDir = projectBaseDir;
						if (!System.IO.Directory.Exists(projectBaseDir))
						{
							System.IO.Directory.CreateDirectory(projectBaseDir);
						}

						targetDir = targetDir + @"\" + rootName;
						System.IO.Directory.CreateDirectory(targetDir);

						foreach (string currFile in dataFiles)
						{
							postFix = System.IO.Path.GetFileName(currFile);

							targetDir = projectBaseDir;
							if (!System.IO.Directory.Exists(projectBaseDir))
							{
								System.IO.Directory.CreateDirectory(projectBaseDir);
							}
							targetDir = targetDir + @"\" + rootName;

							if (!System.IO.Directory.Exists(projectBaseDir))
							{
								System.IO.Directory.CreateDirectory(projectBaseDir);
							}
							targetDir = targetDir + @"\" + postFix;

							// copy
							System.IO.File.Copy(currFile, targetDir, true);
						}
					}

					//find geometry files
					fileDir = System.IO.Path.GetDirectoryName(FilePath);
					string[] subAQWADirs = System.IO.Directory.GetDirectories(fileDir);
					foreach (string currSubDir in subAQWADirs)
					{
						if (System.IO.Directory.Exists(currSubDir))
						{
							string[] subAQWADataFiles = System.IO.Directory.GetFiles(currSubDir);
							foreach (string currSubFile in subAQWADataFiles)
							{
								postFix = System.IO.Path.GetFileName(currSubFile);
								extToCheck = System.IO.Path.GetExtension(currSubFile);
							}
						}
					}

				//copy sub dirs to project directory
				rootName = "AQ";
				fileDir = System.IO.Path.GetDirectoryName(FilePath);
				fileDir = fileDir + @"\" + rootName;
				if (System.IO.Directory.Exists(fileDir))
				{
					string[] subAQDirs = System.IO.Directory.GetDirectories(fileDir);
					foreach (string currSubDir in subAQDirs)
					{
						string[] dataFiles = System.IO.Directory.GetFiles(currSubDir);
						targetDir = projectBaseDir;
						if (!System.IO.Directory.Exists(targetDir))
						{
							System.IO.Directory.CreateDirectory(targetDir);
						}
						targetDir = targetDir + @"\" + rootName;
						if (!System.IO.Directory.Exists(targetDir))
						{
							System.IO.Directory.CreateDirectory(targetDir);
						}
						targetDir = targetDir + @"\" + System.IO.Path.GetFileName(currSubDir);
						if (!System.IO.Directory.Exists(targetDir))
						{
							System.IO.Directory.CreateDirectory(targetDir);
						}
						string targetSubDir = targetDir;

						foreach (string currFile in dataFiles)
						{
							postFix = System.IO.Path.GetFileName(currFile);
							targetDir = targetSubDir;
							targetDir = targetDir + @"\" + postFix;
							// copy

							System.IO.File.Copy(currFile, targetDir, true);
						}
					}
				}


				//start copying aqdb file
				string ext = System.IO.Path.GetExtension(FilePath);
				postFix = fileName;
				targetDir = projectBaseDir;
				targetDir = targetDir + @"\" + postFix + ext;

				if (System.IO.File.Exists(FilePath))
				{
					if (!System.IO.Directory.Exists(projectBaseDir))
					{
						System.IO.Directory.CreateDirectory(projectBaseDir);
					}
					System.IO.File.Copy(FilePath, targetDir, true);
				}
				else
				{
					throw new CommandArgumentException("File does not exist.");
				}

					fileRef = RegisterFileCommand.InvokeAndWait(context, targetDir, null, file_ref_aqdb);
					AssociateFileWithContainerCommand.InvokeAndWait(context, fileRef, sysModelDsc);
					DataModelHelper.SetProperty<bool>(context, modelObject, "AQDBDatabaseFilesWritten", true);
					DataModelHelper.SetProperty<bool>(context, modelObject, "ImportFile", true);
					DataModelHelper.SetProperty<DataReference>(context, modelObject, "FileReference", fileRef);


					// register mesh file
					if (System.IO.File.Exists(aqMesh))
					{
						file_ref_mesh = RegisterFileCommand.InvokeAndWait(context, aqMesh, null, file_ref_mesh);
						AssociateFileWithContainerCommand.InvokeAndWait(context, file_ref_mesh, sysModelDsc);
						DataModelHelper.SetProperty<DataReference>(context, modelObject, "FileReferenceMesh", file_ref_mesh);
					}

					DataModelHelper.SetProperty<string>(context, modelObject, "Directory", projectBaseDir);

					string strStableHash = DataModelHelper.GetProperty<string>(context, modelObject, "StableHash");
					string strModelHash = DataModelHelper.GetProperty<string>(context, modelObject, "ModelHash");

					// get the connection manager
					CoreAddin.AddinConnectionManager conMgr;
					CoreAddin._addinConMgrDic.TryGetValue(strModelHash, out conMgr);

					bool conByManger = (conMgr != null && conMgr._AQWAConnection != null && conMgr._AQWAConnection.IsClientRunningAndConnected());
					if (!conByManger)
					{
						conMgr = null;
						CoreAddin.StartAndConnectToAQWA(context, modelObject.Container);

						if (CoreAddin._AQWAConnection == null)
						{
							System.Console.WriteLine("AQWA ADDIN: Error in remoting");
							return;
						}

						CoreAddin._addinConMgrDic.TryGetValue(strModelHash, out conMgr);

						if (conMgr == null)
						{
							System.Console.WriteLine("AQWA ADDIN: Error in remoting in Connection Manager creation");
							return;
						}
					}

					conByManger = (conMgr != null && conMgr._AQWAConnection != null && conMgr._AQWAConnection.IsClientRunningAndConnected());
					if (conByManger)
					{
						//check AQWA editor busyness
						Output<bool> bIsAQWAEditorBusy = new Output<bool>();
						OpenFile.InvokeAndWait(context, sysModelDsc, bIsAQWAEditorBusy);
						if (bIsAQWAEditorBusy.Get() == true)
						{
							DataModelHelper.SetProperty<bool>(context, modelObject, "GeometryAttached", true);
							EditSetupInvoker.InvokeAndWait(context, modelObject.Container);
						}
						else
						{
							conMgr._melvirenHelper.WB2PutModelRoot(projectBaseDir);
							int numObjs = conMgr._melvirenHelper.WB2AddOrphans();
							for (int i = 0; i < numObjs; i++)
							{
								HashRequiredInvoker.InvokeAndWait(context, "HydroDiffractionRadiation", strStableHash);
							}

							int numtimeobjs = conMgr._melvirenHelper.WB2AddTHOrphans();
							for (int i = 0; i < numtimeobjs; i++)
							{
								HashRequiredInvoker.InvokeAndWait(context, "HydroTimeHistory", strModelHash);
							}
						}
						HelperClasses.StateHelper.SignalOutputsGeneratedOnInternalTypes(context, sysSetupDsc);

						DataContainerReference sysSolDsc = HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, createdSystem);
						HelperClasses.StateHelper.SignalOutputsGeneratedOnInternalTypes(context, sysSolDsc);

						SendStateRequest.InvokeAndWait(context, modelObject.Container);
						SetSaveDirectoryInvoker.InvokeAndWait(context, modelObject.Container);

						System.Diagnostics.Process p = conMgr._AQWAConnection.ClientProcess;
						UI.Application.ActivateWindow(p);

						//update geo data
						if (bIsAQWAEditorBusy.Get())
						{
							conMgr._melvirenHelper.ExportLoadedGeometry();
						}
					}
				}
			}
		}


		/// <summary>
		/// Business logic to validate the arguments only and only if the command is built as try self validatable. See the IFullContext Interface in the documentation
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			return context.InvokeAsync(command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			return context.InvokeAsync(progressMonitor, command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			return CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ImportAqwaDatabase Create()
		{
			return new ImportAqwaDatabase();
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public static ImportAqwaDatabase Create(string FilePath)
		{
			ImportAqwaDatabase command = new ImportAqwaDatabase();
			command.SetFilePath(FilePath);
			return command;
		}

		[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
		public ImportAqwaDatabase SetFilePath(string new_FilePath)
		{
			FilePath = new_FilePath;
			_arguments_.Add("FilePath");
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
				return "<summary>\r\n Imports AQWA database data into the AQWA editor from an existing AQWA .aqdb file.\r\n </summary>";
			}
			if (paramName == "FilePath")
			{
				return "Full path to the file to be imported.";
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
