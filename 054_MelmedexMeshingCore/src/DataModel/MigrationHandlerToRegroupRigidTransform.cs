using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;

// This handler fixes all instances of MeshingImportOptions that has this:
// "TransformOriginal", "OriginX", "OriginY", "OriginZ", "ThetaXY", "ThetaYZ", "ThetaZX"
// That are not inside a RigidTransform dictionary - because they were added after a release.
// We should only add an upgrader if there might be an incorrect version in the wild.
// Currently in 16.2 and 17.0, MeshingImportOptions is serialized without the "RigidTransform" dictionary.

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// Moves the flat transform members of MeshingImportOptions into one nested RigidTransform
    /// dictionary stored as a string inside member-data.
    /// </summary>
    internal class MigrationHandlerToRegroupRigidTransform : MigrationHandlerBase
    {
        private readonly List<string> propertiesToRegroup = new List<string>
        {
            "TransformOriginal", "OriginX", "OriginY", "OriginZ", "ThetaXY", "ThetaYZ", "ThetaZX"
        };

        public MigrationHandlerToRegroupRigidTransform(
            string name,
            PersistenceScope scope,
            Version version,
            Version fwversion)
            : base(name, scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        // Note that the visit is going to be called for all objects in all containers, so I should
        // be doing some filtering to make sure I am in the right entity (for example: MeshingImportOptions)
        // and that I should handle the version.
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            var name = xmlStorage.Name;

            if (string.IsNullOrEmpty(name))
            {
                return true;
            }

            // The sub name filter is only a quick pre-check; the class-type must equal
            // "MeshingImportOptions" exactly.
            if (xmlStorage.Name != "Object" || !xmlStorage.SubName.Contains("MeshingImportOptions"))
            {
                return true;
            }

            var res = xmlStorage.TryReadString("class-type");

            if (res.Success && res.ResultObject == "MeshingImportOptions")
            {
                res = xmlStorage.TryReadString("member-data");

                if (res.Success)
                {
                    var memberDataStr = res.ResultObject;

                    if (string.IsNullOrEmpty(memberDataStr))
                    {
                        return true;
                    }

                    var memberData =
                        ProjectPersistDataHelper.ConvertStringToDictionary(memberDataStr);

                    // The matches are copied into a new dictionary first, because removing entries
                    // from memberData while enumerating it would invalidate the enumeration.
                    IDictionary branch = memberData.Cast<DictionaryEntry>()
                        .Where(member => propertiesToRegroup.Contains(member.Key as string))
                        .ToDictionary(member => member.Key, member => member.Value);

                    // When none of the members are present, for example in data already grouped,
                    // nothing is written, so the handler leaves upgraded data alone.
                    if (branch.Count > 0)
                    {
                        foreach (DictionaryEntry entry in branch)
                        {
                            memberData.Remove(entry.Key);
                        }

                        // Add throws if a RigidTransform entry already exists alongside flat
                        // members.
                        memberData.Add("RigidTransform", ProjectPersistDataHelper.ConvertDictionaryToString(branch));
                        xmlStorage.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(memberData));
                        return base.Visit(xmlStorage, context);
                    }
                }
            }
            return true;
        }
    }
}
