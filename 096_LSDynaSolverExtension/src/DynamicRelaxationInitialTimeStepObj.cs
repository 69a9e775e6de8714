/*
 * Checks the initial time step of a dynamic relaxation setting against zero and against the pseudo
 * end time held in the group two levels up. isvalid returns false for a step that is effectively
 * zero or larger than the end time, and logs an error through the mechanical application. Hidden
 * properties pass without any check. The constructors keep nothing, so the check relies only on
 * the arguments passed to isvalid.
 */
using System;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;
using MechanicalTools;



namespace LSDynaSolverExtension
{
    public class DynamicRelaxationInitialTimeStepObj
    {
        public DynamicRelaxationInitialTimeStepObj(IMechanicalExtAPI api, IUserLoad entity, ISimProperty prop)
        {
           
        }

        public DynamicRelaxationInitialTimeStepObj(IMechanicalExtAPI api, SimEntity entity, ISimProperty prop)
        {            
        }

        /// <summary>
        /// Hidden properties return true before any value is read, so their content never blocks
        /// validation.
        /// </summary>
        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            if (!prop.Visible)
                return true;

            double initialTimeStepValue = Convert.ToDouble(prop.Value);

            // The pseudo end time is found by name in the grandparent group, so both parent groups
            // must exist.
            Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup propertyGroup = prop.ParentPropertyGroup;
            Melmedex.ACT.Interfaces.UserObject.ISimPropertyGroup mainPropertyGroup = propertyGroup.ParentPropertyGroup;
            Melmedex.ACT.Interfaces.UserObject.ISimProperty pseudoEndTimeProp = mainPropertyGroup.Properties.GetByName("Pseudo End Time");
            // With no "Pseudo End Time" property the end time stays 0, so any step above the zero
            // threshold fails the second check.
            double pseudoEndTimeValue = 0;
            if (pseudoEndTimeProp != null)
                pseudoEndTimeValue = Convert.ToDouble(pseudoEndTimeProp.Value);

            // Values below 1e-300, including zero and negatives, count as no step. Otherwise a
            // step of 0.02 against an end time of 0.01 fails, 0.005 passes, and equal values pass.
            if (initialTimeStepValue < 1e-300)
            {
                string msg = LSDynaSolverExtension.ID_PseudoEndTimeNull;
                // The error is logged only when the extension, its API and the application all
                // cast; the result is false either way.
                Melmedex.ACT.Core.Extension extension = entity.Extension as Melmedex.ACT.Core.Extension;
                if (extension != null)
                {
                    IMechanicalExtAPI extensionApi = extension.ExtensionAPI as IMechanicalExtAPI;
                    if (extensionApi != null)
                    {
                        MechanicalApplication mechApp = extensionApi.Application as MechanicalApplication;
                        if (mechApp != null) mechApp.LogError(msg);
                    }
                }
                return false;
            }
            else if (initialTimeStepValue > pseudoEndTimeValue)
            {
                string msg = LSDynaSolverExtension.ID_InitialTimeStepBiggerThanPseudoEndTime;
                Melmedex.ACT.Core.Extension extension = entity.Extension as Melmedex.ACT.Core.Extension;
                if (extension != null)
                {
                    IMechanicalExtAPI extensionApi = extension.ExtensionAPI as IMechanicalExtAPI;
                    if (extensionApi != null)
                    {
                        MechanicalApplication mechApp = extensionApi.Application as MechanicalApplication;
                        if (mechApp != null) mechApp.LogError(msg);
                    }
                }
                return false;
            }
                

            return true;
        }
    }
}
