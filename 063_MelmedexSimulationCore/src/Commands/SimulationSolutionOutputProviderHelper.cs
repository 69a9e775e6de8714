/*
 * Writes and registers the mesh transfer files that a solved simulation system hands to its linked
 * downstream systems, and manages the per-link data objects behind that transfer.
 * WriteSimulationSolutionOutput first checks the system type and the provider's data connections.
 * It then gathers, for each connection, the output and option objects tagged with that
 * connection's downstream container, and asks the remote Mechanical API to write one .cdb or
 * .mechdb file per link. Finally it registers each file and its .xml companion on the link's
 * output object and points the connection's TransferObject at that object.
 * CreateObjectsForDownstream and RemoveObjectsForDownstream add and drop those per-link objects,
 * the Clear and Reset methods act on them in place, and the two ReturnFiles methods derive the
 * same paths without writing anything.
 */
using Melviren.Simulation.RemoteItf;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Simulation.Core.Commands;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using System.Collections.Generic;
using System.IO;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Holds no state: every member is static and works only on the context, containers and
    /// references passed in, so any change to the data model goes through the caller's context and
    /// its container write locks.
    /// </summary>
    internal class SimulationSolutionOutputProviderHelper
    {
        #region Write solution output

        /// <summary>
        /// The envId argument names the solved environment in the remote session. The method
        /// returns without doing anything when the system type does not provide solution output,
        /// when the provider has no data connections, or when no provider reference is found. Files
        /// are written first, in a single remote call per analysis family, and only then is each
        /// link's output object updated, so the paths registered below must match the names handed
        /// to the writer.
        /// </summary>
        internal static void WriteSimulationSolutionOutput(IFullContext context, SimulationConnection connectionObject, int envId, DataContainerReference solutionContainerReference)
        {
            if (!SimulationSolutionOutputProviderHelper.IsSimulationSolutionOutputProvidingSystem(context, solutionContainerReference))
                return;

            // HasSolutionToModelLinkConnection looks up and binds the same provider that the next
            // lines fetch again. With zero connections there would be no link to write a file for.
            if (!SimulationSolutionOutputProviderHelper.HasSolutionToModelLinkConnection(context, solutionContainerReference))
                return;

            DataReference ssoProviderRef = SimulationSolutionOutputProviderHelper.GetSimulationSolutionOutputProvider(context, solutionContainerReference);
            if (ssoProviderRef == null)
                return;

            // The system type is read through CurrentContext.AsQueryContext rather than through
            // the context parameter. Its analysis, physics and solver strings feed the predicates
            // below, and at most one of them can be true because each one requires a different
            // combination of the three strings.
            var systemTypeObj = Addin.GetSystemType(CurrentContext.AsQueryContext, solutionContainerReference);
            var analysisType = systemTypeObj.AnalysisType;
            var physicsType = systemTypeObj.PhysicsType;
            var solverType = systemTypeObj.SolverType;
            // Each flag is an exact, case-sensitive match on all three strings. For example,
            // analysis Transient with physics Structural sets useRigidBodyDynamics when the solver
            // is RBD, and sets only useTransientStructuralMelmedex when the solver is MELMEDEX.
            var useStaticStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsStaticStructuralMelmedex(analysisType, physicsType, solverType);
            var useTransientStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsTransientStructuralMelmedex(analysisType, physicsType, solverType);
            var useModalStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsModalStructuralMelmedex(analysisType, physicsType, solverType);
            var useModalMultiphysicsMelmedex = SimulationSolutionOutputProviderHelper.IsModalMultiphysicsMelmedex(analysisType, physicsType, solverType);
            var useBucklingStructuralMelmedex = SimulationSolutionOutputProviderHelper.IsBucklingStructuralMelmedex(analysisType, physicsType, solverType);
            var useExplicitStructuralAutodyn = SimulationSolutionOutputProviderHelper.IsExplicitStructuralAutodyn(analysisType, physicsType, solverType);
            var useRigidBodyDynamics = SimulationSolutionOutputProviderHelper.IsRigidBodyDynamics(analysisType, physicsType, solverType);
            // If the provider does not bind, FillDownstreamToSolutionObjectsList returns an empty
            // list. In that case every option list below stays empty, no remote call is made, and
            // the final loop has nothing to do.
            SimulationSolutionOutputProvider outputProvider = context.Project.Bind<SimulationSolutionOutputProvider>(ssoProviderRef);
            IEnumerable<DownStreamToSolutionObjects> downstreamToSolutionObjectsList = SimulationSolutionOutputProviderHelper.FillDownstreamToSolutionObjectsList(outputProvider);

            // Stays empty when no link carries options for the chosen family. Whatever the writer
            // returns is later stored on every output object as its LengthUnit property.
            string returnStr = "";

            // Static, transient and explicit systems share the static option shape, which carries
            // a scale factor and a time.
            if ((useStaticStructuralMelmedex == true) || (useTransientStructuralMelmedex == true) || (useExplicitStructuralAutodyn == true))
            {
                List<StaticCdbOptions> lstStaticCdbOptions = new List<StaticCdbOptions>();
                // A link without static options is left out of this write. The entity type is the
                // same literal for every entry, and the unit system is always left empty.
                foreach (var downstreamToSolutionObj in downstreamToSolutionObjectsList)
                {
                    // Path example: with output directory D and a downstream container named
                    // Setup, the file is D/Setup.cdb. The final loop recomputes the same name, so
                    // both places must keep using GetCdbFilePathCalculated.
                    var cdbFilePath = SimulationSolutionOutputProviderHelper.GetCdbFilePathCalculated(context,
                        solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);
                    StaticUpdateOptionsForCdbTransfer staticOptionsForCDBData = downstreamToSolutionObj.StaticOptionsForCdb;
                    if (staticOptionsForCDBData != null)
                    {
                        var staticOptionsForCDB = new StaticCdbOptions() { EntityType = "MelmedexMeshAsCDB", ScaleFactor = staticOptionsForCDBData.ScaleFactor, Time = staticOptionsForCDBData.Time, UnitSystem = string.Empty, OutputFileName = cdbFilePath };
                        lstStaticCdbOptions.Add(staticOptionsForCDB);
                    }
                }
                // No remote call is made for an empty list, and returnStr then stays empty.
                if (lstStaticCdbOptions.Count > 0)
                {
                    // A single call writes every listed file for environment envId. The returned
                    // string is not inspected here; it is only passed on.
                    returnStr = connectionObject.MechanicalApplicationApi.WriteCdb(envId, lstStaticCdbOptions);
                }
            }
            else if ((useModalStructuralMelmedex == true) || (useModalMultiphysicsMelmedex == true) || (useBucklingStructuralMelmedex == true))
            {
                List<ModalCdbOptions> lstModalCdbOptions = new List<ModalCdbOptions>();
                foreach (var downstreamToSolutionObj in downstreamToSolutionObjectsList)
                {
                    var cdbFilePath = SimulationSolutionOutputProviderHelper.GetCdbFilePathCalculated(context,
                        solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);
                    ModalUpdateOptionsForCdbTransfer modalOptionsForCDBData = downstreamToSolutionObj.ModalOptionsForCdb;
                    if (modalOptionsForCDBData != null)
                    {
                        // Apart from taking the mode from the options' Mode property, this entry
                        // is filled exactly like the static one.
                        var modalOptionsForCDB = new ModalCdbOptions() { EntityType = "MelmedexMeshAsCDB", ScaleFactor = modalOptionsForCDBData.ScaleFactor, mode = modalOptionsForCDBData.Mode, UnitSystem = string.Empty, OutputFileName = cdbFilePath };
                        lstModalCdbOptions.Add(modalOptionsForCDB);
                    }
                }
                if (lstModalCdbOptions.Count > 0)
                {
                    returnStr = connectionObject.MechanicalApplicationApi.WriteCdb(envId, lstModalCdbOptions);
                }
            }
            else if (useRigidBodyDynamics == true)
            {
                List<RBDOptions> lstRBDCdbOptions = new List<RBDOptions>();
                foreach (var downstreamToSolutionObj in downstreamToSolutionObjectsList)
                {
                    // Example: a container named Setup gives D/Setup.mechdb in the same output
                    // directory that is used for .cdb files.
                    var cdbFilePath = SimulationSolutionOutputProviderHelper.GetMechdbFilePathCalculated(
                        context, solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);
                    RBDUpdateOptionsForMechdbTransfer optionsForMechdbData = downstreamToSolutionObj.RBDOptionsForMechdb;
                    if (optionsForMechdbData != null)
                    {
                        // The RBD entry also carries the MelmedexMeshAsCDB entity type and a time,
                        // and its OutputFileName holds the .mechdb path.
                        var optionsForMechdb = new RBDOptions() { EntityType = "MelmedexMeshAsCDB", ScaleFactor = optionsForMechdbData.ScaleFactor, Time = optionsForMechdbData.Time, UnitSystem = string.Empty, OutputFileName = cdbFilePath };
                        lstRBDCdbOptions.Add(optionsForMechdb);
                    }
                }
                if (lstRBDCdbOptions.Count > 0)
                {
                    returnStr = connectionObject.MechanicalApplicationApi.WriteMechdb(envId, lstRBDCdbOptions);
                }
            }
            else
            {
                // Any other system type writes nothing and leaves every output object and data
                // connection unchanged.
                return;
            }

            // A second pass over the same links registers the written files. It runs for every
            // link, including links whose options were null in the write loop above; those links
            // keep the default values set just below.
            foreach (var downstreamToSolutionObj in downstreamToSolutionObjectsList)
            {
                // This path never enables model data, Mesh200 or face components. Nodal and
                // element components default to on, and their keys default to empty strings.
                var processModelData = false;
                var processMesh200FromCdb = false;
                var processNodalComponents = true;
                var processElementComponents = true;
                var processFaceComponents = false;
                var elementComponentKey = string.Empty;
                var nodalComponentKey = string.Empty;
                var faceComponentKey = string.Empty;
                var useRBD = false;

                // Options are consulted in a fixed order: modal first, then static, then RBD. So a
                // link that holds both static and RBD options is handled as a .cdb link, and
                // useRBD is set only for a link whose sole options are RBD options.
                if (downstreamToSolutionObj.ModalOptionsForCdb != null)
                {
                    processNodalComponents = downstreamToSolutionObj.ModalOptionsForCdb.ProcessNodalComponents;
                    processElementComponents = downstreamToSolutionObj.ModalOptionsForCdb.ProcessElementComponents;
                    elementComponentKey = downstreamToSolutionObj.ModalOptionsForCdb.ElementComponentKey;
                    nodalComponentKey = downstreamToSolutionObj.ModalOptionsForCdb.NodalComponentKey;
                }
                else if (downstreamToSolutionObj.StaticOptionsForCdb != null)
                {
                    processNodalComponents = downstreamToSolutionObj.StaticOptionsForCdb.ProcessNodalComponents;
                    processElementComponents = downstreamToSolutionObj.StaticOptionsForCdb.ProcessElementComponents;
                    elementComponentKey = downstreamToSolutionObj.StaticOptionsForCdb.ElementComponentKey;
                    nodalComponentKey = downstreamToSolutionObj.StaticOptionsForCdb.NodalComponentKey;
                }
                else if (downstreamToSolutionObj.RBDOptionsForMechdb != null)
                {
                    processNodalComponents = downstreamToSolutionObj.RBDOptionsForMechdb.ProcessNodalComponents;
                    processElementComponents = downstreamToSolutionObj.RBDOptionsForMechdb.ProcessElementComponents;
                    elementComponentKey = downstreamToSolutionObj.RBDOptionsForMechdb.ElementComponentKey;
                    nodalComponentKey = downstreamToSolutionObj.RBDOptionsForMechdb.NodalComponentKey;
                    useRBD = true;
                }

                // Every link that is not RBD takes the .cdb path and its standard
                // SimulationSolutionOutput, and this includes a link with no options at all.
                if (useRBD == false)
                {
                    var cdbFilePath = SimulationSolutionOutputProviderHelper.GetCdbFilePathCalculated(context,
                        solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);
                    SimulationSolutionOutputProviderHelper.UpdateSimulationSolutionOutput(context, cdbFilePath,
                        returnStr, processNodalComponents, nodalComponentKey,
                        processElementComponents, elementComponentKey, processFaceComponents, faceComponentKey,
                        processModelData, processMesh200FromCdb, downstreamToSolutionObj.SimulationSolutionOutput);
                    // The connection is looked up by the key that FillDownstreamToSolutionObject
                    // recorded. As a result, each connection ends up pointing at the output object
                    // tagged with its own downstream container.
                    outputProvider.DataConnections[downstreamToSolutionObj.ConnectionKey].TransferObject =
                        downstreamToSolutionObj.SimulationSolutionOutput.GetDataReference();
                }
                else
                {
                    // The RBD case registers the .mechdb path on the RBD output object and points
                    // the connection at that object instead.
                    var mechdbFilePath = SimulationSolutionOutputProviderHelper.GetMechdbFilePathCalculated(context,
                        solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);
                    SimulationSolutionOutputProviderHelper.UpdateRBDSimulationSolutionOutput(context, mechdbFilePath,
                        returnStr, processNodalComponents, nodalComponentKey,
                        processElementComponents, elementComponentKey, processFaceComponents, faceComponentKey,
                        processModelData, processMesh200FromCdb, downstreamToSolutionObj.RBDSimulationSolutionOutput);
                    outputProvider.DataConnections[downstreamToSolutionObj.ConnectionKey].TransferObject =
                       downstreamToSolutionObj.RBDSimulationSolutionOutput.GetDataReference();
                }


            }

        }

        /// <summary>
        /// Builds one entry per data connection, following the order in which the provider's
        /// connections enumerate. A null provider yields an empty list rather than null, so callers
        /// can loop over the result without a check.
        /// </summary>
        private static IEnumerable<DownStreamToSolutionObjects>
            FillDownstreamToSolutionObjectsList(SimulationSolutionOutputProvider outputProvider)
        {
            List<DownStreamToSolutionObjects> downstreamToSolutionObjectsList =
                new List<DownStreamToSolutionObjects>();

            if (outputProvider == null)
                return downstreamToSolutionObjectsList;

            var dataConnections = outputProvider.DataConnections;

            foreach (var dataConnection in dataConnections)
            {
                var  dwnStreamSolution = SimulationSolutionOutputProviderHelper.FillDownstreamToSolutionObject(outputProvider, dataConnection.Key);
                downstreamToSolutionObjectsList.Add(dwnStreamSolution );
            }
            return downstreamToSolutionObjectsList;
        }

        /// <summary>
        /// Pairs one connection with the objects tagged with that connection's downstream
        /// container, then stamps the entry with the connection key and the container so that later
        /// steps can find the connection again. It returns null for a null provider, although the
        /// only caller has already ruled that case out.
        /// </summary>
        private static DownStreamToSolutionObjects FillDownstreamToSolutionObject(SimulationSolutionOutputProvider outputProvider, System.Guid connectionKey)
        {
            if (outputProvider == null)
                return null;

            // The search runs in the provider's own container, so the per-link objects must live
            // in the same container as the provider.
            var dataObjectContainer = outputProvider.Container;
            var downstreamToSolutionOutput = SimulationSolutionOutputProviderHelper.GetObjectsByDownstreamConsumer(
                dataObjectContainer, outputProvider.DataConnections[connectionKey].DownstreamContainer);
            downstreamToSolutionOutput.ConnectionKey = connectionKey;
            downstreamToSolutionOutput.DownstreamContainer = outputProvider.DataConnections[connectionKey].DownstreamContainer;
            return  downstreamToSolutionOutput;

        }

        /// <summary>
        /// Scans every data object in the container and fills each of the five slots with the
        /// object of that type whose DownstreamContainer equals the given one. A slot with no match
        /// keeps whatever the new instance holds. If two objects of the same type match, the later
        /// one in enumeration order wins, because each match overwrites the slot.
        /// </summary>
        private static DownStreamToSolutionObjects GetObjectsByDownstreamConsumer(DataObjectContainer dataObjectContainer,
        DataContainerReference downstreamContainer)
        {
            DownStreamToSolutionObjects downstreamToSolutionObjs = new DownStreamToSolutionObjects();
            var allDataObjects = dataObjectContainer.GetAllDataObjects();

            foreach (var obj in allDataObjects)
            {
                if (obj is SimulationSolutionOutput)
                {
                    var solOutput = obj as SimulationSolutionOutput;
                    if (solOutput.DownstreamContainer == downstreamContainer)
                    {
                        downstreamToSolutionObjs.SimulationSolutionOutput = solOutput;
                        // Once an object has been placed, continue skips the remaining type checks
                        // for it.
                        continue;
                    }
                }

                if (obj is RBDSimulationSolutionOutput)
                {
                    var solOutput = obj as RBDSimulationSolutionOutput;
                    if (solOutput.DownstreamContainer == downstreamContainer)
                    {
                        downstreamToSolutionObjs.RBDSimulationSolutionOutput = solOutput;
                        continue;
                    }
                }

                   if (obj is RBDUpdateOptionsForMechdbTransfer)
                {
                    var solOutput = obj as RBDUpdateOptionsForMechdbTransfer;
                    if (solOutput.DownstreamContainer == downstreamContainer)
                    {
                        downstreamToSolutionObjs.RBDOptionsForMechdb = solOutput;
                        continue;
                    }
                }
            
                if (obj is StaticUpdateOptionsForCdbTransfer)
                {
                    var solOutput = obj as StaticUpdateOptionsForCdbTransfer;
                    if (solOutput.DownstreamContainer == downstreamContainer)
                    {
                        downstreamToSolutionObjs.StaticOptionsForCdb = solOutput;
                        continue;
                    }
                }

                if (obj is ModalUpdateOptionsForCdbTransfer)
                {
                    var solOutput = obj as ModalUpdateOptionsForCdbTransfer;
                    if (solOutput.DownstreamContainer == downstreamContainer)
                    {
                        downstreamToSolutionObjs.ModalOptionsForCdb = solOutput;
                        continue;
                    }
                }
            }

            return downstreamToSolutionObjs;
        }

        /// <summary>
        /// Joins the output directory with the downstream container's name; a container named Modal
        /// gives dir/Modal.cdb. Two downstream containers with the same name would therefore map to
        /// the same file.
        /// </summary>
        private static string GetCdbFilePathCalculated(IQueryContext context,
        DataContainerReference solutionContainerReference, DataContainerReference downstreamContainerReference)
        {
            var dirNameForOutput = GetDirNameForOutput(context, solutionContainerReference);
            var cdbFilePath = Path.Combine(dirNameForOutput, downstreamContainerReference.Name + ".cdb");
            return cdbFilePath;
        }

        /// <summary>
        /// The .mechdb counterpart of the method above. The metadata file is later derived by
        /// appending .xml, which gives Modal.mechdb.xml.
        /// </summary>
        private static string GetMechdbFilePathCalculated(IQueryContext context,
        DataContainerReference solutionContainerReference, DataContainerReference downstreamContainerReference)
        {
            var dirNameForOutput = GetDirNameForOutput(context, solutionContainerReference);
            var mechdbFilePath = Path.Combine(dirNameForOutput, downstreamContainerReference.Name + ".mechdb");
            return mechdbFilePath;
        }
        #endregion
        

        /// <summary>
        /// Reads the system type for the container and leaves the decision to Addin. The writer and
        /// both file listers start with this check.
        /// </summary>
        internal static bool IsSimulationSolutionOutputProvidingSystem(IQueryContext context,
            DataContainerReference solutionContainerReference)
        {
            var systemTypeObj = Addin.GetSystemType(context, solutionContainerReference);
            return Addin.IsSimulationSolutionOutputProvidingSystem(systemTypeObj);
        }

        /// <summary>
        /// Returns true only when the container has a provider reference, that reference binds, and
        /// the provider has at least one data connection. If any of these is missing, it returns
        /// false.
        /// </summary>
        internal static bool HasSolutionToModelLinkConnection(IQueryContext context,
            DataContainerReference solutionContainerReference)
        {
            var ssoROQRef = Addin.GetDataReferenceFromContainerByType("SimulationSolutionOutputProvider",
                context, solutionContainerReference);
            if (ssoROQRef == null)
                return false;
            var ssoROQObj = context.Project.Bind<SimulationSolutionOutputProvider>(ssoROQRef);
            if (ssoROQObj == null)
                return false;


            return ssoROQObj.DataConnections.Count > 0;
        }


        /// <summary>
        /// Cleans every SimulationSolutionOutput found in the container by its type name. The
        /// objects are not deleted here.
        /// </summary>
        internal static void ClearSimulationSolutionOutput(IFullContext context,
            DataContainerReference solutionContainerReference)
        {
            var listObj = ProjectSchematicHelper.GetDataReferencesByType(context,
                solutionContainerReference, "SimulationSolutionOutput");
            foreach (var simulationSolutionOutput in listObj)
            {
                var dataModelObjSsoDetail =
                    context.Project.Bind<ICleanable>(simulationSolutionOutput);
                dataModelObjSsoDetail.Clean();
            }
        }

        /// <summary>
        /// Overload for a single object: a null output does nothing, because Clean is reached only
        /// through the null-conditional call.
        /// </summary>
        internal static void ClearSimulationSolutionOutput(IFullContext context,
            SimulationSolutionOutput simulationSolutionOutput)
        {
            ICleanable dataModelObjSsoDetail = simulationSolutionOutput;
            dataModelObjSsoDetail?.Clean();
        }

        /// <summary>
        /// The RBD counterpart: cleans every RBDSimulationSolutionOutput in the container by type
        /// name and deletes none of them.
        /// </summary>
        internal static void ClearRBDSimulationSolutionOutput(IFullContext context,
            DataContainerReference solutionContainerReference)
        {
            var listObj = ProjectSchematicHelper.GetDataReferencesByType(context,
                solutionContainerReference, "RBDSimulationSolutionOutput");
            foreach (var simulationSolutionOutput in listObj)
            {
                var dataModelObjSsoDetail =
                    context.Project.Bind<ICleanable>(simulationSolutionOutput);
                dataModelObjSsoDetail.Clean();
            }
        }

        /// <summary>
        /// Overload for a single RBD output object; a null argument does nothing.
        /// </summary>
        internal static void ClearRBDSimulationSolutionOutput(IFullContext context,
            RBDSimulationSolutionOutput rbdSimulationSolutionOutput)
        {
            ICleanable dataModelObjSsoDetail = rbdSimulationSolutionOutput;
            dataModelObjSsoDetail?.Clean();
        }


        #region resetting data methods
        /// <summary>
        /// Resets the two output types and the three option types found in the solution container,
        /// taking a separate write lock on that container for each object. Other objects, such as
        /// the provider, are left as they are. The container is fetched with
        /// SimulationStringConstants.szMagicKey and cast to DataObjectContainer.
        /// </summary>
        internal static void ResetSimulationSolutionOutputReleatedData(IFullContext context,
            DataContainerReference solutionContainerReference)
        {
            var solutionDataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(
                solutionContainerReference, SimulationStringConstants.szMagicKey);
            var allDataObjects = solutionDataObjectContainer.GetAllDataObjects();
            foreach (var solutionObj in allDataObjects)
            {
                if (solutionObj is StaticUpdateOptionsForCdbTransfer ||
                    solutionObj is ModalUpdateOptionsForCdbTransfer ||
                    solutionObj is SimulationSolutionOutput ||
                   solutionObj is RBDUpdateOptionsForMechdbTransfer ||
                    solutionObj is RBDSimulationSolutionOutput)
                {
                    var obj = solutionObj as IResettable;
                    using (context.ContainerWriteLock(solutionContainerReference))
                        obj.Reset();
                }
            }
        }
        #endregion

        #region Updating methods
        /// <summary>
        /// Registers the transfer file and its .xml metadata file with the project under the two
        /// mesh file types, then stores both file references and every processing flag and key on
        /// the output object through DataModelHelper.SetProperty. The file at cdbFilePath is only
        /// registered by path; this method does not write it. In the writer, lengthUnit receives
        /// the string returned by the remote call.
        /// </summary>
        internal static void UpdateSimulationSolutionOutput(IFullContext context, string cdbFilePath, string lengthUnit,
            bool processNodalComponents, string nodalComponentKey, bool processElementComponents,
            string elementComponentKey, bool processFaceComponents, string faceComponentKey, bool processModelData,
            bool processMesh200FromCdb, SimulationSolutionOutput simulationSolutionOutput)

        {
            var simulationSolutionOutputDataRef = simulationSolutionOutput.GetDataReference();
            var fileTypeReference = GetOutputFileTypeReference(context);
            var fileRef = RegisterFileCommand.InvokeAndWait(context, cdbFilePath, null, fileTypeReference);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "TransferFile", fileRef);
            fileTypeReference = GetOutputMetadataFileTypeReference(context);
            // The metadata path is the transfer path plus .xml, for example Setup.cdb.xml. Both
            // ReturnFiles methods use the same rule.
            fileRef = RegisterFileCommand.InvokeAndWait(context, cdbFilePath + ".xml", null, fileTypeReference);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "TransferMetadataFile", fileRef);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "LengthUnit", lengthUnit);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessModelData",
                processModelData);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessMesh200FromCdb",
                processMesh200FromCdb);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessNodalComponents",
                processNodalComponents);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessElementComponents",
                processElementComponents);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessFaceComponents",
                processFaceComponents);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ElementComponentKey",
                elementComponentKey);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "NodalComponentKey",
                nodalComponentKey);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "FaceComponentKey",
                faceComponentKey);
        }

        /// <summary>
        /// Repeats the same steps for the RBD output object using the .mechdb path. The file type
        /// references are the same two mesh types used for .cdb files.
        /// </summary>
        internal static void UpdateRBDSimulationSolutionOutput(IFullContext context, string mechdbFilePath, string lengthUnit,
            bool processNodalComponents, string nodalComponentKey, bool processElementComponents,
            string elementComponentKey, bool processFaceComponents, string faceComponentKey, bool processModelData,
            bool processMesh200FromCdb, RBDSimulationSolutionOutput rbdSimulationSolutionOutput)

        {
            var simulationSolutionOutputDataRef = rbdSimulationSolutionOutput.GetDataReference();
            var fileTypeReference = GetOutputFileTypeReference(context);
            var fileRef = RegisterFileCommand.InvokeAndWait(context, mechdbFilePath, null, fileTypeReference);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "TransferFile", fileRef);
            fileTypeReference = GetOutputMetadataFileTypeReference(context);
            fileRef = RegisterFileCommand.InvokeAndWait(context, mechdbFilePath + ".xml", null, fileTypeReference);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "TransferMetadataFile", fileRef);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "LengthUnit", lengthUnit);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessModelData",
                processModelData);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessMesh200FromCdb",
                processMesh200FromCdb);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessNodalComponents",
                processNodalComponents);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessElementComponents",
                processElementComponents);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ProcessFaceComponents",
                processFaceComponents);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "ElementComponentKey",
                elementComponentKey);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "NodalComponentKey",
                nodalComponentKey);
            DataModelHelper.SetProperty(context, simulationSolutionOutputDataRef, "FaceComponentKey",
                faceComponentKey);
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Resolves the system ID that owns the container and asks the file manager for that
        /// system's active add-in directory under the MECH key. Every transfer path in this class
        /// is built inside this directory.
        /// </summary>
        internal static string GetDirNameForOutput(IQueryContext context,
            DataContainerReference solutionContainerReference)
        {
            var systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, solutionContainerReference);
            var dir = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "MECH");
            return dir;
        }

        /// <summary>
        /// A thin wrapper that returns the system ID owning the given container.
        /// </summary>
        internal static string GetSystemId(IQueryContext context,
            DataContainerReference containerReference)
        {
            var systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, containerReference);
            return systemID;
        }

        /// <summary>
        /// Finds the provider by its type name in the solution container. The result is null when
        /// the container has none, and every caller checks for that.
        /// </summary>
        internal static DataReference GetSimulationSolutionOutputProvider(IQueryContext context,
            DataContainerReference solutionContainerReference)
        {
            return Addin.GetDataReferenceFromContainerByType("SimulationSolutionOutputProvider", context,
                solutionContainerReference);
        }

        /// <summary>
        /// Looks up the transfer file type by name; it is used for both .cdb and .mechdb files.
        /// </summary>
        internal static DataReference GetOutputFileTypeReference(IQueryContext context)
        {
            var dataRef = GetFileTypeQuery.InvokeAndWait(context, "MelmedexMeshFileType");
            return dataRef;
        }

        /// <summary>
        /// Looks up the file type used for the .xml metadata companion of each transfer file.
        /// </summary>
        internal static DataReference GetOutputMetadataFileTypeReference(IQueryContext context)
        {
            var dataRef = GetFileTypeQuery.InvokeAndWait(context,
                "MelmedexMeshMetadataFileType");
            return dataRef;
        }

        /// <summary>
        /// Creates the objects that one downstream link needs: exactly one output object, which is
        /// RBD when useRBDOptionsForMechdb is set and standard otherwise, plus one option object
        /// for each flag that is true. Every new object is tagged with downstreamContainer so that
        /// GetObjectsByDownstreamConsumer can match it later. When all flags are false, nothing is
        /// created.
        /// </summary>
        internal static void CreateObjectsForDownstream(IFullContext context,
            DataObjectContainer solutionDataObjectContainer, bool useStaticOptionsForCdb, bool useModalOptionsForCdb,
            bool useRBDOptionsForMechdb, DataContainerReference downstreamContainer)
        {

            if (useStaticOptionsForCdb == false &&
                useModalOptionsForCdb == false  &&
                useRBDOptionsForMechdb == false)
                return;

            // Example: with static true and the other two flags false, the link gets one
            // SimulationSolutionOutput and one StaticUpdateOptionsForCdbTransfer, both tagged with
            // the same container.
            if (useRBDOptionsForMechdb == false)
            {
                var simulationSolutionOutput =
                    SimulationSolutionOutputProviderHelper.CreateSimulationSolutionOutput(context,
                        solutionDataObjectContainer);
                simulationSolutionOutput.DownstreamContainer = downstreamContainer;
            }
            else
            {
                var rbdsimulationSolutionOutput =
                    SimulationSolutionOutputProviderHelper.CreateRBDSimulationSolutionOutput(context,
                        solutionDataObjectContainer);
                rbdsimulationSolutionOutput.DownstreamContainer = downstreamContainer;
            }

            // The DownstreamContainer tag is set after the create call returns, which is outside
            // that call's write lock.
            if (useStaticOptionsForCdb == true)
            {
                var staticUpdateOptionsForCdbTransfer =
                    SimulationSolutionOutputProviderHelper.CreateStaticOptionsForCdb(context,
                        solutionDataObjectContainer);
                staticUpdateOptionsForCdbTransfer.DownstreamContainer = downstreamContainer;
            }


            if (useModalOptionsForCdb == true)
            {
                var modalUpdateOptionsForCdbTransfer =
                    SimulationSolutionOutputProviderHelper.CreateModalOptionsForCdb(context,
                        solutionDataObjectContainer);
                modalUpdateOptionsForCdbTransfer.DownstreamContainer = downstreamContainer;
            }

            if (useRBDOptionsForMechdb == true)
            {
                var rbdUpdateOptionsForMechdbTransfer =
                    SimulationSolutionOutputProviderHelper.CreateRBDOptionsForMechdb(context,
                        solutionDataObjectContainer);
                rbdUpdateOptionsForMechdbTransfer.DownstreamContainer = downstreamContainer;
            }

        }

        /// <summary>
        /// Undoes CreateObjectsForDownstream for one link. Any output object tagged with the link
        /// is cleaned and deleted whatever the flags say, while each option object is deleted only
        /// when its flag is set. The flags should therefore match the ones used at creation. When
        /// all flags are false, nothing is touched.
        /// </summary>
        internal static void RemoveObjectsForDownstream(IFullContext context,
            DataObjectContainer solutionDataObjectContainer, bool useStaticOptionsForCdb, bool useModalOptionsForCdb,
            bool useRBDOptionsForMechdb, DataContainerReference downstreamContainer)
        {

            if (useStaticOptionsForCdb == false &&
                useModalOptionsForCdb == false &&
                useRBDOptionsForMechdb == false)
                return;


            var downstreamToSolutionObject =
                SimulationSolutionOutputProviderHelper.GetObjectsByDownstreamConsumer(solutionDataObjectContainer,
                    downstreamContainer);

            // Clean runs first, outside any lock, and the delete that follows takes the
            // container's write lock on its own.
            if (downstreamToSolutionObject.SimulationSolutionOutput != null)
            {
                SimulationSolutionOutputProviderHelper.ClearSimulationSolutionOutput(context, downstreamToSolutionObject.SimulationSolutionOutput);

                using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
                {
                    solutionDataObjectContainer.DeleteDataObject(downstreamToSolutionObject.SimulationSolutionOutput);
                }
            }

            if (downstreamToSolutionObject.RBDSimulationSolutionOutput != null)
            {
                SimulationSolutionOutputProviderHelper.ClearRBDSimulationSolutionOutput(context, downstreamToSolutionObject.RBDSimulationSolutionOutput);

                using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
                {
                    solutionDataObjectContainer.DeleteDataObject(downstreamToSolutionObject.RBDSimulationSolutionOutput);
                }
            }


            // Each option object is deleted under its own write lock, and only the slots that the
            // matching scan filled for this link are used.
            if (useStaticOptionsForCdb == true)
            {
                using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
                {
                    solutionDataObjectContainer.DeleteDataObject(downstreamToSolutionObject.StaticOptionsForCdb);
                }
            }

            if (useModalOptionsForCdb == true)
            {
                using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
                {
                    solutionDataObjectContainer.DeleteDataObject(downstreamToSolutionObject.ModalOptionsForCdb);
                }
            }

            if (useRBDOptionsForMechdb == true)
            {
                using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
                {
                    solutionDataObjectContainer.DeleteDataObject(downstreamToSolutionObject.RBDOptionsForMechdb);
                }
            }
        }

        /// <summary>
        /// Constructs the options object inside the container's write lock, because the constructor
        /// receives the container. The caller sets DownstreamContainer afterwards.
        /// </summary>
        internal static ModalUpdateOptionsForCdbTransfer CreateModalOptionsForCdb(IFullContext context,
           DataObjectContainer solutionDataObjectContainer)
        {
            ModalUpdateOptionsForCdbTransfer objModalUpdateOptionsForCdbTransfer;
            using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
            {
                objModalUpdateOptionsForCdbTransfer =
                    new ModalUpdateOptionsForCdbTransfer("ModalUpdateOptionsForCdbTransfer",
                        solutionDataObjectContainer);
            }

            return objModalUpdateOptionsForCdbTransfer;
        }

        /// <summary>
        /// Uses the same locked-construction pattern for the static options.
        /// </summary>
        internal static StaticUpdateOptionsForCdbTransfer CreateStaticOptionsForCdb(IFullContext context,
            DataObjectContainer solutionDataObjectContainer)
        {
            StaticUpdateOptionsForCdbTransfer objStaticUpdateOptionsForCdbTransfer;
            using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
            {
                objStaticUpdateOptionsForCdbTransfer = new StaticUpdateOptionsForCdbTransfer(
                    "StaticUpdateOptionsForCdbTransfer", solutionDataObjectContainer);
            }

            return objStaticUpdateOptionsForCdbTransfer;
        }

        /// <summary>
        /// Uses the same locked-construction pattern for the RBD options.
        /// </summary>
        internal static RBDUpdateOptionsForMechdbTransfer CreateRBDOptionsForMechdb(IFullContext context,
            DataObjectContainer solutionDataObjectContainer)
        {
            RBDUpdateOptionsForMechdbTransfer objRBDUpdateOptionsForMechdbTransfer;
            using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
            {
                objRBDUpdateOptionsForMechdbTransfer = new RBDUpdateOptionsForMechdbTransfer(
                    "RBDUpdateOptionsForMechdbTransfer", solutionDataObjectContainer);
            }

            return objRBDUpdateOptionsForMechdbTransfer;
        }

        /// <summary>
        /// Uses the same locked-construction pattern for the standard output object.
        /// </summary>
        internal static SimulationSolutionOutput CreateSimulationSolutionOutput(IFullContext context,
            DataObjectContainer solutionDataObjectContainer)
        {
            SimulationSolutionOutput objSimulationSolutionOutput;
            using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
            {
                objSimulationSolutionOutput = new SimulationSolutionOutput(
                    "SimulationSolutionOutput", solutionDataObjectContainer);
            }

            return objSimulationSolutionOutput;
        }
        /// <summary>
        /// Uses the same locked-construction pattern for the RBD output object.
        /// </summary>
        internal static RBDSimulationSolutionOutput CreateRBDSimulationSolutionOutput(IFullContext context,
   DataObjectContainer solutionDataObjectContainer)
        {
            RBDSimulationSolutionOutput objRBDSimulationSolutionOutput;
            using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
            {
                objRBDSimulationSolutionOutput = new RBDSimulationSolutionOutput(
                    "RBDSimulationSolutionOutput", solutionDataObjectContainer);
            }

            return objRBDSimulationSolutionOutput;
        }


        /// <summary>
        /// Uses the same pattern for the provider itself. The name passed to the constructor
        /// matches the type name that GetSimulationSolutionOutputProvider searches for.
        /// </summary>
        internal static SimulationSolutionOutputProvider CreateSimulationSolutionOutputProvider(IFullContext context,
            DataObjectContainer solutionDataObjectContainer)
        {
            SimulationSolutionOutputProvider objSimulationSolutionOutputProvider;
            using (context.ContainerWriteLock(solutionDataObjectContainer.ContainerReference))
            {
                objSimulationSolutionOutputProvider = new SimulationSolutionOutputProvider(
                    "SimulationSolutionOutputProvider", solutionDataObjectContainer);
            }

            return objSimulationSolutionOutputProvider;
        }


        /// <summary>
        /// All of these predicates compare with ==, which for strings is ordinal and
        /// case-sensitive, so "static" in lower case gives false and a null argument simply gives
        /// false.
        /// </summary>
        internal static bool IsStaticStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            return "Static" == analysisType && "Structural" == physicsType && "MELMEDEX" == solverType;
        }


        /// <summary>
        /// Uses the same analysis and physics strings as IsRigidBodyDynamics and differs only in
        /// the solver string.
        /// </summary>
        internal static bool IsTransientStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            return "Transient" == analysisType && "Structural" == physicsType && "MELMEDEX" == solverType;
        }

        internal static bool IsModalStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            return "Modal" == analysisType && "Structural" == physicsType && "MELMEDEX" == solverType;
        }

        /// <summary>
        /// Identical to the modal structural test except that the physics string must be
        /// MechanicalMultiphysics.
        /// </summary>
        internal static bool IsModalMultiphysicsMelmedex(string analysisType, string physicsType, string solverType)
        {
            return "Modal" == analysisType && "MechanicalMultiphysics" == physicsType && "MELMEDEX" == solverType;
        }

        internal static bool IsBucklingStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            return "Buckling" == analysisType && "Structural" == physicsType && "MELMEDEX" == solverType;
        }

        /// <summary>
        /// This is the only predicate that accepts the AUTODYN solver, and the writer sends its
        /// systems through the static option branch.
        /// </summary>
        internal static bool IsExplicitStructuralAutodyn(string analysisType, string physicsType, string solverType)
        {
            return "Explicit" == analysisType && "Structural" == physicsType && "AUTODYN" == solverType;
        }


        /// <summary>
        /// A true result sends the writer down its .mechdb branch.
        /// </summary>
        internal static bool IsRigidBodyDynamics(string analysisType, string physicsType, string solverType)
        {
            return "Transient" == analysisType && "Structural" == physicsType && "RBD" == solverType;
        }

        /// <summary>
        /// Predicts the files a write would produce, two per link: the transfer file and its .xml
        /// companion. It returns an empty list when the environment ID is -1, when the system type
        /// does not provide output, or when no provider is found. The connection count is not
        /// checked, but with no connections the list of links is empty anyway.
        /// </summary>
        internal static IEnumerable<string> ReturnFilesThatAreGoingToBeModified(IProtectedContext context,
            DataContainerReference solutionContainerReference)
        {
            List<string> fileNames = new List<string>();
            DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
            var setupEntity = dataSourceHelper.GetEntity(solutionContainerReference,
                dataSourceHelper.GetSimulationSetupEntityType(solutionContainerReference));
            // The EnvironmentId is read from this container's simulation setup entity, and a value
            // of -1 ends the method with an empty list.
            int envId = DataModelHelper.GetProperty<int>(context, setupEntity, "EnvironmentId");
            if (envId == -1)
                return fileNames;


            if (!SimulationSolutionOutputProviderHelper.IsSimulationSolutionOutputProvidingSystem(context, solutionContainerReference))
                return fileNames;

            var ssoProviderRef =
            SimulationSolutionOutputProviderHelper.GetSimulationSolutionOutputProvider(context, solutionContainerReference);
            if (ssoProviderRef == null)
                return fileNames;

            var outputProvider = context.Project.Bind<SimulationSolutionOutputProvider>(ssoProviderRef);
            IEnumerable<DownStreamToSolutionObjects> downstreamToSolutionObjectsList =
        FillDownstreamToSolutionObjectsList(outputProvider);


            foreach (var downstreamToSolutionObj in downstreamToSolutionObjectsList)
            {
                // Here any link that has RBD options counts as .mechdb, even if it also holds
                // static or modal options, while the writer and ReturnFilesThatAreGoingToBeDeleted
                // treat such a link as .cdb. Example: a link with static and RBD options gives
                // Setup.mechdb here but Setup.cdb in those two methods.
                if (downstreamToSolutionObj.RBDOptionsForMechdb != null)
                {
                    var path = SimulationSolutionOutputProviderHelper.GetMechdbFilePathCalculated(context,
                   solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);
                    fileNames.Add(path);
                    var pathXML = path + ".xml";
                    fileNames.Add(pathXML);
                }
                else
                {
                    var path = SimulationSolutionOutputProviderHelper.GetCdbFilePathCalculated(context,
                        solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);

                    fileNames.Add(path);
                    var pathXml = path + ".xml";
                    fileNames.Add(pathXml);
                }

            }
            return fileNames;
        }

        /// <summary>
        /// Lists the transfer file and .xml paths for every link, using the .mechdb name for links
        /// that are updated as RBD and the .cdb name otherwise. There is no environment-id check here.
        /// </summary>
        public static IEnumerable<string> ReturnFilesThatAreGoingToBeDeleted(IProtectedContext context, DataContainerReference solutionContainerReference)
        {
            List<string> fileNames = new List<string>();

            if (!SimulationSolutionOutputProviderHelper.IsSimulationSolutionOutputProvidingSystem(context, solutionContainerReference))
                return fileNames;

            var ssoProviderRef =
            SimulationSolutionOutputProviderHelper.GetSimulationSolutionOutputProvider(context, solutionContainerReference);
            if (ssoProviderRef == null)
                return fileNames;

            var outputProvider = context.Project.Bind<SimulationSolutionOutputProvider>(ssoProviderRef);
            IEnumerable<DownStreamToSolutionObjects> downstreamToSolutionObjectsList =
        SimulationSolutionOutputProviderHelper.FillDownstreamToSolutionObjectsList(outputProvider);


            foreach (var downstreamToSolutionObj in downstreamToSolutionObjectsList)
            {

                // Uses the same order as the writer's second loop: .mechdb only when modal and
                // static options are both absent and RBD options are present. A link with no
                // options at all falls through to .cdb.
                var isRBDLink = downstreamToSolutionObj.ModalOptionsForCdb == null &&
                    downstreamToSolutionObj.StaticOptionsForCdb == null &&
                    downstreamToSolutionObj.RBDOptionsForMechdb != null;
                var path = isRBDLink
                    ? SimulationSolutionOutputProviderHelper.GetMechdbFilePathCalculated(context,
                        solutionContainerReference, downstreamToSolutionObj.DownstreamContainer)
                    : SimulationSolutionOutputProviderHelper.GetCdbFilePathCalculated(context,
                        solutionContainerReference, downstreamToSolutionObj.DownstreamContainer);
                // Example: a container named Setup that has only RBD options yields
                // dir/Setup.mechdb and dir/Setup.mechdb.xml.
                fileNames.Add(path);
                var pathXml = path + ".xml";
                fileNames.Add(pathXml);


            }
            return fileNames;
        }
        #endregion

    }

}
