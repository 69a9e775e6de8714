/*
 * Caches wrapper objects per key through weak references. A live wrapper for a key is reused, and
 * a new one is built once the garbage collector has reclaimed the old one. On a miss or a dead
 * target, GetWrapper looks up a constructor of the wrapper type that matches the runtime types of
 * the arguments, invokes it and stores the result. Each WrapperDatabase registers itself by name
 * with WrapperHelpers when it is constructed. WrapperHelpers reports statistics across all
 * registered databases and offers shortcuts that wrap data objects under their data identifier
 * string.
 */
namespace Melmedex.ACT.Core.Utilities
{
  using Melmedex.Core.DataModel;
  using Melmedex.Core.DataModel.DataObjects;
  using Melmedex.ACT.Core.Messages;
  using System;
  using System.Collections.Concurrent;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;


  public class WrapperDatabase<TKey> : IWrapperDatabase
  {
    public string Name { get; private set; }
    /// <summary>
    /// Weak references do not keep wrappers alive. Entries whose target has been collected stay in
    /// the map until ClearDeadReferences, RemoveWrapper or Clear removes them.
    /// </summary>
    private readonly ConcurrentDictionary<TKey, WeakReference> _wrappers = new ConcurrentDictionary<TKey, WeakReference>();

    public WrapperDatabase(string name)
    {
      Name = name;
      WrapperHelpers.RegisterWrapperDatabase(this);
    }

    public T GetWrapper<T>(object identifier, params object[] args) where T : class
    {
      // The identifier must be a TKey, or the cast throws InvalidCastException.
      return this.GetWrapper<T>((TKey)identifier, args);
    } 
     
    public T GetWrapper<T>(TKey identifier, params object[] args) where T : class
    {
      object wrapper = this.GetWrapper(typeof(T), identifier, args);
      // Returns null both when no wrapper could be built and when the key already holds a live
      // wrapper of another type, because the cache is keyed by identifier only.
      if(wrapper is T)
      {
        return (T)wrapper;
      }
      return null;
    }

    public object GetWrapper(Type wrapperType, TKey identifier, params object[] args)
    {
      object wrapper = null;
      WeakReference reference;
      if(_wrappers.TryGetValue(identifier, out reference))
      {
        wrapper = reference.Target;
      }
      if(wrapper == null)
      {
        // Every argument must be non-null, since its runtime type is read to choose the
        // constructor.
        Type[] types = args.Select(item => item.GetType()).ToArray();
        // If no public constructor matches these types, nothing is built or stored and null is
        // returned.
        ConstructorInfo ctor = wrapperType.GetConstructor(types);
        if(ctor != null)
        {
          wrapper = ctor.Invoke(args);
          if(wrapper != null)
          {
            this.AddWrapper(wrapper, identifier);
          }
        }
      }
      return wrapper;
    }

    /// <summary>
    /// Stores a new weak reference under the key, replacing any earlier entry, including one that
    /// still has a live target.
    /// </summary>
    public void AddWrapper(object wrapper, TKey identifier)
    {
      if (_wrappers.ContainsKey(identifier))
      {
        _wrappers[identifier] = new WeakReference(wrapper);
      }
      else
      {
        _wrappers.TryAdd(identifier, new WeakReference(wrapper));
      }
    }

    public void RemoveWrapper(object identifier)
    {
      this.RemoveWrapper((TKey)identifier);
    }

    public void RemoveWrapper(TKey identifier)
    {
      WeakReference reference;
      _wrappers.TryRemove(identifier, out reference);
    }

    public void Statistics()
    {
      Log.WriteMessage("WrapperDatabase " + Name + " statistics:");
      Log.WriteMessage("Wrapped objects: " + this._wrappers.Count);
      // Counts entries whose wrapper has already been collected but that are still in the map.
      Log.WriteMessage("Dead references: " + this._wrappers.Count(item => item.Value.Target == null));
    }

    public void ClearDeadReferences()
    {
      // The dead keys are copied into a list first, and only then removed from the map.
      List<TKey> deadWrappers = new List<TKey>(this._wrappers.Where(item => item.Value.Target == null).Select(item => item.Key));
      foreach(TKey key in deadWrappers)
      {
        WeakReference wr;
        this._wrappers.TryRemove(key, out wr);
      }
    }

    public void Clear()
    {
      this._wrappers.Clear();
    }

    public IEnumerable<KeyValuePair<object, WeakReference>> GetWrappers()
    {
      return from item in _wrappers select new KeyValuePair<object, WeakReference>(item.Key, item.Value);
    }

  }

  public class WrapperHelpers
  {
    /// <summary>
    /// Registry of all databases by name. Dictionary.Add throws on a duplicate name, so a second
    /// database constructed with an existing name fails in its constructor.
    /// </summary>
    private static readonly Dictionary<string, IWrapperDatabase> _wrappers = new Dictionary<string, IWrapperDatabase>();

    /// <summary>
    /// Declared after the registry, so static initialization has already created the registry when
    /// this database registers itself as "DataEntities".
    /// </summary>
    public static WrapperDatabase<string> DataEntityWrappers = new WrapperDatabase<string>("DataEntities");

    public static void RegisterWrapperDatabase(IWrapperDatabase wd)
    {
      _wrappers.Add(wd.Name, wd);
    }

    public static IWrapperDatabase GetWrapperDatabase(string name)
    {
      IWrapperDatabase wd = null;
      _wrappers.TryGetValue(name, out wd);
      return wd;
    }

    /// <summary>
    /// Returns an existing database by name whatever its key type. Otherwise it constructs a new
    /// one, and that constructor adds it to the registry.
    /// </summary>
    public static IWrapperDatabase GetOrCreateWrapperDatabase<T>(string name)
    {
      IWrapperDatabase wd = null;
      if(!_wrappers.TryGetValue(name, out wd))
      {
        // Create new WrapperDatabase
        wd = new WrapperDatabase<T>(name);
      }
      return wd;
    }

    public static void Statistics()
    {
      Log.WriteMessage("WrapperHelpers statistics:");
      foreach(IWrapperDatabase wd in _wrappers.Values)
      {
        // Total and dead counts come from two separate enumerations of the same database.
        int totalCount = wd.GetWrappers().Count();
        int deadCount = wd.GetWrappers().Count(item => item.Value.Target == null);
        Log.WriteMessage(wd.Name + ": " + totalCount + " (" + deadCount + ")");
      }
    }

    /// <summary>
    /// The object is both keyed by its data identifier string and passed as the only constructor
    /// argument, so T needs a public constructor that accepts that object.
    /// </summary>
    public static T GetDataEntityWrapper<T>(DataObject obj) where T : class
    {
      string identifier = obj.GetDataIdentifier().ToString();
      return WrapperHelpers.DataEntityWrappers.GetWrapper<T>(identifier, obj);
    }

    public static T GetDataEntityWrapper<T>(DataReference obj) where T : class
    {
      string identifier = obj.DataIdentifier.ToString();
      return WrapperHelpers.DataEntityWrappers.GetWrapper<T>(identifier, obj);
    }
  }
}
