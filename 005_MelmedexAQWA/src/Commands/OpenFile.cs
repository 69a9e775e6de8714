using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;


namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This command Loads or Reloads an AQWA .AQDB file and processes contents. 
    /// Also adds analyses to the editor for each new sharing system in the schematic or creates shared 
    /// systems for aditional analyses in file if imported.
    /// </summary>
    [Command("OpenFile", Namespace = "AQWA", Exposure = (ExposureLevel)3)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "OpenFile")]
    public class OpenFile : ICommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            var config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static OpenFile Create()
        {
            return new OpenFile();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static OpenFile Create(DataContainerReference ModelContainer, Output<bool> needToReAttachGeom)
        {
            var command = new OpenFile();
            command.SetModelContainer(ModelContainer);
            command.SetneedToReAttachGeom(needToReAttachGeom);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public OpenFile SetModelContainer(DataContainerReference new_ModelContainer)
        {
            ModelContainer = new_ModelContainer;
            _arguments_.Add("ModelContainer");
            return this;
        }

        [Parameter]
        public DataContainerReference ModelContainer;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public OpenFile SetneedToReAttachGeom(Output<bool> new_needToReAttachGeom)
        {
            needToReAttachGeom = new_needToReAttachGeom;
            _arguments_.Add("needToReAttachGeom");
            return this;
        }

        [Parameter]
        public Output<bool> needToReAttachGeom;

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
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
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
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Loads or Reloads an AQWA .AQDB file and processes contents.\r\n Also adds analyses to the editor for each new sharing system in the schematic or creates shared \r\n systems for aditional analyses in file if imported.\r\n </summary>";
            }
            if (paramName == "ModelContainer")
            {
                return "";
            }
            if (paramName == "needToReAttachGeom")
            {
                return "";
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

        public void Execute(IFullContext context)
        {
            needToReAttachGeom.Set(false);
            DataReference modelReference = ContainerHelper.GetModelObjectDataReference(context, ModelContainer);
            DataSourceHelper dataHelper = new DataSourceHelper(context);
            DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context, modelReference, "FileReference");
            string fileLocation = string.Empty;
            if (fileRef != null)
            {
                fileLocation = DataModelHelper.GetProperty<string>(context, fileRef, "Location");
            }
            string currentHash = DataModelHelper.GetProperty<string>(context, modelReference, "StableHash");

            bool import = DataModelHelper.GetProperty<bool>(context, modelReference, "ImportFile");
            // This corresponds to the system, not the model, and the analyses that use this must store the current source file hash in the results.
            DataReference aqwaSystem = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, modelReference.Container);
            DataContainerReference setupContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, aqwaSystem);
            dataHelper.GetEntity(setupContainer, "AqwaSetup");

            // These are only to connect the solution and results to the model for status updating.
            DataContainerReference solutionContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, aqwaSystem);
            DataReference solutionRef = dataHelper.GetEntity(solutionContainer, "AqwaSolution");
            DataContainerReference resultContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaResults", context, aqwaSystem);
            dataHelper.GetEntity(resultContainer, "AqwaResults");

            string modelHash = DataModelHelper.GetProperty<string>(context, modelReference, "ModelHash");
            CoreAddin.AddinConnectionManager cManager = null;
            CoreAddin._addinConMgrDic.TryGetValue(modelHash, out cManager);
            bool connected = cManager != null && cManager._AQWAConnection != null && cManager._AQWAConnection.IsClientRunningAndConnected();
            if (connected && fileLocation.Length > 0)
            {
                // For new file names the upstream file could be any thing.
                bool needReimport = cManager._melvirenHelper.WB2CompareLoadedFile(fileLocation);
                if (needReimport)
                {
                    return; // This is because the Model comparison is done very strictly. 
                }

                // if new file clear memory and create new model, hash locations etc.
                string location = DataModelHelper.GetProperty<string>(context, modelReference, "coordinate");
                cManager._melvirenHelper.WB2import(fileLocation, location);
                cManager._melvirenHelper.WB2PutModelHash(currentHash);

                int position = 1;
                SetModelCoordinateInvoker.InvokeAndWait(context, modelReference.Container, position, location);

                // Next Part ensures all analyses have corrected hashes for updating after NEW import and a coordinate. Used for model containers and Tranfer containers.
                List<DataContainerReference> downContainers = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, modelReference.Container, setupContainer);
                foreach (DataContainerReference container in downContainers)
                {
                    bool handled = true;
                    DataReference setup = dataHelper.GetEntity(container, "AqwaSetup");
                    string oldHash = DataModelHelper.GetProperty<string>(context, setup, "OldStableHash");
                    string newHash = DataModelHelper.GetProperty<string>(context, setup, "StableHash");
                    string copiedFrom = DataModelHelper.GetProperty<string>(context, setup, "CopiedFromHash");
                    string anCoordinate = DataModelHelper.GetProperty<string>(context, setup, "coordinate");
                    string resultType = DataModelHelper.GetProperty<string>(context, setup, "ResultType");
                    if (oldHash.Length > 0) // existing analysis - if old blank doesn't need to be on a shared system
                    {
                        if (!oldHash.Equals(newHash))
                        {
                            handled = cManager._melvirenHelper.WB2UpdateHash(oldHash, newHash);
                        }

                        if (resultType.Equals("Hydrodynamic Response"))
                        {
                            string tHash = ContainerHelper.GetUpstreamTransferContainerHash(context, container, solutionContainer);
                            cManager._melvirenHelper.WB2PutTHUpstreamHash(newHash, tHash);
                        }
                    }

                    if (import)
                    {
                        oldHash = "Required";
                        needToReAttachGeom.Set(true);
                        handled = cManager._melvirenHelper.WB2UpdateHashForImport(oldHash, newHash);

                        string tempOldHash = "Required" + newHash;
                        string tempNewHash = DataModelHelper.GetProperty<string>(context, solutionRef, "StableHash");
                        cManager._melvirenHelper.WB2UpdateHash(tempOldHash, tempNewHash);
                    }

                    List<DataContainerReference> analysisResults = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, setup.Container, resultContainer);
                    List<DataContainerReference> analysisSolution = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, setup.Container, solutionContainer);
                    var result = analysisResults[0];
                    var solution = analysisSolution[0];
                    if (handled == false || oldHash.Length == 0)
                    { // encountered analysis - update HIDs or add analysis.
                        string newResultsHash = "";
                        string newSolutionHash = "";
                        if (result != null)
                        {
                            DataReference results = dataHelper.GetEntity(result, "AqwaResults");
                            newResultsHash = DataModelHelper.GetProperty<string>(context, results, "StableHash");
                        }

                        if (solution != null)
                        {
                            DataReference solut = dataHelper.GetEntity(solution, "AqwaSolution");
                            newSolutionHash = DataModelHelper.GetProperty<string>(context, solut, "StableHash");
                        }

                        if (resultType.Equals("Hydrodynamic Diffraction"))
                        {
                            if (anCoordinate.Equals(""))
                            {
                                anCoordinate = "??";
                            }

                            cManager._melvirenHelper.WB2AddAnalysis("Hydrodynamic Diffraction", newHash, newSolutionHash, newResultsHash, anCoordinate, copiedFrom);
                        }
                        else
                        {
                            cManager._melvirenHelper.WB2AddAnalysis("Hydrodynamic Response", newHash, newSolutionHash, newResultsHash, anCoordinate, copiedFrom);
                            string tHash = ContainerHelper.GetUpstreamTransferContainerHash(context, container, solutionContainer);
                            cManager._melvirenHelper.WB2PutTHUpstreamHash(newHash, tHash);
                        }
                    }

                    string systemId = CoreAddin.GetSystemIDForContainer(context, container);
                    string resolvedDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "AQW");
                    cManager._melvirenHelper.WB2SetAnalysisDir(newHash, resolvedDirectory);
                }

                List<DataContainerReference> downContainers2 = ContainerHelper.GetDownstreamReferencingAQWAContainers(context, modelReference.Container, solutionContainer);
                foreach (DataContainerReference container in downContainers2)
                {
                    DataReference solution = dataHelper.GetEntity(container, "AqwaSolution");
                    string oldHash = DataModelHelper.GetProperty<string>(context, solution, "OldStableHash");
                    string newHash = DataModelHelper.GetProperty<string>(context, solution, "StableHash");
                    if (oldHash.Equals(newHash) == false && oldHash.Length > 0)
                    {
                        cManager._melvirenHelper.WB2UpdateHash(oldHash, newHash);
                    }
                }

                // Set the preprocessing relations on Setup and solution.
                foreach (DataContainerReference container in downContainers)
                {
                    DataReference setup = dataHelper.GetEntity(container, "AqwaSetup");
                    string anCoordinate = DataModelHelper.GetProperty<string>(context, setup, "coordinate");
                    int setupPosition = 1;
                    SetSetupCoordinate.InvokeAndWait(context, container, setupPosition, anCoordinate);
                }

                foreach (DataContainerReference container in downContainers2)
                {
                    DataReference solution = dataHelper.GetEntity(container, "AqwaSolution");
                    string anCoordinate = DataModelHelper.GetProperty<string>(context, solution, "coordinate");
                    int solutionPosition = 1;
                    SetSolutionCoordinate.InvokeAndWait(context, container, solutionPosition, anCoordinate);
                }

                ProcessAQWAModelRemoveList.InvokeAndWait(context, modelReference.Container);
            }
        }

    }
}
