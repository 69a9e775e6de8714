/*
 * Keeps a load property that points at a beam connection in step with the simulation's beam
 * connections. Activation and validation both refill the choices through the base class. onshow
 * re-reads the stored value, finds the beam connection by its id and rewrites the text from the
 * live object, or clears the text when the connection is gone. It also copies the connection's
 * active state onto the load's suppression flag.
 */
using System.Collections.Generic;
using System.Linq;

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
    public class BeamConnectionPropertyController : PropertyControllerObjBase
    {
        public BeamConnectionPropertyController(IMechanicalExtAPI api, IUserLoad entity, ISimProperty property)
            : base(api, entity, property)
        {          
        }

        /// <summary>
        /// Refills the property's options with the current beam connections through the base class
        /// helper.
        /// </summary>
        public override void onactivate(IUserObject entity, ISimProperty prop)
        {
            FillWithBeamConnections(prop);
        }

        /// <summary>
        /// Validation repeats activation, so the option list follows beam connections added or
        /// removed since activation.
        /// </summary>
        public override void onvalidate(IUserObject entity, ISimProperty prop)
        {
            onactivate(entity, prop);
        }

        public void onshow(IUserObject entity, ISimProperty prop)
        {
            SimulationDataAccess SDA = new SimulationDataAccess(ExtApi, (entity as IMechanicalUserObject).Analysis);

            string scopingepropName = prop.ValueString;
            if (string.IsNullOrEmpty(scopingepropName))
                return;

            // Only the id inside the stored name is used to find the connection; -1 means no id
            // could be read, and the value is cleared.
            int id = PropertyControllerObjBase.GetIdFromDecoratedName(scopingepropName);
            if (id != -1)
            {
                List<IDualScopedDataObject> BCList = SDA.BeamConnections.ToList();
                IDualScopedDataObject existingBC = BCList.Find(o => o.Id == id);
                if (existingBC != null)
                {
                    // Rewriting from the live object keeps the shown name current after a rename:
                    // a stored name carrying id 5 is replaced by whatever DecorateName now builds
                    // for connection 5.
                    string newScopingepropName = DecorateName(existingBC);
                    prop.ValueString = newScopingepropName;

                    IMechanicalUserLoad mechanicalUserLoad = entity as IMechanicalUserLoad;
                    if (mechanicalUserLoad != null)
                    {
                        // Suppression is reset first and set only for an inactive connection, so
                        // the load becomes unsuppressed again once its connection is active.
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
