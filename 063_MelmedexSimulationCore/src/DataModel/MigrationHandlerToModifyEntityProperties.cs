using System;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// This MigrationHandler is used for updating physics PreferenceProperties to add
    /// PhysicsType. added from UpdateDynamicDataModel migration
    /// </summary>
    public class MigrationHandlerToModifyEntityProperties : MigrationHandlerBase
    {
        /// <summary>
        /// Class type of the objects to modify.
        /// </summary>
        public string ClassType;
        /// <summary>
        /// Names of the properties to set.
        /// </summary>
        public string[] Properties;
        /// <summary>
        /// Values of the properties to set.
        /// </summary>
        public object[] Values;

        /// <summary>
        /// Creates a new persistence category handler in charge of visiting a particular category.
        /// The handler can be registered from the startup to handle a custom data model. It can then be
        /// used from the entity manager to read properties as a container is visited. This handler is used
        /// for a specific scenrio with a specific version.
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
        public MigrationHandlerToModifyEntityProperties(string name, PersistenceScope scope, System.Version version, System.Version fwversion)
            : base(name, scope)
        {
            TargetPersistableModelVersion = version;
            TargetFrameworkVersion = fwversion;
        }

        /// <summary>
        /// Sets the configured properties on the matching objects.
        /// </summary>
        /// <param name="xmlStorage"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
        {
            if (string.IsNullOrEmpty(xmlStorage.Name))
                return true;
            // The subname check is only a cheap filter; the exact class-type comparison below
            // decides.
            if (xmlStorage.Name != "Object" || !xmlStorage.SubName.Contains(ClassType))
                return true;

            MethodResult<string> classType = xmlStorage.TryReadString("class-type");
            if (!classType.Success || classType.ResultObject != ClassType)
                return true;

            MethodResult<string> memberData = xmlStorage.TryReadString("member-data");
            if (!memberData.Success)
                return true;
            string str = memberData.ResultObject;
            if (String.IsNullOrEmpty(str))
                return true;
            System.Collections.Specialized.IOrderedDictionary orderedDictionary =
                Melmedex.Core.Persistence.Migration.ProjectPersistDataHelper.ConvertStringToDictionary(str);
            // Properties and Values are paired by index, so Values must be at least as long as
            // Properties.
            for (int i = 0; i < Properties.Length; i++)
            {
                // Existing keys keep their place in the ordered dictionary; missing ones are
                // appended at the end.
                if (orderedDictionary.Contains(Properties[i]))
                    orderedDictionary[Properties[i]] = Melmedex.Core.Persistence.Migration.ProjectPersistDataHelper.ConvertObjectToString(Values[i]);
                else
                    orderedDictionary.Add(Properties[i], Melmedex.Core.Persistence.Migration.ProjectPersistDataHelper.ConvertObjectToString(Values[i]));
            }
            xmlStorage.WriteString("member-data",
                    Melmedex.Core.Persistence.Migration.ProjectPersistDataHelper.ConvertDictionaryToString(orderedDictionary));
            return base.Visit(xmlStorage, context);
        }
    }
}
