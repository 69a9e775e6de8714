using System;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Wb_CELL2021::1(H2 CR)
    /// Wb_SIM::28(DM2) Migration handler.
    /// Handler to update SolveHandler property to SolveProcessSetting
    /// </summary>
    class SolveHandlerToSolveProcessSettingPropertyNameMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// The constructor creates an instance of Wb_CELL2021::1 migration handler.
        /// </summary>
        /// <param name="name">handler name</param>
        /// <param name="description">handler description</param>
        /// <param name="scope">persistence scope</param>      
        /// <param name="version">persistable model version</param>
        /// <param name="fwversion">target framework version</param>
        public SolveHandlerToSolveProcessSettingPropertyNameMigrationHandler(
            string name,
            string description,
            PersistenceScope scope,
            System.Version version,
            System.Version fwversion)
            : base(name, description, scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        /// <summary>
        /// Visitor pattern implementation for visiting the System configuration datamodel.
        /// </summary>
        /// <param name="xmlStorage"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            // Only the Solution container is descended into; other containers go to the base
            // visit.
            if (xmlStorage.Name == "Storage" || xmlStorage.Name == "Containers" ||
                (xmlStorage.Name == "Container" && xmlStorage.SubName == "Solution"))
            {
                // Keep visiting the containers under Solution such as SolutionCommandObject and SolutionCommandFolder etc
                return true;
            }

            if (xmlStorage.Name == "Object")
            {
                if (xmlStorage.SubName.EndsWith("SimulationSolutionSettingsEntity"))
                {
                    IStorageObjectReader reader = xmlStorage;
                    MethodResult<string> result = reader.TryReadString("member-data");

                    // Matching the quoted key with its colon renames only the property name and
                    // leaves values that contain the same text alone.
                    if (result.Success && result.ResultObject.Contains("\"SolveHandler\":"))
                    {
                        string payload = result.ResultObject.Replace("\"SolveHandler\":", "\"SolveProcessSetting\":");
                        var writer = reader as IStorageObjectWriter;
                        writer.WriteString("member-data", payload);
                    }
                }

                // Skip the other objects and their nested objects.
                return false;
            }

            return base.Visit(xmlStorage, context);
        }
    }
}
