/*
 * Builds, once at construction, a name-keyed catalogue of UserObjectDefinition objects from a
 * parsed data model's user-object entries, and afterwards only answers lookups. Each definition is
 * made for DataModelUserObject and takes the extension of the owning application's definition.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.XmlDataModel.Application;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.Core.Locale;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.Core.CustomApplication
{
    public class DataModelDefinition
    {
        public DataModelDefinition(Application application, DataModel dataModel)
        {
            Application = application;
            Name = dataModel.Name;
            Icon = dataModel.Icon;
            foreach (var userObject in dataModel.UserObjects)
            {
                var definition = new UserObjectDefinition(typeof(DataModelUserObject));
                definition.Extension = application.ApplicationDefinition.Extension;
                definition.ReadDataModel(userObject);
                // Two entries may share a name if their ObjectType differs; a repeated name and
                // type throws before anything is added.
                var overlap = _userObjectDefinitions.Values.Any(def => def.Name == definition.Name && def.ObjectType == definition.ObjectType);
                if (overlap)
                    throw new Exception(Message.Format("The name {0} already exists for {1} type.", definition.Name,
                        definition.ObjectType));
                // Keyed by the data model entry's name; Dictionary.Add also throws on a repeated
                // key.
                _userObjectDefinitions.Add(userObject.Name, definition);
            }
        }
        #region Properties

        public Application Application { get; private set; }
        public string Name { get; private set; }
        public string Icon { get; private set; }

        #endregion


        #region Methods

        public IEnumerable<UserObjectDefinition> GetUserObjectDefinitionsByParentName(string parentName)
        {
            // Compares the Parent of each definition's underlying XML user object with the given
            // name.
            return _userObjectDefinitions.Values.Where(def => (def.DataModel as XmlDataModel.Application.UserObject).Parent == parentName);
        }

        public UserObjectDefinition GetUserObjectDefinitionByName(string name)
        {
            UserObjectDefinition def;
            // Unknown names return null instead of throwing.
            _userObjectDefinitions.TryGetValue(name, out def);
            return def;
        }

        #endregion

        protected Dictionary<string, UserObjectDefinition> _userObjectDefinitions = new Dictionary<string, UserObjectDefinition>();
    }
}
