using System;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Wb_SIM::28 migration handler.
    /// </summary>
    class MultiphysicsCouplingParticipantUnitSystemMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// The constructor creates an instance of Wb_SIM::28 migration handler.
        /// </summary>
        /// <param name="name">handler name</param>
        /// <param name="description">handler description</param>
        /// <param name="scope">persistence scope</param>
        /// <param name="version">persistable model version</param>
        /// <param name="fwversion">target framework version</param>
        public MultiphysicsCouplingParticipantUnitSystemMigrationHandler(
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
        /// Visits the container being saved before the save action.
        /// </summary>
        /// <param name="xmlStorage"> Xml element being saved</param>
        /// <param name="context"> Context of the String Object Visitor</param>
        /// <returns>Value of the Base Persistence Visit override.</returns>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            // Storage, Containers and any container whose name contains Setup are descended into;
            // other containers go to the base visit.
            if (xmlStorage.Name == "Storage" || xmlStorage.Name == "Containers" ||
                (xmlStorage.Name == "Container" && xmlStorage.SubName.Contains("Setup")))
            {
                // Skip the schematic containers and their nested containers.
                return true;
            }

            if (xmlStorage.Name == "Object")
            {
                if (xmlStorage.SubName.Contains("MultiphysicsCoupling") &&
                    xmlStorage.SubName.Contains("Participant"))
                {
                    IStorageObjectReader reader = xmlStorage;
                    MethodResult<string> result = reader.TryReadString("member-data");

                    // A plain text replace over the whole member data also rewrites this token
                    // anywhere else in the payload.
                    if (result.Success && result.ResultObject.Contains("WBUST_ConsistentMKS"))
                    {
                        string payload = result.ResultObject.Replace("WBUST_ConsistentMKS", "MKS");
                        var writer = reader as IStorageObjectWriter;
                        writer.WriteString("member-data", payload);
                    }
                }

                // Skip the other object(s) in Schematic and their nested objects.
                return false;
            }

            return base.Visit(xmlStorage, context);
        }
    }
}
