/*
 * Registers simulation definitions read from an extension's data model and tracks the created
 * entities by integer id. FillDefinitions matches entity classes to data-model entries and stores
 * one definition per SimEntityAttribute. The CreateObject overloads instantiate an entity type
 * through its (SimDataManager, int) constructor, optionally initialize it from a definition, and
 * register it. On deserialization the entities first go into _tmpObjects.
 * UpdateMaxIdFromTmpObjects can only see them before InitAfterLoad, which registers or rebuilds
 * them and then clears that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.XmlDataModel;
using Melmedex.ACT.Core.Messages;

namespace Melmedex.ACT.Core.SimData
{

    [Serializable]
    public class SimDataManager : ISerializable
    {
        /// <summary>
        /// Definitions are unique by the pair of Name and ObjectType, enforced in
        /// FillAndAddDefinition.
        /// </summary>
        private readonly List<SimDataDefinition> _objectDefList = new List<SimDataDefinition>();
        /// <summary>
        /// Keyed by entity Id; Dictionary.Add makes a second entity with the same id throw.
        /// </summary>
        private readonly Dictionary<int, SimEntity> _objects = new Dictionary<int, SimEntity>();

        public SimDataManager()
        {
            Extension = null;
        }

        public Extension Extension { get; private set; }

        public string ContextName
        {
            // Throws NullReferenceException until FillDefinitions or the serialization constructor
            // sets Extension.
            get { return Extension.ApplicationContext.Name; }
        }

        public void FillDefinitions(Extension extension)
        {
            Extension = extension;

            // An entity type contributes one definition per SimEntityAttribute on each data-model
            // entity whose type name equals, ignoring case, the ClassName of one of its
            // DataModelSimEntityMapAttribute entries; only SimData blocks listing the current
            // context name are searched.
            IEnumerable<Type> entityTypes = AttributeHelper.GetEntityTypes();
            foreach (Type entityType in entityTypes)
            {
                var modelClassEntities = entityType.GetAttributes<DataModelSimEntityMapAttribute>();
                foreach (var modelClassEntity in modelClassEntities)
                {
                    foreach (Melmedex.ACT.Core.XmlDataModel.SimData simData in extension.DataModel.SimDatas)
                    {
                        if (simData.Contexts.Contains(Extension.ApplicationContext.Name))
                        {
                            foreach (Melmedex.ACT.Core.XmlDataModel.SimEntity simEntityDataModel in simData.SimEntities)
                            {
                                if (string.Compare(modelClassEntity.ClassName, simEntityDataModel.GetType().Name, ignoreCase: true) == 0)
                                {
                                    var simEntities = simEntityDataModel.GetType().GetAttributes<SimEntityAttribute>();
                                    foreach (var simEntity in simEntities)
                                    {
                                        // The definition type needs a constructor taking the
                                        // entity type and the attribute, in that order.
                                        var objectDefinition = (SimDataDefinition)Activator.CreateInstance(
                                            simEntity.SimDataDefinitionType,
                                            entityType,
                                            simEntity);
                                        FillAndAddDefinition(objectDefinition, simEntityDataModel);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void FillAndAddDefinition(SimDataDefinition definition, Melmedex.ACT.Core.XmlDataModel.SimEntity simEntityDataModel)
        {
            definition.Extension = this.Extension;
            // ReadDataModel runs before the uniqueness check, so the Name compared is whatever
            // that call leaves on the definition; a duplicate stops FillDefinitions with an
            // exception, and the definitions added earlier stay registered.
            definition.ReadDataModel(simEntityDataModel);

            // check definition: Name must be unique for each object type
            bool definition_exists = _objectDefList.Any(def => def.Name == definition.Name
                && def.ObjectType == definition.ObjectType);
            if (definition_exists)
            {
                throw new Exception(Melmedex.Core.Locale.Message.Format("The name {0} already exists for {1} type.", definition.Name, definition.ObjectType));
            }

            _objectDefList.Add(definition);
        }

        /// <summary>
        /// Overloads without an id take a fresh one from the application context's NewId.
        /// </summary>
        public SimEntity CreateObject(Type type, string definitionName)
        {
            return CreateObject(type, definitionName, Extension.ApplicationContext.NewId);
        }

        public SimEntity CreateObject(SimDataDefinition definition)
        {
            return CreateObject(definition, Extension.ApplicationContext.NewId);
        }

        public SimEntity CreateObject(Type type, string definitionName, int id)
        {
            // Matching needs both the exact type and the name; with no match, nothing is created
            // and null is returned.
            var def = _objectDefList.FirstOrDefault(o => o.Name == definitionName && o.ObjectType == type);
            if (def == null) return null;
            return CreateObject(def, id);
        }

        public SimEntity CreateObject(SimDataDefinition definition, int id)
        {
            // The entity type needs a (SimDataManager, int) constructor; InitFromDefinition runs
            // before the entity is registered.
            var obj = (SimEntity)Activator.CreateInstance(definition.ObjectType, this, id);
            obj.InitFromDefinition(definition);
            AddExistingObject(obj);
            return obj;
        }

        public SimEntity CreateObject(Type entityType)
        {
            var obj = Activator.CreateInstance(entityType, this, Extension.ApplicationContext.NewId) as SimEntity;
            AddExistingObject(obj);
            return obj;
        }

        public T CreateObject<T>() where T : SimEntity
        {
            return CreateObject(typeof(T)) as T;
        }

        internal void AddExistingObject(SimEntity entity)
        {
            // Points the entity back to this manager; a duplicate Id then throws from
            // Dictionary.Add after that assignment.
            entity.SimDataManager = this;
            Objects.Add(entity.Id, entity);
        }

        public void RemoveObject(SimEntity entity)
        {
            // Only the id entry is dropped; the entity keeps its SimDataManager reference.
            if (Objects.ContainsKey(entity.Id))
            {
                Objects.Remove(entity.Id);
            }
        }

        public SimEntity EntityById(int id)
        {
            if (!Objects.ContainsKey(id)) return null;
            return Objects[id];
        }

        public IList<SimDataDefinition> ObjectDefinitions
        {
            // A read-only wrapper over the live list, so definitions added later show through it.
            get { return _objectDefList.AsReadOnly(); }
        }

        public IEnumerable<IUserObject> AllCreatedUserObjects
        {
            // Projected lazily, so each enumeration reflects the entities registered at that
            // moment.
            get { return Objects.Values.Select(o => o.UserEntity); }
        }

        internal IEnumerable<SimEntity> AllCreatedObjects
        {
            get { return Objects.Values; }
        }

        private Dictionary<int, SimEntity> Objects
        {
            get { return _objects; }
        }

        #region Serializable

        /// <summary>
        /// Assigned only in the serialization constructor; on an instance made with the public
        /// constructor it stays null.
        /// </summary>
        private readonly List<SimEntity> _tmpObjects;

        public void InitAfterLoad()
        {
            // A loaded entity based on a definition is not registered itself: a fresh one is built
            // from the definition with the same type, name and id, and takes the loaded state
            // through CopyFrom; without a matching definition the entity is logged and dropped.
            foreach (var obj in _tmpObjects)
            {
                obj.InitAfterLoad(this);
                if (obj.BasedOnDefinition)
                {
                    var objNew = CreateObject(obj.GetType(), obj.Name, obj.Id);
                    if (objNew == null)
                    {
                        Log.WriteError(Melmedex.Core.Locale.Message.Format("Can not find entity {0}.", obj.Name));
                    }
                    else
                    {
                        objNew.CopyFrom(obj, true, true);
                    }
                }
                else
                {
                    AddExistingObject(obj);
                }
            }

            // InitParent runs only after every loaded entity is registered, so each call sees the
            // complete id table.
            foreach (var obj in Objects.Values)
            {
                obj.InitParent();
            }
            _tmpObjects.Clear();
        }

        internal void UpdateMaxIdFromTmpObjects()
        {
            foreach (var obj in _tmpObjects)
            {
                Extension.ApplicationContext.UpdateMaxId(obj.Id);
                // Property ids are fed in as well as entity ids.
                obj.AllProperties.ForEach(o => Extension.ApplicationContext.UpdateMaxId(o.Id));
            }
        }

        protected SimDataManager(SerializationInfo info, StreamingContext context)
        {
            // The StreamingContext must carry the Extension; its Reader decides whether
            // definitions are copied from the Extension's SimulationDataManager.
            Extension = (Extension)context.Context;
            if (Extension.Reader != null)
            {
                // Simulation re-open
                foreach (SimDataDefinition entry in Extension.SimulationDataManager.ObjectDefinitions)
                {
                    _objectDefList.Add(entry);
                }
            }

            // The current layout stores one Objects list. When it is missing, the older layout's
            // counted keys are read: LoadsCount 2 gives Loads0 and Loads1, and Results and Solvers
            // follow in the same way.
            _tmpObjects = info.GetValue<List<SimEntity>>("Objects", null);
            if (_tmpObjects == null)
            {
                _tmpObjects = new List<SimEntity>();
                // backward compatibility with the older format
                int count = info.GetInt32("LoadsCount");
                for (int i = 0; i < count; ++i)
                {
                    SimLoad simEntity = info.GetValue<SimLoad>(string.Format("Loads{0}", i));
                    _tmpObjects.Add(simEntity);
                }
                count = info.GetInt32("ResultsCount");
                for (int i = 0; i < count; ++i)
                {
                    SimResult simEntity = info.GetValue<SimResult>(string.Format("Results{0}", i));
                    _tmpObjects.Add(simEntity);
                }
                count = info.GetInt32("SolversCount");
                for (int i = 0; i < count; ++i)
                {
                    SimSolver simEntity = info.GetValue<SimSolver>(string.Format("Solvers{0}", i));
                    _tmpObjects.Add(simEntity);
                }
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the entities are written, not the definitions; the reading constructor takes
            // definitions from the Extension when its Reader is set.
            info.AddValue("Objects", Objects.Values.ToList());
        }
        #endregion
    }
}
