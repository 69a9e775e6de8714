/*
 * Checks an initial time step property against the end time held in the entity's "Step Controls"
 * group. A hidden property always passes. A value that is empty, zero, negative or below 1e-300
 * fails, and so does a value greater than the end time. Each failure writes a message to the
 * Mechanical application's error log, reached through the entity's extension, and then returns
 * false. The constructor only stores its arguments, and the check reads everything from the entity
 * and property it is given.
 */
using System;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;

namespace LSDynaSolverExtension
{
    public class  ImplicitControlsInitialTimeStepObj
    {
        private readonly IMechanicalExtAPI _api;
        private readonly IUserSolver _entity;
        private readonly ISimProperty _prop;

        public ImplicitControlsInitialTimeStepObj(IMechanicalExtAPI api, IUserSolver entity, ISimProperty prop)
        {
            _api = api;
            _entity = entity;
            _prop = prop;
        }

        /// <summary>
        /// Returns true when the property passes or is hidden, and false otherwise. Example: a step
        /// of 0.5 with Endtime 1.0 passes both checks, while a step of 2 with Endtime 1.0 fails the
        /// second one.
        /// </summary>
        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            // Hidden properties are not checked, so a value left in a hidden field never blocks
            // validation.
            if (!prop.Visible)
            {
                return true;
            }

            var strValue = prop.ValueString;
            double InitialTimeStep = 0;
            if (!string.IsNullOrEmpty(strValue))
            {
                InitialTimeStep = Convert.ToDouble(strValue);
            }

            //
            // read the EndTime
            //
            double Endtime = 0;
            // If the group or its "Endtime" property is missing or empty, Endtime stays 0, so any
            // positive step is larger and fails the second check.
            if (entity.Properties.GetByName("Step Controls") is ISimPropertyGroup PropGrpStepControls)
            {
                var PropEndtime = PropGrpStepControls.Properties.GetByName("Endtime");
                if (PropEndtime != null)
                {
                    var strEndtime = PropEndtime.ValueString;
                    if (!string.IsNullOrEmpty(strEndtime))
                    {
                        Endtime = Convert.ToDouble(strEndtime);
                    }
                }
            }
            

            //
            // check
            //
            if (InitialTimeStep < 1e-300)
            {
                // Zero, negative and tiny values are all treated as an unset step, and the text
                // reported for them is ID_PseudoEndTimeNull.
                string strMessage = LSDynaSolverExtension.ID_PseudoEndTimeNull;
                // The logger is reached through extension, ExtensionAPI and Application in turn;
                // if any cast gives null, nothing is logged but false is still returned.
                Extension extension = entity.Extension as Extension;
                if (extension != null)
                {
                    IMechanicalExtAPI extApi = extension.ExtensionAPI as IMechanicalExtAPI;
                    if (extApi != null)
                    {
                        Melmedex.ACT.Mechanical.MechanicalApplication appl = extApi.Application as Melmedex.ACT.Mechanical.MechanicalApplication;
                        if (appl != null)
                        {
                            appl.LogError(strMessage);
                        }
                    }
                }

                return false;
            }

            // A step equal to Endtime passes; only a strictly larger value fails.
            if (InitialTimeStep > Endtime)
            {
                string strMessage = LSDynaSolverExtension.ID_InitialTimeStepBiggerThanEndTime;
                Extension extension = entity.Extension as Extension;
                if (extension != null)
                {
                    IMechanicalExtAPI extApi = extension.ExtensionAPI as IMechanicalExtAPI;
                    if (extApi != null)
                    {
                        Melmedex.ACT.Mechanical.MechanicalApplication appl = extApi.Application as Melmedex.ACT.Mechanical.MechanicalApplication;
                        if (appl != null)
                        {
                            appl.LogError(strMessage);
                        }
                    }
                }

                return false;
            }

            // Reached only when 1e-300 <= step <= Endtime.
            return true;
        }
    }
}
