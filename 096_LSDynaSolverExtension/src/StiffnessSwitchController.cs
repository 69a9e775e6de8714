/*
 * Works out which way a stiffness switch load changes its body by tracing earlier switches through
 * the chain of linked analyses. SetBodyStiffness takes the first body in the load's selection and
 * requires a DeformableSwitch on that body in the linked LSDYNA@LSDYNA analysis. It then asks
 * GetPreviousStiffness for the body's last known state and writes the opposite pair into the
 * Previous and Current Stiffness properties. LoadContains is the shared test for whether a switch
 * load's selection includes the body. Suppressed loads and loads carrying a Deleted attribute are
 * ignored in both lookups.
 */
using System;
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Math;
using Melmedex.ACTLSDYNA.Interfaces;
using Melmedex.ACT.Mechanical;
using Microsoft.Scripting.Utils;
using System.Windows.Forms;
using System.Linq;
using Melmedex = Melmedex.SolverManager.ServerLib;
using ACT = Melmedex.ACT.Core;

namespace LSDynaSolverExtension
{
    public class StiffnessSwitchController
    {
        private IMechanicalExtAPI ExtApi;
        private IUserLoad Entity;


        public StiffnessSwitchController(IMechanicalExtAPI api, IUserLoad entity)
        {
            ExtApi = api;
            Entity = entity;
        }

        public static void SetBodyStiffness(IMechanicalUserLoad loadObj, ISimProperty loadProperty, IMechanicalExtAPI api)
        {
            WBLSDynaModel.SelectionType type;
            var ids = WBLSDynaModel.GetComponentIds(loadObj, out type);
            // Only ids[0] is examined. With an empty selection, or when that id is not a body,
            // both properties keep their current values and no message is written.
            if (ids.Any())
            {
                var body = loadObj.Analysis.GeoData.GeoEntityById(ids[0]) as IGeoBody;
                if (body != null)
                {
                    // A missing DeformableSwitch on this body is reported as an error, and both
                    // stiffness properties are emptied.
                    if (!FirstStiffnessIsProperlySet(body, loadObj.Analysis, api))
                    {
                        var header = LSDynaSolverExtension.ID_MandatoryDeformableSwitch;
                        WBLSDynaModel.WriteMechanicalErrorMessage(header, loadObj.Analysis);
                        loadObj.Properties.GetByName("Previous Stiffness").ValueString = "";
                        loadObj.Properties.GetByName("Current Stiffness").ValueString = "";
                        return;
                    }
                    MechanicalTools.StiffnessTypeEnum previousStiffness = GetPreviousStiffness(body, loadObj.Analysis, api);

                    // The new state is the opposite of the previous one: a Flexible previous state
                    // gives Flexible to Rigid, and a Rigid one gives Rigid to Flexible.
                    if (previousStiffness == MechanicalTools.StiffnessTypeEnum.Flexible)
                    {
                        loadObj.Properties.GetByName("Previous Stiffness").ValueString = LSDynaSolverExtension.ID_Flexible;
                        loadObj.Properties.GetByName("Current Stiffness").ValueString = LSDynaSolverExtension.ID_Rigid;
                    }
                    else if (previousStiffness == MechanicalTools.StiffnessTypeEnum.Rigid)
                    {
                        loadObj.Properties.GetByName("Previous Stiffness").ValueString = LSDynaSolverExtension.ID_Rigid;
                        loadObj.Properties.GetByName("Current Stiffness").ValueString = LSDynaSolverExtension.ID_Flexible;
                    }
                    else
                    {
                        // None comes back when the chain of linked analyses ends without a usable
                        // switch on this body.
                        loadObj.Properties.GetByName("Previous Stiffness").ValueString = "";
                        loadObj.Properties.GetByName("Current Stiffness").ValueString = "";
                        var errorMessage = LSDynaSolverExtension.ID_ImpossibleToIdentifyBodyStiffness;
                        WBLSDynaModel.WriteMechanicalErrorMessage(errorMessage, loadObj.Analysis);
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the analysis linked to currentAnalysis, not from currentAnalysis itself, and
        /// each recursive call moves one link further back. In that analysis only unsuppressed,
        /// non-Deleted StiffnessSwitch and DeformableSwitch loads on the body count, and the last
        /// of them in load order decides. Example: A3 links to A2, which has no switch on the body,
        /// and A2 links to A1, whose last matching load is a DeformableSwitch. The call on A3 finds
        /// nothing in A2, recurses, and returns Rigid. Returns None once GetLinkedAnalysis gives
        /// null.
        /// </summary>
        private static MechanicalTools.StiffnessTypeEnum GetPreviousStiffness(IGeoBody body, IAnalysis currentAnalysis, IMechanicalExtAPI api)
        {
            var simulationDataAccess = new MechanicalTools.SimulationDataAccess(api, currentAnalysis);
            var analysis = simulationDataAccess.GetLinkedAnalysis();
            if (analysis != null)
            {
                var listOfDeformableAndStiffnessSwitch = analysis.LoadObjects.ToList().FindAll(o => (o.Name == "StiffnessSwitch" || o.Name == "DeformableSwitch") && !o.Suppressed);
                listOfDeformableAndStiffnessSwitch.RemoveAll(o => o.Attributes.Contains("Deleted"));
                if (listOfDeformableAndStiffnessSwitch.Any())
                {
                    var listOfBodyDeformableAndStiffnessSwitch =
                        listOfDeformableAndStiffnessSwitch.FindAll(o => LoadContains(o, body));
                    if (listOfBodyDeformableAndStiffnessSwitch.Any())
                    {
                        var deformableOrStiffSwitch = listOfBodyDeformableAndStiffnessSwitch.Last();
                        if (deformableOrStiffSwitch != null)
                        {
                            // A body whose latest switch is a DeformableSwitch is treated as
                            // Rigid.
                            if (deformableOrStiffSwitch.Name == "DeformableSwitch")
                            {
                                return MechanicalTools.StiffnessTypeEnum.Rigid;
                            }
                            if (deformableOrStiffSwitch.Name == "StiffnessSwitch")
                            {
                                var currentStiffness = deformableOrStiffSwitch.Properties.GetByName("Current Stiffness").ValueString;
                                if (currentStiffness == LSDynaSolverExtension.ID_Rigid)
                                {
                                    return MechanicalTools.StiffnessTypeEnum.Rigid;
                                }
                                else if (currentStiffness == LSDynaSolverExtension.ID_Flexible)
                                {
                                    return MechanicalTools.StiffnessTypeEnum.Flexible;
                                }
                                else
                                {
                                    // A StiffnessSwitch whose Current Stiffness is empty or
                                    // unrecognised, such as one left blank by an error above,
                                    // gives no answer, and the search moves one analysis back.
                                    return GetPreviousStiffness(body, analysis, api);
                                }
                            }
                        }
                    }
                    return GetPreviousStiffness(body, analysis, api);
                }
                return GetPreviousStiffness(body, analysis, api);
            }
            return MechanicalTools.StiffnessTypeEnum.None;
        }

        /// <summary>
        /// Looks only at the first linked analysis whose solver name is exactly LSDYNA@LSDYNA.
        /// Returns false when there is none, or when none of its unsuppressed, non-Deleted
        /// DeformableSwitch loads selects the body.
        /// </summary>
        private static bool FirstStiffnessIsProperlySet(IGeoBody body, IAnalysis currentAnalysis, IMechanicalExtAPI api)
        {
            var simulationDataAccess = new MechanicalTools.SimulationDataAccess(api, currentAnalysis);
            var analysisList = simulationDataAccess.GetLinkedAnalysisList();
            var analysis = analysisList.Find(o => o.SolverName == "LSDYNA@LSDYNA");
            if (analysis != null)
            {
                var listOfDeformableSwitch =
                    analysis.LoadObjects.ToList().FindAll(o => o.Name == "DeformableSwitch" && !o.Suppressed && !o.Attributes.Contains("Deleted"));
                if (listOfDeformableSwitch.Any())
                {
                    var listOfBodyDeformable = listOfDeformableSwitch.FindAll(o => LoadContains(o, body));
                    if (listOfBodyDeformable.Any())
                    {
                        return true;

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks membership in the component ids that WBLSDynaModel reports for the load; the
        /// selection type it also returns is not considered.
        /// </summary>
        private static bool LoadContains(IUserLoad loadObj, IGeoBody body)
        {
            WBLSDynaModel.SelectionType type;
            var ids = WBLSDynaModel.GetComponentIds(loadObj, out type);
            if (ids.Any() && ids.Contains(body.Id))
            {
                return true;
            }
            return false;
        }
    }
}
