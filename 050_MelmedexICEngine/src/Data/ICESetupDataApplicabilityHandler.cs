/*
 * GetApplicableMembers returns the names of the ICESetupData members to show for one entity. It
 * goes from the entity's container to its system and reads ICSimulationType and ICSolver from the
 * first ICEData in the system's ICE container. For the Forte solver it returns two fixed names at
 * once. Otherwise it reads the state of the first component in the system's Mesh container, adds
 * keygrid and solver-editor names according to that state, and always ends with the four journal
 * names.
 */
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands.Standard;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Views;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.ObjectModel;
using Melmedex.Core;

namespace Melmedex.ICEngine.Data
{
    public class ICESetupDataApplicabilityHandler
    {
        /// <summary>
        /// obj must be a DataReference to the entity, and data holds the entity's current member
        /// values by name; SelectedCrankAngles, CAMeshStatus and ICKeyGridOption must be present
        /// for motored and combustion runs.
        /// </summary>
        public static string[] GetApplicableMembers
        (Melmedex.Core.DataSpecs.TypeSpec typeSpec,
        object obj,
        Dictionary<string, object> data,
        IQueryContext context)
        {
            string[] listProps1 = new string[2] { "CrankAngleSelector", "ICResetMeshOnFailure" };
            string[] listProps2 = new string[1] { "SolverSettingEditor"};
            string[] listPros3 = new string[1] { "ICKeyGridOption"};
            string[] journalProps = { "UserBCProfileFile", "UserSettingsFilePath", "PreIterationJournal", "PostIterationJournal" };
            string[] forteOnlyProps = { "SolverSettingEditor", "PreIterationJournalForte"};
            List<string> lstProps = new List<string>();

            // Finds the system through the container of obj, the ICESetupData entity.
            DataContainerReference containerReference = ((Melmedex.Core.DataModel.DataReference)obj).Container;
            Melmedex.Core.DataModel.DataReference systemReference = Addin.GetSystemReferenceFromContainerReference(context,containerReference);
            //get ICDataContainer
            DataContainerReference iceContainer = GetContainerForSystemComponentQuery.InvokeAndWait(systemReference, "ICE");
            DataContainerReference meshContainer = null;
            DataReference iceToolData;
            // The read lock is held only while the data references are listed; indexing [0] throws
            // if the ICE container has no ICEData.
            using (context.ContainerReadLock(iceContainer))
            {
                iceToolData = context.Project.GetDataReferencesByType(iceContainer, "ICEData")[0];
            }
            enumICSimulationType simType = (enumICSimulationType)GetEntityPropertyQuery.InvokeAndWait(iceToolData, "ICSimulationType");
            ICESolverType solvertype = (ICESolverType)GetEntityPropertyQuery.InvokeAndWait(iceToolData, "ICSolver");
            // The Forte branch skips the mesh lookup and the journal names and returns only
            // SolverSettingEditor and PreIterationJournalForte.
            if (solvertype == ICESolverType.eForte)
            {
                lstProps.AddRange(forteOnlyProps);
                return lstProps.ToArray();
            }

            meshContainer = GetContainerForSystemComponentQuery.InvokeAndWait(systemReference, "Mesh");
            ReadOnlyCollection<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(CurrentContext.AsCommandContext, meshContainer, false);
            // Only the first mesh component's state is checked; an empty component list throws
            // here.
            State meshstate = GetSystemComponentStateQuery.InvokeAndWait(CurrentContext.AsCommandContext, components[0]).State;

            if (simType == enumICSimulationType.eICSimulationMotored || simType == enumICSimulationType.eICSimulationCombustion)
            {
                if (meshstate == State.NotUpToDate || meshstate == State.OutOfDate ||
                meshstate == State.RolledBack)
                {
                    lstProps.AddRange(listPros3);
                }
            }
            if (simType == enumICSimulationType.eICSimulationMotored || simType == enumICSimulationType.eICSimulationCombustion)
            {      
            List<double> selectedCAs = (List<double>)data["SelectedCrankAngles"];
            Dictionary<double, string> CAMeshStatus = (Dictionary<double, string>)data["CAMeshStatus"];
            // Example: with the keygrid option Yes, an up-to-date mesh, selected angles 10 and 20,
            // and CAMeshStatus mapping 20 to "Mesh Generated", the loop finds 20, adds
            // CrankAngleSelector and ICResetMeshOnFailure once, and breaks.
            if (((enumYN)data["ICKeyGridOption"]) == enumYN.eICYes)
            {
                if (meshstate == State.NotUpToDate || meshstate == State.OutOfDate ||
                    meshstate == State.RolledBack)
                {
                    lstProps.AddRange(listProps1);
                }
                else
                {
                    for (int i = 0; i < selectedCAs.Count; i++)
                    {
                        if (CAMeshStatus.ContainsKey(selectedCAs[i]))
                        {
                            if (CAMeshStatus[selectedCAs[i]] == "Mesh Generated")
                            {
                                lstProps.AddRange(listProps1);
                                break;
                            }

                        }
                    }
                }
            }
            }
            // The solver editor is listed only for NotUpToDate, not for OutOfDate or RolledBack.
            if (meshstate == State.NotUpToDate)
            {
                lstProps.AddRange(listProps2);
            }
            lstProps.AddRange(journalProps);
            return lstProps.ToArray();
        }
    }
}
