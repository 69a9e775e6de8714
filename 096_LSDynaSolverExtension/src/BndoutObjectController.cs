/*
 * Drives a Bndout post object. Its "Value" property offers X, Y, Z and energy choices. Its
 * "Boundary Condition" property lists active boundary conditions of four load types by decorated
 * name. When the object is shown, the stored name is resolved back to a boundary condition. The
 * name is then refreshed and the object is suppressed if that condition is inactive, or the
 * selection is blanked if the condition no longer exists. Generation, clearing and activation go
 * through AsciiPostObjectController.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using MechanicalTools;

namespace LSDynaSolverExtension
{
	public class BndoutObjectController : AsciiPostObjectController
    {
        public BndoutObjectController(Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI api, Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserObject entity) 
            : base(api, entity)
        {
        }

        protected override void FillOptions(IUserObject load, ISimProperty simProperty)
        {
            SetBndoutValuesChoices(load as IUserLoad, simProperty);
        }

        /// <summary>
        /// This property receives the figure generate and clear calls and carries the four choices
        /// set below.
        /// </summary>
        public override string FigurePropertyName => "Value";

        /// <summary>
        /// The cast yields null if the object is not an IMechanicalUserLoad.
        /// </summary>
        public void onshow(Melmedex.ACT.Interfaces.UserObject.IUserObject load)
        {
            OnShowBndout(load as IMechanicalUserLoad, _extApi);
        }

        /// <summary>
        /// The list is cleared before the four choices are added, so repeated activations do not
        /// duplicate entries.
        /// </summary>
        static void SetBndoutValuesChoices(Melmedex.ACT.Interfaces.UserObject.IUserLoad load, Melmedex.ACT.Interfaces.UserObject.ISimProperty property)
        {
            SimPropertyExtension.ClearOptions(property);
            SimPropertyExtension.AddOption(property, LSDynaSolverExtension.ID_XAxis);
            SimPropertyExtension.AddOption(property, LSDynaSolverExtension.ID_YAxis);
            SimPropertyExtension.AddOption(property, LSDynaSolverExtension.ID_ZAxis);
            SimPropertyExtension.AddOption(property, LSDynaSolverExtension.ID_Energy);
        }

        /// <summary>
        /// The property holds a decorated name, not an id. When GetIdFromDecoratedName returns -1,
        /// the property and suppression are left unchanged. The name is rebuilt from the current
        /// object, so changes to what DecorateName uses appear on the next show.
        /// </summary>
        static void OnShowBndout(IMechanicalUserLoad load, IMechanicalExtAPI main)
        {
            var dataAccess = new SimulationDataAccess(main, load.Analysis);
            var prop = load.Properties.GetByName("Boundary Condition");
            string value = (string) prop.Value;
            // A null or empty selection has nothing to resolve, so the object is left as it is.
            if(string.IsNullOrEmpty(value)) return;
            var id = WBLSDynaModel.GetIdFromDecoratedName(value);
            if (id != -1)
            {
                // The first condition with a matching Id wins.
                List<IBoundaryLoadDataObject> bcs = dataAccess.BoundaryConditions.ToList();
                var obj = bcs.Find(o => o.Id == id);
                // A selection whose condition is no longer found is set to an empty string rather
                // than left stale.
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
        /// Controller for the "Boundary Condition" property; it rebuilds the option list each time
        /// the property is activated.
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
                SetBndConditionsList(entity as IMechanicalUserLoad, prop, _api);
            }
            
            /// <summary>
            /// Only conditions that are both active and of an accepted type are offered; if none
            /// qualify, the list stays empty. Inactive conditions are hidden here, but OnShowBndout
            /// still resolves an inactive one that is already selected and suppresses the object.
            /// </summary>
            static void SetBndConditionsList(IMechanicalUserLoad loadObj, ISimProperty loadProperty, IMechanicalExtAPI main)
            {
                SimulationDataAccess dataAccess = new SimulationDataAccess(main, loadObj.Analysis);
                SimPropertyExtension.ClearOptions(loadProperty);
                var bndConditions = dataAccess.BoundaryConditions;
                string compoundName;
                foreach (var bnd in bndConditions)
                {
                    if (bnd.Active())
                        if (IsValidBoundaryForBndout(bnd))
                        {
                            compoundName = WBLSDynaModel.DecorateName(bnd);
                            SimPropertyExtension.AddOption(loadProperty, compoundName);
                        }
                }
            }
            
            /// <summary>
            /// Accepts exactly four BoundaryLoadType values; every other type is rejected.
            /// </summary>
            static bool IsValidBoundaryForBndout(IBoundaryLoadDataObject obj)
            {
                if (obj.BoundaryLoadType == BoundaryLoadTypeEnum.WBNOFniDisplacement
                    || obj.BoundaryLoadType == BoundaryLoadTypeEnum.WBNOFniSupport
                    || obj.BoundaryLoadType == BoundaryLoadTypeEnum.WBNOFniSpecifiedDisplacementLoad
                    || obj.BoundaryLoadType == BoundaryLoadTypeEnum.IFQ0_LSDYNANonlinear)
                    return true;

                return false;
            }   
        }
    }
}
