/*
 * Rewrites persisted SimulationImportOptions objects so the rigid transform settings stored as
 * separate member-data entries are moved into one nested RigidTransform entry. Visit narrows the
 * walk to Object nodes whose subname contains and whose class-type equals SimulationImportOptions,
 * parses member-data into an ordered dictionary, pulls out the listed keys, removes them from the
 * top level, and adds them back as one serialized group before writing member-data again.
 */
namespace Melmedex.Simulation.Core.DataModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;

    /// <summary>
    /// This MigrationHandler is used for regrouping rigid transformation PreferenceProperties
    /// to a grouped property Field. Target:PrmOrientation Geometry migration.
    /// </summary>
    public class MigrationHandlerToRegroupRigidTransform : MigrationHandlerBase
    {
        /// <summary>
        /// Keys moved into the RigidTransform group; member-data keys not in this list stay at the
        /// top level.
        /// </summary>
        private readonly List<string> propertiesToRegroup = new List<string>
                                                                {
                                                                    "TransformOriginal",
                                                                    "OriginX",
                                                                    "OriginY",
                                                                    "OriginZ",
                                                                    "ThetaXY",
                                                                    "ThetaYZ",
                                                                    "ThetaZX"
                                                                };

        /// <summary>
        /// Creates a MigrationHandlerToRegroupRigidTransform to help migrate model
        /// persistence data by regrouping the rigid transform data fields.
        /// </summary>
        /// <param name="name">
        /// Name of the handler
        /// </param>
        /// <param name="scope">
        /// The persistence scope: transient, global or local
        /// </param>
        /// <param name="version">
        /// The persistence version (datamodel version)
        /// </param>
        /// <param name="fwversion">
        /// The file version (framework of the datamodel)
        /// </param>
        public MigrationHandlerToRegroupRigidTransform(
            string name,
            PersistenceScope scope,
            Version version,
            Version fwversion)
            : base(name, scope)
        {
            this.TargetPersistableModelVersion = version;
            this.TargetFrameworkVersion = fwversion;
        }

        /// <summary>
        /// Returns true for every node it leaves alone so the walk goes on into children; only a
        /// rewritten object is passed on to the base visit.
        /// </summary>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            if (string.IsNullOrEmpty(xmlStorage.Name))
            {
                return true;
            }

            // A cheap subname check first; the exact class-type comparison below rejects objects
            // whose subname merely contains the text.
            if (xmlStorage.Name != "Object" || !xmlStorage.SubName.Contains("SimulationImportOptions"))
            {
                return true;
            }

            var classType = xmlStorage.TryReadString("class-type");
            if (!classType.Success || classType.ResultObject != "SimulationImportOptions")
            {
                return true;
            }

            var memberData = xmlStorage.TryReadString("member-data");
            if (!memberData.Success)
            {
                return true;
            }

            var str = memberData.ResultObject;
            if (string.IsNullOrEmpty(str))
            {
                return true;
            }

            var orderedDictionary = ProjectPersistDataHelper.ConvertStringToDictionary(str);
            // ToDictionary copies the matching entries into a separate collection, so removing
            // them from orderedDictionary in the loop below does not alter the sequence being
            // enumerated.
            IDictionary memberSettingOut = orderedDictionary.Cast<DictionaryEntry>()
                .Where(member => this.propertiesToRegroup.Contains(member.Key as string)).ToDictionary(
                    member => member.Key,
                    member => member.Value);
            // None of the listed keys is present, so the object is left unchanged and no empty
            // RigidTransform entry is added.
            if (memberSettingOut.Count <= 0)
            {
                return true;
            }

            foreach (DictionaryEntry setting in memberSettingOut)
            {
                orderedDictionary.Remove(setting.Key);
            }

            // For example member-data holding Name, OriginX and OriginY becomes Name followed by a
            // RigidTransform entry whose string value holds OriginX and OriginY; the group is
            // added after the remaining entries.
            orderedDictionary.Add("RigidTransform", ProjectPersistDataHelper.ConvertDictionaryToString(memberSettingOut));
            xmlStorage.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(orderedDictionary));
            return base.Visit(xmlStorage, context);
        }
    }
}
