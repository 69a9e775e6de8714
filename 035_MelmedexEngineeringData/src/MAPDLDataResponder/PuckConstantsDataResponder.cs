/*
 * Fills the Puck inclination constants with preset values when the Material Classification
 * qualifier is Carbon or Glass. Under a container read lock, it builds a name-to-value map for the
 * chosen class and resolves the owning property, its sheet name and its qualifiers through Util.
 * It then writes the values through SetTabularDataCommand with the lock suspended.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataResponder.Attributes;
using Melmedex.EngineeringData.DataResponder.Interfaces;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Utilities.Locking;
using Melviren.TabularData.Commands;
using Melviren.TabularData;
using Util = Melmedex.EngineeringData.Commands.Util;

namespace Melmedex.EngineeringData.MAPDLDataResponder
{
	[SupportedData(type:"Puck Constants")]
    [SupportedQualifier(name:"Material Classification")]
    public class PuckConstantsDataResponder : IPropertyDataResponder
    {
        private const string CARBON = "Carbon";
        private const string GLASS = "Glass";
        private const string MATERIAL_SPECIFIC = "Material Specific";

        public void Execute(Melmedex.Core.Commands.IFullContext cmdContext, DataReference drPropertyData, bool fromResume)
        {
            using (LockingHelper.ContainerReadLockAndGC(cmdContext, drPropertyData.Container))
            {
                IMaterialPropertyData propData = cmdContext.Project.TryBind<IMaterialPropertyData>(drPropertyData);

                // Nothing is written on resume or when the data can't be bound.
                if (fromResume || propData == null)
                    return;
                string material = propData.GetQualifierActiveOptionByName(name: "Material Classification");
                Dictionary<string, object> variableValues = new Dictionary<string, object>();
                
                // Any other classification, Material Specific included, leaves the map empty, so
                // the command receives no variable names and no values.
                switch (material)
                {
                    case CARBON:
                        variableValues["Compressive Inclination XZ"] = 0.3;
                        variableValues["Compressive Inclination YZ"] = 0.25;
                        variableValues["Tensile Inclination XZ"] = 0.35;
                        variableValues["Tensile Inclination YZ"] = 0.25;
                        break;
                    case GLASS:
                        variableValues["Compressive Inclination XZ"] = 0.25;
                        variableValues["Compressive Inclination YZ"] = 0.2;
                        variableValues["Tensile Inclination XZ"] = 0.3;
                        variableValues["Tensile Inclination YZ"] = 0.2;
                        break;
                }

                var refProp = Util.GetOwnerProperty(cmdContext, drPropertyData);
                string sheetName = Util.GetSheetNameAndQualifiers(cmdContext, propData, refProp, out Dictionary<string,string> newQualifiers);
                // Each value becomes its own one-item list, matched by position to the names taken
                // from Keys; for Carbon this gives [0.3], [0.25], [0.35], [0.25] against the four
                // inclination names.
                var newRow = new List<List<object>>(from varValue in variableValues.Values select new List<object> { varValue });
                using (LockingHelper.SuspendContainerLockAndGC(cmdContext, drPropertyData.Container))
                {
                    // The row index argument is -1 when the data has no rows yet and 0 otherwise.
                    SetTabularDataCommand.InvokeAndWait(cmdContext, refProp, sheetName, newQualifiers, propData.RowsCount == 0 ? -1 : 0, (from varType in variableValues.Keys select varType).ToList(), newRow);
                }
            }
        }
    }
}
