/*
 * Reads the prototype unit system string from a MechanicalModel data reference of the given model
 * container and returns it as the query's result. When that property is null or empty, it resolves
 * the container's master component only to build a display name, then throws a user-readable
 * failure tied to the model, so no output is set.
 */
#region Using Directives

using Melmedex.Utilities;

using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.Linq;

#endregion Using Directives

namespace Melmedex.Simulation.Core.Queries
{
    [DataContainerMethodForJournaling(@"Melmedex.Simulation.Core.Addin:SimulationModel", "GetCADUnitsSystem")]
    [Query("GetCADUnitsSystem", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class GetCADUnitsSystem : IQuery
    {
        [Parameter]
        public DataContainerReference Model { get; set; }

        [Parameter(IsReturnValue = true)]
        public Output<string> UnitsSystem { get; set; }

        public void Execute(IQueryContext context)
        {
            // Only the first MechanicalModel reference found for the container is used; the unit
            // system is read from that one.
            DataReference mechanicalData = ListOperations.First(ProjectSchematicHelper
                .GetDataReferencesByType(context, Model, "MechanicalModel"));
            string unitSystem = DataModelHelper.GetProperty<string>(context, mechanicalData, "PrototypeUnitSystem");

            if (String.IsNullOrEmpty(unitSystem))
            {
                // This lookup happens only on the failure path, to name the cell in the message.
                var masterComponentDataRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, Model);

                string warningMessage = Message.Format(
                    "CAD Unit System not set on {0}. Please retrieve the CAD Unit System using the Update CAD Units operation on {0}",
                    new object[] { CellUIDisplayHelper.BuildNameWithCoordinate(CellUIDisplayHelper.PSView, masterComponentDataRef, false) }
                );

                // The exception is attached to Model so it is reported against that container, and
                // the call stack is left out so the user sees only the message.
                UserReadableFailureException exception = new UserReadableFailureException(warningMessage)
                            .SetDataContainerReference(Model)
                            .SetIncludeCallStack(false);
                throw exception;
            }

            // Reached only with a non-empty string, so a set output always holds a unit system.
            Output.SetIfNotNull(UnitsSystem, unitSystem);
        }
    }
}
