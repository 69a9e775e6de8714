/*
 * Builds or reuses a result-file data object that describes a solution transfer for one data type.
 * It reads renumbering information from the matching mechanical model, finds the result file by
 * name or creates it, then registers the solution files and writes the transfer file, renumbering
 * data, auxiliary files and node-merge flag onto it.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
    internal class SimulationSolutionCreator : DataTransferCreator
    {
        /// <summary>
        /// Copied onto the result file's HasNodeMerge property; stays false unless set before
        /// CreateData runs.
        /// </summary>
        internal bool HasNodeMerge = false;
        public override Melmedex.Core.DataModel.DataReference CreateData(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string transferDataType)
        {
            DataObjectContainer doc = null;
            // The lock covers only the lookup; doc is used later as the parent if a new result
            // file must be created.
            using (context.ContainerReadLock(container))
            {
                doc = (DataObjectContainer)context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey);
            }

            // --- Retrieve RenumberingInformation from MechanicalModel
            Dictionary<string, List<DataReference>> renumberingInformation = null;
            DataSourceHelper dataHelper = new DataSourceHelper(context);
            DataReference correspondingMechanicalReference = dataHelper.GetEntity(container, "MechanicalModel");
            // With no mechanical model, the renumbering information stays null and is stored as
            // null below.
            if (correspondingMechanicalReference != null)
            {
                renumberingInformation = DataModelHelper.GetProperty<Dictionary<string, List<DataReference>>>(context, correspondingMechanicalReference, "AcpRenumberingInformation");
            }
            IEnumerable<DataReference> fileReferences = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationResultFile");

            // For example, a transferDataType of "Temperature" gives "ResultFile_Temperature".
            string currentResultFileName = "ResultFile_" + transferDataType;

            DataReference rf = null;
            // The loop does not stop at a match, so if several files share the name, the last one
            // enumerated is used.
            foreach (DataReference fileReference in fileReferences)
            {
                if (fileReference.Name == currentResultFileName)
                {
                    rf = fileReference;
                }
            }

            ResultFileObj resultFileObj;
            // Creation happens only when no file matched, so repeated calls for the same type
            // reuse one object.
            if (rf == null)
            {
                resultFileObj = SimDataModelHelper.CreateDataObject<ResultFileObj>(context, currentResultFileName, doc);
                rf = resultFileObj.GetDataReference();
            }

            // --- Query for the data type corresponding to Melmedex Results
            Melmedex.Core.DataModel.DataReference dataType = Melmedex.Core.FileManagement.Queries.GetFileTypeQuery.InvokeAndWait(context, "MelmedexResultFileType");

            DataTransferSolutionFiles dt = new DataTransferSolutionFiles(context, dataType, container, transferDataType);

            // Files are gathered before registration; the results and auxiliary references written
            // below come from dt.
            dt.GetDefaultRequiredFiles();
            dt.RegisterFileReferences();

            DataModelHelper.SetProperty<DataReference>(context, rf, "TransferFile", dt.ResultsFileReference);
            DataModelHelper.SetProperty<Dictionary<string, List<DataReference>>>(context, rf, "AcpRenumberingInformation", renumberingInformation);
            DataModelHelper.SetProperty<DataReferenceSet>(context, rf, "AuxiliaryFiles", dt.AuxiliaryFileReferences);
            DataModelHelper.SetProperty<bool>(context, rf, "HasNodeMerge", HasNodeMerge);
            return rf;
        }
    }
}
