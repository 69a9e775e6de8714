/*
 * Holds the live objects of one application data model, keyed by id, and creates them from the
 * definitions in its DataModelDefinition. New objects are initialised from a definition and then
 * added to the id map. Serialization stores only the model name and the object list. A loaded
 * instance parks its objects in a temporary list: UpdateMaxIdFromTmpObjects must run before
 * InitAfterLoad, which rebuilds, registers and links those objects and then empties the list.
 */
using Melmedex.Core.Locale;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.XmlDataModel.Application;

namespace Melmedex.ACT.Core.CustomApplication
{
	[Serializable]
	public class DataModelInstance : ISerializable, ICustomDataModel
    {
        #region Events

        public event EventHandler ObjectCreated;
        public event EventHandler ObjectChanged;
        public event DataModelChildAddedEventHandler ChildObjectAdded;

        #endregion

        public DataModelInstance(Application application, DataModelDefinition definition)
        {
            _application = application;
            _dataModelDefinition = definition;
        }

        #region Properties

        public string Name { get { return _dataModelDefinition.Name; } }
        public Application Application { get { return _application; } }
        public DataModelDefinition Definition { get { return _dataModelDefinition; } }

        #endregion

        #region Methods

        public IList<ICustomUserObject> GetObjectsByName(string name)
        {
            // Objects whose UserEntity is not an ICustomUserObject appear as null entries in the
            // result.
            return _userObjects.Values.Where(o => o.Name == name).Select(o => o.UserEntity as ICustomUserObject).ToList();
        }

        public DataModelUserObject CreateObject(UserObjectDefinition definition)
        {
            return CreateObject(definition, _application.ApplicationContext.NewId);
        }

        public DataModelUserObject CreateObject(string definitionName, int id)
        {
            // Returns null rather than throwing for an unknown definition name, and InitAfterLoad
            // relies on this to log missing entities.
            var userObjectDefinition = Definition.GetUserObjectDefinitionByName(definitionName);
            if (userObjectDefinition == null)
                return null;

            return CreateObject(userObjectDefinition, id);
        }

        public DataModelUserObject CreateObject(UserObjectDefinition definition, int id)
        {
            var dataModelUserObject = new DataModelUserObject(_application.Extension, id);
            dataModelUserObject.DataModel = this;
            dataModelUserObject.InitFromDefinition(definition);
            // Dictionary.Add throws if an object with the same id is already held.
            AddExistingObject(dataModelUserObject);
            return dataModelUserObject;
        }

        public ICustomUserObject CreateDataModelObject(string name, ICustomUserObject parent, string caption = null)
        {
            var def = Definition.GetUserObjectDefinitionByName(name);
            DataModelUserObject entity = null;
            if (def != null)
            {
                // A non-null parent must be a UserObject, because its Entity is read; a null
                // parent passes null to the context.
                var parentEntity = (parent == null ? null : (parent as UserObject).Entity);
                entity = _application.ApplicationContext.CreateDataModelEntity(this, parentEntity as DataModelUserObject, def, caption);
            }

            // Null comes back when the name is unknown or the context creates no entity.
            if (entity != null)
                return entity.UserEntity as UserObject;
            return null;
        }
        public void DeleteDataModelObject(ICustomUserObject obj)
        {
            _userObjects.Remove(obj.Id);
            _application.ApplicationContext.RemoveDataModelUserObject((obj as UserObject).Entity);
        }

        internal void AddExistingObject(DataModelUserObject entity)
        {
            _userObjects.Add(entity.Id, entity);
        }

        #endregion

        #region Call backs
        /// <summary>
        /// These callbacks send the entity as sender with empty EventArgs; the child-added event
        /// sends the parent and carries the child in its arguments.
        /// </summary>
        public void OnObjectCreated(DataModelUserObject entity)
        {
            if (ObjectCreated != null)
                ObjectCreated(entity, new EventArgs());
        }
        public void OnObjectChanged(DataModelUserObject entity)
        {
            if (ObjectChanged != null)
                ObjectChanged(entity, new EventArgs());
        }
        public void OnChildObjectAdded(DataModelUserObject parent, DataModelUserObject child)
        {
            if (ChildObjectAdded != null)
                ChildObjectAdded(parent, new DataModelChildAddedEventArgs() { Child = child });
        }
        #endregion

        public void InitAfterLoad()
        {
            foreach (var userObject in _tmpObjects)
            {
                userObject.InitAfterLoad();
                // A flagged object is not reused: a fresh object is built from the current
                // definition under the saved id, and the loaded values are copied onto it. Other
                // objects are attached and registered as they were loaded.
                if (userObject.BasedOnDefinition)
                {
                    var newObject = CreateObject(userObject.Name, userObject.Id);
                    if (newObject == null)
                        Log.WriteError(Message.Format("Can not find entity {0}.", userObject.Name));
                    else
                    {
                        newObject.CopyFrom(userObject, true, true);
                        _application.ApplicationContext.RegisterEntity(newObject);
                    }
                }
                else
                {
                    userObject.DataModel = this;
                    AddExistingObject(userObject);
                    _application.ApplicationContext.RegisterEntity(userObject);
                }
            }

            // InitParent runs in a second pass, after every loaded object is in the id map.
            foreach (var userObject in _userObjects.Values)
            {
                userObject.InitParent();
            }

            // After clearing, a second call does no loading work, and UpdateMaxIdFromTmpObjects
            // finds nothing to report.
            _tmpObjects.Clear();
        }


        protected DataModelInstance(SerializationInfo info, StreamingContext context)
        {
            var dataModelName = info.GetString("DataModelName");

            // The StreamingContext must carry the Extension as its Context. The definition comes
            // from the instance the application already holds under the saved name, not from the
            // stream.
            var extension = (Extension)context.Context;
            _application = extension.ApplicationContext.ApplicationAPI as Application;
            var instance = _application.GetDataModelByName(dataModelName) as DataModelInstance;
            _dataModelDefinition = instance.Definition;
            // Loaded objects wait here until InitAfterLoad.
            _tmpObjects = info.GetValue<List<DataModelUserObject>>("UserObjects");

        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("DataModelName", _dataModelDefinition.Name);
            // Ids travel inside the serialized objects, and InitAfterLoad reuses them.
            info.AddValue("UserObjects", _userObjects.Values.ToList());
        }

        internal void UpdateMaxIdFromTmpObjects()
        {
            foreach (var userObject in _tmpObjects)
            {
                _application.ApplicationContext.UpdateMaxId(userObject.Id);
                userObject.AllProperties.ForEach(o => _application.ApplicationContext.UpdateMaxId(o.Id));
            }
        }

        #region Fields

        protected Dictionary<int, DataModelUserObject> _userObjects = new Dictionary<int, DataModelUserObject>();

        internal IEnumerable<DataModelUserObject> AllCreatedObjects { get { return _userObjects.Values; } }


        protected Application _application;
        protected DataModelDefinition _dataModelDefinition;
        /// <summary>
        /// Assigned only by the deserialization constructor, so it is null on instances made with
        /// the public constructor.
        /// </summary>
        private readonly List<DataModelUserObject> _tmpObjects;

        #endregion

    }

    /// <summary>
    /// Carries the added child, while the parent is sent as the event sender.
    /// </summary>
    public class DataModelChildAddedEventArgs : EventArgs
    {
        public DataModelUserObject Child { get; set; }
    }

}
