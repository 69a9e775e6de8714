/*
 * Re-validates the Geometry property of every StiffnessSwitch load in the child analyses whenever
 * a load handled here is added, suppressed, unsuppressed or removed. The four callbacks cast the
 * user object to IUserLoad and pass it to ValidateChilds or OnRemove. Both of those reach
 * UpdateChildrenLoads with the load's own analysis, which WBLSDynaModel uses to list the child
 * analyses.
 */
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Math;
using System.Linq;
using Microsoft.Scripting.Utils;
using Melmedex = Melmedex.SolverManager.ServerLib;
using ACT = Melmedex.ACT.Core;

namespace LSDynaSolverExtension
{
    public class DeformableSwitchController
    {
        private readonly IMechanicalExtAPI ExtApi;
        private readonly IUserLoad Entity;

        public DeformableSwitchController(IMechanicalExtAPI api, IUserLoad entity)
        {
            ExtApi = api;
            Entity = entity;
        }

        public void onadd(IUserObject load)
        {
            ValidateChilds(load as IUserLoad);
        }

        public void onsuppress(IUserObject load)
        {
            ValidateChilds(load as IUserLoad);
        }

        public void onunsuppress(IUserObject load)
        {
            ValidateChilds(load as IUserLoad);
        }

        public void onremove(IUserObject load)
        {
            OnRemove(load as IUserLoad);
        }


        /// <summary>
        /// Does nothing unless the load is an IMechanicalUserLoad, since only that type supplies
        /// the Analysis used to find children. A failed cast in a callback arrives here as null and
        /// is skipped the same way.
        /// </summary>
        public static void ValidateChilds(IUserLoad load)
        {
            var loadObj = load as IMechanicalUserLoad;
            if (loadObj != null) UpdateChildrenLoads(loadObj.Analysis, load);
        }

        static void OnRemove(IUserLoad load)
        {
            var loadObj = load as IMechanicalUserLoad;
            // The mark is set before the children are revalidated. The stiffness lookups in
            // StiffnessSwitchController drop loads carrying a Deleted attribute, so the switch
            // being removed no longer counts for them.
            load.Attributes.SetValue("Deleted", true);
            if (loadObj != null) UpdateChildrenLoads(loadObj.Analysis, load);
        }

        private static void UpdateChildrenLoads(IAnalysis analysis, IUserLoad loadObj)
        {
            var children = WBLSDynaModel.GetChildAnalysises(analysis);
            foreach (var child in children)
            {

                // Matches the load name exactly. Geometry properties that are not SimProperty
                // instances are skipped instead of validated.
                var listOfStiffnessSwitch = child.LoadObjects.ToList().FindAll(o => o.Name == "StiffnessSwitch");

                if (listOfStiffnessSwitch.Any())
                    foreach (var stiffnessSwitch in listOfStiffnessSwitch)
                    {
                        var geometryObj =
                            stiffnessSwitch.Properties.GetByName("Geometry") as SimProperty;
                        if (geometryObj != null) geometryObj.Validate();
                    }
            }
        }
    }
}
