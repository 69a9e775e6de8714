using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Collections;
using System.Xml.Serialization;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;



//***** Melmedex.Core.CodeGeneration -- Start of code ownership region *****



namespace Melmedex.DesignModeler.Core.Commands
{
    [Command("ImportLegacyDMFile", Namespace = "DesignModeler", Exposure = ExposureLevel.ScriptingExternal)]
    public class ImportLegacyDMFile : ICommand
    {
        [Parameter]
        public string FilePath;
        [Parameter(IsOptional = true, Default = null)]
        public Dictionary<string, object> preferences;
        [Parameter(IsOptional = true, Default = null, IsReturnValue = true)]
        public Output<DataContainerReference> container;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;


        public void Execute(IFullContext context)
        {
            DataReference geometrySystem = null;
            DataContainerReference schematicContainer = context.Project.GetStaticContainer("Schematic");
            var results = ProjectSchematicHelper.GetDataReferencesByType(context, schematicContainer, "Template");
            foreach (DataReference reference in results)
            {
                if (reference.Name == "Geometry")
                {
                    geometrySystem = reference;
                    break;
                }
            }

            DataReference newGeometry = Melmedex.ProjectSchematic.Commands.CreateSystemCommand.InvokeAndWait(context, geometrySystem, "Geometry");

            DataContainerReference containerReference = null;
            {
                List<DataReference> newComponents = DataModelHelper.GetProperty<List<DataReference>>(context, newGeometry, "Components");
                foreach (DataReference component in newComponents)
                {
                    containerReference = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                }
                {
                    if (containerReference != null)
                    {
                        if (preferences != null)
                        {
                            ProcessPreference(context, containerReference, preferences);
                        }
                        container?.Set(containerReference);
                        Addin.GeometryEditorSignalUpdated(context, containerReference, true);

                        string fileFilters = "";
                        Output<DataReference> res = new Output<DataReference>();
                        SetCADFileInvoker.InvokeAndWait(context, containerReference, FilePath, null, fileFilters, res);
                        Melmedex.Core.FileManagement.RecentlyUsedFilesManager.AddFile(FilePath, "GeometryFileType");
                    }
                }
            }
        }
        private void ProcessPreference(IFullContext context, DataContainerReference dcr, Dictionary<string, object> preferences)
        {
            if (context == null || dcr == null) return;

            DataReference vGeometryData = Addin.GetDataReferenceFromContainer(context, dcr, "Geometry");
            using (context.ContainerWriteLock(dcr))
            {
                context.Project.SetProperties(vGeometryData, preferences);
            }
            return;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            context.InvokeAsync(command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            context.InvokeAsync(progressMonitor, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            context.InvokeAsync(invokeConfiguration, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataContainerReference> InvokeAsync(InvokeConfiguration invokeConfiguration, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return output;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(InvokeConfiguration invokeConfiguration, string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = Create(FilePath, preferences);
            Output<DataContainerReference> output = command.container;
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return output.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportLegacyDMFile Create()
        {
            return new ImportLegacyDMFile();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportLegacyDMFile Create(string FilePath)
        {
            ImportLegacyDMFile command = new ImportLegacyDMFile();
            command.SetFilePath(FilePath);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ImportLegacyDMFile Create(string FilePath, Dictionary<string, object> preferences)
        {
            ImportLegacyDMFile command = new ImportLegacyDMFile();
            command.SetFilePath(FilePath);
            command.Setpreferences(preferences);
            command.Setcontainer(new Output<DataContainerReference>());
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportLegacyDMFile SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportLegacyDMFile Setpreferences(Dictionary<string, object> new_preferences)
        {
            preferences = new_preferences;
            _arguments_.Add("preferences");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ImportLegacyDMFile Setcontainer(Output<DataContainerReference> new_container)
        {
            container = new_container;
            _arguments_.Add("container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProtectedContext context)
        {
            if (container == null)
            {
                Setcontainer(new Output<DataContainerReference>());
            }
            context.InvokeAsync(this).Wait();
            return container.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataContainerReference> InvokeAsync(IProtectedContext context)
        {
            if (container == null)
            {
                Setcontainer(new Output<DataContainerReference>());
            }
            context.InvokeAsync(this);
            return container;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataContainerReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (container == null)
            {
                Setcontainer(new Output<DataContainerReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return container.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataContainerReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (container == null)
            {
                Setcontainer(new Output<DataContainerReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return container;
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
                return "<summary>\r\n Load a legacy agdb file - Start a DM session, Set file name, Edit Geometry\r\n </summary>";
            }
            if (paramName == "FilePath")
            {
                return "filename (e.g. \"E:\\SW2008_2_Imports.agdb\")";
            }
            if (paramName == "preferences")
            {
                return "The preference dictionary";
            }
            if (paramName == "container")
            {
                return "DataContainerReference to the output data.";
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

        public ImportLegacyDMFile()
        {
        }
    }
}

//
//***** Melmedex.Core.CodeGeneration -- End of code ownership region *****
