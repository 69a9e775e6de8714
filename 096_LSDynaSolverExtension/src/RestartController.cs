/*
 * Applies a chosen restart mode to the Mechanical session. When the restart property is validated,
 * its value is stored as an attribute on the solver, and the application's filters and toolbars
 * are switched. Simple and small restarts turn the main and strain dirty filters off, leave the
 * restart dirty filter on, and hide the pre and post toolbars. A full restart leaves the main and
 * strain filters on and the restart filter off, and shows the pre toolbars.
 */
using Melmedex.ACT.Automation.Mechanical;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Mechanical;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Math;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Geometry;
using Microsoft.Scripting.Utils;
using Melmedex.ACTLSDYNA.Interfaces;

namespace LSDynaSolverExtension
{
    public class RestartController
    {
        private readonly IMechanicalExtAPI _extApi;
        private readonly IUserSolver _entity;

        public RestartController(IMechanicalExtAPI api, IUserSolver entity, ISimProperty prop)
        {
            _extApi = api;
            _entity = entity;
        }

        /// <summary>
        /// Lets the controller be built from a SimSolver. Its UserEntity is kept only if it is an
        /// IMechanicalUserSolver; otherwise _entity is null and onvalidate skips the attribute.
        /// </summary>
        public RestartController(IMechanicalExtAPI api, SimSolver entity, ISimProperty prop)
        {
            _extApi = api;
            _entity = entity.UserEntity as IMechanicalUserSolver;
        }

        public void onvalidate(IUserObject entity, ISimProperty prop)
        {
            var mechApp = _extApi.Application as MechanicalApplicationWithFilter;
            var userEntity = _entity as UserSolver;
            if (userEntity != null)
            {
                // Stored under RestartSolverController's attribute key only when the solver is a
                // UserSolver; other solver types get no record of the choice.
                userEntity.SetAttributeValue(RestartSolverController.RestartTypeAttribute, prop.ValueString);
            }
            // Filter and toolbar changes need the filtering application type; with any other
            // application only the attribute is written.
            if (mechApp != null)
            {
                IAnalysis analysis = (entity as IMechanicalUserObject).Analysis;
                if (prop.ValueString == LSDynaSolverExtension.ID_Simple_Restart || prop.ValueString == LSDynaSolverExtension.ID_SmallRestart)
                {

                    mechApp.DisableFilter("MainFilter", analysis);
                    MechanicalTools.MechanicalApplicationExtension.DisableStrainDirtyFilter(mechApp, _extApi as MechanicalExtensionAPI,
                                                                              analysis);
                    // Disabling and then enabling the restart dirty filter leaves it on, whatever
                    // its earlier state.
                    MechanicalTools.MechanicalApplicationExtension.DisableRestartDirtyFilter(mechApp, _extApi as MechanicalExtensionAPI,
                                                                              analysis);
                    MechanicalTools.MechanicalApplicationExtension.EnableRestartDirtyFilter(mechApp, _extApi as MechanicalExtensionAPI,
                                                                              analysis);

                    InterfaceController.HidePreToolbars(_extApi);
                    InterfaceController.HidePostToolbars(_extApi);
                    // A small restart differs from a simple restart only by showing its own
                    // toolbars after both sets are hidden.
                    if (prop.ValueString == LSDynaSolverExtension.ID_SmallRestart)
                        InterfaceController.ShowSmallRestartToolbars(_extApi);
                }
                else if (prop.ValueString == LSDynaSolverExtension.ID_FullRestart)
                {

                    IAnalysis Analysis = (entity as IMechanicalUserObject).Analysis;
                    // The main filter is switched off and back on, the strain filter re-enabled
                    // and the restart filter left off, undoing what the restart branch sets.
                    mechApp.DisableFilter("MainFilter", Analysis);
                    MechanicalTools.MechanicalApplicationExtension.DisableStrainDirtyFilter(mechApp, _extApi as MechanicalExtensionAPI, Analysis);
                    MechanicalTools.MechanicalApplicationExtension.DisableRestartDirtyFilter(mechApp, _extApi as MechanicalExtensionAPI,
                                                                             Analysis);
                    mechApp.EnableFilter("MainFilter", Analysis);
                    MechanicalTools.MechanicalApplicationExtension.EnableStrainDirtyFilter(mechApp, _extApi as MechanicalExtensionAPI, Analysis);

                    InterfaceController.ShowPreToolbars(_extApi);
                    InterfaceController.HidePostToolbars(_extApi);
                }
            }
        }
    }
}
