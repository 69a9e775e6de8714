/*
 * Writes, registers and lists the model-output files that a result container passes to a linked
 * downstream model. At setup, a provider, an output object, import options, and either static or
 * modal cdb options are created in the result container, chosen by analysis, physics and solver
 * type. After a solve, WriteExternalModelOutput has the remote mechanical application write
 * "<systemId>.cdb" into the system's addin directory. It then writes an import-settings XML beside
 * that file, registers both files on the output object, and sets that object as the provider's
 * transfer object. Two list methods report the paths a write or a delete will touch, built from
 * the same directory and system id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

using Melviren.Simulation.RemoteItf;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using StringConstants = Melmedex.Simulation.Core.DataModel.StringConstants;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Holds no state; each member works only through the context and the container reference or
    /// container passed in.
    /// </summary>
    internal class ExternalModelOutputProviderHelper
    {
        /// <summary>
        /// Runs after a solve. It returns without writing anything unless the container's system
        /// type provides external model output and its provider has at least one data connection.
        /// The string returned by the remote WriteCdb call is stored as the import options' length
        /// unit.
        /// </summary>
        internal static void WriteExternalModelOutput(IFullContext context, SimulationConnection connectionObject, int envId, DataContainerReference resultContainerReference)
        {
            if (!IsExternalModelOutputProvidingSystem(context, resultContainerReference))
                return;
            if (!HasResultToModelLinkConnection(context, resultContainerReference))
                return;

            // The cdb path is computed from the project rather than stored. For system id SYS it
            // is "<addin dir>\SYS.cdb", and that same path goes to the remote writer and to the
            // XML step.
            string outputFilePath;
            outputFilePath = GetCdbFilePathCalculated(context, resultContainerReference);

            // Either getter returns null when its options object is absent or cannot be bound, and
            // that skips the matching write below.
            StaticOptionsForCdb staticOptions = GetStaticOptionsForCdb(context, resultContainerReference);
            ModalOptionsForCdb modalOptions = GetModalOptionsForCdb(context, resultContainerReference);
            string unitSystem = "";

            // The static and modal options are checked independently. If both objects existed,
            // both writes would target the same path, and the unit system from the modal call,
            // which runs last, would be kept.
            if (staticOptions != null)
            {
                StaticCdbOptions options = new StaticCdbOptions();
                
                options.EntityType = "MelmedexMeshAsCDB";
                options.ScaleFactor = staticOptions.ScaleFactor;
                options.Time = staticOptions.Time;
                options.UnitSystem = string.Empty;
                options.OutputFileName = outputFilePath;

                unitSystem = connectionObject.MechanicalApplicationApi.WriteCdb(envId, options);
            }
            // Setup creates modal options only for modal and buckling analyses, so this branch and
            // the static one are not both reached for containers built by
            // CreateDataObjectsForExternalModelOutputProvider.
            if (modalOptions != null)
            {
                ModalCdbOptions options = new ModalCdbOptions();
                
                options.EntityType = "MelmedexMeshAsCDB";
                options.ScaleFactor = modalOptions.ScaleFactor;
                options.mode = modalOptions.Mode;
                options.UnitSystem = string.Empty;
                options.OutputFileName = outputFilePath;

                unitSystem = connectionObject.MechanicalApplicationApi.WriteCdb(envId, options);
            }
            {
                // This step runs even when neither options object exists, and then unitSystem
                // keeps its initial value. The import options object is used without a null check,
                // so it must already be in the container. The output is cleaned before
                // WriteFormatOptions writes the XML and re-registers the files on it.
                var simulationImportOptionsForResult = GetSimulationImportOptionsForResult(context, resultContainerReference);
                simulationImportOptionsForResult.LengthUnit = unitSystem;
                ClearExternalModelOutput(context, resultContainerReference);
                WriteFormatOptions(context, resultContainerReference, outputFilePath);
            }
        }


        /// <summary>
        /// Example: a dir "&lt;addin&gt;\MECH" and system id SYS give "&lt;addin&gt;\MECH\SYS.cdb".
        /// ReturnFilesThatAreGoingToBeModified and ReturnFilesThatAreGoingToBeDeleted build the
        /// same path inline.
        /// </summary>
        private static string GetCdbFilePathCalculated(IQueryContext context, DataContainerReference resultContainerReference)
        {
           string systemId = GetSystemId(context, resultContainerReference);
           string dirNameForOutput = GetDirNameForOutput(context, resultContainerReference);
           string cdbfilePath = Path.Combine(dirNameForOutput, systemId + ".cdb");
           return cdbfilePath;
        }

        /// <summary>
        /// ChangeExtension replaces only the last extension, so "SYS.cdb" becomes "SYS.xml", not
        /// "SYS.cdb.xml".
        /// </summary>
        private static string GetOutputXmlFilePath(string cdbFilePath)
        {
            var outputXmlFilePath = Path.ChangeExtension(cdbFilePath, "xml");
            return outputXmlFilePath;
        }

        internal static bool IsExternalModelOutputProvidingSystem(IQueryContext context, DataContainerReference resultContainerReference)
        {
            // Whether a system type provides external model output is decided by Addin, not here.
            SystemTypeObject systemType = Addin.GetSystemType(context, resultContainerReference);
            if (Addin.IsExternalModelOutputProvidingSystem(systemType))
                return true;
            return false;
        }


        /// <summary>
        /// Returns false in three cases: no provider reference in the container, a provider that
        /// fails to bind, or a provider with zero data connections.
        /// </summary>
        internal static bool HasResultToModelLinkConnection(IQueryContext context, DataContainerReference resultContainerReference)
        {
            DataReference externalModelOutputProviderReference = Addin.GetDataReferenceFromContainerByType("ExternalModelOutputProvider", context, resultContainerReference);
            if (externalModelOutputProviderReference == null)
                return false;

            ExternalModelOutputProvider externalModelOutputProvider = context.Project.Bind<ExternalModelOutputProvider>(externalModelOutputProviderReference);
            if (externalModelOutputProvider == null)
                return false;

            if (externalModelOutputProvider.DataConnections.Count <= 0)
                return false;

            return true;
        }


        /// <summary>
        /// this method will reset only the ExternalModelOutput. This does not perform a clean of the ExternalModelOutputProvider.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="resultContainerReference"></param>
        internal static void ClearExternalModelOutput(IFullContext context, DataContainerReference resultContainerReference)
        {
            // Only the first ExternalModelOutput found is cleaned. When the container has none,
            // nothing happens.
            DataReference externalModelOutputReference = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, resultContainerReference, "ExternalModelOutput"));
            if (externalModelOutputReference != null)
            {
                ICleanable cleanable = context.Project.Bind<ICleanable>(externalModelOutputReference);
                cleanable.Clean();
            }
        }

        /// <summary>
        /// Every IResettable data object in the container is reset except the provider. The
        /// provider and its data connections are kept, while output and option objects that
        /// implement IResettable are reset.
        /// </summary>
        internal static void ResetExternalModelOutputReleatedData(IFullContext context, DataContainerReference resultContainerReference)
        {
            var container = (DataObjectContainer)context.Project.GetContainerObject(resultContainerReference, StringConstants.SimulationStringConstants.szMagicKey);

            var dataObjects = container.GetAllDataObjects();
            IResettable resettable;
            foreach (var dataObject in dataObjects)
            {
                if (dataObject is ExternalModelOutputProvider)
                    continue;

                resettable = dataObject as IResettable;
                if (resettable == null)
                    continue;

                // A separate write lock is taken around each Reset. Objects that do not implement
                // IResettable are skipped without taking a lock.
                using (context.ContainerWriteLock(resultContainerReference))
                {
                    resettable.Reset();
                }
            }
        }


        /// <summary>
        /// writes an xml file that contains ipi settings.
        /// </summary>
        internal static void WriteFormatOptions(IFullContext context, DataContainerReference resultContainerReference, string cdbFilePath)
        {
            // this method will write an xml next to the cdb file to guide ipi ImportOptions.
            XmlDocument mydoc = new XmlDocument();
            // Creating a Declaration using CreateProcessingInstruction. 
            XmlProcessingInstruction piDeclaration = mydoc.CreateProcessingInstruction("xml", "version=\"1.0\"");

            // Adding the newly created Declaration. 
            mydoc.AppendChild(piDeclaration);

            // For ".\SYS.cdb" this is ".\SYS.xml", the file that is saved and registered as the
            // transfer file below.
            string outputXmlFilePath = GetOutputXmlFilePath(cdbFilePath);

            // Only the file name goes into the XML, so the XML names the cdb without its
            // directory. Both files sit in the same folder.
            var cdbFileName = Path.GetFileName(cdbFilePath);
            SimulationImportOptionsForResult options = GetSimulationImportOptionsForResult(context, resultContainerReference);


            // The file-data writer wraps the property writer, which carries the import options,
            // and the model-data writer gets the list. WriteData receives the root element and the
            // context.
            var writers = new List<IWrite>();
            ExternalModelFileDataPropertyWriter externalModelFileDataPropertyWriter = new ExternalModelFileDataPropertyWriter(options);

            ExternalModelFileDataWriter externalModelFileDataWriter = new ExternalModelFileDataWriter(cdbFileName, externalModelFileDataPropertyWriter);
            writers.Add(externalModelFileDataWriter);

            var modelDataWriter = new ExternalModelDataWriter(writers);

            // The declaration is appended before the root element so that it comes first in the
            // saved file.
            XmlElement xmlElement = mydoc.CreateElement("ExternalModelData");
            mydoc.AppendChild(xmlElement);

            var writeDataArgs = new WriteDataArgs(xmlElement, context);

            modelDataWriter.WriteData(writeDataArgs);

            // XmlDocument.Save overwrites any existing file at this path. Registration happens
            // only after the save returns.
            mydoc.Save(outputXmlFilePath);

            UpdateExternalModelOutput(context, outputXmlFilePath, cdbFilePath, resultContainerReference);
        }


        /// <summary>
        /// Records both files on the output object and then links that object to the provider. The
        /// output object is created first if the container has none.
        /// </summary>
        internal static void UpdateExternalModelOutput(IFullContext context, string outputFilePath, string cdbFilePath, DataContainerReference resultContainerReference)
        {
            // it just updated the external model output.
            DataReference externalModelOutputRef = GetExternalModelOutput(context, resultContainerReference);
            // The XML is registered with a file type looked up by name, while the cdb's type is
            // detected from its own path.
            DataReference fileTypeReference = GetOutputFileTypeReference(context);
            DataReference outputFileRef = RegisterFileCommand.InvokeAndWait(context, outputFilePath, null, fileTypeReference);

            DataModelHelper.SetProperty(context, externalModelOutputRef, "TransferFile", outputFileRef);

            var inputFilesList = new List<DataReference>();
            // The cdb existence check runs after the XML has already been set as TransferFile. If
            // the check fails, InputFiles and the provider link are left untouched.
            if (!File.Exists(cdbFilePath))
                throw new UserReadableFailureException(Message.Format("One or more imported files do not exist"));

            DataReference cdbfileTypeRef = GetFileTypeOfFileQuery.InvokeAndWait(context, cdbFilePath);
            DataReference cdbfileRef = RegisterFileCommand.InvokeAndWait(context, cdbFilePath, null, cdbfileTypeRef);
            inputFilesList.Add(cdbfileRef);

            // InputFiles is replaced with a one-element list that holds only the cdb reference.
            DataModelHelper.SetProperty(context, externalModelOutputRef, "InputFiles", inputFilesList);

            // This sets the same provider-to-output link that
            // CreateDataObjectsForExternalModelOutputProvider sets at setup. It is reapplied here
            // in case the output object was just created by GetExternalModelOutput.
            DataReference extrenalModelOutputProviderRef = Addin.GetDataReferenceFromContainerByType("ExternalModelOutputProvider", context, resultContainerReference);
            DataModelHelper.SetProperty(context, extrenalModelOutputProviderRef, "TransferDataObject", externalModelOutputRef);
        }

        internal static string GetDirNameForOutput(IQueryContext context, DataContainerReference resultContainerReference)
        {
            // The directory is the active addin directory for this system under the "MECH" key, so
            // the cdb and XML paths all depend on this lookup.
            string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, resultContainerReference);
            string dirNameForOutput = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
            return dirNameForOutput;
        }

        internal static string GetSystemId(IQueryContext context, DataContainerReference containerReference)
        {
            string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, containerReference);
            return systemId;
        }

        internal static SimulationImportOptionsForResult GetSimulationImportOptionsForResult(IQueryContext context, DataContainerReference resultContainerReference)
        {
            // Takes the first matching reference and returns null when there is none or when
            // TryBind cannot bind it. WriteExternalModelOutput dereferences the result without a
            // check.
            DataReference simImportOptionsForResultRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, resultContainerReference, "SimulationImportOptionsForResult"));
            if (simImportOptionsForResultRef == null)
                return null;
            return context.Project.TryBind<SimulationImportOptionsForResult>(simImportOptionsForResultRef);
        }

        internal static StaticOptionsForCdb GetStaticOptionsForCdb(IQueryContext context, DataContainerReference resultContainerReference)
        {
            // A null result means the static cdb write is skipped in WriteExternalModelOutput.
            DataReference staticOptionsForCdbRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, resultContainerReference, "StaticOptionsForCdb"));
            if (staticOptionsForCdbRef == null)
                return null;

            return context.Project.TryBind<StaticOptionsForCdb>(staticOptionsForCdbRef);
        }

        internal static ModalOptionsForCdb GetModalOptionsForCdb(IQueryContext context, DataContainerReference resultContainerReference)
        {
            // A null result means the modal cdb write is skipped in WriteExternalModelOutput.
            DataReference modalOptionsForCdbRef = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, resultContainerReference, "ModalOptionsForCdb"));
            if (modalOptionsForCdbRef == null)
                return null;

            return context.Project.TryBind<ModalOptionsForCdb>(modalOptionsForCdbRef);
        }

        internal static DataReference GetExternalModelOutput(IFullContext context, DataContainerReference resultContainerReference)
        {
            // The output object is created on demand: if the container has none, a new one is
            // built under a container write lock and its reference is returned.
            DataReference externalModelOutput = Addin.GetDataReferenceFromContainerByType("ExternalModelOutput", context, resultContainerReference);
            if (externalModelOutput == null)
            {
                using (context.ContainerWriteLock(resultContainerReference))
                {
                    var container = (DataObjectContainer)context.Project.GetContainerObject(resultContainerReference, StringConstants.SimulationStringConstants.szMagicKey);
                    var newExternalModelOutput = new ExternalModelOutput("ExternalModelOutput", container);
                    externalModelOutput = newExternalModelOutput.GetDataReference();
                }
            }
            return externalModelOutput;
        }

        internal static DataReference GetExternalModelOutputProvider(IFullContext context, DataContainerReference resultContainerReference)
        {
            // Unlike GetExternalModelOutput, this never creates the object and returns null when
            // the container has no provider.
            DataReference externalModelOutputProvider = Addin.GetDataReferenceFromContainerByType("ExternalModelOutputProvider", context, resultContainerReference);
            return externalModelOutputProvider;
        }

        internal static DataReference GetOutputFileTypeReference(IQueryContext context)
        {
            // The file type is found by its exact display name, so this string must match the
            // registered type name.
            DataReference fileTypeReference = GetFileTypeQuery.InvokeAndWait(context, "External Model output File Type");
            return fileTypeReference;
        }

        /// <summary>
        /// Only the five MELMEDEX analysis/physics combinations below get the provider, output and
        /// option objects. Any other combination returns without creating anything.
        /// </summary>
        internal static void CreateDataObjectsForExternalModelOutputProvider(IFullContext context, DataObjectContainer resultDataObjectContainer,
                                                                            string analysisType, string physicsType, string solverType)
        {

            // The analysis types differ across these checks, so at most one flag is true. Static
            // options and modal options are therefore never both created for one container.
            bool isStaticStructuralMelmedex = IsStaticStructuralMelmedex(analysisType, physicsType, solverType);
            bool isTransientStructuralMelmedex = IsTransientStructuralMelmedex(analysisType, physicsType, solverType);
            bool isModalStructuralMelmedex = IsModalStructuralMelmedex(analysisType, physicsType, solverType);
            bool isModalMultiphysicsMelmedex = IsModalMultiphysicsMelmedex(analysisType, physicsType, solverType);
            bool isBucklingStructuralMelmedex = IsBucklingStructuralMelmedex(analysisType, physicsType, solverType);

            if (!isStaticStructuralMelmedex && !isTransientStructuralMelmedex && !isModalMultiphysicsMelmedex
                && !isModalStructuralMelmedex && !isBucklingStructuralMelmedex)
                return;

            // The provider and output are each created under their own lock. The link between them
            // is then set outside both locks.
            var externalModelOutputProvider = CreateExternalModelOutputProvider(context, resultDataObjectContainer);
            var externalModelOutput = CreateExternalModelOutput(context, resultDataObjectContainer);
            externalModelOutputProvider.TransferDataObject = externalModelOutput.GetDataReference();


            var simulationImportOptionsForResult = CreateSimulationImportOptionsForResult(context, resultDataObjectContainer);
            // The Trace calls only write display text to trace listeners; the returned objects are
            // not otherwise used here.
            Trace.WriteLine(simulationImportOptionsForResult.DisplayText);

            // Static and transient structural analyses share the static cdb options, which carry a
            // time and a scale factor.
            if (isStaticStructuralMelmedex || isTransientStructuralMelmedex)
            {
                var staticOptions = CreateStaticOptionsForCdb(context, resultDataObjectContainer);
                Trace.WriteLine(staticOptions.DisplayText);
            }

            // Modal, multiphysics modal and buckling analyses share the modal cdb options, which
            // carry a mode number and a scale factor.
            if (isModalStructuralMelmedex || isModalMultiphysicsMelmedex || isBucklingStructuralMelmedex)
            {
                var modalOptions = CreateModalOptionsForCdb(context, resultDataObjectContainer);
                Trace.WriteLine(modalOptions.DisplayText);
            }
        }

        /// <summary>
        /// Each Create method constructs one object under a write lock on the container and returns
        /// it. Calling one twice builds a second object, while the getters above read only the
        /// first reference found.
        /// </summary>
        internal static ModalOptionsForCdb CreateModalOptionsForCdb(IFullContext context, DataObjectContainer resultDataObjectContainer)
        {
            ModalOptionsForCdb newObject;
            using (context.ContainerWriteLock(resultDataObjectContainer.ContainerReference))
            {
                newObject = new ModalOptionsForCdb("ModalOptionsForCdb", resultDataObjectContainer);
            }
            return newObject;
        }

        internal static StaticOptionsForCdb CreateStaticOptionsForCdb(IFullContext context, DataObjectContainer resultDataObjectContainer)
        {
            StaticOptionsForCdb newObject;
            using (context.ContainerWriteLock(resultDataObjectContainer.ContainerReference))
            {
                newObject = new StaticOptionsForCdb("StaticOptionsForCdb", resultDataObjectContainer);
            }
            return newObject;
        }

        internal static SimulationImportOptionsForResult CreateSimulationImportOptionsForResult(IFullContext context, DataObjectContainer resultDataObjectContainer)
        {
            SimulationImportOptionsForResult newObject;
            using (context.ContainerWriteLock(resultDataObjectContainer.ContainerReference))
            {
                newObject = new SimulationImportOptionsForResult("SimulationImportOptionsForResult", resultDataObjectContainer);
            }
            return newObject;
        }

        internal static ExternalModelOutput CreateExternalModelOutput(IFullContext context, DataObjectContainer resultDataObjectContainer)
        {
            ExternalModelOutput newObject;
            using (context.ContainerWriteLock(resultDataObjectContainer.ContainerReference))
            {
                newObject = new ExternalModelOutput("ExternalModelOutput", resultDataObjectContainer);
            }
            return newObject;
        }

        internal static ExternalModelOutputProvider CreateExternalModelOutputProvider(IFullContext context, DataObjectContainer resultDataObjectContainer)
        {
            ExternalModelOutputProvider newObject;
            using (context.ContainerWriteLock(resultDataObjectContainer.ContainerReference))
            {
                // The object initializer sets SignalModifiedDuringAcquire before the lock is
                // released.
                newObject = new ExternalModelOutputProvider("ExternalModelOutputProvider", resultDataObjectContainer)
                {
                    SignalModifiedDuringAcquire = true
                };
            }
            return newObject;
        }

        internal static bool IsStaticStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            // The comparisons are exact and case-sensitive. The solver name must be the upper-case
            // "MELMEDEX".
            return (("Static" == analysisType) && ("Structural" == physicsType) && ("MELMEDEX" == solverType));
        }

        internal static bool IsTransientStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            // The same exact, case-sensitive matching applies, so "transient" or "Melmedex" gives
            // false.
            return (("Transient" == analysisType) && ("Structural" == physicsType) && ("MELMEDEX" == solverType));
        }

        internal static bool IsModalStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            return (("Modal" == analysisType) && ("Structural" == physicsType) && ("MELMEDEX" == solverType));
        }

        internal static bool IsModalMultiphysicsMelmedex(string analysisType, string physicsType, string solverType)
        {
            // This is the only accepted combination whose physics type is "MechanicalMultiphysics"
            // rather than "Structural".
            return (("Modal" == analysisType) && ("MechanicalMultiphysics" == physicsType) && ("MELMEDEX" == solverType));
        }

        internal static bool IsBucklingStructuralMelmedex(string analysisType, string physicsType, string solverType)
        {
            // Buckling gets modal cdb options, not static ones, in
            // CreateDataObjectsForExternalModelOutputProvider.
            return (("Buckling" == analysisType) && ("Structural" == physicsType) && ("MELMEDEX" == solverType));
        }

        /// <summary>
        /// Return the files that are going to be modified/updated.
        /// </summary>
        internal static IEnumerable<string> ReturnFilesThatAreGoingToBeModified(IProtectedContext context, DataContainerReference resultContainerReference)
        {
            var dataSourceHelper = new DataSourceHelper(context);
            // Looks up the simulation setup entity of the container's setup entity type and reads
            // its EnvironmentId.
            DataReference simulationSetup = dataSourceHelper.GetEntity(resultContainerReference, dataSourceHelper.GetSimulationSetupEntityType(resultContainerReference));

            var environmentId = DataModelHelper.GetProperty<int>(context, simulationSetup, "EnvironmentId");
            // An EnvironmentId of -1 gives an empty list before the system type is checked.
            if (environmentId == -1)
                return new List<string>();

            if (!IsExternalModelOutputProvidingSystem(context, resultContainerReference))
                return new List<string>();

            var returnFiles = new List<string>();

            string systemId = GetSystemId(context, resultContainerReference);
            string dirNameForOutput = GetDirNameForOutput(context, resultContainerReference);
         
            // For system id SYS the list is "SYS.cdb", "SYS.cdb.xml" and "SYS.xml", in that order.
            // "SYS.xml" is the path WriteFormatOptions saves to.
            string outputFilePath = Path.Combine(dirNameForOutput, systemId + ".cdb");
            string outputXmlFilePath = Path.Combine(dirNameForOutput, systemId + ".cdb.xml");

            returnFiles.Add(outputFilePath);
            returnFiles.Add(outputXmlFilePath);

            string vresultSummaryFilePath = Path.Combine(dirNameForOutput, systemId + ".xml");
            returnFiles.Add(vresultSummaryFilePath);

            return returnFiles;
        }


        /// <summary>
        /// Return the files that are going to be deleted.
        /// </summary>
        public static IEnumerable<string> ReturnFilesThatAreGoingToBeDeleted(IProtectedContext context, DataContainerReference resultContainerReference)
        {
            // Unlike the modified-files list, this has no EnvironmentId check; only the system
            // type decides whether the list is empty.
            if (!IsExternalModelOutputProvidingSystem(context, resultContainerReference))
                return new List<string>();

            string systemId = GetSystemId(context, resultContainerReference);
            string dirNameForOutput = GetDirNameForOutput(context, resultContainerReference);
         
            string outputFilePath = Path.Combine(dirNameForOutput, systemId + ".cdb");
            // The cdb, "<systemId>.cdb.xml" and the XML written beside the cdb ("<systemId>.xml")
            // are listed here.
            string outputXmlFilePath = Path.Combine(dirNameForOutput, systemId + ".cdb.xml");

            return new List<string> { outputFilePath, outputXmlFilePath, GetOutputXmlFilePath(outputFilePath) };
        }
    }

}
