using System;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
#pragma warning disable 1591
    /// <summary>
    /// Migration handler helps to migrate Mechanical data saved in the project file.
    /// </summary>
    internal class MechanicalMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// Create a new instance of Mechanical Migration handler
        /// </summary>
        /// <param name="name">name of the instance</param>
        /// <param name="scope">Persistence scope</param>
        /// <param name="version">Persistence version</param>
        /// <param name="fwversion">Persistence Framework version</param>
        public MechanicalMigrationHandler(string name, PersistenceScope scope, System.Version version, System.Version fwversion)
            :this (name,null, scope,version,fwversion)
        {
        }
        /// <summary>
        /// Create a new instance of Mechanical Migration handler
        /// </summary>
        /// <param name="name">name of the instance</param>
        /// <param name="description">description of this persistence handler</param>
        /// <param name="scope">Persistence scope</param>
        /// <param name="version">Persistence version</param>
        /// <param name="fwversion">Persistence Framework version</param>
        public MechanicalMigrationHandler(string name, string description, PersistenceScope scope, System.Version version, System.Version fwversion)
            :base(name,description,scope)
        {
            // These two versions decide which saved files this handler applies to.
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }
    }
#pragma warning restore 1591
}
