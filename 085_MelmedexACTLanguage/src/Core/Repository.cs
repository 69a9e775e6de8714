using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// A singleton which stores all registered actions (ActionDefinition and ActionInstance).
    /// </summary>
    public class Repository
    {
        /// <summary>
        /// The constructor is protected so GetOrCreate is the normal way to obtain the shared
        /// instance; subclasses can still construct one.
        /// </summary>
        protected Repository()
        {
        }

        /// <summary>
        /// Categories must be registered before the assembly scan, because definitions look up
        /// "Statements" and "Generic" by identifier and register into the per-category lists, which
        /// only exist once the category is added.
        /// </summary>
        public void Initialize()
        {
            // create default categories
            Category cat = new Category()
                { Identifier = "Statements", Description = "Loops, Conditions..."};
            RegisterCategory(cat);
            Category cat2 = new Category()
                { Identifier = "Generic", Description = "Generic actions."};
            RegisterCategory(cat2);
            
            // register definitions from language core
            Helpers.RegisterAllEventsAndActionsFromAssembly(typeof(Repository).Assembly);
        }

        static public Repository Instance { get; private set; } = null;
        private static readonly object _instanceLock = new object();
        static public Repository GetOrCreate()
        {
            // The null check and assignment run under a lock, so only one repository is created
            // and other threads wait until it is initialized.
            lock (_instanceLock)
            {
                if (Instance == null)
                {
                    // Instance is assigned before Initialize runs, so definitions built during
                    // initialization that call GetOrCreate receive this same object instead of
                    // recursing.
                    Instance = new Repository();
                    Instance.Initialize();
                }

                return Instance;
            }
        }

        #region Actions
        /// <summary>
        /// Set of action definitions (they regroup metadata for user action) (normally one instance of each).
        /// </summary>
        private readonly ConcurrentDictionary<string, ActionDefinition> _actions = new ConcurrentDictionary<string, ActionDefinition>();
        private readonly ConcurrentDictionary<string, List<ActionDefinition>> _actionsByCategory = new ConcurrentDictionary<string, List<ActionDefinition>>();
        /// <summary>
        /// Set of action instances.
        /// </summary>
        private readonly ConcurrentDictionary<int, ActionInstance> _actionInstances = new ConcurrentDictionary<int, ActionInstance>();

        /// <summary>
        /// Set of operator definitions.
        /// </summary>
        private readonly ConcurrentDictionary<string, OperatorDefinition> _operators = new ConcurrentDictionary<string, OperatorDefinition>();
        private readonly ConcurrentDictionary<string, List<OperatorDefinition>> _operatorsByCategory = new ConcurrentDictionary<string, List<OperatorDefinition>>();
        /// <summary>
        /// Set of operator instances.
        /// </summary>
        private readonly ConcurrentDictionary<int, OperatorInstance> _operatorInstances = new ConcurrentDictionary<int, OperatorInstance>();

        /// <summary>
        /// Set of event definitions.
        /// </summary>
        private readonly ConcurrentDictionary<string, EventDefinition> _events = new ConcurrentDictionary<string, EventDefinition>();
        private readonly ConcurrentDictionary<string, List<EventDefinition>> _eventsByCategory = new ConcurrentDictionary<string, List<EventDefinition>>();
        /// <summary>
        /// Set of event instances.
        /// </summary>
        private readonly ConcurrentDictionary<int, EventInstance> _eventInstances = new ConcurrentDictionary<int, EventInstance>();

        private readonly ConcurrentDictionary<string, Category> _categories = new ConcurrentDictionary<string, Category>();
        
        
        public void RegisterCategory(Category category)
        {
            // A duplicate identifier is ignored: the first category object wins and its
            // per-category lists are not replaced.
            if (_categories.TryAdd(category.Identifier, category))
            {
                _actionsByCategory.TryAdd(category.Identifier, new List<ActionDefinition>());
                _operatorsByCategory.TryAdd(category.Identifier, new List<OperatorDefinition>());
                _eventsByCategory.TryAdd(category.Identifier, new List<EventDefinition>());
            }
        }

        public Category FindCategory(string identifier)
        {
            Category cat = null;
            _categories.TryGetValue(identifier, out cat);
            return cat;
        }

        public IEnumerable<Category> GetCategories()
        {
            return _categories.Values;
        }
        
        /// <summary>
        /// Register a new action definition.
        /// </summary>
        /// <param name="def">The action definition to register.</param>
        public void RegisterAction(ActionDefinition def)
        {
            // Definitions are keyed as "Category.Name", e.g. "Generic.SetRecord"; a second
            // definition with the same key is silently dropped.
            if (_actions.TryAdd(def.Category.Identifier + "." + def.Name, def))
            {
                // Throws KeyNotFoundException if the definition's category was never registered
                // through RegisterCategory.
                var list = _actionsByCategory[def.Category.Identifier];
                lock (list)
                    list.Add(def);
            }
        }

        /// <summary>
        /// Unregistered an action given its name.
        /// </summary>
        /// <param name="name">The name of the action to unregister.</param>
        public void UnRegisterAction(string name)
        {
            ActionDefinition def;
            // The definition is removed from the name map and from its category list.
            if (_actions.TryRemove(name, out def))
            {
                List<ActionDefinition> list;
                if (_actionsByCategory.TryGetValue(def.Category.Identifier, out list))
                    lock (list)
                        list.Remove(def);
            }
        }

        public void UnRegisterOperator(string name)
        {
            OperatorDefinition def;
            // The operator is removed from the name map and from its category list.
            if (_operators.TryRemove(name, out def))
            {
                List<OperatorDefinition> list;
                if (_operatorsByCategory.TryGetValue(def.Category.Identifier, out list))
                    lock (list)
                        list.Remove(def);
            }
        }

        public IEnumerable<ActionDefinition> GetActionDefinitionsByCategory(string catId)
        {
            // Throws KeyNotFoundException for an unknown category; because this is an iterator,
            // the exception surfaces on first enumeration, not at the call.
            var list = _actionsByCategory[catId];
            ActionDefinition[] snapshot;
            lock (list)
                snapshot = list.ToArray();
            foreach (var def in snapshot)
                yield return def;
        }
        
        public IEnumerable<ActionDefinition> GetAllActionDefinitions()
        {
            // Returns a live view of the dictionary values, so later registrations may appear
            // while enumerating.
            return _actions.Values;
        }

        public IEnumerable<ActionInstance> GetAllActions()
        {
            return _actionInstances.Values;
        }

        public IEnumerable<OperatorInstance> GetAllOperators()
        {
            return _operatorInstances.Values;
        }

        public IEnumerable<OperatorDefinition> GetAllOperatorDefinitions()
        {
            return _operators.Values;
        }

        /// <summary>
        /// Register a new operator definition.
        /// </summary>
        /// <param name="def">The operator definition to register.</param>
        public void RegisterOperator(OperatorDefinition def)
        {
            // Same "Category.Name" key rule as actions; duplicates are ignored.
            if (_operators.TryAdd(def.Category.Identifier + "." + def.Name, def))
            {
                var list = _operatorsByCategory[def.Category.Identifier];
                lock (list)
                    list.Add(def);
            }
        }
        
        public IEnumerable<OperatorDefinition> GetOperatorDefinitionsByCategory(string catId)
        {
            // Unknown category throws on first enumeration, not at the call.
            var list = _operatorsByCategory[catId];
            OperatorDefinition[] snapshot;
            lock (list)
                snapshot = list.ToArray();
            foreach (var def in snapshot)
                yield return def;
        }

        /// <summary>
        /// Return a action definition from it's name.
        /// </summary>
        /// <param name="name">The name of the action definition.</param>
        /// <returns>The action definition found, null if not found.</returns>
        public ActionDefinition FindAction(string name)
        {
            // The name must be the full "Category.Name" key used at registration, not the bare
            // definition name.
            ActionDefinition def = null;
            _actions.TryGetValue(name, out def);
            return def;
        }

        /// <summary>
        /// Return a operator definition from it's name.
        /// </summary>
        /// <param name="name">The name of the operator definition.</param>
        /// <returns>The operator definition found, null if not found.</returns>
        public OperatorDefinition FindOperator(string name)
        {
            OperatorDefinition def = null;
            _operators.TryGetValue(name, out def);
            return def;
        }
        
        /// <summary>
        /// Create an action instance from an action definition.
        /// </summary>
        /// <param name="definition">Action definition containing prototype for instance.</param>
        /// <returns>A new action instance.</returns>
        public ActionInstance CreateActionInstance(ActionDefinition definition, string workflowName = "Main")
        {
            // instanciate the action
            int ID = Interlocked.Increment(ref _maxId);
            // InstanceType must have a public constructor taking (definition, int id, string
            // workflowName) in that order, or Activator throws.
            ActionInstance action = (ActionInstance)Activator.CreateInstance(definition.InstanceType, new object[] { definition, ID, workflowName });
            // Ids are drawn from one counter shared by actions and operators, so an action id and
            // an operator id never coincide.
            _actionInstances.TryAdd(ID, action);
            return action;
        }

        /// <summary>
        /// Create an action instance from an action definition.
        /// </summary>
        /// <param name="definitionName">Name of the action definition containing prototype for instance.</param>
        /// <returns>A new action instance, null if the definition is not found.</returns>
        public ActionInstance CreateActionInstance(string definitionName, string workflowName = "Main")
        {
            var definition = FindAction(definitionName);
            if (definition == null)
            {
                return null;
            }
            return CreateActionInstance(definition, workflowName);
        }

        /// <summary>
        /// Create an operator instance from an operator definition.
        /// </summary>
        /// <param name="definition">Operator definition containing prototype for instance.</param>
        /// <returns>A new operator instance.</returns>
        public OperatorInstance CreateOperatorInstance(OperatorDefinition definition, string workflowName = "Main")
        {
            // instanciate the operator
            int ID = Interlocked.Increment(ref _maxId);
            // The increment of _maxId in these factories is atomic, so concurrent creation yields
            // distinct ids.
            OperatorInstance op = (OperatorInstance)Activator.CreateInstance(definition.InstanceType, new object[] { definition, ID, workflowName });
            _operatorInstances.TryAdd(ID, op);
            return op;
        }

        /// <summary>
        /// Create an operator instance from an operator definition.
        /// </summary>
        /// <param name="definitionName">Name of the operator definition containing prototype for instance.</param>
        /// <returns>A new operator instance, null if the definition is not found.</returns>
        public OperatorInstance CreateOperatorInstance(string definitionName, string workflowName = "Main")
        {
            var definition = FindOperator(definitionName);
            if (definition == null)
            {
                return null;
            }
            return CreateOperatorInstance(definition, workflowName);
        }

        /// <summary>
        /// Categories are pushed first so the remote side has them before any definition that
        /// references them arrives.
        /// </summary>
        public void RegisterAll(string name, string uri, RemoteRepository repository)
        {
            foreach (Category cat in _categories.Values)
            {
                repository.RegisterCategory(name, uri, cat);
            }

            foreach (OperatorDefinition def in _operators.Values)
            {
                var rDef = def.CreateRemoteDefinition(name, uri);
                repository.RegisterOperatorDefinition(name, uri, rDef);
            }
            
            foreach (ActionDefinition def in _actions.Values)
            {
                var rDef = def.CreateRemoteDefinition(name, uri);
                repository.RegisterActionDefinition(name, uri, rDef);
            }
        }

        public void RegsiterRemoteRepository(string uri, RemoteRepository service)
        {
            // A second registration for the same uri is ignored and the first service is kept.
            RemoteRepositories.TryAdd(uri, service);
        }

        public RemoteRepository GetRemoteRepositoryFromUri(string uri)
        {
            // Null means "handle locally" here and also "unknown uri" below; callers cannot
            // distinguish the two.
            if (uri == CurrentUri)
            {
                // local repository
                return null;
            }
            RemoteRepository remote = null;
            if (RemoteRepositories.TryGetValue(uri, out remote))
            {
                return remote;
            }
            
            return null;
        }

        public string CurrentUri { get; set; }

        public ActionInstance GetActionById(int id)
        {
            // Throws KeyNotFoundException when the id is unknown, unlike the Find methods, which
            // return null.
            return _actionInstances[id];
        }
        
        public OperatorInstance GetOperatorById(int id)
        {
            return _operatorInstances[id];
        }
        #endregion
        
        #region Events
        /// <summary>
        /// Register a new event definition.
        /// </summary>
        /// <param name="def">The event definition to register.</param>
        public void RegisterEvent(EventDefinition def)
        {
            if (_events.TryAdd(def.Category.Identifier + "." + def.Name, def)) 
            {
                // The category must already be registered, otherwise this indexer throws.
                var list = _eventsByCategory[def.Category.Identifier];
                lock (list)
                    list.Add(def);
            }
        }
        
        /// <summary>
        /// Unregister an event given its name.
        /// </summary>
        /// <param name="name">The name of the event to unregister.</param>
        public void UnEventAction(string name)
        {
            EventDefinition def;
            // The event is removed from the name map and from its category list.
            if (_events.TryRemove(name, out def))
            {
                List<EventDefinition> list;
                if (_eventsByCategory.TryGetValue(def.Category.Identifier, out list))
                    lock (list)
                        list.Remove(def);
            }
        }

        public IEnumerable<EventDefinition> GetEventDefinitionsByCategory(string catId)
        {
            // Unknown category throws on first enumeration.
            var list = _eventsByCategory[catId];
            EventDefinition[] snapshot;
            lock (list)
                snapshot = list.ToArray();
            foreach (var def in snapshot)
                yield return def;
        }
        
        public IEnumerable<EventDefinition> GetAllEventDefinitions()
        {
            return _events.Values;
        }
        #endregion
        
        #region Datas
        /// <summary>
        /// Max id held by an instance.
        /// </summary>
        private int _maxId = 0;
        /// <summary>
        /// Neither _variablesByWorkflow nor a use of it is shown here.
        /// </summary>
        private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, WeakReference>> _variablesByWorkflow = new ConcurrentDictionary<string, ConcurrentDictionary<string, WeakReference>>();

        protected ConcurrentDictionary<string, RemoteRepository> RemoteRepositories =
            new ConcurrentDictionary<string, RemoteRepository>();

        #endregion
        
        #region Database
        private ConcurrentDictionary<string, DataBase> _databases = new ConcurrentDictionary<string, DataBase>();

        public DataBase CreateDataBase(string name)
        {
            var db = new DataBase(name);
            // If the name already exists, the stored database is kept and returned to the caller.
            return _databases.GetOrAdd(name, db);
        }

        public DataBase GetDataBase(string name)
        {
            DataBase db = null;
            _databases.TryGetValue(name, out db);
            return db;
        }

        public IEnumerable<string> GetDataBaseNames()
        {
            return _databases.Keys;
        }
        #endregion
    }
}
