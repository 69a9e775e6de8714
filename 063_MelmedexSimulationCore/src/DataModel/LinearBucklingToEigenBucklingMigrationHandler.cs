using System;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Renames Linear Buckling system headers to Eigenvalue Buckling.
    /// </summary>
    class LinearBucklingToEigenBucklingMigrationHandler : MigrationHandlerBase
    {
        ///  <summary>
        /// Creates the handler.
        /// </summary>
        /// <param name="name">handler name</param>
        /// <param name="description">handler description</param>
        /// <param name="scope">persistence scope</param>
        /// <param name="version">persistable model version</param>
        /// <param name="fwversion">target framework version</param>
        public LinearBucklingToEigenBucklingMigrationHandler(string name, string description, PersistenceScope scope, System.Version version, System.Version fwversion)
            :base(name,description,scope)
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
        override public bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            // Returning true lets the visitor descend to the containers below these nodes.
            if (xmlStorage.Name == "Storage" || xmlStorage.Name == "Containers") {
                return true;
            }

            if (xmlStorage.Name == "Container") {
                if (xmlStorage.SubName == "Schematic")
                {
                    var schematic = xmlStorage as IStorageObjectReader;
                    // Iterate over GP objects
                    foreach (IStorageObjectReader obj in schematic.Objects)
                    {
                        // Only system data models in the schematic carry the header text being
                        // renamed.
                        if (obj.Name == "Object" && obj.SubName.StartsWith("/Schematic/System:"))
                        {
                            // system data model being written
                            var memberData = obj.TryReadString("member-data");
                            if (memberData.Success && memberData.ResultObject.Contains("\"HeaderText\":"))
                            {
                                // The match is on the prefix, so a header such as "Linear Buckling
                                // (Samcef)" keeps its suffix and becomes "Eigenvalue Buckling
                                // (Samcef)".
                                string modifiedMemberData = memberData.ResultObject.Replace("\"HeaderText\": \"Linear Buckling", "\"HeaderText\": \"Eigenvalue Buckling");

                                var writer = obj as IStorageObjectWriter;
                                writer.WriteString("member-data", modifiedMemberData);
                            }
                        }
                    }
                }
                // The schematic objects were handled above and other containers are not touched,
                // so none of their children are visited.
                return false;   // No more child reading.
            }
            return base.Visit(xmlStorage, context);
        }
    }
}
