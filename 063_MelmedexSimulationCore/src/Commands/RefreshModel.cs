using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;

using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Simulation.Core.Commands.Refresh;
using Melmedex.Simulation.Core.Exceptions;

using Melviren.Simulation.RemoteItf;

using Melviren.ModelConverter.RemoteLib;
using Melviren.ModelConverter.RemoteLib.AddinWorkflow;
using Melviren.ModelConverter.RemoteLib.ModelConverter.Model_Assembly;
using Melviren.ModelConverter.RemoteLib.Exceptions;
using Melmedex.Addins.Infrastructure.ModelAssembly;
using UnconsumedModelAssemblyChanges = Melmedex.Simulation.Core.DataModel.UnconsumedModelAssemblyChanges;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("RefreshModel", Namespace = "Mechanical", Exposure = ExposureLevel.ScriptOnly)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "Refresh")]
    public class RefreshModel : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;
        [Parameter(Default = null, IsOptional = true)]
        public ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh;
        [Parameter(Default = true, IsOptional = true)]
        public bool IsBatchMode;
        [Parameter(Default = false, IsOptional = true)]
        public bool IsUpdateFromCADOnly;
        [Parameter(Default = null, IsOptional = true)]
        public ReadOnlyCollection<DataContainerReference> RemainingContainers;
        [Parameter(Default = null, IsOptional = true)]
        public UpdateOptions UpdateOptions;
        public bool Preview = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {
            AddinAssemblyOutput modelAssemblerOutput = null;

            try
            {
                Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

                SourceContainerDictionary modifiedUpstreamContainers = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, Container);
                if (UpstreamContainersToRefresh != null)
                {
                    modifiedUpstreamContainers = AddForceRefreshContainers(context, modifiedUpstreamContainers);
                }

                RefreshHelper.VerifyUpstreamModelAssemblyContainerStatesValidForRefresh(context, GetModelAssemblyContainers(context));
                RefreshHelper.VerifyUpstreamContainerStatesValidForRefresh(context, modifiedUpstreamContainers, UpstreamContainersToRefresh);

                IEnumerable<DataReference> connectionsDataRefs = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ContainerConnections");

                Dictionary<string, Dictionary<DataContainerReference, List<string>>> engineeringDataFilesMap = new Dictionary<string, Dictionary<DataContainerReference, List<string>>>();
                Dictionary<string, Dictionary<DataContainerReference, List<string>>> modelConversionFilesMap = new Dictionary<string, Dictionary<DataContainerReference, List<string>>>();
                Dictionary<string, Dictionary<DataContainerReference, List<string>>> modelAssemblyFilesMap = new Dictionary<string, Dictionary<DataContainerReference, List<string>>>();

                Dictionary<DataContainerReference, List<string>> solidCompositeSectionFiles = new Dictionary<DataContainerReference, List<string>>();
                Dictionary<DataContainerReference, List<string>> shellCompositeSectionFiles = new Dictionary<DataContainerReference, List<string>>();

                DataSourceHelper helper = new DataSourceHelper(context);
                DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
                string geoFile = null;
                string geoId = string.Empty;
                string strACMOFile = null;
                bool validForMeshing = true;
                bool bDecompressed = false;

                Dictionary<Connection, DataReference> externalConnections = new Dictionary<Connection, DataReference>();

                Dictionary<DataContainerReference, int> touchedVersions = new Dictionary<DataContainerReference, int>();

                #region Connections Handling

                if (connectionsDataRefs != null)
                {
                    foreach (DataReference dataRef in connectionsDataRefs)
                    {
                        ContainerConnections connections = DataModelHelper.TryBind<ContainerConnections>(context, dataRef);
                        foreach (Connection connection in connections.BuildConnectionSet())
                        {
                            // Check to see if the container has any connections that do not support this caching behavior
                            DataReference upstreamDataReference = TransferDataHelper.RetrieveData(context, connection.upstreamEntity, connection.connectionGuid);
                            CheckConnectionForMeshingStatus(context, connection, upstreamDataReference, ref validForMeshing);

                            if (RefreshHelper.ContainerInModifiedList(connection, modifiedUpstreamContainers) && RefreshHelper.ContainerRefreshRequested(connection, UpstreamContainersToRefresh))
                            {
                                if (upstreamDataReference != null)
                                {
                                    // Setting up hash set for material transfer engd files
                                    if (connection.dataType.Equals("material")
                                        || connection.dataType.Equals("CompositeEngineeringData"))
                                    {
                                        DataReference fileServerInfoRef = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFile");

                                        string newEngFilePath = DataModelHelper.GetProperty<string>(context, fileServerInfoRef, "Location");

                                        if (File.Exists(newEngFilePath))
                                        {
                                            KeyValuePair<DataContainerReference, List<string>> sourceEngFiles = new
                                                KeyValuePair<DataContainerReference, List<string>>(connection.upstreamEntity.Container,
                                                new List<string>() { newEngFilePath });

                                            if (engineeringDataFilesMap.ContainsKey(upstreamDataReference.Type))
                                            {
                                                engineeringDataFilesMap[upstreamDataReference.Type].Add(sourceEngFiles.Key, sourceEngFiles.Value);
                                            }
                                            else
                                            {
                                                engineeringDataFilesMap.Add(upstreamDataReference.Type, new Dictionary<DataContainerReference, List<string>>()
                                            { 
                                                { sourceEngFiles.Key, sourceEngFiles.Value } 
                                            });
                                            }

                                        }
                                        else
                                        {
                                            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}.  Material file does not exist: {1}",
                                               FormatUtilities.FormatComponentDisplayName(Container), newEngFilePath));
                                        }
                                    }
                                    else if (connection.dataType.Equals("SimulationEngineeringData"))
                                    {
                                        Dictionary<DataContainerReference, List<string>> engDataMap;

                                        if (!engineeringDataFilesMap.TryGetValue("SimulationEngineeringData", out engDataMap))
                                        {
                                            engDataMap = new Dictionary<DataContainerReference, List<string>>();
                                            engineeringDataFilesMap.Add("SimulationEngineeringData", engDataMap);
                                        }

                                        engDataMap.Add(upstreamDataReference.Container, new List<string>());

                                        DataReferenceSet ftsListForEngd = DataModelHelper.GetProperty<DataReferenceSet>(context, upstreamDataReference, "TransferFiles");

                                        if (ftsListForEngd == null)
                                        {
                                            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Mechanical Engineering Data Transfer Files are not available: Please try update on {1}.",
                                                 FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                        }

                                        foreach (DataReference fts in ftsListForEngd)
                                        {
                                            string engFilePath = DataModelHelper.GetProperty<string>(context, fts, "Location");

                                            if (!File.Exists(engFilePath))
                                            {
                                                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Engineering Data file does not exist: {1}.",
                                                     FormatUtilities.FormatComponentDisplayName(Container), engFilePath));
                                            }

                                            engDataMap[upstreamDataReference.Container].Add(engFilePath);
                                        }
                                    }
                                    else if (connection.dataType.Equals("SimulationModelGeneratedMesh"))
                                    {
                                        int versionNumber = DataModelHelper.GetProperty<int>(context, upstreamDataReference, "VersionNumber");

                                        touchedVersions.Add(upstreamDataReference.Container, versionNumber);

                                        if (versionNumber > 1)
                                        {
                                            Dictionary<DataContainerReference, List<string>> meshDataMap;

                                            if (!modelAssemblyFilesMap.TryGetValue("SimulationModelGeneratedMesh", out meshDataMap))
                                            {
                                                meshDataMap = new Dictionary<DataContainerReference, List<string>>();
                                                modelAssemblyFilesMap.Add("SimulationModelGeneratedMesh", meshDataMap);
                                            }

                                            meshDataMap.Add(upstreamDataReference.Container, new List<string>());

                                            IEnumerable<DataReference> dataTransferFileForMeshes = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, upstreamDataReference, "TransferFiles");

                                            if (dataTransferFileForMeshes == null)
                                            {
                                                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format( "Cannot refresh {0}. Mechanical Model Generated Data Transfer Files are not available: Please try update on {1}.",
                                                     FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                            }

                                            List<string> meshFiles = new List<string>();
                                            foreach (DataReference transferFile in dataTransferFileForMeshes)
                                            {
                                                string pmdbFilePath = DataModelHelper.GetProperty<string>(context, transferFile, "Location");

                                                if (!File.Exists(pmdbFilePath))
                                                {
                                                    throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. MeshData file does not exist: {1}.",
                                                         FormatUtilities.FormatComponentDisplayName(Container), pmdbFilePath));
                                                }

                                                meshFiles.Add(pmdbFilePath);
                                            }

                                            meshDataMap[upstreamDataReference.Container] = meshFiles;
                                        }
                                        else
                                        {
                                            Dictionary<DataContainerReference, List<string>> meshDataMap;

                                            if (!modelConversionFilesMap.TryGetValue("SimulationModelGeneratedMesh", out meshDataMap))
                                            {
                                                meshDataMap = new Dictionary<DataContainerReference, List<string>>();
                                                modelConversionFilesMap.Add("SimulationModelGeneratedMesh", meshDataMap);
                                            }

                                            meshDataMap.Add(upstreamDataReference.Container, new List<string>());

                                            DataReference dataTransferFile = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFile");

                                            if (dataTransferFile == null)
                                            {
                                                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Mechanical Model Generated Data Transfer File is not available: Please try update on {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                            }

                                            string pmdbFilePath = DataModelHelper.GetProperty<string>(context, dataTransferFile, "Location");

                                            if (!File.Exists(pmdbFilePath))
                                            {
                                                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. MeshData file does not exist: {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), pmdbFilePath));
                                            }

                                            meshDataMap[upstreamDataReference.Container].Add(pmdbFilePath);
                                        }
                                    }
                                    else if (connection.dataType.Equals("ExternalModelOutputProvider"))
                                    {
                                        if (!modelConversionFilesMap.TryGetValue("ExternalModelOutputProvider", out Dictionary<DataContainerReference, List<string>> meshDataMap))
                                        {
                                            meshDataMap = new Dictionary<DataContainerReference, List<string>>();
                                            modelConversionFilesMap.Add("ExternalModelOutputProvider", meshDataMap);
                                        }

                                        meshDataMap.Add(upstreamDataReference.Container, new List<string>());

                                        DataReference dataTransferFile = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFile");

                                        if (dataTransferFile == null)
                                        {
                                            throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. External Model Transfer File is not available: Please try update on {1}.",
                                                FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                        }

                                        string externalLoadFile = DataModelHelper.GetProperty<string>(context, dataTransferFile, "Location");

                                        if (!File.Exists(externalLoadFile))
                                        {
                                            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. External Model Transfer file does not exist: {1}.",
                                                FormatUtilities.FormatComponentDisplayName(Container), externalLoadFile));
                                        }

                                        meshDataMap[upstreamDataReference.Container].Add(externalLoadFile);

                                        List<DataReference> inputFiles = DataModelHelper.GetProperty<List<DataReference>>(context, upstreamDataReference, "InputFiles");

                                        foreach (DataReference inputFile in inputFiles)
                                        {
                                            externalLoadFile = DataModelHelper.GetProperty<string>(context, inputFile, "Location");

                                            meshDataMap[upstreamDataReference.Container].Add(externalLoadFile);
                                        }
                                    }
                                    else if (connection.dataType.Equals("MeshingAssemblyTransferType"))
                                    {
                                        if (!modelConversionFilesMap.TryGetValue("MeshingAssemblyTransferType", out Dictionary<DataContainerReference, List<string>> acmoDataMap))
                                        {
                                            acmoDataMap = new Dictionary<DataContainerReference, List<string>>();
                                            modelConversionFilesMap.Add("MeshingAssemblyTransferType", acmoDataMap);
                                        }

                                        acmoDataMap.Add(upstreamDataReference.Container, new List<string>());

                                        DataReference dataTransferFile = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFile");

                                        if (dataTransferFile == null)
                                        {
                                            throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. ICEM CFD Transfer File is not available: Please try update on {1}.",
                                                FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                        }

                                        string acmoFilePath = DataModelHelper.GetProperty<string>(context, dataTransferFile, "Location");

                                        if (!File.Exists(acmoFilePath))
                                        {
                                            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. ICEM CFD Transfer file does not exist: {1}.",
                                                FormatUtilities.FormatComponentDisplayName(Container), acmoFilePath));
                                        }
                                        
                                        acmoDataMap[upstreamDataReference.Container].Add(acmoFilePath);
                                    }
                                    else if (connection.dataType.Equals("SimulationSolutionOutputProvider"))
                                    {
                                        if (upstreamDataReference.Type.Equals("SimulationSolutionOutput"))
                                        {
                                            Dictionary<DataContainerReference, List<string>> micromechanicsResult;

                                            if (!modelConversionFilesMap.TryGetValue("SimulationSolutionOutputProvider", out micromechanicsResult))
                                            {
                                                micromechanicsResult = new Dictionary<DataContainerReference, List<string>>();
                                                modelConversionFilesMap.Add("SimulationSolutionOutputProvider", micromechanicsResult);
                                            }

                                            micromechanicsResult.Add(upstreamDataReference.Container, new List<string>());

                                            DataReference dataTransferFile = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFile");

                                            if (dataTransferFile == null)
                                            {
                                                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format(
                                                    "Cannot refresh {0}. Solution Transfer File is not available: Please try update on {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                            }

                                            string resultFile = DataModelHelper.GetProperty<string>(context, dataTransferFile, "Location");

                                            if (!File.Exists(resultFile))
                                            {
                                                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Solution Transfer file does not exist: {1}.", 
                                                    FormatUtilities.FormatComponentDisplayName(Container), resultFile));
                                            }

                                            micromechanicsResult[upstreamDataReference.Container].Add(resultFile);
                                        }
                                        else if (upstreamDataReference.Type.Equals("RBDSimulationSolutionOutput"))
                                        {
                                            Dictionary<DataContainerReference, List<string>> modal6dofResult;

                                            if (!modelAssemblyFilesMap.TryGetValue("SimulationSolutionOutputProvider", out modal6dofResult))
                                            {
                                                modal6dofResult = new Dictionary<DataContainerReference, List<string>>();
                                                modelAssemblyFilesMap.Add("SimulationSolutionOutputProvider", modal6dofResult);
                                            }

                                            modal6dofResult.Add(upstreamDataReference.Container, new List<string>());

                                            DataReference dataTransferFile = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFile");
                                            if (dataTransferFile == null)
                                            {
                                                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format(
                                                    "Cannot refresh {0}. Solution Transfer File is not available: Please try update on {1}.",
                                                     FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                            }

                                            string resultFile = DataModelHelper.GetProperty<string>(context, dataTransferFile, "Location");

                                            if (!File.Exists(resultFile))
                                            {
                                                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Solution Transfer file does not exist: {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), resultFile));
                                            }

                                            modal6dofResult[upstreamDataReference.Container].Add(resultFile);
                                        }
                                        else
                                        {
                                            throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format(
                                                   "Cannot refresh {0}. Solution Transfer File is not available: Please try update on {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(upstreamDataReference.Container)));
                                        }
                                    }
                                    else if (connection.dataType.Equals("InputFile"))
                                    {
                                        Dictionary<DataContainerReference, List<string>> acpInput;

                                        if (!modelConversionFilesMap.TryGetValue("InputFile", out acpInput))
                                        {
                                            acpInput = new Dictionary<DataContainerReference, List<string>>();
                                            modelConversionFilesMap.Add("InputFile", acpInput);
                                        }

                                        DataReferenceSet cdbList = DataModelHelper.GetProperty<DataReferenceSet>(context, upstreamDataReference, "AuxiliaryFiles");

                                        acpInput.Add(connection.upstreamEntity.Container, new List<string>());
                                        foreach (DataReference cdbDataReference in cdbList)
                                        {
                                            string cdbFilePath = DataModelHelper.GetProperty<string>(context, cdbDataReference, "Location");

                                            if (!File.Exists(cdbFilePath))
                                            {
                                                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. CDB File does not exist: {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), cdbFilePath));
                                            }

                                            if (Path.GetExtension(cdbFilePath).Equals(".cdb"))
                                            {
                                                acpInput[connection.upstreamEntity.Container].Add(cdbFilePath);
                                            }
                                        }

                                        if (acpInput[connection.upstreamEntity.Container].Count <= 0)
                                        {
                                            throw new ModelTransferFailedException(Melmedex.Core.Locale.Message.Format(
                                                "Cannot refresh {0}. The upstream {1} did not produce any valid solid models",
                                                FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(connection.upstreamEntity.Container)));
                                        }

                                        DataReferenceSet setCompositeSectionFileRef = DataModelHelper.GetProperty<DataReferenceSet>(context, upstreamDataReference, "CompositeSectionFiles");

                                        solidCompositeSectionFiles.Add(connection.upstreamEntity.Container, new List<string>());
                                        foreach (DataReference dataReferenceCompositeSectionFile in setCompositeSectionFileRef)
                                        {
                                            string compositeSectionFilePath = DataModelHelper.GetProperty<string>(context, dataReferenceCompositeSectionFile, "Location");

                                            if (!File.Exists(compositeSectionFilePath))
                                            {
                                                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Composite Section File does not exist: {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), compositeSectionFilePath));
                                            }

                                            solidCompositeSectionFiles[connection.upstreamEntity.Container].Add(compositeSectionFilePath);
                                        }
                                    }
                                    else if (connection.dataType.Equals("EnhancedModelData"))
                                    {
                                        shellCompositeSectionFiles.Add(connection.upstreamEntity.Container, new List<string>());
                                        List<DataReference> compositeDataRefList = new List<DataReference>() { upstreamDataReference };

                                        foreach (DataReference dataRefCompositeSectionFile in compositeDataRefList)
                                        {
                                            string compositeSectionFilePath = DataModelHelper.GetProperty<string>(context, dataRefCompositeSectionFile, "Location");

                                            if (!File.Exists(compositeSectionFilePath))
                                            {
                                                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Composite Section File does not exist: {1}.",
                                                    FormatUtilities.FormatComponentDisplayName(Container), compositeSectionFilePath));
                                            }

                                            shellCompositeSectionFiles[connection.upstreamEntity.Container].Add(compositeSectionFilePath);
                                        }
                                    }
                                    else if (connection.dataType.Equals("Geometry"))
                                    {
                                        if (upstreamDataReference.BaseName.Equals("GeometryDataObject"))
                                        {
                                            geoFile = DataModelHelper.GetProperty<string>(context, upstreamDataReference, "GeometryFilePath");
                                            geoId = DataModelHelper.GetProperty<string>(context, upstreamDataReference, "PlugInName");

                                            bDecompressed = true;
                                        }
                                        else if (upstreamDataReference.BaseName.Equals("FEMGeometryDataObject"))
                                        {
                                            DataReference facetedGeomRef = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "FacetedGeometry");

                                            geoFile = DataModelHelper.GetProperty<string>(context, facetedGeomRef, "Location");
                                        }

                                        if (!string.IsNullOrEmpty(geoFile))
                                        {
                                            if (!GeometryFileExists(context, geoFile))
                                            {
                                                string msg;
                                                if (string.IsNullOrEmpty(geoFile))
                                                {
                                                    msg = Melmedex.Core.Locale.Message.Format("Cannot refresh {0}.  Geometry file name is empty.",
                                                        FormatUtilities.FormatComponentDisplayName(Container));
                                                }
                                                else
                                                {
                                                    msg = Melmedex.Core.Locale.Message.Format("Cannot refresh {0}.  Geometry file does not exist: {1}. Does {2} need to be updated?",
                                                        FormatUtilities.FormatComponentDisplayName(Container), geoFile, FormatUtilities.FormatComponentDisplayName(connection.container));
                                                }

                                                if (GeometryCurrentlyAttached(context))
                                                {
                                                    ErrorHelper.PublishWarningMessage(msg);
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        if (modelRef != null)
                                                        {
                                                            int prototypeId = DataModelHelper.GetProperty<int>(context, modelRef, "PrototypeId");
                                                            if (prototypeId == -1)
                                                            {
                                                                // Close simulation editor if it does not have geometry attached
                                                                ExternalProcessHandlers.CloseSimulationEditor(context, modelRef.Container);
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        System.Console.WriteLine(ex.ToString());
                                                    }

                                                    throw new AddinUserException(msg);
                                                }
                                            }

                                            if (upstreamDataReference.BaseName.Equals("FEMGeometryDataObject"))
                                            {
                                                DataReference acmoFileReference = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "ACMOFile");

                                                strACMOFile = DataModelHelper.GetProperty<string>(context, acmoFileReference, "Location");

                                                if (!File.Exists(strACMOFile))
                                                {
                                                    throw new InvalidOperationException(
                                                        Melmedex.Core.Locale.Message.Format("Cannot refresh {0}.  File does not exist: {1}",
                                                        FormatUtilities.FormatComponentDisplayName(Container), strACMOFile));
                                                }

                                                solidCompositeSectionFiles.Add(upstreamDataReference.Container, new List<string>());

                                                List<DataReference> dataRefCompositeSections = DataModelHelper.GetProperty<List<DataReference>>(context, upstreamDataReference, "CompositeSections");

                                                foreach (DataReference dataRefCompositeSectionFile in dataRefCompositeSections)
                                                {
                                                    string compositeSectionFilePath = DataModelHelper.GetProperty<string>(context, dataRefCompositeSectionFile, "Location");

                                                    if (!File.Exists(compositeSectionFilePath))
                                                    {
                                                        throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Composite Section file does not exist: {1}.",
                                                            FormatUtilities.FormatComponentDisplayName(Container), compositeSectionFilePath));
                                                    }

                                                    solidCompositeSectionFiles[upstreamDataReference.Container].Add(compositeSectionFilePath);
                                                }

                                                if (!engineeringDataFilesMap.TryGetValue("CompositeEngineeringData", out Dictionary<DataContainerReference, List<string>> engDataMap))
                                                {
                                                    engDataMap = new Dictionary<DataContainerReference, List<string>>();
                                                    engineeringDataFilesMap.Add("CompositeEngineeringData", engDataMap);
                                                }

                                                engDataMap.Add(upstreamDataReference.Container, new List<string>());

                                                List<DataReference> dataRefEngDataFilesList = DataModelHelper.GetProperty<List<DataReference>>(context, upstreamDataReference, "EngineeringData");

                                                foreach (DataReference dataRefEngFile in dataRefEngDataFilesList)
                                                {
                                                    string engFilePath = DataModelHelper.GetProperty<string>(context, dataRefEngFile, "Location");

                                                    if (!File.Exists(engFilePath))
                                                    {
                                                        throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Engineering Data file does not exist: {1}.",
                                                            FormatUtilities.FormatComponentDisplayName(Container), engFilePath));
                                                    }

                                                    engDataMap[upstreamDataReference.Container].Add(engFilePath);
                                                }
                                            }
                                        }
                                    }
                                    else if (connection.dataType.Equals("Modeler"))
                                    {
                                        DataReference fileServerInfoRef = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFile");

                                        string newFilePath = DataModelHelper.GetProperty<string>(context, fileServerInfoRef, "Location");

                                        if (!File.Exists(newFilePath))
                                        {
                                            throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Required upstream file does not exist: {1}.",
                                               FormatUtilities.FormatComponentDisplayName(Container), newFilePath));
                                        }

                                        if (!modelAssemblyFilesMap.TryGetValue("Modeler", out Dictionary<DataContainerReference, List<string>> meshDataMap))
                                        {
                                            meshDataMap = new Dictionary<DataContainerReference, List<string>>();
                                            modelAssemblyFilesMap.Add("Modeler", meshDataMap);
                                        }

                                        meshDataMap.Add(upstreamDataReference.Container, new List<string>());

                                        List<string> fileList = new List<string>();
                                        fileList.Add(newFilePath);

                                        meshDataMap[upstreamDataReference.Container] = fileList;
                                    }
                                    else if (connection.dataType.Equals("AIMGeometryMeshOutputProvider"))
                                    {
                                        int currentVersion = DataModelHelper.GetProperty<int>(context, upstreamDataReference, "CurrentVersion");

                                        // Retrieving pmdb
                                        string pmdbFilePath = string.Empty;

                                        if (upstreamDataReference.BaseName.Equals("AIMGeometryMeshOutput"))
                                        {
                                            DataReference dataTransferFilePmdb = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFilePmdb");

                                            if (dataTransferFilePmdb == null)
                                            {
                                                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Upstream has not generated the required pmdb file. Please update the upstream and then try again.",
                                                    FormatUtilities.FormatComponentDisplayName(Container)));
                                            }

                                            pmdbFilePath = DataModelHelper.GetProperty<string>(context, dataTransferFilePmdb, "Location");
                                        }

                                        // Retrieving ACMO
                                        string acmoFilePath = string.Empty;

                                        if (upstreamDataReference.BaseName.Equals("AIMGeometryMeshOutput"))
                                        {
                                            DataReference dataTransferFileAcmo = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFileAcmo");

                                            if (dataTransferFileAcmo == null)
                                            {
                                                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Upstream has not generated the required acmo file. Please update the upstream and then try again.",
                                                    FormatUtilities.FormatComponentDisplayName(Container)));
                                            }

                                            acmoFilePath = DataModelHelper.GetProperty<string>(context, dataTransferFileAcmo, "Location");
                                        }

                                        // Retrieving named selection, if necessary
                                        string namedSelectionFilePath = string.Empty;

                                        if (currentVersion == 2 &&
                                            upstreamDataReference.BaseName.Equals("AIMGeometryMeshOutput"))
                                        {
                                            // Named Selection
                                            DataReference dataTransferFileNamedSelection = DataModelHelper.GetProperty<DataReference>(context, upstreamDataReference, "TransferFileNamedSelection");

                                            if (dataTransferFileNamedSelection == null)
                                            {
                                                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Upstream has not generated the required NamedSelection file. Please update the upstream and then try again.",
                                                    FormatUtilities.FormatComponentDisplayName(Container)));
                                            }

                                            namedSelectionFilePath = DataModelHelper.GetProperty<string>(context, dataTransferFileNamedSelection, "Location");
                                        }

                                        if (!File.Exists(pmdbFilePath))
                                        {
                                            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Required upstream file does not exist: {1}.",
                                                FormatUtilities.FormatComponentDisplayName(Container), pmdbFilePath));
                                        }

                                        if (!File.Exists(acmoFilePath))
                                        {
                                            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Required upstream file does not exist: {1}.",
                                                FormatUtilities.FormatComponentDisplayName(Container), acmoFilePath));
                                        }

                                        if (currentVersion == 2 &&
                                            !File.Exists(namedSelectionFilePath))
                                        {
                                            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Required upstream file does not exist: {1}.",
                                                FormatUtilities.FormatComponentDisplayName(Container), namedSelectionFilePath));
                                        }

                                        if (!modelAssemblyFilesMap.TryGetValue("AIMGeometryMeshOutputProvider", out Dictionary<DataContainerReference, List<string>> meshDataMap))
                                        {
                                            meshDataMap = new Dictionary<DataContainerReference, List<string>>();
                                            modelAssemblyFilesMap.Add("AIMGeometryMeshOutputProvider", meshDataMap);
                                        }

                                        meshDataMap.Add(upstreamDataReference.Container, new List<string>());

                                        List<string> fileList = new List<string>();

                                        fileList.Add(pmdbFilePath);
                                        fileList.Add(acmoFilePath);

                                        if (currentVersion == 2)
                                        {
                                            fileList.Add(namedSelectionFilePath);
                                        }

                                        meshDataMap[upstreamDataReference.Container] = fileList;
                                    }
                                    else if (connection.dataType.Equals("AIMMechanicalPhysicsDefinitionOutputProvider"))
                                    {
                                        PopulateModelAssemblyFilesForAIMMechanicalPhysicsDefinitionOutputProvider(context, upstreamDataReference, modelAssemblyFilesMap);
                                    }
                                    else if (connection.dataType.Equals("ExternalDataSetup"))
                                    {
                                        externalConnections.Add(connection, upstreamDataReference);
                                    }
                                    else if (connection.dataType.Equals("ExternalTraceDataSetup"))
                                    {
                                        externalConnections.Add(connection, upstreamDataReference);
                                    }
                                    else if (connection.dataType.Equals("ExternalMaterialFieldDataSetup"))
                                    {
                                        externalConnections.Add(connection, upstreamDataReference);
                                    }
                                }
                                else
                                {
                                    if (connection.dataType.Equals("Geometry") && !GeometryCurrentlyAttached(context))
                                    {
                                        throw new RefreshFailedException();
                                    }
                                    else if (connection.dataType.Equals("SimulationSolutionOutputProvider"))
                                    {
                                        throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format(
                                            "Cannot refresh {0}. Solution Transfer File is not available: Please try update on {1}.",
                                            FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(connection.container)));
                                    }
                                        
                                }
                            }
                        }
                    }
                }

                #endregion

                CreateModelContainer.CreateDataObjects(context, Container);

                modelAssemblerOutput = ProcessAssemblyFiles(context, modelConversionFilesMap, modelAssemblyFilesMap);

                HandleEdaFiles(context, engineeringDataFilesMap);

                if (modelAssemblerOutput.Success || modelAssemblerOutput.AssembleDatabase)
                {
                    DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
                    SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);

                    using (WB1UserTransactionWrapper wrapper = new WB1UserTransactionWrapper(context, connectObj, IsBatchMode, true, UpdateOptions))
                    {
                        if (modelAssemblerOutput.AssemblyOptions.AssembleGeometry)
                        {
                            bool breakAssoc;
                            HandleGeometryFile(context, "", modelAssemblerOutput.AssemblyOptions.OutputPmdbFilePath, bDecompressed, modelAssemblerOutput.ModelAssemblyOutput, modelAssemblerOutput.ModelAssemblyFileOptions, out breakAssoc);
                        }

                        if (!Preview && modelAssemblerOutput.AssemblyOptions.AssembleMesh)
                        {
                            HandleMeshFile(context, modelAssemblerOutput.AssemblyOptions.OutputMeshFilePath, modelAssemblerOutput.ModelAssemblyOutput, validForMeshing);
                        }

                        HandleDatabaseAssembly(context, modelAssemblerOutput);
                    }

                    if (!Preview)
                    {
                        foreach (KeyValuePair<DataContainerReference, int> sourceVersionPair in touchedVersions)
                        {
                            DataReference simulationImportOptions = ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, Container, sourceVersionPair.Key);

                            if (simulationImportOptions != null)
                            {
                                DataModelHelper.SetProperty<int>(context, simulationImportOptions, "LastAssemblyVersion", AssemblyVersionFromSourceVersion(sourceVersionPair.Value));
                            }
                        }

                        ResetModelAssemblyModificationFlags(context, modelRef, helper);
                        ResetUnconsumedModelAssemblyChanges(context, modelAssemblerOutput.AllUnConsumedChanges, modelAssemblerOutput.AssemblyOptions.AssembleMesh);
                        SignalDownstreamUnconsumedModelAssemblyChanges(context, Container, modelAssemblerOutput.AssemblyOptions.AssembleGeometry, modelAssemblerOutput.AssemblyOptions.AssembleMesh);
                    }
                }
                else
                {
                    ResetModelAssemblyModificationFlags(context, modelRef, helper);
                }

                bool bNeedToHandleGeometryFileForPreferencePanelChange = this.NeedToHandleGeometryFileForPreferenceAndParameterValueChange(context, geoFile);

                if (!bNeedToHandleGeometryFileForPreferencePanelChange)
                {
                    if (!string.IsNullOrEmpty(geoFile) && GeometryFileExists(context, geoFile))
                    {
                        HandleGeometryFile(context, geoId, geoFile, bDecompressed, modelAssemblerOutput.ModelAssemblyOutput, modelAssemblerOutput.ModelAssemblyFileOptions, out bool bDummy);

                        if (bDummy)
                        {
                            modelRef = helper.GetEntity(Container, "MechanicalModel");
                            DataModelHelper.SetProperty<string>(context, modelRef, "GeometryHash", Guid.NewGuid().ToString());
                        }
                    }
                }

                RemoveImportedLoad(context);

                if (!string.IsNullOrEmpty(strACMOFile) && File.Exists(strACMOFile))
                {
                    HandleFemFile(context, strACMOFile, modelAssemblerOutput.ModelAssemblyOutput, validForMeshing);
                }

                HandleSectionDataFiles(context, solidCompositeSectionFiles, shellCompositeSectionFiles, modelAssemblerOutput);

                if (externalConnections.Count > 0)
                {
                    HandleExternalDataConnections(context, externalConnections, UpdateOptions);
                }

                if (!bNeedToHandleGeometryFileForPreferencePanelChange)
                {
                    if (RefreshHelper.RefreshAllUpstreamContainers(UpstreamContainersToRefresh))
                    {
                        // Push Parameters into Mechanical first
                        if (ParameterHelper.PushChangedParameterValuesToMechanical(context, Container, IsBatchMode) || ParameterHelper.AnyParameterValueModifiedInContainer(context, Container))
                        {
                            if (!IsUpdateFromCADOnly)
                            {
                                this.RefreshGeometryUsingNewParameterValues(context, Container);
                                ParameterHelper.SetNoParameterValuesModifiedInContainer(context, Container);
                            }
                        }
                    }
                }
                else
                {
                    HandlePreferenceAndParameterValueChange(context, geoFile);
                }

                ProjectSchematic.State priorState = StateHelper.GetCellState(context, Container);

                if (RefreshHelper.RefreshAllUpstreamContainers(UpstreamContainersToRefresh))
                {
                    StateSignaling.SignalRefreshed(context, Container);
                }
                else
                {
                    StateSignaling.SignalRefreshed(context, Container, UpstreamContainersToRefresh);
                }

                ProjectSchematic.State nextState = StateHelper.GetCellState(context, Container);            

                if ((priorState != nextState) && (nextState == ProjectSchematic.State.OutputsGenerated))
                {
                    StateSignaling.SignalOutputsGenerated(context, Container);
                }

                if (IsBatchMode && System.Environment.GetEnvironmentVariable("MELVIREN_2STAGE_ATTACH") != "1")
                {
                    AddSimulationBranches.Call(context, Container);
                }

                bool bIsPreRsmUpdate = false;
                if (UpdateOptions != null)
                {
                    bIsPreRsmUpdate = UpdateOptions.IsPreRsmUpdate;
                }
                if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingContainers, bIsPreRsmUpdate))
                {
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
                }
            }
            catch (InvalidOperationException ex)
            {
                SaveDSDBAndCloseEditorIfPossible(context);
                throw new AddinUserException(ex.Message);
            }
            catch (ModelTransferFailedException ex)
            {
                if (Addin.CanCloseMechanicalEditorForConversionFailure(context, Container, MechanicalTerminableBatchModeOptions.Default))
                {
                    ExternalProcessHandlers.CloseSimulationEditor(context, Container);
                }

                throw new ModelTransferFailedException(ex.Message, ex);
            }
            catch (Exception ex)
            {                
                // This will occur if we create the simulation editor and then we go into preview mode and try and pull over an
                // option that we are not licensed for.  In this case we don't have a valid model so we should make sure to close
                // mechanical.
                if (ex.Message.Contains(Addin.GetDoesntHaveValidLicenseErrorMessageSimple()))
                {
                    ExternalProcessHandlers.CloseSimulationEditor(context, Container);
                    throw;
                }

                SaveDSDBAndCloseEditorIfPossible(context);
                throw;
            }
            finally
            {
                if (modelAssemblerOutput != null)
                {
                    if (modelAssemblerOutput.ModelAssemblyOutput != null ||
                        modelAssemblerOutput.ModelAssemblyFileOptions != null)
                    {
                        DataSourceHelper helper = new DataSourceHelper(context);
                        DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
                        SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);

                        if (connectObj != null && connectObj.IsRunning())
                        {
                            connectObj.MechanicalApplicationApi.DisposeAssemblyOutput(modelAssemblerOutput.ModelAssemblyOutput, modelAssemblerOutput.ModelAssemblyFileOptions);
                        }
                    }
                }
            }
        }

        private void PopulateModelAssemblyFilesForAIMMechanicalPhysicsDefinitionOutputProvider(
            IFullContext context,
            DataReference dr,
            Dictionary<string, Dictionary<DataContainerReference, List<string>>> modelAssemblyFiles)
        {
            if (!dr.BaseName.Equals("AIMMechanicalPhysicsDefinitionOutput"))
            {
                return;
            }

            DataReference dataTransferFile = DataModelHelper.GetProperty<DataReference>(context, dr, "TransferFile");
            if (dataTransferFile == null)
            {
                throw new RefreshFailedException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Upstream has not generated the required transfer file. Please update the upstream and then try again.",
                    FormatUtilities.FormatComponentDisplayName(Container)));
            }

            string transferDataFile = DataModelHelper.GetProperty<string>(context, dataTransferFile, "Location");
            if (!File.Exists(transferDataFile))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}. Required upstream file does not exist: {1}.",
                    FormatUtilities.FormatComponentDisplayName(Container), transferDataFile));
            }

            if (!modelAssemblyFiles.TryGetValue("AIMMechanicalPhysicsDefinitionOutputProvider", out Dictionary<DataContainerReference, List<string>> meshDataMap))
            {
                meshDataMap = new Dictionary<DataContainerReference, List<string>>();
                modelAssemblyFiles.Add("AIMMechanicalPhysicsDefinitionOutputProvider", meshDataMap);
            }

            meshDataMap.Add(dr.Container, new List<string>());

            List<string> fileList = new List<string> { transferDataFile };

            meshDataMap[dr.Container] = fileList;
        }

        private void ResetModelAssemblyModificationFlags(IFullContext context, DataReference modelRef, DataSourceHelper helper)
        {
            DataReference generalInfoRef = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "GeneralModelAssemblyProperties"));

            if (generalInfoRef != null)
            {
                DataModelHelper.SetProperty<bool>(context, generalInfoRef, "LastAssemblyWasPreview", false);
                DataModelHelper.SetProperty<bool>(context, generalInfoRef, "ObjectRenamingEnabled", true);
            }

            if (modelRef == null)
            {
                modelRef = helper.GetEntity(Container, "MechanicalModel");
            }

            DataModelHelper.SetProperty<bool>(context, modelRef, "IsModifiedDueToExternalModelPropertyChange", false);
            DataModelHelper.SetProperty<bool>(context, modelRef, "IsModifiedDueToModelAssemblyPropertyChange", false);
        }

        private static int AssemblyVersionFromSourceVersion(int sourceVersion)
        {
            if (sourceVersion > 1)
            {
                return 1;
            }

            return 0;
        }

        private void SignalDownstreamUnconsumedModelAssemblyChanges(IFullContext context, DataContainerReference container, bool bGeometryModified, bool bMeshModified)
        {
            GenericModelAssemblySourceChangedArgs changedArgs = new GenericModelAssemblySourceChangedArgs
            {
                Context = context,
                TransferType = "SimulationModelGeneratedMesh",
                DatabaseModified = true,
                GeometryModified = bGeometryModified,
                MeshModified = bGeometryModified ? true : bMeshModified
            };

            ModelSourceHelper.GenericModelAssemblySourceModifiedHandler(container, changedArgs);
        }

        private void ResetUnconsumedModelAssemblyChanges(IFullContext context, Dictionary<string,
            Dictionary<DataContainerReference, Dictionary<string, DataReference>>> allUnconsumedChanges, bool bMeshAssembled)
        {
            RemoveObsoleteUnconsumedChanges(context, allUnconsumedChanges);

            foreach (Dictionary<DataContainerReference, Dictionary<string, DataReference>> unconsumedChanges in allUnconsumedChanges.Values)
            {
                foreach (KeyValuePair<DataContainerReference, Dictionary<string, DataReference>> container in unconsumedChanges)
                {
                    int iLastSourceVersion = -1;

                    DataReference simOptionsRef = ProjectHierarchyHelpers.GetSimulationImportOptionsBySource(context, Container, container.Key);

                    if (simOptionsRef != null)
                    {
                        iLastSourceVersion = DataModelHelper.GetProperty<int>(context, simOptionsRef, "LastAssemblyVersion");
                    }

                    foreach (DataReference unsonumedChangesRef in container.Value.Values)
                    {
                        UnconsumedModelAssemblyChanges unconsumedChange = DataModelHelper.TryBind<UnconsumedModelAssemblyChanges>(context, unsonumedChangesRef);

                        AddinModelAssembler.ResetUnconsumedModelAssemblyChanges(unconsumedChange, bMeshAssembled);

                        if (simOptionsRef != null)
                        {
                            unconsumedChange.LastAssemblyVersion = iLastSourceVersion;
                        }
                    }
                }
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            ModelSourceHelper.SetAllUnconsumedUpstreamChanges(context, modelRef, allUnconsumedChanges);
        }

        /// <summary>
        /// Removes the unconsumed changes that have neither last assembly options nor last conversion options,
        /// and drops the containers and transfer types that are left without any unconsumed changes.
        /// </summary>
        private static void RemoveObsoleteUnconsumedChanges(IFullContext context, Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> allUnconsumedChanges)
        {
            List<string> transferTypesToRemove = new List<string>();

            foreach (KeyValuePair<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> transferType in allUnconsumedChanges)
            {
                List<DataContainerReference> containersToRemove = new List<DataContainerReference>();

                foreach (KeyValuePair<DataContainerReference, Dictionary<string, DataReference>> dataContainer in transferType.Value)
                {
                    Dictionary<string, UnconsumedModelAssemblyChanges> unconsumedToDelete = new Dictionary<string, UnconsumedModelAssemblyChanges>();

                    foreach (KeyValuePair<string, DataReference> file in dataContainer.Value)
                    {
                        UnconsumedModelAssemblyChanges unconsumedChanges = DataModelHelper.TryBind<UnconsumedModelAssemblyChanges>(context, file.Value);

                        if (unconsumedChanges.LastAssemblyOptions == null && unconsumedChanges.LastConversionOptions == null)
                        {
                            unconsumedToDelete.Add(file.Key, unconsumedChanges);
                        }
                    }

                    foreach (KeyValuePair<string, UnconsumedModelAssemblyChanges> unconsumedChangesToDelete in unconsumedToDelete)
                    {
                        dataContainer.Value.Remove(unconsumedChangesToDelete.Key);

                        using (context.ContainerWriteLock(unconsumedChangesToDelete.Value.Container.ContainerReference))
                        {
                            unconsumedChangesToDelete.Value.Container.DeleteDataObject(unconsumedChangesToDelete.Value);
                        }
                    }

                    if (dataContainer.Value.Count == 0)
                    {
                        containersToRemove.Add(dataContainer.Key);
                    }
                }

                foreach (DataContainerReference container in containersToRemove)
                {
                    transferType.Value.Remove(container);
                }

                if (transferType.Value.Count == 0)
                {
                    transferTypesToRemove.Add(transferType.Key);
                }
            }

            foreach (string transferType in transferTypesToRemove)
            {
                allUnconsumedChanges.Remove(transferType);
            }
        }

        internal static ModelContainerInputDataHelperForBackup CreateModelContainerInputDataHelper(IFullContext context,
            DataContainerReference dataContainerReference, Connection connection)
        {
            ModelContainerInputDataHelperForBackup modelContainerInputDataHelper = null;

            switch (connection.dataType)
            {
                case "material":
                    modelContainerInputDataHelper = new EngineeringDataInputDataHelperForBackup(context, dataContainerReference, connection);
                    break;

                case "CompositeEngineeringData":
                    modelContainerInputDataHelper = new CompositeEngineeringDataInputDataHelperForBackup(context, dataContainerReference, connection);
                    break;

                case "SimulationEngineeringData":
                    modelContainerInputDataHelper = new SimulationEngineeringDataInputDataHelperForBackup(context, dataContainerReference, connection);
                    break;

                case "SimulationModelGeneratedMesh":
                    modelContainerInputDataHelper = new SimulationModelGeneratedMeshInputDataHelperForBackup(context, dataContainerReference, connection);
                    break;

                case "ExternalModelOutputProvider":
                    modelContainerInputDataHelper = new ExternalModelOutputProviderInputDataHelperForBackup(context, dataContainerReference, connection);
                    break;

                case "SimulationSolutionOutputProvider":
                    modelContainerInputDataHelper = new SimulationSolutionProviderInputDataHelperForBackup(context, dataContainerReference, connection);
                    break;

                case "InputFile":
                    modelContainerInputDataHelper = new AcpInputFileInputDataHelperForBackup(context, dataContainerReference, connection);
                    break;

                case "Geometry":
                    DataReference upstreamDataReference = connection.upstreamEntity;

                    if (upstreamDataReference.BaseName.Equals("GeometryDataObject"))
                    {
                        modelContainerInputDataHelper = new GeometryInputDataHelperForBackup(context, dataContainerReference, connection);
                    }
                    else if (upstreamDataReference.BaseName.Equals("FEMGeometryDataObject"))
                    {
                        modelContainerInputDataHelper = new FemGeometryInputDataHelperForBackup(context, dataContainerReference, connection);
                    }
                    break;

                case "ExternalDataSetup":
                    modelContainerInputDataHelper = new ExternalDataSetupInputDataHelperForBackupForModel(context, dataContainerReference, connection);
                    break;
            }

            return modelContainerInputDataHelper;
        }

        private void HandlePreferenceAndParameterValueChange(IFullContext context, string strGeometryFile)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);

            DataReference dr2 = helper.GetEntity(Container, "MechanicalModel");

            using (StateHelper.ModificationDueToDesignPointZeroOnlyDataChange modDueToDesignPointZeroOnlyDataChange = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(dr2))
            {
                Dictionary<string, object> preferences = Addin.PreferenceHandler.GetWB1Preferences(context);

                PreferenceHelper.UpdatePreferences(context, dataRefConnect, preferences);
                PreferenceHelper.UpdateGeometryImportPreferences(context, dataRefConnect);

                DataContainerReference model = dr2.Container;
                if (connectObj.MechanicalApplicationApi == null)
                {
                    throw new InvalidOperationException("Error in remoting");
                }

                GeometryAttachType currentGeometryAttachType = RefreshHelper.GetAttachType(context, dr2.Container);

                if (GeometryAttachTypeChanged(context, dr2, currentGeometryAttachType))
                {
                    return;
                }

                {
                    DataContainerReference geomContainer = helper.GetSourceContainer(model, "Melmedex.DesignModeler.Core.Addin:Geometry", false);

                    bool shouldShutDownDesignModeler = false;

                    if (IsDesignModelerGeometry(context, geomContainer, strGeometryFile))
                    {
                        shouldShutDownDesignModeler = ActivateDesignModeler(context, geomContainer, out string plugInName);
                    }

                    using (new SimulationEventHandlers.CacheCellStateEventsHelper(context, dr2))
                    {
                        try
                        {
                            ParameterHelper.ClearRemoteJobInformationIfNecessary(context, dr2.Container);
                            ParameterHelper.ClearProjectScratchDirectoryForAllAnalyses(context, ListOperations.Create(dr2.Container), connectObj);

                            Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
                            ParameterHelper.PushChangedParameterValuesToMechanical(context, Container, IsBatchMode);
                            this.RefreshGeometryUsingNewParameterValues(context, Container);
                            ParameterHelper.SetNoParameterValuesModifiedInContainer(context, Container);
                            ParameterHelper.SetParameterVisibilityInMechanical(CurrentContext.AsQueryContext, connectObj, geomContainer);
                        }
                        catch (Melviren.Simulation.RemoteItf.SimulationCancelException)
                        {
                            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                        }
                        catch (Exception)
                        {
                            Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                            throw;
                        }
                        finally
                        {
                            if (shouldShutDownDesignModeler == true)
                            {
                                this.DeactivateDesignModeler(context, geomContainer);
                            }
                        }
                    }

                    DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);

                    FilterAnalysisEvent anaFilterEvent = new FilterAnalysisEvent(context, systemRef);
                    anaFilterEvent.FilterAnalysis();

                    int mafParentId = DataModelHelper.GetProperty<int>(context, dr2, "ModelId");
                    string mafUnitSystem = connectObj.MechanicalApplicationApi.GetCADUnitSystem(mafParentId);

                    using (context.ContainerWriteLock(dr2.Container))
                    {
                        ModelLevelDataObject bo = context.Project.Bind<ModelLevelDataObject>(dr2);

                        bo.PrototypeUnitSystem = mafUnitSystem;
                    }
                }
            }
        }

        private void SaveDSDBAndCloseEditorIfPossible(IFullContext context)
        {
            if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container, MechanicalTerminableBatchModeOptions.Default))
            {
                ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
            }
        }

        private void HandleExternalDataConnections(IFullContext context, Dictionary<Connection, DataReference> externalDataConnections, UpdateOptions updateOptions)
        {
            DataContainerReference previousContainer = null;

            foreach (KeyValuePair<Connection, DataReference> externalDataConnection in externalDataConnections)
            {
                Connection connection = externalDataConnection.Key;
                DataReference inputContainerTransferFile = externalDataConnection.Value;

                ModelContainerInputDataHelper helper = null;

                if (inputContainerTransferFile.Type == "ExternalDataTraceOutput")
                {
                    helper = new ExternalTraceDataInputDataHelperForModel(context, Container, connection.container.Name,
                       "EXTERNAL_FILE");
                }
                else if (inputContainerTransferFile.Type == "ExternalDataMaterialFieldDataOutput")
                {
                    helper = new ExternalLoadMaterialFieldDataInputHelperForModel(context, Container, connection.container.Name,
                        "EXTERNAL_FILE");
                }
                else
                {
                    helper = new ExternalDataInputDataHelperForModel(context, Container, connection.container.Name,
                        "EXTERNAL_FILE");
                }

                helper.ValidateInputData(connection.container);

                helper.StartMechanicalEditor(IsBatchMode);

                // For ExternalDataSetup, ExternalDataTraceOutput and ExternalDataMaterialFieldDataOutput
                // we never want to overwrite because we want to modify existing files.
                // For ExternalDataOutput, we do want to overwrite just as we always have historically.
                if ((previousContainer != connection.container &&
                        inputContainerTransferFile.Type != "ExternalDataTraceOutput" &&
                        inputContainerTransferFile.Type != "ExternalDataMaterialFieldDataOutput") ||
                        inputContainerTransferFile.Type == "ExternalDataOutput")
                {
                    helper.PrepareForNewDataTransfer();
                }
                previousContainer = connection.container;

                try
                {
                    string transferDataFile = helper.ObtainTransferDataFromUpstreamContainer(inputContainerTransferFile);

                    if (string.IsNullOrEmpty(transferDataFile))
                    {
                        throw new AddinUserException(Melmedex.Core.Locale.Message.Format("Cannot refresh {0}.  Does {1} need to be updated?",
                            FormatUtilities.FormatComponentDisplayName(Container), FormatUtilities.FormatComponentDisplayName(connection.container)));
                    }

                    string inputFile = helper.TransferFile(transferDataFile);

                    helper.FinalizeDataTransfer(inputContainerTransferFile);

                    helper.RegisterTransferDataWithMechanical(transferDataFile, inputFile, connection.upstreamEntity, updateOptions);
                }
                catch (ExternalDataEmptyException)
                {
                    helper.RemoveOldExternalLoads();
                }
            }
        }

        private AddinAssemblyOutput ProcessAssemblyFiles(IFullContext context,
            Dictionary<string, Dictionary<DataContainerReference, List<string>>> modelConversionFilesMap,
            Dictionary<string, Dictionary<DataContainerReference, List<string>>> modelAssemblyFilesMap)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            AssemblyOptionsProvider assemblyOptionsProvider = new AssemblyOptionsProvider(context, Container, Preview);
            MeshToGeometryOptionsProvider analysisTypeProvider = new MeshToGeometryOptionsProvider(context, Container);

            AddinModelAssembler modelAssembler = new AddinModelAssembler(context,
                Container, modelRef, modelAssemblyFilesMap, modelConversionFilesMap,
                assemblyOptionsProvider, analysisTypeProvider, IsBatchMode);

            AddinAssemblyOutput assemblerOutput = modelAssembler.Assemble(context);

            DataReference generalInfoRef = ListOperations.TryFirst<DataReference>(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "GeneralModelAssemblyProperties"));

            GeneralModelAssemblyProperties generalInfoEntity = DataModelHelper.TryBind<GeneralModelAssemblyProperties>(context, generalInfoRef);
            if (generalInfoEntity != null)
            {
                if (generalInfoEntity.AttachType == null)
                {
                    DataObjectContainer dataContainer = null;
                    using (context.ContainerReadLock(Container))
                    {
                        dataContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey);
                    }

                    GeometryAttachTypeDataObject geometryAttachType = SimDataModelHelper.CreateDataObject<GeometryAttachTypeDataObject>(context, "SimulationModelGeometryAttachType", dataContainer);

                    generalInfoEntity.AttachType = geometryAttachType.GetDataReference();

                    geometryAttachType.AttachType = (GeometryAttachType)analysisTypeProvider.AnalysisType;
                }
            }

            if (generalInfoRef != null && Preview)
            {
                DataModelHelper.SetProperty<bool>(context, generalInfoRef, "LastAssemblyWasPreview", true);
            }

            return assemblerOutput;
        }

        public override void ValidateArguments(IFullContext context)
        {
            string ContainerType = context.Project.GetContainerType(Container);
            if (!ContainerType.Equals("Melmedex.Simulation.Core.Addin:SimulationModel"))
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }

        private SimulationConnection GetSimulationConnectionObject(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionRef = helper.GetEntity(Container, "SimulationConnection");
            if (connectionRef == null)
            {
                return null;
            }

            return Addin.GetSimulationConnectionObject(context, connectionRef);
        }

        public void RemoveImportedLoad(IFullContext context)
        {
            DataReference connRef = GetSimulationConnectionObject(context).GetDataReference();

            if (connRef == null)
            {
                return;
            }

            Dictionary<string, List<string>> attributes = DataModelHelper.GetProperty<Dictionary<string, List<string>>>(context, connRef, "Attributes");
            //Get list of imported loads to delete in database and delete them
            const string szDeleteImportedLoad = "DeleteImportedLoad";
            if (attributes.ContainsKey(szDeleteImportedLoad))
            {
                List<string> loads = attributes[szDeleteImportedLoad];
                DataSourceHelper helper = new DataSourceHelper(context);
                DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
                SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);
                ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
                foreach (string loadId in loads)
                {
                    connectObj.MechanicalApplicationApi.DeleteImportedLoadsById(loadId, 0);
                    attributes.Remove(szDeleteImportedLoad);
                }

                DataModelHelper.SetProperty<Dictionary<string, List<string>>>(context, connRef, "Attributes", attributes);
            }
        }

        public static void RemoveImportedLoad2(SimulationConnection connectionObject, string strLoadToDelete)
        {
            connectionObject.MechanicalApplicationApi.DeleteImportedLoadsById(strLoadToDelete, 0);
        }

        public static void Call(IFullContext context, DataContainerReference container, ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh, bool isBatchMode, bool isUpdateFromCadOnly)
        {
            RefreshModel command = new RefreshModel
            {
                Container = container,
                UpstreamContainersToRefresh = upstreamContainersToRefresh,
                IsBatchMode = isBatchMode,
                IsUpdateFromCADOnly = isUpdateFromCadOnly,
            };

            command.ExecuteCommand(context);
        }

        private bool GeometryCurrentlyAttached(IFullContext context)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dr2 = helper.GetEntity(Container, "MechanicalModel");
            if (dr2 != null)
            {
                if (DataModelHelper.GetProperty<int>(context, dr2, "PrototypeId") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        public static DataReference GetFileType(IQueryContext context, string extension, out bool decompress)
        {
            decompress = false;
            DataReference fileTypeRef = null;

            switch (extension)
            {
                case ".acmo":
                    fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "StandardMeshFileType");
                    break;

                case ".pmdb":
                    fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "GeometryFileType");
                    break;

                case ".cdb":
                    fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "MelmedexMeshFileType");
                    break;

                case ".uns":
                    fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "IcemMeshFileType");
                    break;

                case ".mechdb":
                    fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "MechanicalFileType");
                    break;

                case ".amm":
                    fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "SpaceClaimFileType");
                    decompress = true;
                    break;

                default:
                    fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "EngineeringData");
                    break;
            }

            return fileTypeRef;
        }

        public static Dictionary<string, Dictionary<DataContainerReference, List<string>>> GetTransferFilesDirectoryForCachedFiles(IFullContext context, DataContainerReference container, DataReference modelRef, 
            Melmedex.Utilities.Collections.Set<string> dataTypes, Melmedex.Utilities.Collections.Set<string> skipCopyForTypes)
        {
            Dictionary<string, Dictionary<DataContainerReference, List<string>>> cachedSourceToDirectoryMap = new Dictionary<string, Dictionary<DataContainerReference, List<string>>>();

            Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> cachedSources =
                ModelSourceHelper.GetCachedSources(context, modelRef, new List<string>(dataTypes));

            foreach (KeyValuePair<string, Dictionary<DataContainerReference, List<DataReference>>> transferTypeFilesPair in cachedSources)
            {
                string transferType = transferTypeFilesPair.Key;
                cachedSourceToDirectoryMap.Add(transferType, new Dictionary<DataContainerReference, List<string>>());

                Dictionary<DataContainerReference, List<DataReference>> sourceContainersToFilesMap = transferTypeFilesPair.Value;
                foreach (KeyValuePair<DataContainerReference, List<DataReference>> sourcePair in sourceContainersToFilesMap)
                {
                    DataContainerReference sourceContainer = sourcePair.Key;
                    cachedSourceToDirectoryMap[transferType].Add(sourceContainer, new List<string>());

                    List<DataReference> sourceFiles = sourcePair.Value;
                    foreach (DataReference sourceFile in sourceFiles)
                    {

                        string filePath = DataModelHelper.GetProperty<string>(context, sourceFile, "Location");
                        string extension = Path.GetExtension(filePath);

                        string sourceTransferFilesDirectory;
                        bool skipCopyForType = skipCopyForTypes.Contains(extension);

                        if (skipCopyForType)
                        {
                            string modelID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                            sourceTransferFilesDirectory = ModelSourceHelper.GetTransferFilesDirectory(context, modelID, sourceContainer);
                        }
                        else
                        {
                            sourceTransferFilesDirectory = Path.GetDirectoryName(filePath);
                        }

                        cachedSourceToDirectoryMap[transferType][sourceContainer].Add(sourceTransferFilesDirectory);
                    }
                }
            }

            return cachedSourceToDirectoryMap;
        }

        public static Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> HandleFiles(
            IFullContext      context,
            DataContainerReference      container,
            DataReference     modelRef, 
            Dictionary<string, Dictionary<DataContainerReference, List<string>>> typeFilesMap, 
            Melmedex.Utilities.Collections.Set<string> dataTypes,
            Melmedex.Utilities.Collections.Set<string> skipCopyForTypes,
            out List<DataReference> filesAdded,
            out List<string>		filesRemoved,
            Dictionary<string, Dictionary<DataContainerReference, Dictionary<string, DataReference>>> allUnConsumedChanges = null)
        {
            filesRemoved = new List<string>();
            filesAdded   = new List<DataReference>();

            List<string> modelAssemblyProviderTypes = ModelSourceHelper.GetModelAssemblyProviderTypes(false);

            List<KeyValuePair<string, DataContainerReference>> currentSources = new List<KeyValuePair<string, DataContainerReference>>();

            SourceContainerDictionary sourceContainers = ProjectHierarchyHelpers.GetSourcesForContainer(context, container);

            foreach (KeyValuePair<string, List<DataContainerReference>> cat in sourceContainers)
            {
                string category = cat.Key;

                if (dataTypes.Contains("InputFile") && category == "SolidSectionData")
                {
                    category = "InputFile";
                }

                foreach (DataContainerReference srcCell in cat.Value)
                {
                    if (srcCell == container && category == "EngineeringData")
                    {
                        currentSources.Add(new KeyValuePair<string, DataContainerReference>("CompositeEngineeringData", sourceContainers["Geometry"].First()));
                    }
                    else
                    {
                        currentSources.Add(new KeyValuePair<string, DataContainerReference>(category, srcCell));
                    }
                }
            }

            Set<KeyValuePair<string, DataContainerReference>> setCellsToDelete = new Set<KeyValuePair<string, DataContainerReference>>(currentSources);

            Set<KeyValuePair<string, DataContainerReference>> setCellsToAdd = new Set<KeyValuePair<string, DataContainerReference>>();

            foreach (KeyValuePair<string, Dictionary<DataContainerReference, List<string>>> pair in typeFilesMap)
            {
                string transferType = pair.Key;

                Dictionary<DataContainerReference, List<string>> newCells = pair.Value;
                foreach (KeyValuePair<DataContainerReference, List<string>> srcCell in newCells)
                {
                    KeyValuePair<string, DataContainerReference> key = new KeyValuePair<string, DataContainerReference>(transferType, srcCell.Key);

                    setCellsToAdd.Add(key);
                    setCellsToDelete.Remove(key);
                }
            }

            Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> cachedSources =
                ModelSourceHelper.GetCachedSources(context, modelRef, new List<string>(dataTypes));

            foreach (KeyValuePair<string, Dictionary<DataContainerReference, List<DataReference>>> type in cachedSources)
            {
                string                                      transferType   = type.Key;
                Dictionary<DataContainerReference,
                    List<DataReference>>                    cacheDataType  = type.Value;

                Set<DataContainerReference>                 oldCellsToRemove    = new Set<DataContainerReference>();

                foreach (KeyValuePair<DataContainerReference, List<DataReference>> source in cacheDataType)
                {
                    DataContainerReference cell = source.Key;

                    KeyValuePair<string, DataContainerReference> key = new KeyValuePair<string, DataContainerReference>(transferType, cell);

                    if (!setCellsToDelete.Contains(key))
                    {
                        bool shouldReportSourceChange = !setCellsToAdd.Contains(key) && transferType != "EngineeringData";

                        List<DataReference> oldDataReferences = source.Value;

                        foreach (DataReference oldDataReference in oldDataReferences)
                        {
                            bool refIsNull = true;

                            if (oldDataReference != null && oldDataReference.IsAlive)
                            {
                                refIsNull = false;
                            }

                            if (!refIsNull)
                            {
                                string oldSourceFile    = DataModelHelper.GetProperty<string>(context, oldDataReference, "Location");

                                filesRemoved.Add(oldSourceFile);

                                DisassociateFileWithContainerCommand.InvokeAndWait(context, oldDataReference, cell);

                                string sourceDirectory;

                                if (skipCopyForTypes.Contains(Path.GetExtension(oldSourceFile)))
                                {
                                    string modelID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                                    sourceDirectory = ModelSourceHelper.GetTransferFilesDirectory(context, modelID, cell);
                                }
                                else
                                {
                                    sourceDirectory = Path.GetDirectoryName(oldSourceFile);
                                }

                                ModelSourceHelper.UnregisterTransferFile(context, oldDataReference, transferType, sourceDirectory, shouldReportSourceChange, true);
                            }
                        }

                        oldCellsToRemove.Add(cell);
                    }
                }

                foreach (DataContainerReference item in oldCellsToRemove)
                {
                    cacheDataType.Remove(item);
                }

                IEnumerable<List<DataReference>> filesCache = cacheDataType.Values;

                // Flatten list of cached files to get a list of the data contained in the cache
                List<string> cachedFilesByType = filesCache.SelectMany((files) => files, (files, file) => DataModelHelper.GetProperty<string>(context, file, "Location")).ToList();

                if (typeFilesMap.ContainsKey(transferType))
                {
                    foreach (KeyValuePair<DataContainerReference, List<string>> source in typeFilesMap[transferType])
                    {
                        DataContainerReference srcCell = source.Key;
                        cacheDataType.Add(srcCell, new List<DataReference>());

                        int versionNumber = -1;
                        string inputFilenameOfVersionOne = string.Empty;

                        List<string> oldPropFiles = source.Value;
                        foreach (string oldPropFile in oldPropFiles)
                        {
                            string modelID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, modelRef.Container);
                            string uniqueFileToCopy;

                            if (transferType == "EngineeringData")
                            {
                                uniqueFileToCopy = ModelSourceHelper.BuildUniqueENGDFileName(context, modelID, modelRef, srcCell, cachedFilesByType);
                            }
                            else
                            {
                                uniqueFileToCopy = ModelSourceHelper.BuildUniqueFileNameToCopy(context, modelID, srcCell, oldPropFile, cachedFilesByType);
                            }

                            if (transferType == "ExternalModelOutputProvider")
                            {
                                if (oldPropFile.EndsWith(".xml"))
                                {
                                    inputFilenameOfVersionOne = uniqueFileToCopy;
                                }
                                else if (Path.GetFileName(uniqueFileToCopy) != Path.GetFileName(oldPropFile))
                                {
                                    ExternalDataTransferHelper.UpdateExternalLoadXMLFilePath(inputFilenameOfVersionOne, uniqueFileToCopy, versionNumber);
                                }
                                ++versionNumber;
                            }

                            cachedFilesByType.Add(uniqueFileToCopy);

                            string fileExtension = Path.GetExtension(oldPropFile);

                            bool decompress = false;
                            DataReference typeRef = GetFileType(context, fileExtension, out decompress);

                            DataReference dataRef = null;
                            string dir = Path.GetDirectoryName(uniqueFileToCopy);

                            if (!Directory.Exists(dir))
                            {
                                Directory.CreateDirectory(dir);
                            }
                            
                            if (skipCopyForTypes.Contains(fileExtension))
                            {
                                try
                                {
                                    dataRef = GetFileReferenceQuery.InvokeAndWait(context, oldPropFile);
                                }
                                catch (Exception)
                                {
                                    dataRef = RegisterFileCommand.InvokeAndWait(context, oldPropFile, null, typeRef);
                                }

                                filesAdded.Add(dataRef);
                                cacheDataType[srcCell].Add(dataRef);

                                if (modelAssemblyProviderTypes.Contains(transferType) && !SupportsUnconsumedChangesForModelAssembly(transferType) && allUnConsumedChanges != null)
                                {
                                    UnconsumedModelAssemblyChanges unconsumedChanges;
                                    bool unconsumedChangesExist = ModelSourceHelper.GetUnconsumedModelAssemblyChanges(context, transferType, srcCell, oldPropFile, allUnConsumedChanges, modelRef,
                                        false, out unconsumedChanges);

                                    if (unconsumedChangesExist)
                                    {
                                        unconsumedChanges.GeometryModified = true;
                                    }
                                }
                            }
                            else
                            {
                                // Copy the other type over, overwriting the old file if somehow required
                                System.IO.File.Copy(oldPropFile, uniqueFileToCopy, true);

                                if (decompress)
                                {
                                    FileArchiveHelper.ExtractFile(uniqueFileToCopy, dir);

                                    foreach (string extractedFileName in Directory.EnumerateFiles(dir))
                                    {
                                        // Now make a data reference for the file
                                        if (extractedFileName != uniqueFileToCopy)
                                        {
                                            DataReference extDocRef = RegisterFileCommand.InvokeAndWait(context, extractedFileName, null, typeRef);

                                            AssociateFileWithContainerCommand.InvokeAndWait(extDocRef, container);

                                            filesAdded.Add(extDocRef);
                                            cacheDataType[srcCell].Add(extDocRef);

                                            if (modelAssemblyProviderTypes.Contains(transferType) && !SupportsUnconsumedChangesForModelAssembly(transferType) && allUnConsumedChanges != null)
                                            {
                                                UnconsumedModelAssemblyChanges unconsumedChanges;
                                                bool unconsumedChangesExist = ModelSourceHelper.GetUnconsumedModelAssemblyChanges(context, transferType, srcCell, extractedFileName, allUnConsumedChanges, modelRef,
                                                    false, out unconsumedChanges);

                                                if (unconsumedChangesExist)
                                                {
                                                    unconsumedChanges.GeometryModified = true;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    dataRef = RegisterFileCommand.InvokeAndWait(context, uniqueFileToCopy, null, typeRef);

                                    AssociateFileWithContainerCommand.InvokeAndWait(dataRef, container);

                                    filesAdded.Add(dataRef);
                                    cacheDataType[srcCell].Add(dataRef);

                                    if (modelAssemblyProviderTypes.Contains(transferType) && !SupportsUnconsumedChangesForModelAssembly(transferType) && allUnConsumedChanges != null)
                                    {
                                        UnconsumedModelAssemblyChanges unconsumedChanges;
                                        bool unconsumedChangesExist = ModelSourceHelper.GetUnconsumedModelAssemblyChanges(context, transferType, srcCell, uniqueFileToCopy, allUnConsumedChanges, modelRef,
                                            false, out unconsumedChanges);

                                        if (unconsumedChangesExist)
                                        {
                                            unconsumedChanges.GeometryModified = true;
                                        }
                                    }
                                }
                            }

                            // Peek into another directory to find all of the ACP extra files
                            if (transferType == "SolidSectionData" || transferType == "EnhancedModelData")
                            {
                                string sourceDir = Path.GetDirectoryName(oldPropFile);
                                string destDir = Path.GetDirectoryName(uniqueFileToCopy);
                                foreach (string file in new string[] { "ACP-Pre.acph5", "material.engd" })
                                {
                                    string sourcePath = Path.Combine(sourceDir, file);

                                    if (File.Exists(sourcePath))
                                    {
                                        System.IO.File.Copy(sourcePath, Path.Combine(destDir, file), true);
                                    }
                                }

                                foreach (string filePattern in new string[] { "ACP-Pre*.h5", "SYS*.h5"
                                    , "*.stp", "*.step", "*.igs", "*.iges" })
                                {
                                    foreach (string file in Directory.GetFiles(sourceDir, filePattern))
                                    {
                                        string filename = Path.GetFileName(file);

                                        System.IO.File.Copy(file, Path.Combine(destDir, filename), true);
                                    }
                                }
                            }
                            else if (transferType == "InputFile" || transferType == "SimulationModelGeneratedMesh")
                            {
                                // Grab the cdb.xml and cdb.h5 files as well when we have a transfer file
                                if (File.Exists(oldPropFile + ".xml"))
                                {
                                    System.IO.File.Copy(oldPropFile + ".xml", uniqueFileToCopy + ".xml", true);
                                }

                                string h5File = Path.ChangeExtension(oldPropFile, "h5"); 
                                if (File.Exists(h5File))
                                {
                                    string destDir = Path.GetDirectoryName(uniqueFileToCopy);
                                    string destFile = Path.Combine(destDir, Path.GetFileName(h5File));

                                    System.IO.File.Copy(h5File, destFile, true);
                                }
                            }
                            else if (transferType == "SimulationSolutionOutputProvider")
                            {
                                // Carry the associated xml file over to the model.
                                if (File.Exists(oldPropFile + ".xml"))
                                {
                                    string uniqueFileToCopyPmdb = Path.ChangeExtension(uniqueFileToCopy, "pmdb");

                                    System.IO.File.Copy(oldPropFile + ".xml", uniqueFileToCopyPmdb + ".xml", true);
                                }
                            }
                        }
                    }
                }
            }

            ModelSourceHelper.UpdateCachedSources(context, modelRef, cachedSources, true);

            return cachedSources;
        }

        private static bool SupportsUnconsumedChangesForModelAssembly (string transferType)
        {
            return transferType == "SimulationModelGeneratedMesh" ||
                transferType == "ExternalModelOutputProvider";
        }

        private void HandleSectionDataFiles(IFullContext context, Dictionary<DataContainerReference, List<string>> solidCompositeSectionFiles,
            Dictionary<DataContainerReference, List<string>> shellCompositeSectionFiles, AssemblyOutput assemblerOutput)
        {
            bool validModel = assemblerOutput.Success;
            bool checkForMeshSectionFiles = assemblerOutput.Success;

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);
            ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            Melmedex.Utilities.Collections.Set<string> dataTypes = new Melmedex.Utilities.Collections.Set<string>() 
            { 
                "SolidSectionData", "EnhancedModelData"
            };

            Dictionary<string, Dictionary<DataContainerReference, List<string>>> sectionFilesMap = new Dictionary<string,
                Dictionary<DataContainerReference, List<string>>>()
            {
                { "SolidSectionData", solidCompositeSectionFiles },
                { "EnhancedModelData", shellCompositeSectionFiles },
            };

            List<DataReference> addedFiles;
            List<string> removedFiles;
            Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> cachedSources =
                HandleFiles(context, Container, modelRef, sectionFilesMap, dataTypes, new Melmedex.Utilities.Collections.Set<string>(), out addedFiles, out removedFiles);

            if (removedFiles.Count == 0 && addedFiles.Count == 0 && !validModel)
            {
                return;
            }

            if (!connectObj.IsRunning())
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Starting mechanical....");
                ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "...done starting mechanical");
            }

            using (StateHelper.ModificationDueToDesignPointZeroOnlyDataChange modDueToDesignPointZeroOnlyDataChange = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(modelRef))
            {
                Dictionary<string, List<DataReference>> acpRenumberingInformation = DataModelHelper.GetProperty<Dictionary<string, List<DataReference>>>(
                    context, modelRef, "AcpRenumberingInformation") ?? new Dictionary<string, List<DataReference>>();

                if (checkForMeshSectionFiles && removedFiles.Count > 0)
                {
                    RemoveACPRenumberingInformation(context, removedFiles, acpRenumberingInformation);
                }

                List<string> compositeFiles = new List<string>();
                if (!validModel)
                {
                    compositeFiles.AddRange(addedFiles.Select((file) => DataModelHelper.GetProperty<string>(context, file, "Location")));
                }

                int compositeFilesCount = 0;

                List<string> changesList = new List<string>();

                foreach (Dictionary<DataContainerReference, List<DataReference>> dc in cachedSources.Values)
                {
                    foreach (List<DataReference> df in dc.Values)
                    {
                        compositeFilesCount += df.Count;

                        foreach (DataReference dr in df)
                        {
                            string filePath = DataModelHelper.GetProperty<string>(context, dr, "Location");

                            if (validModel)
                            {
                                compositeFiles.Add(filePath);
                            }
                            else if (!compositeFiles.Contains(filePath))
                            {
                                changesList.Add(filePath);
                            }
                        }
                    }
                }

                if (compositeFilesCount == 0)
                {
                    connectObj.MechanicalApplicationApi.RemoveExternalEnhancedModel(2);
                    return;
                }

                ModelAssemblyFileOptions newCompositeOptions = checkForMeshSectionFiles ? new ModelAssemblyFileOptions() : null;

                if (compositeFiles.Count > 0)
                {
                    Dictionary<string, KeyValuePair<DataContainerReference, string>> allFileLocations = 
                        new Dictionary<string, KeyValuePair<DataContainerReference, string>>();
                    foreach (KeyValuePair<string, Dictionary<DataContainerReference, List<DataReference>>> firstLevel in cachedSources)
                    {
                        string typeKey = firstLevel.Key;
                        Dictionary<DataContainerReference, List<DataReference>> filesForKey = firstLevel.Value;

                        foreach (KeyValuePair<DataContainerReference, List<DataReference>> secondLevel in filesForKey)
                        {
                            DataContainerReference container = secondLevel.Key;
                            List<DataReference> dataReferencesForContainer = secondLevel.Value;

                            foreach (DataReference dataReference in dataReferencesForContainer)
                            {
                                allFileLocations.Add(DataModelHelper.GetProperty<string>(context, dataReference, "Location"),
                                    new KeyValuePair<DataContainerReference, string>(container, typeKey));
                            }
                        }
                    }

                    int firstCompFile = 0;

                    if (checkForMeshSectionFiles)
                    {
                        foreach (KeyValuePair<DataContainerReference, string> sourceEntry in allFileLocations.Values.Where(key => !acpRenumberingInformation.ContainsKey(key.Key.Name)))
                        {
                            acpRenumberingInformation.Add(sourceEntry.Key.Name, new List<DataReference>());
                        }

                        if (assemblerOutput.ModelAssemblyFileOptions != null && assemblerOutput.ModelAssemblyFileOptions.AssemblyFileOptions != null)
                        {
                            firstCompFile = assemblerOutput.ModelAssemblyFileOptions.AssemblyFileOptions.Count;
                        }
                    }

                    BackupMoveHelper backupMoveHelper = new BackupMoveHelper(context, this.Container);

                    List<string> correctedCompositeFiles = new List<string>();
                    foreach (string file in compositeFiles)
                    {
                        KeyValuePair<DataContainerReference, string> sourceContainerId = allFileLocations[file];
                        string transferType = sourceContainerId.Value;
                        DataContainerReference sourceContainer = sourceContainerId.Key;
                        correctedCompositeFiles.Add(sourceContainer.Name + "::" + file);

                        if (checkForMeshSectionFiles)
                        {
                            // Update Renumbering Information only for reused upstreams
                            if (firstCompFile > 1)
                            {
                                UpdateACPRenumberingInformation(context, file, backupMoveHelper, acpRenumberingInformation, sourceContainer);
                            }

                            BaseModelAssemblyFile matchingAssemblyFile = null;
                            if (assemblerOutput.ModelAssemblyFileOptions != null && assemblerOutput.ModelAssemblyFileOptions.AssemblyFileOptions != null)
                            {
                                if (transferType == "EnhancedModelData")
                                {
                                    matchingAssemblyFile = assemblerOutput.ModelAssemblyFileOptions.AssemblyFileOptions.Find(assemblyFile => assemblyFile.Source == sourceContainer.Name);
                                }
                                else
                                {
                                    string pmdbFile = Path.ChangeExtension(file, "pmdb");
                                    matchingAssemblyFile = assemblerOutput.ModelAssemblyFileOptions.AssemblyFileOptions.Find(assemblyFile => assemblyFile.FilePath == pmdbFile);
                                }
                            }

                            newCompositeOptions.AssemblyFileOptions.Add(matchingAssemblyFile);
                        }
                    }

                    compositeFiles = correctedCompositeFiles;
                }

                connectObj.MechanicalApplicationApi.CreateExternalEnhancedModel(2);
                connectObj.MechanicalApplicationApi.UpdateExternalEnhancedModel(2, compositeFiles, changesList, newCompositeOptions);

                ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(context, modelRef.Container, null);

                DataModelHelper.SetProperty<Dictionary<string, List<DataReference>>>(context, modelRef,
                    "AcpRenumberingInformation", acpRenumberingInformation);
            }
        }

        private void RemoveACPRenumberingInformation(IFullContext context, List<string> filesRemoved,
            Dictionary<string, List<DataReference>> acpRenumberingInformation)
        {
            foreach (string file in filesRemoved)
            {
                string mapping = Path.ChangeExtension(file, "mapping");
                if (File.Exists(mapping))
                {
                    DataReference fileReference = GetRegisteredFileQuery.InvokeAndWait(context, mapping);
                    if (fileReference != null)
                    {
                        foreach (KeyValuePair<string, List<DataReference>> entry in acpRenumberingInformation.Where(entry => entry.Value.Contains(fileReference)))
                        {
                            entry.Value.Remove(fileReference);
                        }

                        DisassociateFileWithContainerCommand.InvokeAndWait(context, fileReference, Container);
                        UnregisterFileCommand.InvokeAndWait(context, fileReference, true, true);
                    }
                }
            }
        }

        private void UpdateACPRenumberingInformation(IFullContext context, string file, BackupMoveHelper backupMoveHelper,
            Dictionary<string, List<DataReference>> acpRenumberingInformation, DataContainerReference sourceContainer)
        {
            string mapping = Path.ChangeExtension(file, "mapping");
            if (File.Exists(mapping))
            {
                backupMoveHelper.BackupFiles(new List<string>() { mapping });
            }

            DataReference fileReference = GetRegisteredFileQuery.InvokeAndWait(context, mapping);
            if (fileReference == null)
            {
                DataReference mappingFileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "MappingFileType");
                DataReference dataReference = RegisterFileCommand.InvokeAndWait(context, mapping, null, mappingFileTypeRef);

                AssociateFileWithContainerCommand.InvokeAndWait(dataReference, Container);

                if (!acpRenumberingInformation[sourceContainer.Name].Contains(dataReference))
                {
                    acpRenumberingInformation[sourceContainer.Name].Add(dataReference);
                }
            }
        }

        private bool HandleEdaFiles(IFullContext context, Dictionary<string, Dictionary<DataContainerReference, List<string>>> edaFilesMap)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);

            // engineering data files may have changed with model changes.
            ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            ModelSourceHelper.MigrateEngineeringDataCachedSources(context, modelRef);
            ModelSourceHelper.UpdateAllCachedSources(context, modelRef);

            List<DataReference> dataRefsAdded;
            List<string> filesRemoved;

            Melmedex.Utilities.Collections.Set<string> dataTypes = new Melmedex.Utilities.Collections.Set<string>() { "EngineeringData", "CompositeEngineeringData", "SimulationEngineeringData" };
            Dictionary<string, Dictionary<DataContainerReference, List<DataReference>>> cachedSources = 
                HandleFiles(context, Container, modelRef, edaFilesMap, dataTypes, new Melmedex.Utilities.Collections.Set<string>(), out dataRefsAdded, out filesRemoved);

            if (filesRemoved.Count == 0 && dataRefsAdded.Count == 0)
            {
                return false;
            }

            using (StateHelper.ModificationDueToDesignPointZeroOnlyDataChange modDueToDesignPointZeroOnlyDataChange = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(modelRef))
            {
                // Make sure the engineering data transfer is there, in case this is the first time it's being handled
                if(StateHelper.ContainerHasTransferData(context, Container, "SimulationEngineeringData"))
                {
                    MeshDataCreator.UpdateEngineeringDataTransfer(context, Container);
                }

                foreach (DataReference dataReference in dataRefsAdded)
                {
                    AssociateFileWithContainerCommand.InvokeAndWait(context, dataReference, modelRef.Container);
                }

                bool activeIsBaseDesignPoint = (Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context) == Melmedex.ParameterManager.Queries.GetBaseDesignPointQuery.InvokeAndWait(context));

                // Get list of eng data files for attach
                List<string> arFiles = new List<string>();
                foreach (Dictionary<DataContainerReference, List<DataReference>> containerReferences in cachedSources.Values)
                {
                    foreach (List<DataReference> dataReferences in containerReferences.Values)
                    {
                        foreach (DataReference dataReference in dataReferences)
                        {
                            arFiles.Add(DataModelHelper.GetProperty<string>(context, dataReference, "Location"));
                        }
                    }
                }

                //Update the engineering data to these files
                if (arFiles.Any())
                {
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, string.Format("Attaching to material file {0} in design point {1}.", arFiles[0], Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context)));
                    connectObj.MechanicalApplicationApi.AttachToEngineeringData(arFiles, activeIsBaseDesignPoint);
                }
                else
                {
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, string.Format("Failed to find a material file in design point {0}.", Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context)));
                }
            }
            return true;
        }

        private void HandleGeometryFile(IFullContext context, string plugInName, string geometryFilePath, bool fromGeometry, ModelAssemblyOutput assemblyOutput, ModelAssemblyFileOptions modelAssemblyFileOptions, out bool breakAssoc)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);
            ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            connectObj.temporayLightweightModelReference = modelRef;
            AttachGeometry(context, helper, geometryFilePath, fromGeometry, assemblyOutput, plugInName, modelRef, dataRefConnect, connectObj, modelAssemblyFileOptions, out breakAssoc);
            connectObj.temporayLightweightModelReference = null;

            int mafParentId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");
            string mafUnitSystem = connectObj.MechanicalApplicationApi.GetCADUnitSystem(mafParentId);

            using (context.ContainerWriteLock(modelRef.Container))
            {
                ModelLevelDataObject bo = context.Project.Bind<ModelLevelDataObject>(modelRef);

                bo.PrototypeUnitSystem = mafUnitSystem;
            }
        }

        private bool NeedToHandleGeometryFileForPreferenceAndParameterValueChange(IFullContext context, string geomFileLocation)
        {
            if (string.IsNullOrEmpty(geomFileLocation) || !GeometryFileExists(context, geomFileLocation))
            {
                return false;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            if (modelRef == null)
            {
                return false;
            }

            int imafParentId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");
            if (imafParentId == -1)
            {
                return false;
            }

            int prototypeId = DataModelHelper.GetProperty<int>(context, modelRef, "PrototypeId");
            if (prototypeId == -1)
            {
                return false;
            }

            if (!IsUpdateFromCADOnly && RefreshHelper.RefreshAllUpstreamContainers(UpstreamContainersToRefresh) && HasCADParameter(context))
            {
                return true;
            }

            return false;
        }

        private bool HasCADParameter(IFullContext context)
        {
            List<string> paramIDs = ParameterHelper.GetParameterIds(context, Container);
            if (paramIDs.Count == 0) return false;

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            DataReference dataRefConnect = helper.GetEntity(modelRef.Container, "SimulationConnection");

            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);
            int imafParentId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");

            if (!connectObj.IsRunning())
            {
                ExternalProcessHandlers.StartAndInitializeSimulation(context, modelRef.Container, IsBatchMode, true, false, false, false);
            }
            return connectObj.MechanicalApplicationApi.HasCADParameter(imafParentId, paramIDs);
        }

        private void HandleFemFile(IFullContext context, string acmoFileLocation, ModelAssemblyOutput assemblyOutput, bool validForMeshing)
        {
            if (string.IsNullOrEmpty(acmoFileLocation))
            {
                return;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");

            string architID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, Container);

            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);
            string destDir2 = context.Project.FileManager.GetActiveAddinDirectoryPath(architID, "MECH");

            string guessAcmoFilePath = System.IO.Path.Combine(destDir2, System.IO.Path.GetFileName(acmoFileLocation));

            if (System.IO.File.Exists(guessAcmoFilePath))
            {
                context.Project.FileManager.MoveFileToBackup(guessAcmoFilePath);

                if (System.IO.File.Exists(guessAcmoFilePath))
                {
                    System.IO.File.Delete(guessAcmoFilePath);
                }
            }

            System.IO.File.Copy(acmoFileLocation, guessAcmoFilePath);

            if (!connectObj.IsRunning())
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Starting mechanical....");
                ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "...done starting mechanical");
            }

            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            AttachMeshFile(context, helper, modelRef, connectObj, guessAcmoFilePath, assemblyOutput, validForMeshing);
        }

        private void HandleMeshFile(IFullContext context, string acmoFileLocation, ModelAssemblyOutput assemblyOutput, bool validForMeshing)
        {
            if (string.IsNullOrEmpty(acmoFileLocation))
            {
                return;
            }

            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);

            if (!connectObj.IsRunning())
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "Starting mechanical....");
                ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, "...done starting mechanical");
            }

            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");

            AttachMeshFile(context, helper, modelRef, connectObj, acmoFileLocation, assemblyOutput, validForMeshing);
        }

        public void HandleDatabaseAssembly(IFullContext context, AssemblyOutput assemblerOutput)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference dataRefConnect = helper.GetEntity(Container, "SimulationConnection");

            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);

            if (!connectObj.IsRunning())
            {
                ExternalProcessHandlers.StartSimulationAndOpenDatabaseWithSettings(context, Container, IsBatchMode, true, UpdateOptions);
            }

            DataReference generalInfoRef;

            using (context.ContainerReadLock(Container))
            {
                generalInfoRef = ListOperations.TryFirst<DataReference>(context.Project.GetDataReferencesByType(Container, "GeneralModelAssemblyProperties"));
            }

            if (generalInfoRef != null)
            {
                assemblerOutput.AssemblyOptions.GroupObjectsBySource =
                    ModelApplicabilityFilterEvaluator.HasMultipleSources(Container) &&
                    DataModelHelper.GetProperty<bool>(context, generalInfoRef, "GroupObjectsBySource");
            }

            connectObj.MechanicalApplicationApi.AssembleDatabases(assemblerOutput.ModelAssemblyFileOptions, assemblerOutput.AssemblyOptions);

            DataReference modelRef = helper.GetEntity(Container, "MechanicalModel");
            SyncAffectedCellStateswithMechanical(context, modelRef);

            // after successful assembly, need to update source version in any existing TransferToModelSimulationOptions object(s)
            ModelSourceHelper.UpdateModelAssemblyDataSourcesIds(context, Container, null);
        }

        private static bool ForceRefreshContainer(IFullContext context, DataContainerReference container)
        {
            if (context.Project.GetContainerType(container) == "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                return true;
            }

            if (context.Project.GetContainerType(container) == "Melmedex.FEModeler.Core.Addin:FEMSetup")
            {
                return true;
            }

            return false;
        }

        private static string ForceRefreshContainerTransferDataType(IFullContext context, DataContainerReference dcr)
        {
            if (context.Project.GetContainerType(dcr) == "Melmedex.DesignModeler.Core.Addin:Geometry")
            {
                return "Geometry";
            }

            if (context.Project.GetContainerType(dcr) == "Melmedex.FEModeler.Core.Addin:FEMSetup")
            {
                return "Geometry";
            }

            return null;
        }

        private SourceContainerDictionary AddForceRefreshContainers(IFullContext context, SourceContainerDictionary modifiedUpstreamContainers)
        {
            Dictionary<string, List<DataContainerReference>> dict = new Dictionary<string, List<DataContainerReference>>(modifiedUpstreamContainers);
            foreach (DataContainerReference dcr in UpstreamContainersToRefresh)
            {
                string key = ForceRefreshContainerTransferDataType(context, dcr);

                if (ForceRefreshContainer(context, dcr) && !modifiedUpstreamContainers.ContainsKey(key))
                {
                    List<DataContainerReference> sources = new List<DataContainerReference>(1) { dcr };
                    dict.Add(key, sources);
                }
            }

            return new SourceContainerDictionary(dict);
        }

        private SourceContainerDictionary GetModelAssemblyContainers(IFullContext context)
        {
            Dictionary<string, List<DataContainerReference>> dict = new Dictionary<string, List<DataContainerReference>>();
            SourceContainerDictionary modelAssemblyContainers = GetSourcesForContainerQuery.InvokeAndWait(context, Container);

            foreach (KeyValuePair<string, List<DataContainerReference>> kvp in modelAssemblyContainers)
            {
                if (kvp.Key == "SimulationModelGeneratedMesh" && kvp.Value != null && kvp.Value.Count > 0 && !dict.ContainsKey(kvp.Key))
                {
                    dict.Add(kvp.Key, kvp.Value);
                }
            }

            return new SourceContainerDictionary(dict);
        }

        private void RefreshGeometryUsingNewParameterValues(IFullContext context, DataContainerReference container)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference modelRef = helper.GetEntity(container, "MechanicalModel");
            DataReference dataRefConnect = helper.GetEntity(modelRef.Container, "SimulationConnection");
            SimulationConnection connectObj = Addin.GetSimulationConnectionObject(context, dataRefConnect);

            int imafParentId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");

            DataContainerReference geomContainer = helper.GetSourceContainer(modelRef.Container, "Melmedex.DesignModeler.Core.Addin:Geometry", false);
            string plugInName;
            string geomFileName = Addin.GetLatestGeometryFromDesignModeler(context, geomContainer, out plugInName);

            if (!connectObj.IsRunning())
            {
                ExternalProcessHandlers.StartAndInitializeSimulation(context, modelRef.Container, IsBatchMode, true, false, false, false);
            }

            connectObj.MechanicalApplicationApi.UpdateGeometryUsingSimulationParameters(imafParentId, false, geomFileName);
        }

        private void AttachGeometry(IFullContext context, DataSourceHelper helper, string strGeometryFile, bool fromGeometry,
            ModelAssemblyOutput assemblyOutput, string plugInName, DataReference modelRef, DataReference connectionRef, SimulationConnection connectionObject,
            ModelAssemblyFileOptions modelAssemblyFileOptions, out bool breakAssoc)
        {
            breakAssoc = false;

            using (StateHelper.ModificationDueToDesignPointZeroOnlyDataChange modDueToDesignPointZeroOnlyDataChange = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(modelRef))
            {
                Dictionary<string, object> preferences = Addin.PreferenceHandler.GetWB1Preferences(context);

                PreferenceHelper.UpdatePreferences(context, connectionRef, preferences);
                PreferenceHelper.UpdateGeometryImportPreferences(context, connectionRef);

                DataContainerReference model = modelRef.Container;

                if (connectionObject.MechanicalApplicationApi == null)
                {
                    throw new InvalidOperationException("Error in remoting");
                }

                int prototypeId = DataModelHelper.GetProperty<int>(context, modelRef, "PrototypeId");
                GeometryAttachType currentGeometryAttachType = RefreshHelper.GetAttachType(context, modelRef.Container);

                if (prototypeId != -1 && GeometryAttachTypeChanged(context, modelRef, currentGeometryAttachType))
                {
                    return;
                }

                DataContainerReference geomContainer = helper.GetSourceContainer(model, "Melmedex.DesignModeler.Core.Addin:Geometry", true);

                bool shouldShutDownDesignModeler = false;

                if (IsDesignModelerGeometry(context, geomContainer, strGeometryFile))
                {
                    shouldShutDownDesignModeler = ActivateDesignModeler(context, geomContainer, out plugInName);
                }

                DirectoryHelper.SetModelDirectory(context, modelRef, connectionObject);

                using (SimulationEventHandlers.CacheCellStateEventsHelper cacheCellStateEventsHelper = new SimulationEventHandlers.CacheCellStateEventsHelper(context, modelRef))
                {
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, string.Format("Attaching to geometry file {0} in design point {1}.", strGeometryFile, Melmedex.ParameterManager.Queries.GetActiveDesignPointQuery.InvokeAndWait(context)));
                    try
                    {
                        ParameterHelper.ClearRemoteJobInformationIfNecessary(context, modelRef.Container);
                        ParameterHelper.ClearProjectScratchDirectoryForAllAnalyses(context, ListOperations.Create(modelRef.Container), connectionObject);

                        if (prototypeId == -1)
                        {
                            connectionObject.ShouldCacheAllMechanicalEditorMessages = true;
                        }

                        Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
                        if (assemblyOutput != null &&
                            assemblyOutput.HasPartManager &&
                            System.Environment.GetEnvironmentVariable("Model_Assembly_Transfer") == "1")
                        {
                            prototypeId = connectionObject.MechanicalApplicationApi.AttachToGeometry(plugInName,
                                assemblyOutput, prototypeId);
                        }
                        else
                        {
                            prototypeId = connectionObject.MechanicalApplicationApi.AttachToGeometry(plugInName, strGeometryFile, prototypeId, !Preview, modelAssemblyFileOptions, fromGeometry, out breakAssoc);
                        }

                        ParameterHelper.SetParameterVisibilityInMechanical(CurrentContext.AsQueryContext, connectionObject, geomContainer);
                    }
                    catch (Melviren.Simulation.RemoteItf.SimulationCancelException)
                    {
                        Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);

                        if (prototypeId == -1)
                        {
                            // Close simulation editor if it has no geometry attached.
                            ExternalProcessHandlers.CloseSimulationEditor(context, modelRef.Container);
                        }
                    }
                    catch (Exception)
                    {
                        Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);
                        if (prototypeId == -1)
                        {
                            // Close simulation editor if it has no geometry attached.
                            ExternalProcessHandlers.CloseSimulationEditor(context, modelRef.Container);
                        }
                        
                        throw;
                    }
                    finally
                    {
                        connectionObject.ShouldCacheAllMechanicalEditorMessages = false;

                        if (shouldShutDownDesignModeler == true)
                        {
                            this.DeactivateDesignModeler(context, geomContainer);
                        }
                    }

                    DataModelHelper.SetProperty<GeometryAttachType>(context, modelRef, "AttachType", currentGeometryAttachType);

                    connectionObject.CellRegisterDSId(prototypeId, WB2CellType.WB_SUMMATION_MECH, modelRef);
                    DataModelHelper.SetProperty<int>(context, modelRef, "PrototypeId", prototypeId);

                    int mafParentId = connectionObject.MechanicalApplicationApi.GetModelId(prototypeId);

                    connectionObject.CellRegisterDSId(mafParentId, WB2CellType.WB_SUMMATION_MECH, modelRef);
                    DataModelHelper.SetProperty<int>(context, modelRef, "ModelId", mafParentId);

                    int mafChildId = connectionObject.MechanicalApplicationApi.GetMeshId(mafParentId);

                    connectionObject.CellRegisterDSId(mafChildId, WB2CellType.WB_SUMMATION_MECH, modelRef);

                    DataReference mechMeshRef = helper.GetEntity(modelRef.Container, "MechanicalMesh");
                    DataModelHelper.SetProperty<int>(context, mechMeshRef, "MeshId", mafChildId);

                    if (IsUpdateFromCADOnly)
                    {
                        StateSignaling.SignalModified(context, Container);
                    }

                    SyncAffectedCellStateswithMechanical(context, modelRef);
                }

                DirectoryHelper.SetModelDirectory(context, modelRef, connectionObject);

                DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);

                FilterAnalysisEvent anaFilterEvent = new FilterAnalysisEvent(context, systemRef);
                anaFilterEvent.FilterAnalysis();
            }
        }

        internal static void SyncAffectedCellStateswithMechanical(IFullContext context, DataReference modelRef)
        {
            ProjectSchematic.State modelState = StateHelper.GetCellStateFromMechanical(context, modelRef.Container);
            switch (modelState)
            {
                case ProjectSchematic.State.Modified:
                    StateHelper.SetCellModified(context, modelRef);
                    break;

                case ProjectSchematic.State.AttentionRequired:
                    StateHelper.SetCellAttentionRequired(context, modelRef);
                    break;

                case ProjectSchematic.State.OutputsGenerated:
                    StateHelper.SetCellOutputsGenerated(context, modelRef);
                    break;
            }

            DataSourceHelper helper = new DataSourceHelper(CurrentContext.AsCommandContext);

            IEnumerable<DataContainerReference> containers = context.Project.GetContainers();

            foreach (DataContainerReference container in containers)
            {
                if (container == modelRef.Container || !context.Project.GetContainerType(container).StartsWith("Melmedex.Simulation.Core.Addin") ||
                    modelRef.Container != helper.GetSourceContainer(container, context.Project.GetContainerType(modelRef.Container), false))
                {
                    continue;
                }

                DataReference dataRef = null;

                if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationModel")
                {
                    dataRef = helper.GetEntity(container, "MechanicalModel");
                }
                else if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationSetup")
                {
                    dataRef = helper.GetEntity(container, helper.GetSimulationSetupEntityType(container));
                }
                else if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationSolution")
                {
                    dataRef = helper.GetEntity(container, helper.GetSimulationSolutionEntityType(container));
                }
                else if (context.Project.GetContainerType(container) == "Melmedex.Simulation.Core.Addin:SimulationResults")
                {
                    dataRef = helper.GetEntity(container, helper.GetSimulationResultsEntityType(container));
                }

                if (dataRef == null)
                {
                    continue;
                }

                ProjectSchematic.State downstreamState = StateHelper.GetCellStateFromMechanical(context, container);

                switch (downstreamState)
                {
                    case ProjectSchematic.State.Modified:
                        StateHelper.SetCellModified(context, dataRef);
                        break;

                    case ProjectSchematic.State.AttentionRequired:
                        StateHelper.SetCellAttentionRequired(context, dataRef);
                        break;
                }
            }
        }

        public static bool GeometryAttachTypeChanged(IFullContext context, DataReference modelRef, GeometryAttachType currentAttachType)
        {
            GeometryAttachType savedAttachType = DataModelHelper.GetProperty<GeometryAttachType>(context, modelRef,
                "AttachType");

            if (savedAttachType != GeometryAttachType.Unknown && savedAttachType != currentAttachType)
            {
                return true;
            }

            return false;
        }

        private static void CheckConnectionForMeshingStatus(IFullContext context, Connection connection, DataReference dataReference, ref bool validForMeshing)
        {
            if (dataReference == null)
            {
                return;
            }

            switch (connection.dataType)
            {
                case "SimulationModelGeneratedMesh":
                    {
                        bool allowMeshing = DataModelHelper.GetProperty<bool>(context, dataReference, "AllowMeshing");
                        if (!allowMeshing)
                        {
                            validForMeshing = false;
                        }

                        break;
                    }

                case "InputFile":
                case "EnhancedModelData":
                case "ExternalModelOutputProvider":
                case "MeshingAssemblyTransferType":
                    {
                        validForMeshing = false;
                        break;
                    }

                case "SimulationSolutionOutputProvider":
                    {
                        if (!dataReference.Type.Equals("RBDSimulationSolutionOutput"))
                        {
                            validForMeshing = false;
                        }
                        break;
                    }
            }
        }

        private static void AttachMeshFile(IFullContext context, DataSourceHelper helper, DataReference modelRef,
            SimulationConnection connectionObject, string filePath, ModelAssemblyOutput assemblyOutput, bool validForMeshing)
        {
            if (connectionObject.MechanicalApplicationApi == null)
            {
                throw new InvalidOperationException("Error in remoting");
            }

            if (!System.IO.File.Exists(filePath))
                throw new AddinUserException(Melmedex.Core.Locale.Message.Format("File {0} does not exist.", filePath));

            int prototypeId = DataModelHelper.GetProperty<int>(context, modelRef, "PrototypeId");

            using (StateHelper.ModificationDueToDesignPointZeroOnlyDataChange modDueToDesignPointZeroOnlyDataChange = new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(modelRef))
            {
                using (SimulationEventHandlers.CacheCellStateEventsHelper cacheCellStateEventsHelper = new SimulationEventHandlers.CacheCellStateEventsHelper(context, modelRef))
                {
                    Addin.ClearQueuedMechanicalEditorBatchModeExceptions(context);
                    DataModelHelper.SetProperty<bool>(context, modelRef, "AllowMeshing", validForMeshing);

                    if (assemblyOutput != null &&
                        assemblyOutput.HasAssemblyMesh &&
                        System.Environment.GetEnvironmentVariable("Model_Assembly_Transfer") == "1")
                    {
                        prototypeId = connectionObject.MechanicalApplicationApi.AttachMesh(assemblyOutput, prototypeId, validForMeshing);
                    }
                    else
                    {
                        prototypeId = connectionObject.MechanicalApplicationApi.AttachMesh(filePath, prototypeId, validForMeshing);
                    }

                    if (prototypeId == -1)
                    {
                        Addin.PublishQueuedMechanicalEditorBatchModeExceptions(context);

                        throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("AttachMesh Failed"));
                    }

                    DataModelHelper.SetProperty<int>(context, modelRef, "PrototypeId", prototypeId);

                    connectionObject.CellRegisterDSId(prototypeId, WB2CellType.WB_SUMMATION_MECH, modelRef);

                    int imafParentId = connectionObject.MechanicalApplicationApi.GetModelId(prototypeId);
                    DataModelHelper.SetProperty<int>(context, modelRef, "ModelId", imafParentId);
                    connectionObject.CellRegisterDSId(imafParentId, WB2CellType.WB_SUMMATION_MECH, modelRef);

                    int imafChildId = connectionObject.MechanicalApplicationApi.GetMeshId(imafParentId);

                    DataReference mechMeshRef = helper.GetEntity(modelRef.Container, "MechanicalMesh");
                    DataModelHelper.SetProperty<int>(context, mechMeshRef, "MeshId", imafChildId);

                    connectionObject.CellRegisterDSId(imafChildId, WB2CellType.WB_SUMMATION_MECH, modelRef);
                }
            }

            // Set the Simulation project directory to the project directory
            DirectoryHelper.SetModelDirectory(context, modelRef, connectionObject);
        }

        /// <summary>
        /// Tries to determine if the geometry in the container is being supplied by DesignModeler by checking
        /// the extension of the supplied geometry file path and, for SpaceClaim documents, by asking the
        /// Geometry Container whether it is in add-in mode.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="geomContainer"></param>
        /// <param name="geometryFilePath"></param>
        /// <returns></returns>
        private static bool IsDesignModelerGeometry(IFullContext context, DataContainerReference geomContainer, string geometryFilePath)
        {
            try
            {
                if (System.IO.Path.GetExtension(geometryFilePath) == ".agdb")
                {
                    return true;
                }
                else if (System.IO.Path.GetExtension(geometryFilePath) == ".scdoc")
                {
                    ArgumentDictionary arguments = new ArgumentDictionary
                    {
                        { "GeometryContainer", geomContainer }
                    };

                    Output<bool> isAddInMode = new Output<bool>();

                    arguments.Add("IsAddinMode", isAddInMode);
                    context.InvokeWithValidArgs("Geometry.IsSCAddinMode", arguments);
                    return isAddInMode.Get();
                }
            }
            catch(Exception)
            {
            }

            return false;
        }

        private static bool GeometryFileExists(IFullContext context, string geometryFilePath)
        {
            if (string.IsNullOrEmpty(geometryFilePath))
            {
                return false;
            }

            ArgumentDictionary arguments = new ArgumentDictionary
            {
                { "FilePath", geometryFilePath }
            };

            Output<bool> fileExistsOutput = new Output<bool>();

            arguments.Add("Exists", fileExistsOutput);
            context.InvokeWithValidArgs("Geometry.GeometryFileExists", arguments);

            return fileExistsOutput.Get();
        }

        public bool ActivateDesignModeler(IFullContext context, DataContainerReference geomContainer, out string plugInName)
        {
            ArgumentDictionary arguments = new ArgumentDictionary
            {
                { "GeometryContainer", geomContainer }
            };

            Output<string> plugInNameSource = new Output<string>();
            arguments.Add("plugInName", plugInNameSource);

            Output<bool> dmIsRunningFlag = new Output<bool>();
            arguments.Add("DMIsRunning", dmIsRunningFlag);

            CommandAsyncResult calledCommandResult = context.InvokeAsync("DesignModeler.ActivateDM", arguments);

            calledCommandResult.Wait();

            plugInName = plugInNameSource.Get();

            return !dmIsRunningFlag.Get();
        }

        public void DeactivateDesignModeler(IFullContext context, DataContainerReference geomContainer)
        {
            ArgumentDictionary arguments = new ArgumentDictionary
            {
                { "GeometryContainer", geomContainer }
            };

            CommandAsyncResult calledCommandResult = context.InvokeAsync("DesignModeler.DeActivateDM", arguments);

            calledCommandResult.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers = null, UpdateOptions UpdateOptions = null)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = Create(Container, UpstreamContainersToRefresh, IsBatchMode, IsUpdateFromCADOnly, RemainingContainers, UpdateOptions);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshModel Create()
        {
            return new RefreshModel();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshModel Create(DataContainerReference Container)
        {
            RefreshModel command = new RefreshModel();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshModel Create(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh, bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers, UpdateOptions UpdateOptions)
        {
            RefreshModel command = new RefreshModel();
            command.SetContainer(Container);
            command.SetUpstreamContainersToRefresh(UpstreamContainersToRefresh);
            command.SetIsBatchMode(IsBatchMode);
            command.SetIsUpdateFromCADOnly(IsUpdateFromCADOnly);
            command.SetRemainingContainers(RemainingContainers);
            command.SetUpdateOptions(UpdateOptions);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshModel SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshModel SetUpstreamContainersToRefresh(ReadOnlyCollection<DataContainerReference> new_UpstreamContainersToRefresh)
        {
            UpstreamContainersToRefresh = new_UpstreamContainersToRefresh;
            _arguments_.Add("UpstreamContainersToRefresh");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshModel SetIsBatchMode(bool new_IsBatchMode)
        {
            IsBatchMode = new_IsBatchMode;
            _arguments_.Add("IsBatchMode");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshModel SetIsUpdateFromCADOnly(bool new_IsUpdateFromCADOnly)
        {
            IsUpdateFromCADOnly = new_IsUpdateFromCADOnly;
            _arguments_.Add("IsUpdateFromCADOnly");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshModel SetRemainingContainers(ReadOnlyCollection<DataContainerReference> new_RemainingContainers)
        {
            RemainingContainers = new_RemainingContainers;
            _arguments_.Add("RemainingContainers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshModel SetUpdateOptions(UpdateOptions new_UpdateOptions)
        {
            UpdateOptions = new_UpdateOptions;
            _arguments_.Add("UpdateOptions");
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
