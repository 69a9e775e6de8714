/*
 * Process-wide registry of models and selectable entity types, held in concurrent dictionaries
 * keyed by name. GetOrCreate builds the single instance under a lock and registers, by reflection,
 * every type in this assembly that derives from SelectableEntityType. The constructor publishes
 * itself as Instance and refuses a second construction. If the constructor is called directly
 * first, GetOrCreate returns that instance and registers no types.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.FieldEngine.Core
{
    public class FieldEngine
    {
        public static FieldEngine Instance { get; private set; }

        private static readonly object _createLock = new object();

        /// <summary>
        /// Get the current FieldEngine instance or create a new one.
        /// </summary>
        public static FieldEngine GetOrCreate()
        {
            // The lock covers only the following if statement, so creation is serialised while the
            // read of Instance on return is not.
            lock (_createLock)
            if (Instance == null)
            {
                FieldEngine engine = new FieldEngine();
                // Each matching type is instantiated through its parameterless constructor. The
                // base type itself is excluded by the inequality test.
                foreach (Type type in engine.GetType().Assembly.GetTypes().Where(t => typeof(SelectableEntityType).IsAssignableFrom(t) && t != typeof(SelectableEntityType)))
                {
                    engine.RegisterSelectableEntityType(Activator.CreateInstance(type) as SelectableEntityType);
                }
            }
            return Instance;
        }

        private ConcurrentDictionary<string, Model> _models = new ConcurrentDictionary<string, Model>();

        private ConcurrentDictionary<string, SelectableEntityType> _selectableEntityTypes = new ConcurrentDictionary<string, SelectableEntityType>();

        public FieldEngine()
        {
            // Enforces a single instance: a second construction throws, and the first one sets
            // Instance before GetOrCreate returns it.
            if (Instance != null)
                throw new Exception("FieldEngine already created.");

            Instance = this;
        }

        public void RegisterModel(Model model)
        {
            // TryAdd keeps the first model registered under a name, and a later model with the
            // same Name is ignored.
            _models.TryAdd(model.Name, model);
        }

        public IEnumerable<string> ModelNames
        {
            get { return _models.Keys; }
        }

        public Model GetModelByName(string name)
        {
            Model ret = null;
            // Returns null when no model has the given name.
            _models.TryGetValue(name, out ret);
            return ret;
        }

        protected void RegisterSelectableEntityType(SelectableEntityType t)
        {
            _selectableEntityTypes.TryAdd(t.Name, t);
        }

        protected void UnregisterSelectableEntityType(string name)
        {
            SelectableEntityType stub;
            _selectableEntityTypes.TryRemove(name, out stub);
        }

        public ICollection<SelectableEntityType> SelectableEntityTypes
        {
            get { return _selectableEntityTypes.Values; }
        }

        public SelectableEntityType GetSelectableEntityTypeByType(Type type)
        {
            // Matches the exact runtime type, so a subclass of the requested type is not returned.
            // Returns null when nothing matches.
            return _selectableEntityTypes.Values.FirstOrDefault(s => s.GetType() == type);
        }

        public SelectableEntityType GetSelectableEntityTypeByType<T>()
        {
            return GetSelectableEntityTypeByType(typeof(T));
        }

    }
}
