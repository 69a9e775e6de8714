/*
 * Keeps a load property that refers to another boundary condition in step with the analysis.
 * Activation and validation refill the choices through the base class with loads of the accepted
 * types, here a single type. onshow resolves the stored name back to a boundary condition by id,
 * then rewrites it from the live object or clears it. It also copies the condition's active state
 * onto the load's suppression flag.
 */
using System.Collections.Generic;
using System.Linq;

using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Geometry;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Mechanical;

using MechanicalTools;


using Melmedex.ACT.Interfaces.Common;




namespace LSDynaSolverExtension
{
    public class GeneralLoadPropertyController : PropertyControllerObjBase
    {
        public GeneralLoadPropertyController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
            : base(api, entity, property)
        {          
        }

        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            // Only loads whose type is in this list are offered; adding a type here widens the
            // choice.
            List<BoundaryLoadTypeEnum> acceptableBCTypes = new List<BoundaryLoadTypeEnum>
            {
                BoundaryLoadTypeEnum.semiAnalyticalScalapack,
            };

            FillWithLoadsInList(prop, acceptableBCTypes);           
        }

        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            // Rebuilding on validate lets the list follow loads added or deleted after activation.
            onactivate(entity, prop);
        }

        public void onshow(IUserObject entity, ISimProperty prop)
        {
            SimulationDataAccess SDA = new SimulationDataAccess(ExtApi, (entity as IMechanicalUserObject).Analysis);

            string scopingepropName = prop.ValueString;
            if (string.IsNullOrEmpty(scopingepropName))
                return;

            // The id is read from the stored text. Either -1 or an id that matches no boundary
            // condition, such as a load deleted after it was chosen, clears the value.
            int id = PropertyControllerObjBase.GetIdFromDecoratedName(scopingepropName);
            if (id != -1)
            {
                List<IBoundaryLoadDataObject> BCList = SDA.BoundaryConditions.ToList();
                IBoundaryLoadDataObject existingBC = BCList.Find(o => o.Id == id);
                if (existingBC != null)
                {
                    string newScopingepropName = DecorateName(existingBC);
                    prop.ValueString = newScopingepropName;

                    IMechanicalUserLoad mechanicalUserLoad = entity as IMechanicalUserLoad;
                    if (mechanicalUserLoad != null)
                    {
                        // Suppression is cleared first and set only for an inactive condition, so
                        // the load follows the condition in both directions.
                        mechanicalUserLoad.Suppressed = false;
                        if (!existingBC.Active())
                        {
                            mechanicalUserLoad.Suppressed = true;
                        }
                    }
                }
                else
                    prop.ValueString = "";
            }
            else
                prop.ValueString = "";

        }

    }
}
