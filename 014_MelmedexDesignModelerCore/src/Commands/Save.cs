using System;
using System.Collections.Generic;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;
using System.IO;


using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    [Command("Save", Namespace = "DesignModeler", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Save")]
    public class Save : ICommand
    {
        [Parameter]
        public DataContainerReference GeometryContainer;
        [Parameter]
        public string FilePath;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            DataReference geometryRef = Addin.GetDataReferenceFromContainer(context, this.GeometryContainer, "Geometry");
            GeometryDataObject geometry = context.Project.Bind<GeometryDataObject>(geometryRef);

            bool bWasSaveAsNewFile = false;
            DataReference currentGeomReference = null;
            DataReference originalGeomReference = null;

            currentGeomReference = DataModelHelper.GetProperty<DataReference>(context, geometryRef, "GeomFileReference");
            originalGeomReference = DataModelHelper.GetProperty<DataReference>(context, geometryRef, "GeomRepositoryFileReference");

            //  FilePath provided by journaling
            String strFilePathOrig = FilePath;
            bWasSaveAsNewFile = (!string.IsNullOrEmpty(strFilePathOrig) && File.Exists(strFilePathOrig));
            
            
            bool appIsRunning = geometry.IsRunning;
            if (appIsRunning)
            {
                Addin.saveModel(context, geometryRef, strFilePathOrig, true);
                return;
            }
            else
            {
                // an AGDB file, or an SCDOC file in add-in mode, is copied to the new path
                if (currentGeomReference != null)
                {
                    String currentGeomFileName = DataModelHelper.GetProperty<String>(context, currentGeomReference, "Location");
                    // are we in the add-in mode ?
                    bool bScInAddinMode = Addin.IsSCInAddinMode(context, this.GeometryContainer);
                    bool bSCDOCFile = bScInAddinMode && Addin.IsGeometryFileSCDOC(currentGeomFileName);
           

                    if (!string.IsNullOrEmpty(currentGeomFileName) &&
                        (Addin.IsGeometryFileAGDB(currentGeomFileName) ||
                         (bScInAddinMode && bSCDOCFile)))
                    {
                        if (File.Exists(currentGeomFileName))
                        {
                            //In the cases of continue from current database....
                            if( !Addin.IsDMAddinFile(context, currentGeomFileName) ) //the Ndb file created by DM doesn't need to be moved to backup files if it has same name as we try in Save command.   
                            {
                                //to be on the safe side in terms of overwriting a file 
                                if (File.Exists(strFilePathOrig))
                                {
                                    //this is an overwrite situation where the file to be overwritten is 
                                    //being backedup for undo/redo file maintenance
                                    context.Project.FileManager.MoveFileToBackup(strFilePathOrig);
                                }

                                File.Copy(currentGeomFileName, strFilePathOrig, true);

                                if (!currentGeomReference.Equals(originalGeomReference))
                                {
                                    // unregister original file as it will be removed from project
                                    Addin.UnregisterGeometryFile(context, this.GeometryContainer, currentGeomReference, false);
                                }

                                // register the new geometry file
                                currentGeomReference = Addin.RegisterGeometryFile(context, this.GeometryContainer, strFilePathOrig);
                                bWasSaveAsNewFile = true;
                            }
                        }
                    }
                }
            }

            if (bWasSaveAsNewFile  && currentGeomReference != null)
            {
                Addin.UpdateGeometryDataObjectProperties(context, this.GeometryContainer, currentGeomReference);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Save Create()
        {
            return new Save();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Save Create(DataContainerReference GeometryContainer, string FilePath)
        {
            Save command = new Save();
            command.SetGeometryContainer(GeometryContainer);
            command.SetFilePath(FilePath);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Save SetGeometryContainer(DataContainerReference new_GeometryContainer)
        {
            GeometryContainer = new_GeometryContainer;
            _arguments_.Add("GeometryContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Save SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
            {
                return "<summary>\r\n Saves the model data in the Geometry Editor\r\n </summary>";
            }
            if (paramName == "GeometryContainer")
            {
                return "The Geometry Container data reference";
            }
            if (paramName == "FilePath")
            {
                return "The file path to save the data to";
            }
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
