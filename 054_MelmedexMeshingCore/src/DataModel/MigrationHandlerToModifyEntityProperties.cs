/*
 * Rewrites the serialized member data of stored objects whose class-type equals ClassType. It sets
 * each Properties[i] to Values[i] converted to a string, adding the key when it is absent. It then
 * writes the member-data string back and hands the object to the base visit.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;

namespace Melmedex.Meshing.Core.DataModel
{
    public class MigrationHandlerToModifyEntityProperties : MigrationHandlerBase
    {
        /// <summary>
        /// Properties and Values are read by the same index, so Values needs at least
        /// Properties.Length entries.
        /// </summary>
        public string ClassType;
        public string[] Properties;
        public object[] Values;

        public MigrationHandlerToModifyEntityProperties(string name, PersistenceScope scope, Version version, Version fwversion) : base(name, scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            var name = xmlStorage.Name;

            if (string.IsNullOrEmpty(name))
            {
                return true;
            }

            // The SubName check is only a substring pre-filter. The exact class-type comparison
            // below decides whether the object matches.
            if (xmlStorage.Name != "Object" || !xmlStorage.SubName.Contains(ClassType))
            {
                return true;
            }

            var res = xmlStorage.TryReadString("class-type");

            if (res.Success && res.ResultObject == ClassType)
            {
                res = xmlStorage.TryReadString("member-data");

                if (res.Success)
                {
                    var memberDataStr = res.ResultObject;

                    // An object with missing or empty member data is left unchanged and is not
                    // passed to the base visit.
                    if (string.IsNullOrEmpty(memberDataStr))
                    {
                        return true;
                    }

                    var memberData = ProjectPersistDataHelper.ConvertStringToDictionary(memberDataStr);

                    for (var i = 0; i < Properties.Length; i++)
                    {
                        // An existing key is overwritten in place, and the continue keeps Add for
                        // keys not yet present.
                        if (memberData.Contains(Properties[i]))
                        {
                            memberData[Properties[i]] = (ProjectPersistDataHelper.ConvertObjectToString(Values[i]));
                            continue;
                        }
                        memberData?.Add(Properties[i], ProjectPersistDataHelper.ConvertObjectToString(Values[i]));
                    }

                    xmlStorage.WriteString("member-data", ProjectPersistDataHelper.ConvertDictionaryToString(memberData));
                    // This is the only path that calls base.Visit. Every early exit returns true
                    // without calling it.
                    return base.Visit(xmlStorage, context);
                }
            }
            return true;
        }
    }
}
