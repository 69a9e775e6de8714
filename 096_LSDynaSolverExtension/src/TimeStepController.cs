/*
 * Decides whether a time step control may be added to an analysis. CanAdd accepts only two solver
 * names and rejects a restart analysis whose restart type is a simple restart. It also refuses a
 * second object of the same name and logs an info message through the mechanical application in
 * that case. The constructor stores the instance fields, but CanAdd is static and uses only its
 * arguments.
 */
using System;
using System.Linq;

using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

namespace LSDynaSolverExtension
{
    public class TimeStepController
    {
        private IMechanicalExtAPI _extApi;
        private readonly IMechanicalUserObject _entity;

        public TimeStepController(IMechanicalExtAPI api, IMechanicalUserObject entity)
        {
            _extApi = api;
            _entity = entity;
        }
        static public bool CanAdd(IAnalysis analysis, string loadName)
        {
            // Solver names are matched exactly; any other solver returns false at once.
            switch (analysis.SolverName)
            {
                case "LSDYNA@LSDYNA":
                    break;
                case "RestartLSDYNA@LSDYNA":
                    ISimProperty RestartType;
                    // The restart type is read by name. A simple restart refuses the control, and
                    // any other type goes on to the duplicate check.
                    RestartType = analysis.Solver.Properties.GetByName("Restart Type");
                    if (RestartType.ValueString == LSDynaSolverExtension.ID_Simple_Restart)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            // With no user object collection the duplicate check is skipped and the add is
            // allowed.
            if (analysis.UserObjects != null)
            {
                // Uniqueness is by name: once one object named loadName exists, such as an earlier
                // time step control, a second is refused.
                var FoundObjects = analysis.UserObjects.ToList().FindAll(o => o.Name == loadName);
                if (FoundObjects.Count > 0)
                {
                    IUserSolver solver = analysis.Solver;
                    if (solver != null)
                    {
                        // Logging goes through the analysis's solver extension; if any cast fails
                        // nothing is logged, but the add is still refused.
                        Melmedex.ACT.Core.Extension ext = solver.Extension as Melmedex.ACT.Core.Extension;
                        if (ext != null)
                        {
                            IMechanicalExtAPI mapi = ext.ExtensionAPI as IMechanicalExtAPI;
                            if (mapi != null)
                            {
                                MechanicalApplication mechApp = mapi.Application as MechanicalApplication;
                                if (mechApp != null) mechApp.LogInfo("Only One Time Step Control is authorized per Analysis");
                            }
                        }
                    }
                    return false;
                }
            }

            return true;
        }
    }
}
