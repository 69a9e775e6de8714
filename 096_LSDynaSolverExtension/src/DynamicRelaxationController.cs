/*
 * Decides whether a dynamic relaxation user object may be added to an analysis, and stores the API
 * and user object it is built with. CanAdd runs its checks in order: solver id, restart type,
 * solver license, then whether one already exists. The first refusal returns false at once. The
 * onvalidate handler does nothing.
 */
using System;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserInterface;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core;
using Melmedex.ACT.Mechanical;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// DynamicRelaxationController
    /// </summary>
    public class DynamicRelaxationController
    {
        #region fields
        /// <summary>
        /// ExtAPI
        /// </summary>
        private IMechanicalExtAPI _extApi = null;

        /// <summary>
        /// The LSDyna user object
        /// </summary>
        private readonly IMechanicalUserObject _entity;
        #endregion

        #region Constructors

        /// <summary>
        /// DynamicRelaxationController
        /// </summary>
        /// <param name="api"></param>
        /// <param name="entity"></param>
        public DynamicRelaxationController(IMechanicalExtAPI api, IMechanicalUserObject entity)
        {
            this._extApi = api;
            this._entity = entity;
        }
        #endregion

        #region static methods
        /// <summary>
        /// CanAdd: Can we add more than 1 instance of this object?
        /// </summary>
        /// <param name="analysis"></param>
        /// <param name="loadName"></param>
        /// <returns></returns>
        public static bool CanAdd(IAnalysis analysis, string loadName)
        {
            var d = analysis.UserObjects;
            string solver = analysis.SolverName;
            // Only the two LS-DYNA solver ids pass this check; any other solver refuses the
            // object.
            if (!(solver == "LSDYNA@LSDYNA" || solver == "RestartLSDYNA@LSDYNA"))
                return false;
            if (solver == "RestartLSDYNA@LSDYNA")
            {
                ISimProperty restart_prop = analysis.Solver.Properties.GetByName("Restart Type");
                // For a restart analysis, any of these three restart types refuses the object;
                // other values go on to the later checks.
                if (restart_prop.ValueString == LSDynaSolverExtension.ID_Simple_Restart || restart_prop.ValueString == LSDynaSolverExtension.ID_SmallRestart || restart_prop.ValueString == LSDynaSolverExtension.ID_FullRestart)
                    return false;
            }
            // If UserObjects is null, the license and uniqueness checks are skipped and the method
            // falls through to return true.
            if (d != null)
            {
                // Collects existing objects whose Name is exactly "DynamicRelaxation"; with one
                // already present, the count is 1 and the check further down refuses the new one.
                var restrictedList = d.ToList().FindAll(o => o.Name == "DynamicRelaxation");
                IUserSolver solver2 = analysis.Solver;
                if (solver2 != null)
                {
                    // If this cast or the next one yields null, the license and uniqueness checks
                    // are skipped and the method returns true.
                    Extension extension = solver2.Extension as Extension;
                    if (extension != null)
                    {
                        MechanicalExtensionAPI extapi = extension.ExtensionAPI as MechanicalExtensionAPI;
                        if (extapi != null)
                        {
                            SimulationDataAccess sr = new SimulationDataAccess(extapi, analysis);
                            // Perform simu tasks
                            // Check the license for the LS-DYNA solver
                            if (!sr.HaveAnyLicense())
                            {
                                // A missing license refuses before the duplicate test runs, so no
                                // message is logged in that case.
                                return false;
                            }
                            if (restrictedList.Count > 0)
                            {
                                MechanicalApplication app = extapi.Application as MechanicalApplication;
                                if (app != null)
                                {
                                    // The message is only logged; the refusal below happens even
                                    // when the application cast fails.
                                    app.LogInfo("Only One Dynamic Relaxation is authorized per Analysis");
                                }
                                return false;
                            }
                        }
                    }
                }
            }
            // Reached when every check passed or when a lookup above came back null.
            return true;
        }
        #endregion

        #region user action event subscribers
        /// <summary>
        /// onvalidate
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="prop"></param>
        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
        }
        #endregion
    }
}
