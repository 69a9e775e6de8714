/*
 * Controls the convergence scope choice for dynamic relaxation. Activation offers exactly two
 * options, all bodies or a geometry selection. Validation leaves them untouched. isvalid rejects
 * one pairing of scope and relaxation type and logs an error through the mechanical application.
 */
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

using MechanicalTools;


using Melmedex.ACT.Interfaces.Common;



namespace LSDynaSolverExtension
{
    public class DynamicRelaxationScopeObj : PropertyControllerObjBase
    {

        public DynamicRelaxationScopeObj(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
            : base(api, entity, property)
        {          
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            // Options are cleared before adding, so repeated activation does not duplicate them.
            prop.ClearOptions();
            prop.AddOption(LSDynaSolverExtension.ID_AllBodies);
            prop.AddOption(LSDynaSolverExtension.ID_GeometrySelection);
        }

        /// <summary>
        /// Validation does nothing, so the two options set on activation stay as they are.
        /// </summary>
        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
        }

        public bool isvalid(IUserObject entity, ISimProperty prop)
        {
            // The relaxation type sits two groups up; geometry selection is rejected when that
            // type is explicit after Melmedex. Assumes both parent groups exist.
            if (prop.ValueString == LSDynaSolverExtension.ID_GeometrySelection && prop.ParentPropertyGroup.ParentPropertyGroup.ValueString == LSDynaSolverExtension.ID_Explicit_After_Melmedex)
            {
                string msg = LSDynaSolverExtension.ID_ConvergeScopeExplicitRelaxationError;
                // If any cast fails only the log entry is lost; the value is still rejected.
                Melmedex.ACT.Core.Extension extension = entity.Extension as Melmedex.ACT.Core.Extension;
                if (extension != null)
                {
                    MechanicalExtensionAPI extensionApi = extension.ExtensionAPI as MechanicalExtensionAPI;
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
