using System.Collections.Generic;


using Melmedex.CFX.Foundation;
using Melmedex.Core.Analysis;
using Melmedex.Core.Analysis.Schema;
using Melmedex.CFX.CFXCore.OutputVariables;
using Melmedex.CFX.CFXCore.SWIG;

namespace Melmedex.CFX.CFXCore.Data
{
    /// <summary>
    /// The CFXCore Schema Generator, this implements the override logic for building the CFX Solution variables
    /// </summary>
    internal class SolutionSchemaGenerator : SchemaGenerator
    {

        /// <summary>
        /// This override generates the schemas for the CFX Solution output variables
        /// </summary>
        protected override void OverrideSchemas(AnalysisInformationSchema schema, IOverrideContext context)
        {
            var schemaInfo = FoundationAddin.GetAddInDataModelServices().SchemaInformation;

            // Database variable prototypes
            int counter = 1;
            // The counter starts at 1 and is passed by reference, so the factory can advance it as
            // it numbers the prototypes.
            OutputVariableFactory.CreateCCLObjectVariablePrototypes(ref counter);

            // Locations
            IList<LocationInformationSchema> allLocationsList = new List<LocationInformationSchema>();
            // A single location set is used, taken from the session CCL context, and all object
            // variables are built against it.
            allLocationsList.Add(new LocationInformationSchema("Session:CCLContext.Locations", DefinitionDetailLevel.Valid, schemaInfo));

            // object variables
            OutputVariableFactory.ObjectVariablesSchema = OutputVariableFactory.GetObjectVariables(allLocationsList);

            // The generated variables are stored on the factory as well as copied into the schema,
            // so other code can reuse them after this call.
            foreach (VariableInformation variable in OutputVariableFactory.ObjectVariablesSchema.Variables)
            {
                schema.Variables.Add(variable);
            }

            // close the session
            CFXLoadCall.CFX_STOP();
        }
    }
}
