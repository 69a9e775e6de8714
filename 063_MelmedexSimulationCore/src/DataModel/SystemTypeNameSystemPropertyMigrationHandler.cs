using System;

using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Wb_SYST::94(Wb_SIM:2) Migration handler.
    /// Handler to update SystemTypeName property to SystemName
    /// </summary>
    class SystemTypeNameSystemPropertyMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// The constructor creates an instance of Wb_SYST::94(Wb_SIM:2) migration handler.
        /// </summary>
        /// <param name="name">handler name</param>
        /// <param name="description">handler description</param>
        /// <param name="scope">persistence scope</param>      
        /// <param name="version">persistable model version</param>
        /// <param name="fwversion">target framework version</param>
        public SystemTypeNameSystemPropertyMigrationHandler(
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
            if (xmlStorage.Name == "Storage" || xmlStorage.Name == "Containers")
            {
                return true;
            }

            if (xmlStorage.Name == "Container")
            {
                if (xmlStorage.SubName == "Schematic")
                {
                    // The schematic objects are read straight from this container instead of being
                    // visited one by one.
                    IStorageObjectReader schematic = xmlStorage;
                    foreach (IStorageObjectReader obj in schematic.Objects)
                    {
                        // Update system DataModels which contains SystemTypeName property
                        if (obj.Name == "Object" && obj.SubName.StartsWith("/Schematic/System:"))
                        {
                            MethodResult<string> result = obj.TryReadString("member-data");
                            if (result.Success && result.ResultObject.Contains("\"SystemTypeName\":"))
                            {
                                string payload = result.ResultObject.Replace("\"SystemTypeName\":", "\"SystemName\":");
                                var writer = obj as IStorageObjectWriter;
                                writer.WriteString("member-data", payload);
                            }
                        }
                    }
                }

                // Skip any other containers and their nested containers and objects.
                return false;
            }

            return base.Visit(xmlStorage, context);
        }
    }
}
