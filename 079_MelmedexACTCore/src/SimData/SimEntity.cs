using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Callbacks;
using Melmedex.ACT.Core.Messages;
using Melmedex.ACT.Core.Properties;
using Melmedex.ACT.Core.UserObject;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Xml;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Locale;
using SimEntityDataModel = Melmedex.ACT.Core.XmlDataModel.SimEntity;
using AttributeCollection = Melmedex.ACT.Core.Utilities.AttributeCollection;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    ///     Base object that represents a concept in the simulation tree.
    /// </summary>
    [Serializable()]
    public class SimEntity : MarshalByRefObject, ISerializable, INotifyPropertyChanged
    {
        protected int _id = -1;

        protected List<SimEntity> _childrenEntities = new List<SimEntity>();

        /// <summary>
        /// Filled only when reading a version 1 stream. It is consumed by InitAfterLoad.
        /// </summary>
        private readonly List<SimProperty> _tmpProperties = new List<SimProperty>();

        private readonly Dictionary<string, bool> _deserializedProperties = new Dictionary<string, bool>();

        /// <summary>
        /// Stream format version written by GetObjectData. The reader accepts 1 up to this value.
        /// </summary>
        private const int _versionObj = 3;

        private SimDataManager _simDataManager;
        private Extension _extension;

        protected SimDataDefinition _definition;
        protected ApplicationContext _appContext;
        protected ApplicationAPI _applicationApi;

        /// <summary>
        /// 0 or -1 means no parent. Only values above 0 are resolved.
        /// </summary>
        private int _parentId;
        protected string _internalName;
        protected string _caption;
        protected string _icon;
        protected int _version;

        private bool _suppressed;
        protected string _class;
        protected bool _basedOnDefinition;

        protected readonly Dictionary<string, SimActionDefinition> _actions = new Dictionary<string, SimActionDefinition>();

        private string _state;

        protected SimEntity _parentEntity;

        private bool _shown;

        private bool _isResume;

        private bool _initialized;

        private bool _isBound;

        private object _controller;

        private IUserObject _userEntity;

        private SimEntityDataModel _dataModel;

        /// <summary>
        /// Event raised when a property value of this object has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name of this object.
        /// This is a unique identifier for the object.
        /// </summary>
        [DataModelAttributeMap("Name")]
        public string Name
        {
            get { return _internalName; }
            internal set { _internalName = value; }
        }

        /// <summary>
        /// Object caption text used in the GUI tree node.
        /// </summary>
        [DataModelAttributeMap("Caption")]
        public string Caption
        {
            get { return _caption; }
            set
            {
                // Reassigning an equal string raises no change notification.
                if (value == _caption)
                    return;

                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// Icon file name for the GUI tree node.
        /// </summary>
        [DataModelAttributeMap("Icon")]
        public string Icon
        {
            get { return _icon; }
            set
            {
                if (value == _icon)
                    return;

                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Should this object only be visible when selecting its parent?
        /// The object is only visible when its relevant location is selected.
        /// </summary>
        public bool Contextual
        {
            get
            {
                return SimDataDefinition.Contextual;
            }
        }

        /// <summary>
        /// The version number of this object.
        /// </summary>
        [DataModelAttributeMap("Version")]
        public int Version
        {
            get { return _version; }
            internal set { _version = value; }
        }
        
        /// <summary>
        /// The scripting class that defines the behavior and properties of this object.
        /// </summary>
        [DataModelAttributeMap("Class")]
        public string Class
        {
            get { return _class; }
            internal set { _class = value; }
        }

        /// <summary>
        /// Checks to see if the data is initialized from a saved data or to create a new instance.
        /// </summary>
        internal bool IsResume
        {
            get { return _isResume; }
            set { _isResume = value; }
        }

        /// <summary>
        /// Indicates if the object is bound with the underlyingapplication object, 
        /// i.e. if an application entity is currently assigned to this object. True if bound otherwise false.
        /// </summary>
        public bool BoundWithApplication
        {
            get { return _isBound; }
            private set { _isBound = value; }
        }

        /// <summary>
        /// Application entity corresponding to this object.
        /// </summary>
        public IApplicationEntity ApplicationEntity { get; private set; }

        /// <summary>
        /// User-level representation of this object.
        /// </summary>
        public IUserObject UserEntity
        {
            // Created lazily on first access. It is also recreated after UnbindWithApplication
            // clears it.
            get { return _userEntity ?? (_userEntity = CreateUserEntity()); }
            protected set { _userEntity = value; }
        }

        protected virtual IUserObject CreateUserEntity()
        {
            return new UserEntity(this);
        }

        /// <summary>
        /// The parent entity object.
        /// </summary>
        public SimEntity ParentEntity
        {
            get
            {
                return _parentEntity;
            }
            // Detaches from the old parent before attaching to the new one. Reassigning the same
            // parent moves this object to the end of that parent's child list. Setting null leaves
            // _parentId at -1.
            protected set
            {
                if(_parentEntity != null)
                {
                    _parentId = -1;
                    _parentEntity.RemoveChildrenEntity(this);
                }

                _parentEntity = value;

                if (_parentEntity != null)
                {
                    _parentId = _parentEntity.Id;
                    _parentEntity.AddChildrenEntity(this);
                }
            }
        }
        
        /// <summary>
        /// Identifier for this object.
        /// It can be used to get an object from its extension definition.
        /// </summary>
        public ObjectIdentifier ObjectIdentifier
        {
            get
            {
                return new ObjectIdentifier(ObjectTypeEnum.OT_Loads, Name);
            }
        }

        /// <summary>
        /// Where this object is expected or can be added, such as under a model, result or a selection, etc.
        /// </summary>
        public ObjectLocationEnum ObjectLocation
        {
            get
            {
                if (_definition == null || _definition.Target == null)
                {
                    return ObjectLocationEnum.Unknown;
                }
                return _definition.Target.ObjectLocation;
            }
        }

        /// <summary>
        /// Parent object for <see cref="ApplicationEntity"/>, or <see cref="ParentEntity"/> if parent object is not yet bound.
        /// </summary>
        public IApplicationObject Parent
        {
            get
            {
                // A bound parent entity takes precedence. The application entity's own parent is
                // used only when this object is bound itself.
                if (ParentEntity != null && ParentEntity.BoundWithApplication)
                    return ParentEntity.ApplicationEntity;

                if(!BoundWithApplication)
                    return null;

                if (ApplicationEntity == null)
                    return null;

                return ApplicationEntity.Parent;
            }
        }

        /// <summary>
        /// Collection of child objects bound to the application.
        /// </summary>
        public IEnumerable<IApplicationObject> Children
        {
            // Deferred query over the live child list. Unbound children are skipped.
            get { return ChildrenEntities.Where(child => child.BoundWithApplication).Select(child => child.ApplicationEntity); }
        }

        /// <summary>
        /// Collection of child objects.
        /// </summary>
        public ReadOnlyCollection<SimEntity> ChildrenEntities { get { return _childrenEntities.AsReadOnly(); } }

        /// <summary>
        /// Extension that contains this object.
        /// </summary>
        public Extension Extension
        {
            get { return _extension; }
        }

        /// <summary>
        /// Custom attributes assigned to this object.
        /// </summary>
        public AttributeCollection Attributes { get; protected set; }

        /// <summary>
        /// SimDataManager to which this object is assigned.
        /// </summary>
        public SimDataManager SimDataManager
        {
            get { return _simDataManager; }
            internal set { _simDataManager = value; }
        }

        /// <summary>
        /// Definition of this object.
        /// </summary>
        public SimDataDefinition SimDataDefinition
        {
            get { return _definition; }
        }

        public int Id
        {
            get { return _id; }
        }

        internal void ResetId()
        {
            // Only the entity id changes. Property ids and the ids already stored by children stay
            // as they are.
            _id = _appContext.NewId;
        }
        
        /// <summary>
        /// Name of the extension that contains the definition of this object.
        /// </summary>
        public string ExtensionName
        {
            get { return _extension.Name; }
        }

        /// <summary>
        /// Is this object suppressed?
        /// </summary>
        public bool Suppressed
        {
            get { return _suppressed; }

            set
            {
                if (value.Equals(_suppressed))
                    return;

                // Raises PropertyChanged only. The OnSuppress and OnUnsuppress callbacks are
                // raised separately.
                _suppressed = value;
                OnPropertyChanged("Suppressed");
            }
        }

        /// <summary>
        /// Name of the registered extension state.
        /// </summary>
        public string State
        {
            get { return _state; }
            set
            {
                if (value == _state)
                    return;

                _state = value;
                OnPropertyChanged("State");
            }
        }

        private Type GetDataModelType()
        {
            // _dataModel is stored only when the object is not based on its definition (see
            // ReadDataModel), so the two branches read from different sources.
            if (_basedOnDefinition)
            {
                return _definition.DataModel.GetType();
            }
            return _dataModel.GetType();
        }

        /// <summary>
        /// Controller that implements the behavior of this object.
        /// </summary>
        public object Controller
        {
            get { return _controller; }
            set
            {
                // Callbacks are wired against the data model type chosen by GetDataModelType and
                // the extension's script scope, so ReadDataModel or InitFromDefinition must have
                // run first.
                _controller = value;
                if (_controller != null)
                {
                    AttributeHelper.InitializeCallbacks(this, false, _controller, GetDataModelType(), _extension.ScriptScope, _applicationApi);
                }               
            }
        }

        /// <summary>
        /// Flag that indicates if this object used as-is from its definition.
        /// </summary>
        public bool BasedOnDefinition
        {
            get
            {
                return _basedOnDefinition;
            }
        }

        /// <summary>
        /// Custom actions that can be applied to this object.
        /// </summary>
        public IDictionary<string, SimActionDefinition> Actions
        {
            get { return _actions; }
        }

        #region Properties collection

        /// <summary>
        /// Collection of properties assigned to this object.
        /// </summary>
        public IPropertyCollection Properties { get { return RootPropertyGroup.Properties; } }

        /// <summary>
        /// The root property group for this object.
        /// </summary>
        protected SimRootPropertyGroup RootPropertyGroup { get; private set; }

        private Dictionary<int, SimProperty> PropertiesById { get; set; }

        /// <summary>
        /// All properties accessed by identifier.
        /// </summary>
        public Dictionary<string, SimProperty> PropertiesByUniqueName { get; private set; }

        /// <summary>
        /// List of all properties recursively assigned to this object.
        /// </summary>
        public List<SimProperty> AllProperties { get; private set; }

        /// <summary>
        /// Must stay a non-readonly field. List&lt;T&gt;.Enumerator is a struct, and a readonly
        /// field would make MoveNext act on a copy. Only one iteration per object can run at a
        /// time.
        /// </summary>
        private List<ISimProperty>.Enumerator _currentEnumerator;

        /// <summary>
        /// Iterative access to <see cref="ISimProperty"/> of this object.
        /// </summary>
        public object FirstDProperties
        {
            get
            {
                // Iterates a snapshot, so adding or removing properties meanwhile does not
                // invalidate the iteration. Call this before NextDProperties.
                _currentEnumerator = AllProperties.Cast<ISimProperty>().ToList().GetEnumerator();
                return NextDProperties;
            }
        }

        /// <summary>
        /// Next <see cref="ISimProperty"/> if called after <see cref="FirstDProperties"/>, null at end.
        /// </summary>
        public object NextDProperties
        {
            get
            {
                // Skips properties that are not displayed. A null entry ends the iteration early
                // with null.
                do
                {
                    if (!_currentEnumerator.MoveNext())
                    {
                        return null;
                    }

                    if (_currentEnumerator.Current == null)
                    {
                        return null;
                    }
                }
                while (!_currentEnumerator.Current.Displayed);

                return _currentEnumerator.Current;
            }
        }
        #endregion

        #region Scoping

        /// <summary>
        /// Checks if this object has any default scoping.
        /// </summary>
        public bool HasDefaultScoping
        {
            get { return DefaultGeometryIds.Any(); }
        }

        /// <summary>
        /// List of identifiers to geometry that are associated to default scoping for a Load or Result object.
        /// </summary>
        public IEnumerable<int> DefaultGeometryIds
        {
            get
            {
                if (!BoundWithApplication)
                {
                    return Enumerable.Empty<int>();
                }

                return ApplicationEntity.DefaultGeometryIds;
            }
        }

        /// <summary>
        /// Default scoping for a Load or Result object.
        /// </summary>
        public ISelectionInfo DefaultScoping
        {
            get
            {
                if(!BoundWithApplication)
                    return null;

                return ApplicationEntity.DefaultScoping;
            }
        }

        #endregion

        /// <summary>
        /// Identifier of the parent object.
        /// </summary>
        public int ParentId
        {
            get { return _parentId; }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SimEntity"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public SimEntity(SimDataManager manager) : this(manager, manager.Extension.ApplicationContext.NewId) { /* NOP */ }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimEntity"/> class.
        /// </summary>
        /// <param name="extension">The extension.</param>
        public SimEntity(Extension extension) : this(extension, extension.ApplicationContext.NewId) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimEntity"/> class.
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <param name="id">The unique identifier.</param>
        public SimEntity(Extension extension , int id)
        {
            // A null extension leaves the application context and API null. The root property
            // group then receives a null API.
            if(extension != null)
            {
                _extension = extension;
                _appContext = _extension.ApplicationContext;
                _applicationApi = _appContext.ApplicationAPI;
            }

            _id = id;
            
            Attributes = new AttributeCollection();

            RootPropertyGroup = new SimRootPropertyGroup(_applicationApi, Extension, this);
            PropertiesByUniqueName = new Dictionary<string, SimProperty>();
            PropertiesById = new Dictionary<int, SimProperty>();
            AllProperties = new List<SimProperty>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimEntity" /> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="id">The unique identifier.</param>
        public SimEntity(SimDataManager manager, int id)
        {
            _simDataManager = manager;
            if(_simDataManager != null)
            {
                _extension = _simDataManager.Extension;
                _appContext = _extension.ApplicationContext;
                _applicationApi = _appContext.ApplicationAPI;
            }
            _id = id;

            Attributes = new AttributeCollection();

            RootPropertyGroup = new SimRootPropertyGroup(_applicationApi, Extension, this);
            PropertiesByUniqueName = new Dictionary<string, SimProperty>();
            PropertiesById = new Dictionary<int, SimProperty>();
            AllProperties = new List<SimProperty>();
        }

        internal virtual void InitAfterLoad(SimDataManager simMgr = null)
        {
            _simDataManager = simMgr;
            if (_simDataManager != null)
            {
                _extension = _simDataManager.Extension;
            }

            // When simMgr is null, _extension must already come from the deserialization context
            // or from an earlier constructor.
            _appContext = _extension.ApplicationContext;
            _applicationApi = _appContext.ApplicationAPI;
            
            // RootPropertyGroup is null only after a version 1 stream. Example: a property with Id
            // 7 and ParentPropertyId 3 goes into group 3 when 3 is a group in the same list; a
            // ParentPropertyId of 0 or an id not in the list puts it at the root.
            if (RootPropertyGroup == null)
            {
                RootPropertyGroup = new SimRootPropertyGroup(_applicationApi, Extension, this);

                var tmpDict = _tmpProperties.ToDictionary(item => item.Id, item => item);

                foreach (var property in _tmpProperties)
                {
                    if(property.ParentPropertyId > 0 && tmpDict.ContainsKey(property.ParentPropertyId))
                    {
                        var owner = tmpDict[property.ParentPropertyId] as SimPropertyGroup;
                        if (owner != null)
                        {
                            owner.Properties.Add(property);
                        }
                    }
                    else
                    {
                        RootPropertyGroup.Properties.Add(property);
                    }
                }
            }

            // The group and then every property are pointed back at this entity and its extension
            // once the tree is in place.
            RootPropertyGroup.InitAfterLoad(Extension, this);

            AllProperties.ForEach( o => o.InitAfterLoad(_extension, this) );
        }

        /// <summary>
        /// Whether a property has deserialized successfully.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <returns></returns>
        public bool IsPropertyDeserialized(string name)
        {
            bool result;
            // Unknown names give false. Names are the data-model keys, such as "Caption".
            return _deserializedProperties.TryGetValue(name, out result) ? result : false;
        }

        /// <summary>
        /// Sets the object associated to this identifier as parent of this object.
        /// </summary>
        internal virtual void InitParent()
        {
            // Only ids above 0 are resolved. An id that matches no entity keeps _parentId but
            // leaves ParentEntity null.
            if (_parentId > 0)
            {
                SimEntity parentSimEntity = null;

                // Without a manager the lookup goes through the application context instead.
                if (_simDataManager == null)
                {
                    parentSimEntity = Extension.ApplicationContext.GetSimEntityById(_parentId);
                }
                else
                {
                    parentSimEntity = _simDataManager.EntityById(_parentId);
                }

                if (parentSimEntity != null)
                {
                    ParentEntity = parentSimEntity;
                }
            }
        }

        /// <summary>
        /// Raised when object has changed.
        /// </summary>
        public event EventHandler ObjectChanged;

        /// <summary>
        /// Raises the <see cref="ObjectChanged" /> event.
        /// </summary>
        public virtual void OnObjectChanged()
        {
            if (ObjectChanged != null)
            {
                ObjectChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Raised when a child is added (object has no undo/redo).
        /// Child is already added when event is raised.
        /// </summary>
        /// <param name="entity">New child.</param>
        public virtual void OnChildAdded(SimEntity entity)
        {

        }

        /// <summary>
        /// Adds the child entity to child collection.
        /// </summary>
        /// <param name="entity">The entity.</param>
        internal void AddChildrenEntity(SimEntity entity)
        {
            // Null and duplicate children are ignored.
            if(entity != null && !_childrenEntities.Contains(entity))
            {
                _childrenEntities.Add(entity);
            }
        }

        /// <summary>
        /// Adds the child entity from child collection.
        /// </summary>
        /// <param name="entity">The entity.</param>
        internal void RemoveChildrenEntity(SimEntity entity)
        {
            if(entity != null && _childrenEntities.Contains(entity))
            {
                _childrenEntities.Remove(entity);
            }
        }

        /// <summary>
        /// Binds the specified entities to this object.
        /// This object shall not be bound when calling this method.
        /// </summary>
        /// <param name="userEntity">The user entity.</param>
        /// <param name="appEntity">Corresponding application entity.</param>
        /// <exception cref="System.Exception">Entity already bound.</exception>
        public void BindWithApplication(IUserObject userEntity, IApplicationEntity appEntity = null)
        {
            // Binding twice is rejected. Call UnbindWithApplication first.
            if (BoundWithApplication)
                throw new Exception("Entity already bound.");

            // Both references are assigned before BindEntity, so the application entity already
            // sees them. A null userEntity means the UserEntity getter later creates a default one
            // through CreateUserEntity.
            ApplicationEntity = appEntity;
            UserEntity = userEntity;

            if (appEntity != null)
                appEntity.BindEntity(this, !_isResume);

            // Set before the controller is created, so anything the controller reads through this
            // object already sees it as bound.
            BoundWithApplication = true;

            // The controller is built with the user entity as its only constructor argument.
            // Assigning it wires the script callbacks.
            if (!string.IsNullOrEmpty(Class))
                Controller = Extension.CreateObjectController(Class, new object[] { UserEntity });
            
            // Properties are bound last, after the controller and callbacks exist.
            AllProperties.ForEach(o => o.BindWithApplication());
        }

        /// <summary>
        /// Unbinds this object from the bound entities.
        /// </summary>
        public void UnbindWithApplication()
        {
            if (!BoundWithApplication)
                return;
            
            // Teardown runs in reverse order of binding: properties first, then the application
            // entity is disposed.
            AllProperties.ForEach(o => o.UnbindWithApplication());

            if (ApplicationEntity != null)
            {
                ApplicationEntity.Dispose();
            }

            BoundWithApplication = false;
            ApplicationEntity = null;
            // Cleared so the next UserEntity access creates a fresh one instead of reusing the old
            // binding's object.
            UserEntity = null;
            // A null controller only drops the reference, because the setter wires callbacks only
            // for a non-null value.
            Controller = null;
        }

        /// <summary>
        /// Generic method to create a new child object under this object. 
        /// </summary>
        /// <param name="objName">Name of the object that defines this object.</param>
        /// <returns>An instance of the object that derives from <see cref="SimEntity"/>.</returns>
        public IUserLoad CreateChild(string objName)
        {
            // Looks the name up as a SimLoad definition of this extension. Returns null for an
            // unknown name or when creation fails.
            var def = Extension.ApplicationContext.GetObjectDefinition<SimLoad>(Extension, objName);

            if (def == null)
                return null;

            var entity = _appContext.CreateEntity(def, this, false);
            if (entity == null)
                return null;

            entity.ParentEntity = this;

            // Casting throws InvalidCastException if the child's user entity does not implement
            // IUserLoad.
            return (IUserLoad)entity.UserEntity;
        }

        /// <summary>
        /// Adds the specified load to this object.
        /// </summary>
        /// <param name="entity">The load entity.</param>
        public void AddChild(SimEntity entity)
        {
            // Reparenting happens first, so OnChildAdded sees the child already in the list.
            entity.ParentEntity = this;
            OnChildAdded(entity);
        }

        /// <summary>
        /// Copies the data from the specified sim entity to the current object.
        /// </summary>
        /// <param name="other">The source object.</param>
        /// <param name="callMigrate">Whether to call uerObject.OnMigrate event if the version is not equal to other.</param>
        /// <param name="restorePropertyIds">Restore the property ids to those of the source.</param>
        public virtual void CopyFrom(SimEntity other, bool callMigrate , bool restorePropertyIds)
        {
            // Restore what has been deserialized
            foreach(var propInfo in GetType().GetProperties())
            {
                var dataModelMap = propInfo.GetSingleAttribute<DataModelAttributeMapAttribute>();
                
                // Version is never copied, so this object keeps its own version and the comparison
                // below can tell that the source is older or newer.
                if(propInfo.Name.ToLower(CultureInfo.InvariantCulture) == "version")
                    continue;

                if(dataModelMap != null && other.IsPropertyDeserialized(dataModelMap.PropertyName))
                {
                    var value = propInfo.GetValue(other, null);
                    propInfo.SetValue(this, value, null);
                }
            }

            // A null collection gets a clone of the source's. Otherwise the existing collection
            // object is kept and filled from the source through FillDynamicAttributes.
            if(Attributes == null)
            {
                Attributes = other.Attributes.Clone();
            }
            else
            {
                Attributes.FillDynamicAttributes(other.Attributes);
            }

            _parentId = other.ParentId;

            // Both indexes are rebuilt from this object's own property list. Property.CopyFrom may
            // change ids when restorePropertyIds is set, so the old Id keys would no longer match.
            // Properties are paired by UniqueName; a name with no counterpart in the source keeps
            // its values.
            PropertiesById.Clear();
            PropertiesByUniqueName.Clear();

            foreach (var property in AllProperties)
            {
                if (other.PropertiesByUniqueName.ContainsKey(property.UniqueName))
                {
                    property.CopyFrom(other.PropertiesByUniqueName[property.UniqueName], restorePropertyIds);
                }
                // Dictionary.Add throws ArgumentException if two properties share an Id or a
                // UniqueName.
                PropertiesById.Add(property.Id, property);
                PropertiesByUniqueName.Add(property.UniqueName, property);
            }

            // Migration runs only on request and only when the versions differ. The callback
            // receives the new user entity first and the source's second.
            if (callMigrate && other.Version != _version)
            {
                // PreMigrate Callback
                if (OnMigrateCallback != null)
                {
                    OnMigrateCallback.Invoke(UserEntity, other.UserEntity);
                }
            }
        }

        /// <summary>
        /// Called when a property value has changed.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        /// <summary>
        /// Tests if the object can be removed from its actual location.
        /// </summary>
        public bool CanDelete()
        {
            if (CanRemoveCallback == null)
                return true;

            return CanRemoveCallback.Invoke(UserEntity);
        }

        private bool IsLocationValid(IApplicationObject target, ObjectLocationEnum location)
        {
            // No definition, or a definition without a target, places no limit on location.
            if (_definition == null)
            {
                return true;
            }

            if (_definition.Target == null)
            {
                return true;
            }

            return _definition.Target.IsValidLocation(target, location);
        }

        /// <summary>
        /// Is this object valid (callback is tested and location is correct).
        /// </summary>
        public virtual bool IsValid()
        {
            if (!IsLocationValid(Parent, ObjectLocation))
                return false;

            if (IsValidCallback == null)
                return true;

            return IsValidCallback.Invoke(UserEntity);
        }

        /// <summary>
        /// Validates if this object can be moved to a different location,
        /// i.e. a custom callback is fired to accept or reject the request.
        /// </summary>
        /// <param name="target">The target parent object.</param>
        /// <param name="location">The target location.</param>
        /// <returns></returns>
        public bool CanDuplicate(IApplicationObject target, ObjectLocationEnum location)
        {
            // The location check comes first and can veto both callbacks. CanAdd decides only when
            // CanDuplicate is absent. With neither callback, a valid location is enough. When a
            // callback is present, target must not be null.
            if (!IsLocationValid(target, location))
                return false;

            // First check generic version
            if (CanAddCallback != null)
            {
                if (CanDuplicateCallback == null)
                    return CanAddCallback.Invoke(target.DataModelObject, Name);
            }

            // Then check duplicate specific version
            if (CanDuplicateCallback == null)
                return true;

            return CanDuplicateCallback.Invoke(UserEntity, target.DataModelObject);
        }

        #region Callbacks registrations

        /// <summary>
        /// My clear data callback.
        /// </summary>
        [DataModelCallbackMap("OnClearData")]
        protected OnDataStateChanged OnClearDataCallback;

        /// <summary>
        /// raise oncleardata for this object.
        /// </summary>
        public void OnClearData()
        {
            // Ignored until OnInit has run.
            if (!_initialized)
            {
                return;
            }

            if (OnClearDataCallback != null)
            {
                OnClearDataCallback.Invoke(UserEntity);
            }
        }

        /// <summary>
        /// My generate data callback.
        /// </summary>
        [DataModelCallbackMap("OnGenerateData")]
        protected OnDataStateChanged OnGenerateDataCallback;

        /// <summary>
        /// Raise ongeneratedata for this object.
        /// </summary>
        public void OnGenerateData()
        {
            if (OnGenerateDataCallback != null)
            {
                OnGenerateDataCallback.Invoke(UserEntity);
            }
        }

        /// <summary>
        /// Raised when project has loaded.
        /// NOTE. This is not a public callback at this point.
        /// </summary>
        [DataModelCallbackMap("OnReady")]
        protected OnReady OnReadyCallback;
        
        /// <summary>
        /// Raise onready for this object.
        /// </summary>
        public virtual void OnReady()
        {
            if (OnReadyCallback != null)
            {
                OnReadyCallback.Invoke();
            }
        }

        /// <summary>
        /// Called when a definition argument is provided that specifies a Suppressed/Unsuppressed callback.
        /// </summary>
        [DataModelCallbackMap("OnSuppress")]
        protected OnSuppressedStateChanged OnSuppressCallback;

        /// <summary>
        /// Called when a definition argument is provided that specifies a Suppressed/Unsuppressed callback.
        /// </summary>
        [DataModelCallbackMap("OnUnsuppress")]
        protected OnSuppressedStateChanged OnUnsuppressCallback;

        /// <summary>
        /// raise onsuppress for this object.
        /// </summary>
        public void OnSuppress()
        {
            if (OnSuppressCallback != null)
            {
                OnSuppressCallback.Invoke(UserEntity);
            }
        }

        /// <summary>
        /// raise onunsuppress for this object.
        /// </summary>
        public void OnUnsuppress()
        {
            if (OnUnsuppressCallback != null)
            {
                OnUnsuppressCallback.Invoke(UserEntity);
            }
        }

        /// <summary>
        /// Called when the object is copied from an object of another version.
        /// </summary>
        [DataModelCallbackMap("OnMigrate")]
        protected OnEntityMigrate OnMigrateCallback;

        /// <summary>
        /// Called when the object is bound, IUserEntity is ready.
        /// </summary>
        [DataModelCallbackMap("OnInit")]
        protected OnInitEntity OnInitCallback;
        
        /// <summary>
        /// raise oninit for this object.
        /// </summary>
        public void OnInit()
        {
            // Order matters: callback, then properties, then the initialized flag, then a replay
            // of any OnShow that arrived before initialization.
            if (OnInitCallback != null)
            {
                OnInitCallback.Invoke(UserEntity);
            }

            AllProperties.ForEach(o => o.OnInit());

            _initialized = true;

            if (_shown)
                OnShow();
        }

        /// <summary>
        /// Called when the added.
        /// </summary>
        [DataModelCallbackMap("OnAdd")]
        protected OnAddRemove OnAddCallback;

        /// <summary>
        /// raise onadd for this object.
        /// </summary>
        public void OnAdd()
        {
            if (OnAddCallback != null)
            {
                OnAddCallback.Invoke(UserEntity);
            }

            AllProperties.ForEach(o => o.OnAdd());
        }

        /// <summary>
        /// Called when the duplicated.
        /// </summary>
        [DataModelCallbackMap("OnDuplicate")]
        protected OnInitEntity OnDuplicateCallback;

        /// <summary>
        /// raise onduplicate for this object.
        /// </summary>
        public void OnDuplicate()
        {
            if (OnDuplicateCallback != null)
            {
                OnDuplicateCallback.Invoke(UserEntity);
            }

            AllProperties.ForEach(o => o.OnDuplicate());
        }

        /// <summary>
        /// Called when the object is about to be deleted.
        /// </summary>
        [DataModelCallbackMap("OnRemove")]
        protected OnAddRemove OnRemoveCallback;

        /// <summary>
        /// raise onremove for this object.
        /// </summary>
        public virtual void OnRemove()
        {
            // Callback and properties run while the parent link still exists. Detaching comes
            // last.
            if (OnRemoveCallback != null)
            {
                OnRemoveCallback.Invoke(UserEntity);
            }

            AllProperties.ForEach(o => o.OnRemove());

            ParentEntity = null;
        }

        /// <summary>
        /// Called when a body suppress state is changed.
        /// </summary>
        [DataModelCallbackMap("OnBodySuppressStateChange")]
        protected OnBodySupressStateChange OnBodySuppressStateChangeCallback;

        /// <summary>
        /// raise on body supression state changed event
        /// </summary>
        public void OnBodySuppressStateChange(uint refId, bool suppressed)
        {
            if (OnBodySuppressStateChangeCallback != null)
            {
                OnBodySuppressStateChangeCallback.Invoke(refId, suppressed);
            }
            AllProperties.ForEach(o => o.OnBodySuppressStateChange(refId, suppressed));
        }

        /// <summary>
        /// Called after the geometry is updatesd.
        /// </summary>
        [DataModelCallbackMap("OnAfterGeometryUpdate")]
        protected ActionCallback OnAfterGeometryUpdateCallback;

        /// <summary>
        /// raise on onAfterGeometryUpdate event
        /// </summary>
        public void OnAfterGeometryUpdate()
        {
            if (OnAfterGeometryUpdateCallback != null)
            {
                OnAfterGeometryUpdateCallback.Invoke();
            }
            AllProperties.ForEach(o => o.OnAfterGeometryUpdate());
        }

        /// <summary>
        /// Called to check whether the object is valid.
        /// </summary>
        [DataModelCallbackMap("IsValid")]
        protected IsValidLocation IsValidCallback;

        /// <summary>
        /// Called when adding a new object to determine if the object can be added at the designated location.
        /// </summary>
        [DataModelCallbackMap("CanAdd")]
        protected CanAdd CanAddCallback;

        /// <summary>
        /// Called when copying/pasting or "Moving" an object from one location to another
        /// to determine if that object can be added at the designated location.
        /// </summary>
        [DataModelCallbackMap("CanDuplicate")]
        protected CanDuplicate CanDuplicateCallback;

        /// <summary>
        /// Called when an object is deleted to determine if it can be removed.
        /// </summary>
        [DataModelCallbackMap("CanRemove")]
        protected CanRemove CanRemoveCallback;

        /// <summary>
        /// raise on object shown event
        /// </summary>
        public void OnShow()
        {
            // Recorded before the initialized check so that OnInit can replay a show that came too
            // early.
            _shown = true;

            if (!_initialized)
                return;

            if (OnShowCallback != null)
            {
                OnShowCallback.Invoke(UserEntity);
            }

            AllProperties.ForEach(o => o.OnShow());
        }

        /// <summary>
        /// raise on hide event
        /// </summary>
        public void OnHide()
        {
            // Hide runs only after a show. _shown is cleared last, after the callback and the
            // properties.
            if (_shown)
            {
                if (OnHideCallback != null)
                {
                    OnHideCallback.Invoke(UserEntity);
                }

                AllProperties.ForEach(o => o.OnHide());

                _shown = false;
            }
        }

        /// <summary>
        /// Action to take when object is shown
        /// </summary>
        [DataModelCallbackMap("OnShow")]
        protected OnShowHide OnShowCallback;

        /// <summary>
        /// Action to take when object is hidden
        /// </summary>
        [DataModelCallbackMap("OnHide")]
        protected OnShowHide OnHideCallback;

        #endregion

        public object PropertyById(int id)
        {
            if (PropertiesById.ContainsKey(id))
                return PropertiesById[id];

            return null;
        }

        /// <summary>
        /// Gets a property from this object by its unique name identifier.
        /// </summary>
        /// <param name="uniqueName">The unique name.</param>
        /// <returns></returns>
        public object PropertyByUniqueName(string uniqueName)
        {
            if (uniqueName != null && PropertiesByUniqueName.ContainsKey(uniqueName))
                return PropertiesByUniqueName[uniqueName];

            return null;
        }

        /// <summary>
        /// Gets a property from this object by its unique name identifier.
        /// This function changes the '/' character to '_' in its look-up.
        /// </summary>
        /// <param name="uniqueName">The unique name.</param>
        /// <returns></returns>
        public object PropertyByCleanUniqueName(string uniqueName)
        {
            if (uniqueName != null)
            {
                // Only the stored keys are converted. Example: the argument "Group_Force" matches
                // the stored key "Group/Force", but "Group/Force" passed in matches nothing. If
                // several keys collide after conversion, the first in dictionary order wins.
                var entries = PropertiesByUniqueName.Where(entry => entry.Key.Replace('/', '_') == uniqueName).Select(entry => entry.Value);

                if(entries.Any())
                    return entries.First();
            }

            return null;
        }

        internal void InternalAddProperty(SimProperty property)
        {
            // Dictionary.Add throws ArgumentException on a duplicate UniqueName or Id.
            PropertiesByUniqueName.Add(property.UniqueName, property);
            PropertiesById.Add(property.Id, property);
            AllProperties.Add(property);
        }

        internal void InternalRemoveProperty(SimProperty property)
        {
            PropertiesByUniqueName.Remove(property.UniqueName);
            PropertiesById.Remove(property.Id);
            AllProperties.Remove(property);
        }

        internal virtual void CleanUp()
        {
        }
                
        /// <summary>
        /// Initializes a newly object from provided XML definition.
        /// </summary>
        /// <param name="definition">Definition read from XML document.</param>
        public void InitFromDefinition(SimDataDefinition definition)
        {
            // Defaults to treating the object as a plain copy of its definition.
            InitFromDefinition(definition, true);
        }

        /// <summary>
        /// Initializes a new object from provided definition, i.e. by copying custom attributes.
        /// </summary>
        /// <param name="definition">XML definition.</param>
        /// <param name="basedOnDefinition">True if this object is a clone of its definition.</param>
        public void InitFromDefinition(SimDataDefinition definition, bool basedOnDefinition)
        {
            _definition = definition;
            _basedOnDefinition = basedOnDefinition;

            ReadDataModel(_definition.DataModel);
        }

        /// <summary>
        /// Reads the specified data model.
        /// </summary>
        /// <param name="dataModel">The data model.</param>
        public virtual void ReadDataModel(SimEntityDataModel dataModel)
        {
            // Objects based on their definition reuse the definition's data model instead of
            // keeping their own.
            if (!_basedOnDefinition)
            {
                _dataModel = dataModel;
            }

            XmlHelpers.PopulatePropertiesFromDataModel(this, dataModel);

            foreach (var callback in dataModel.Callbacks)
            {
                AttributeHelper.InitializeCallbacks(this, false, callback, _extension.ScriptScope, _applicationApi);
            }

            // Each instance gets its own clone of the definition's custom attributes, replacing
            // any attributes read earlier.
            if(_definition != null)
                Attributes = ((AttributeCollection)_definition.CustomAttributes).Clone();

            List<Melmedex.ACT.Core.XmlDataModel.Action> actions = null;

            // Only Load, Result and Object data models carry actions. Any other type adds none.
            if (dataModel is Melmedex.ACT.Core.XmlDataModel.Load)
                actions = ((Melmedex.ACT.Core.XmlDataModel.Load) dataModel).Actions;
            else if (dataModel is Melmedex.ACT.Core.XmlDataModel.Result)
                actions = ((Melmedex.ACT.Core.XmlDataModel.Result) dataModel).Actions;
            else if (dataModel is Melmedex.ACT.Core.XmlDataModel.Object)
                actions = ((Melmedex.ACT.Core.XmlDataModel.Object) dataModel).Actions;

            if (actions != null)
            {
                foreach (Melmedex.ACT.Core.XmlDataModel.Action action in actions)
                {
                    var actionDef = new SimActionDefinition();
                    actionDef.Name = action.Name;
                    actionDef.Caption = action.Caption;
                    actionDef.Icon = action.Icon ?? "";
                    actionDef.CallbackName = action.FunctionName.Trim();
                    actionDef.Callback = new OnClickAction(_extension.ApplicationContext.ApplicationAPI);
                    actionDef.Callback.Initialize(_extension.ScriptScope, action, _extension.ScriptEngine.Operations);
                    // Actions are keyed by name. A duplicate action name, or a second
                    // ReadDataModel on the same object, throws ArgumentException.
                    _actions.Add(actionDef.Name, actionDef);
                }
            }

            // The property tree is read last, after callbacks, attributes and actions are in
            // place.
            RootPropertyGroup.ReadDataModel(dataModel, true);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SimEntity" /> class.
        ///     Required for deserialization.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected SimEntity(SerializationInfo info, StreamingContext context)
        {
            // The streaming context is expected to carry the owning Extension, as
            // DuplicateProperties supplies it. A null context leaves the application context and
            // API unset; any other non-null type makes the cast throw.
            _extension = (Extension)context.Context;
            if (_extension != null)
            {
                _appContext = _extension.ApplicationContext;
                _applicationApi = _appContext.ApplicationAPI;
            }

            // Streams stamped below 1 or above _versionObj are left unread. The early return
            // leaves only the extension links above set, and Attributes, RootPropertyGroup and the
            // property indexes stay null.
            int version = info.GetInt32("SimEntityVersion");
            // Not interested in version earlier than this one
            if (version < 1)
                return;

            // Do not accept version less than saved version because we do not have a SimEntity object migration mechanism
            if (version > _versionObj)
                return;

            _id = info.GetInt32("Id");
            if (_appContext != null)
                _appContext.UpdateMaxId(_id);

            // -1 means the key is absent. The writer stores 0 for "no parent", which passes
            // through here and is then ignored by InitParent because it only resolves ids above 0.
            int parentId = info.GetInt32("ParentId", -1);
            if (parentId != -1)
                _parentId = parentId;

            _internalName = info.GetString("InternalName");

            // Version 1 and 2 streams carry no BasedOnDefinition key and are treated as plain
            // copies of their definition.
            if (version < 3)
                _basedOnDefinition = true;
            else
                _basedOnDefinition = info.GetBoolean("BasedOnDefinition");


            // Load Custom attributes
            if (version < 2)
            {
                // First implementation of attributes
                try
                {
                    // Number of attributes
                    this.Attributes = new AttributeCollection();

                    int attrCount = info.GetInt32("AttributesCount");

                    for (int i = 0; i < attrCount; i++)
                    {
                        string key = info.GetValue<string>(string.Format("Attributes{0}_key", i));

                        object value = info.GetValue<object>(string.Format("Attributes{0}_value", i));

                        this.Attributes.SetValue(key, value);
                    }
                }
                catch (Exception)
                {
                    // Name is already available here because _internalName was read above.
                    // Attributes read before the failure are kept.
                    Log.WriteMessage(Message.Format("Can't load attributes for entity {0}.", Name));
                }
            }
            else
            {
                this.Attributes = info.GetValue<AttributeCollection>("Attributes");
            }


            // Backward compatibility with Children_Properties
            if (version < 2)
            {
                // Version 1 saved properties as a flat list. They are parked in _tmpProperties,
                // and RootPropertyGroup stays null so that InitAfterLoad rebuilds the tree from
                // ParentPropertyId.
                int propertyCount = info.GetInt32("PropertiesCount");

                for (int i = 0; i < propertyCount; i++)
                {
                    var property = (SimProperty)info.GetValue(string.Format("Properties{0}", i), typeof(SimProperty));
                    
                    _tmpProperties.Add(property);
                }

                PropertiesByUniqueName = new Dictionary<string, SimProperty>();
                PropertiesById = new Dictionary<int, SimProperty>();
                AllProperties = new List<SimProperty>();
            }
            else
            {
                RootPropertyGroup = info.GetValue<SimRootPropertyGroup>("RootPropertyGroup");
                PropertiesByUniqueName = info.GetValue<Dictionary<string, SimProperty>>("PropertiesByUniqueName", new Dictionary<string, SimProperty>());
                PropertiesById = info.GetValue<Dictionary<int, SimProperty>>("PropertiesById", new Dictionary<int, SimProperty>());
                AllProperties = info.GetValue<List<SimProperty>>("AllProperties");
            }

            // Restore what has been serialized
            foreach (var propInfo in GetType().GetProperties())
            {
                var dataModelMap = propInfo.GetSingleAttribute<DataModelAttributeMapAttribute>();

                if (dataModelMap != null && propInfo.CanWrite)
                {
                    try
                    {
                        var value = info.GetValue(dataModelMap.PropertyName, propInfo.PropertyType);
                        propInfo.SetValue(this, value, null);
                        // Records per key whether the value was read. CopyFrom copies only keys
                        // marked true, so a key missing from an older stream never overwrites the
                        // target's value.
                        _deserializedProperties[dataModelMap.PropertyName] = true;
                    }
                    catch
                    {
                        // A missing key or a type mismatch lands here. The property keeps whatever
                        // the earlier steps gave it, and the key is marked false.
                        _deserializedProperties[dataModelMap.PropertyName] = false;
                    }
                }
            }
        }

        /// <summary>
        ///     Implementation of <see cref="ISerializable" />. Required for serialization.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Stamp written with every save. Raise _versionObj only together with a matching
            // version branch in the deserialization constructor, which rejects anything newer than
            // it.
            info.AddValue("SimEntityVersion", _versionObj);

            info.AddValue("Id", _id);
            info.AddValue("InternalName", _internalName);
            // 0 is written for a root object. This keeps the saved parent id out of the range
            // InitParent resolves.
            info.AddValue("ParentId", ParentEntity != null? ParentEntity.Id : 0);
            info.AddValue("BasedOnDefinition", _basedOnDefinition);

            info.AddValue("Attributes", Attributes);

            // Save properties
            info.AddValue("RootPropertyGroup", RootPropertyGroup);

            info.AddValue("PropertiesById", PropertiesById);
            info.AddValue("PropertiesByUniqueName", PropertiesByUniqueName);
            info.AddValue("AllProperties", AllProperties);

            // Each mapped property with a setter is written under its mapped name and declared
            // type. Name therefore goes out both as "InternalName" and as "Name".
            foreach (var propInfo in GetType().GetProperties())
            {
                var dataModelMap = propInfo.GetSingleAttribute<DataModelAttributeMapAttribute>();

                if (dataModelMap != null && propInfo.CanWrite)
                {
                    var value = propInfo.GetValue(this, null);
                    info.AddValue(dataModelMap.PropertyName, value, propInfo.PropertyType);
                }
            }
        }

        #region Obsolete Members

        [Obsolete("Use the Properties member instead.")]
        public IList<ISimProperty> ChildrenProperties
        {
            get
            {
                Messages.Log.LogObsoleteCall();
                return RootPropertyGroup.Properties;
            }
        }

        [Obsolete("Use the AllProperties member instead.")]
        public List<ISimProperty> AllChildrenProperties
        {
            get
            {
                Messages.Log.LogObsoleteCall();
                // Returns a new list on each call. Editing it does not change this object.
                return AllProperties.Cast<ISimProperty>().ToList();
            }
        }

        [Obsolete("Use the Properties member instead.")]
        public Dictionary<string, ISimProperty> PropertiesByNameDictionary
        {
            get
            {
                Messages.Log.LogObsoleteCall();

                var result = this.Properties as PropertyCollection;
                // null when Properties is not a PropertyCollection.
                if (result == null)
                {
                    return null;
                }

                return result.GetByNameDictionary;
            }
        }

        [Obsolete("Use Properties[\"propertyName\"] instead.")]
        public object PropertyByName(string name)
        {
            Messages.Log.LogObsoleteCall();
            return Properties.GetByName(name);
        }

        [Obsolete("Use Attributes.GetValue method instead.")]
        public object GetAttributeValue(string attrName, object defaultValue)
        {
            Messages.Log.LogObsoleteCall();
            return Attributes.GetValue(attrName, defaultValue);
        }

        [Obsolete("Use Attributes[\"attributeName\"] instead.")]
        public object GetAttributeValue(string attrName)
        {
            Messages.Log.LogObsoleteCall();
            return Attributes.GetValue(attrName);
        }

        [Obsolete("Use Attributes[\"attributeName\"] instead.")]
        public string GetAttributeValueAsString(string attrName)
        {
            Messages.Log.LogObsoleteCall();
            return Attributes.GetStringValue(attrName);
        }

        [Obsolete("Use Attributes[\"attributeName\"] = value instead.")]
        public void SetAttributeValue(string attrName, object attrValue)
        {
            Messages.Log.LogObsoleteCall();
            Attributes.SetValue(attrName, attrValue);
        }

        #endregion

        #region Properties methods

        /// <summary>
        /// Duplcates the properties of another entity by a copy.
        /// </summary>
        /// <param name="entity">The entity to duplicate.</param>
        internal void DuplicateProperties(SimEntity entity)
        {
            // Deep copy of properties collection. All event handlers and bindings are lost!
            try
            {
                // Deep copy through a binary round trip. The Extension travels in the streaming
                // context so the deserialization constructors can restore their links. Event
                // handlers and bindings are not carried over.
                var context = new StreamingContext(StreamingContextStates.All, Extension);
                var formatter = new BinaryFormatter(null, context);
                var stream = new MemoryStream();
                formatter.Serialize(stream, entity.RootPropertyGroup);
                stream.Seek(0, SeekOrigin.Begin);
                RootPropertyGroup = (SimRootPropertyGroup)formatter.Deserialize(stream);
            }
            catch
            { }

            AllProperties = new List<SimProperty>();

            foreach(var property in RootPropertyGroup.AllDescendants)
            {
                // Every copied property gets a fresh id, so the copy shares no property id with
                // the source entity.
                property.SetId(Extension.ApplicationContext.NewId);
                AllProperties.Add(property);
            }

            // Reattaches the copied properties to this entity and its extension.
            InitAfterLoad(this.SimDataManager);
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Is this object or its parent (or its parent parent)was of object type 't'?
        /// </summary>
        /// <param name="t">Object type to check against.</param>
        public bool IsOrParentOfObjectType(ObjectTypeEnum t)
        {
            if(SimDataDefinition.TargetObjectIdentifier.ObjectType == t)
                    return true;
                
            // Walks up the whole parent chain. Each level must have a definition.
            return ParentEntity != null && ParentEntity.IsOrParentOfObjectType(t);
        }

        /// <summary>
        /// Gets the name of the context the object belongs to.
        /// </summary>
        /// <returns>Name of the object context.</returns>
        public virtual string GetContextName()
        {
            return Extension.ApplicationContext.Name;
        }

        #endregion

    }
}
