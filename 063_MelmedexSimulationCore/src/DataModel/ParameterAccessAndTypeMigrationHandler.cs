using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Since WbSIM has reorganized the packages in terms of .NET namespace in 181 release, WB19.0
    /// parameters created in 181 will not be visible directly as it is looking
    /// for the new namespace Melmedex.Simulation...instead of Melmedex.WorkBench..in linq/view of properties 
    /// Wb_SIM::16 migration handler to migrate old parameters to new namespace to load in 181
    /// 
    /// This would work for any Class that might reference Access and Type
    /// </summary>
    class ParameterAccessAndTypeMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// The constructor creates an instance of Wb_SIM::16 migration handler.
        /// </summary>
        /// <param name="name">handler name</param>
        /// <param name="scope">persistence scope</param>
        /// <param name="targetContainerTypes">Target container types where the Parameter property Type and Access should be corrected</param>
        /// <param name="version">persistable model version</param>
        /// <param name="fwversion">target framework version</param>
        public ParameterAccessAndTypeMigrationHandler(
            string name,
            PersistenceScope scope,
            IEnumerable<string> targetContainerTypes,
            System.Version version,
            System.Version fwversion)
            : base(name, scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
            this.targetContainerTypes = new List<string>(targetContainerTypes);
        }
        private List<string> targetContainerTypes;

        /// <summary>
        /// Visitor pattern implementation for visiting old Wb_SIM data
        /// </summary>
        /// <param name="xmlStorage"></param>
        /// <param name="context"></param>
        /// <returns>Boolean indicating whether to visit children and its attributes or not</returns>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            // Containers are visited only when their type is listed; others fall through to the
            // base visit.
            if (xmlStorage.Name == "Containers")
            {
                // Keep visiting the container map
                return true;
            }
            if (xmlStorage.Name == "Container")
            {
                // A container without a readable type is passed to the base visit rather than
                // descended into.
                MethodResult<string> containerType = xmlStorage.TryReadString("container-type");
                if (containerType.Success)
                {
                    string containerTypeName = containerType.ResultObject;
                    if (targetContainerTypes.Contains(containerTypeName))
                    {
                        // hit a target container, visit its nested containers and data model objects
                        return true;
                    }
                }
            }
            if (xmlStorage.Name == "Object")
            {
                if (xmlStorage.SubName.Contains("ParameterAdapter"))
                {
                    // found ParameterAdapter, update ParameterAccess and ParameterType 
                    MethodResult<string> result = xmlStorage.TryReadString("type-spec");
                    
                    if (result.Success)
                    {
                        string typeSpec = result.ResultObject;
                        // The specific Access and Type names must be replaced before the general
                        // namespace rewrites at 898 and 904, or these names would be caught by the
                        // broader replace.
                        if (typeSpec.Contains("Melviren.Simulation.RemoteItf.SimulationParameterAccess"))
                        {
                            typeSpec = typeSpec.Replace("Melviren.Simulation.RemoteItf.SimulationParameterAccess",
                                "Melmedex.Simulation.Core.DataModel.Parameters.ParameterAccess");

                        }
                        if (typeSpec.Contains("Melviren.Simulation.RemoteItf.SimulationParameterType"))
                        {
                            typeSpec = typeSpec.Replace("Melviren.Simulation.RemoteItf.SimulationParameterType",
                                "Melmedex.Simulation.Core.DataModel.Parameters.ParameterType");

                        }
                        // Handling a special case - Wb_CELL193::001 had a mistake of stating its Assembly as
                        //  "Melmedex.Simulation.RemoteItf.SimulationParameterAccess"(reads as "Melmedex" instead of "Melviren").
                        // It causes a new mistake - "...SimulationSimulationParameterAccess"
                        if (typeSpec.Contains("Melmedex.Simulation.RemoteItf.SimulationParameterAccess"))
                        {
                            typeSpec = typeSpec.Replace("Melmedex.Simulation.RemoteItf.SimulationParameterAccess",
                                "Melmedex.Simulation.Core.DataModel.Parameters.ParameterAccess");

                        }
                        if (typeSpec.Contains("Melmedex.Simulation.RemoteItf.SimulationParameterType"))
                        {
                            typeSpec = typeSpec.Replace("Melmedex.Simulation.RemoteItf.SimulationParameterType",
                                "Melmedex.Simulation.Core.DataModel.Parameters.ParameterType");

                        }
                        // Runs after the specific replacements, so only the remaining RemoteItf
                        // references are moved to the Core namespace.
                        if (typeSpec.Contains("Melviren.Simulation.RemoteItf"))
                        {
                            typeSpec = typeSpec.Replace("Melviren.Simulation.RemoteItf",
                                "Melviren.Simulation.Core");

                        }
                        if (typeSpec.Contains("Melmedex.Simulation.RemoteItf"))
                        {
                            // The misspelled namespace is also mapped to the Melviren Core
                            // namespace.
                            typeSpec = typeSpec.Replace("Melmedex.Simulation.RemoteItf",
                                "Melviren.Simulation.Core");

                        }

                        // Written back even if nothing changed, because the type-spec was read
                        // successfully.
                        xmlStorage.WriteString("type-spec", typeSpec);
                    }
                }
                // don't visit nested componenets and objects in target container
                return false;
            }
            return base.Visit(xmlStorage, context);
        }
    }
}
