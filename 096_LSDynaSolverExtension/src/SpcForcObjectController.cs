/*
 * Drives an SPC force post object. Its "Orientation" property offers X, Y and Z axis choices. Its
 * "Boundary Condition" property lists active boundary conditions of three rotational or
 * angular-velocity load types. When the object is shown, the stored decorated name is resolved to
 * a boundary condition id. The name is then refreshed and the object is suppressed if the
 * condition is inactive, or the selection is blanked if the condition is gone. Generation,
 * clearing and activation go through AsciiPostObjectController.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    public class SpcForcObjectController : AsciiPostObjectController
    {
        public SpcForcObjectController(
            Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api,
            Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserObject entity) : base(api, entity)
        {
        }

        protected override void FillOptions(IUserObject load, ISimProperty simProperty)
        {
            SetSpcForcValuesChoices(load as IUserLoad, simProperty);
        }

        /// <summary>
        /// This property receives the figure generate and clear calls and carries the three axis
        /// choices.
        /// </summary>
        public override string FigurePropertyName => "Orientation";

        public void onshow(IUserObject load)
        {
            OnShowSpcForc(load as IMechanicalUserLoad, _extApi);
        }

        /// <summary>
        /// The list is cleared before the three choices are added, so repeated activations do not
        /// duplicate entries.
        /// </summary>
        private static void SetSpcForcValuesChoices(IUserLoad load, ISimProperty property)
        {
            SimPropertyExtension.ClearOptions(property);
            SimPropertyExtension.AddOption(property, LSDynaSolverExtension.ID_XAxis);
            SimPropertyExtension.AddOption(property, LSDynaSolverExtension.ID_YAxis);
            SimPropertyExtension.AddOption(property, LSDynaSolverExtension.ID_ZAxis);
        }

        /// <summary>
        /// When no id can be read from the name (-1), the property and suppression are left
        /// unchanged; otherwise the first condition with that Id is used.
        /// </summary>
        static void OnShowSpcForc(IMechanicalUserLoad load, IMechanicalExtAPI main)
        {
            var dataAccess = new SimulationDataAccess(main, load.Analysis);
            var prop= load.Properties.GetByName("Boundary Condition");
            string value = (string)prop.Value;
            // A null or empty selection has nothing to resolve, so the object is left as it is.
            if (string.IsNullOrEmpty(value)) return;
            var id = WBLSDynaModel.GetIdFromDecoratedName(value);
            if (id != -1)
            {
                List<IBoundaryLoadDataObject> bcs = dataAccess.BoundaryConditions.ToList();
                var obj = bcs.Find(o => o.Id == id);
                // A missing condition blanks the selection; a found one has its name rebuilt from
                // the current object.
                if (obj != null)
                {
                    var name = WBLSDynaModel.DecorateName(obj);
                    load.Properties.GetByName("Boundary Condition").ValueString = name;
                    // The object is unsuppressed first and then resuppressed if needed, so
                    // Suppressed always ends as the inverse of Active().
                    load.Suppressed = false;
                    if (!obj.Active()) load.Suppressed = true;
                }
                else load.Properties.GetByName("Boundary Condition").ValueString = "";
            }
        }

        /// <summary>
        /// Controller for the "Boundary Condition" property; it rebuilds the option list on each
        /// activation.
        /// </summary>
        public class BoundaryConditionController : LoadPropertySimpleControllerObjBase
        {
            private readonly Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI _api;

            public BoundaryConditionController(
                Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, 
                Melmedex.ACT.Interfaces.UserObject.IUserLoad load, 
                Melmedex.ACT.Interfaces.UserObject.ISimProperty property) : base(api, load, property)
            {
                _api = api;
            }
            
            
            public override void onactivate(Melmedex.ACT.Interfaces.UserObject.IUserObject entity, Melmedex.ACT.Interfaces.UserObject.ISimProperty prop)
            {
                SetSpcConditionsList(entity as IMechanicalUserLoad, prop, _api);
            }

            /// <summary>
            /// Only conditions that are active and of an accepted type are offered; if none
            /// qualify, the list stays empty.
            /// </summary>
            static void SetSpcConditionsList(IMechanicalUserLoad loadObj, ISimProperty loadProperty, IMechanicalExtAPI main)
            {
                var dataAccess = new SimulationDataAccess(main, loadObj.Analysis);
                SimPropertyExtension.ClearOptions(loadProperty);
                var bndConditions = dataAccess.BoundaryConditions;
                string compoundName;
                foreach (var bnd in bndConditions)
                {
                    if(bnd.Active())
                        if (IsValidBoundaryForSpc(bnd))
                        {
                            compoundName = WBLSDynaModel.DecorateName(bnd);
                            SimPropertyExtension.AddOption(loadProperty, compoundName);
                        }
                }
            }

            /// <summary>
            /// Accepts exactly three BoundaryLoadType values; every other type is rejected.
            /// </summary>
            static bool IsValidBoundaryForSpc(IBoundaryLoadDataObject obj)
            {
                if(obj.BoundaryLoadType == BoundaryLoadTypeEnum.IFSpnedSurfaceLoadRot
                   || obj.BoundaryLoadType == BoundaryLoadTypeEnum.IFSpnedEdgeLoadRot
                   || obj.BoundaryLoadType == BoundaryLoadTypeEnum.WBNOFniNodalAngularVeloc)
                    return true;

                return false;
            }
        }
    }
}
