using System;
using System.Linq;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System.Collections.Generic;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// This migration is written for 18.2.0
    /// The fundamental problem that created this migration is the need for WB to modify certain settings on ACP middle layer
    /// objects depending on the different settings of ACP GUI objects.
    /// ACP GUI objects live in  ACPDataObjectSetup
    /// ACP middle layer objects live in  ACPDataObjectSimulation
    /// WB runs on top of middle layer objects
    /// Actual setting really resides on the middle layer entities.
    /// In the normal flow of persistence reading,
    /// WB (and, maybe ACP?) will migrate setting of GUI objects (ACPDataObjectSetup),
    /// but much of actual setting data is stored on middle layer entities that
    /// WB is not aware at the time of data migration. This situation meant the WB didn't have
    /// ways to query any middle layer setting information required at the time of migration.
    /// In this case, WB needed a access to a certain setting on ACP GUI object that has
    /// a direct mapping to a setting on ACP middle layer entity.
    /// Without changing much of the existing behavior, WB had to find a way to read in the actual settings
    /// from  middle layer entities in advance in case it needs it.
    /// It is known that ACP conducts entity property migration, so WB comes up with this migration handler to handle
    /// the requirement. In the member function OnContainerReadComplete(), WB put its own migration logic.
    /// Also, this migration logic to WB migration class changed persistence migration order.
    /// Thus, this migration would run after entity migration instead of after ACP GUI object migration as a side effect.
    /// </summary>
    public class ACPAllowRenumberingMigrationHandler: MigrationHandlerToReadEntityProperties
    {
        /// <summary>
        /// AllowRenumbering setting read for each SolidSectionData entry.
        /// </summary>
        public Dictionary<string, bool> AllowRenumberingMap;

        /// <summary>
        /// Creates the handler that reads the AllowRenumbering setting of ACP setup containers.
        /// </summary>
        /// <param name="name">handler name</param>
        /// <param name="scope">persistence scope</param>
        /// <param name="version">persistable model version</param>
        /// <param name="fwversion">target framework version</param>
        public ACPAllowRenumberingMigrationHandler(string name, PersistenceScope scope, Version version, Version fwversion)
            : base(name, scope, version,fwversion)
        {
            // No need to create mapping for the corresponding ACP addins because this Persistence handler is used for a specific scenrio with a specific version received in the entity manager
            ContainerType = "ACP.Addin:SetupContainer";
            // Only setup data objects and solid section entries are read; the loop in
            // OnContainerReadComplete tells them apart by key text.
            ClassTypes = new string[] {"SetupDataObject", "SolidSectionData"};
            // In our case, only AllowRenumbering is a property we are intersted in.
            Properties = new[] { "AllowRenumbering" };
            // Filled by the base reader as containers are visited and emptied again after each
            // read completes.
            ContainerEntityPropertiesMap = new Dictionary<string, ContainerEntityProperties>();

        }
        /// <summary>
        /// Collects the AllowRenumbering setting for each SolidSectionData once a container has been read.
        /// </summary>
        protected override void OnContainerReadComplete()
        {
            // Each value holds the entries read from one container, so every container yields at
            // most one map entry.
            foreach (var containerProp in ContainerEntityPropertiesMap.Values)
            {
                // To support the multiple parts, assign for each part data
                string solidSectionData = null;
                // Stays false when no setup entry carries a parsable AllowRenumbering value.
                bool allowRenumbering = false;
                foreach (KeyValuePair<string, EntityProperties> entry in containerProp) {
                    string key = entry.Key;
                    // Note that SolidSectionData doesn't appear only once in the persistence. 
                    // As of 2018/08/23, it can appear twice. 
                    // I'm checking against the one following SetupDataObject based on my current understanding.
                    // If SetupDataObject appears first in the dictionary for the middle layer unit test, then I would say the persistence reader sorts out the order.
                    if (key.Contains("SolidSectionData"))
                    {
                        // If several SolidSectionData keys occur, the last one seen in this
                        // container is the one recorded.
                        solidSectionData = key;
                    } else if (key.Contains("SetupDataObject"))
                    {
                        Property entityProp = entry.Value.GetProperty("AllowRenumbering");
                        if (entityProp != null) {
                            // A failed parse sets the out value to false, so an unreadable setting
                            // counts as not allowing renumbering.
                            bool.TryParse(entityProp.Value as string, out allowRenumbering);
                        }
                    }


                } // end loop entries in entitiyprop
                // The first value recorded for a key wins; later containers with the same key are
                // ignored. AllowRenumberingMap must be assigned before this runs, since it is
                // never created here.
                if (!String.IsNullOrEmpty(solidSectionData) && (!AllowRenumberingMap.ContainsKey(solidSectionData)))
                {
                    AllowRenumberingMap.Add(solidSectionData, allowRenumbering);    // Assign new entry.
                }
            }
            // Probably no need to empty out this property. In cse this property is laked, this will remove any intermediate content which is no longer valid maybe.
            // Well, It's safe under assumption that the migration run only once. No other migration is taking this data.
            ContainerEntityPropertiesMap.Clear();
        }
    }
}
