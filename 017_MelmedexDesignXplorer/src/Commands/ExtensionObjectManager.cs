/*
 * Keeps extension-supplied DesignXplorer definitions and the live entities made from them.
 * Definitions for optimizers, sampling methods and extension objects go into three dictionaries
 * keyed by a "name@extension" string. The Create methods build an entity through the application
 * context, track it by Id in a shared dictionary, and return a DataEntitySpec built from its
 * properties. Later calls (property get/set, visibility, OnCreate, CanRun) find the entity by that
 * Id. SetApplicationContext must come first, then RegisterObjectDefinition, before anything is
 * created or loaded; RemoveObject, UnbindEntity and UnregisterObjectDefinition drop entities from
 * the tracking dictionary again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;


using Melmedex.Utilities;

using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.DataModel;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.SimData;


using Melmedex.ACT.Interfaces.UserObject;



using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.DesignXplorer.Commands
{
  public class ExtensionObjectManager : ApplicationAPI, IObjectManager
  {
    /// <summary>
    /// Optimizer definitions keyed by the full name from BuildFullNameDefinition, for example
    /// "Opt1@Ext1"; filled only by RegisterObjectDefinition.
    /// </summary>
    private readonly Dictionary<string, SimDataDefinition> _optimizerDefinitions = new Dictionary<string, SimDataDefinition>();
    /// <summary>
    /// Every tracked entity of all three kinds, keyed by SimEntity.Id, so one Id lookup serves
    /// optimizers, sampling methods and extension objects alike.
    /// </summary>
    private readonly Dictionary<int, SimEntity> _simEntities = new Dictionary<int, SimEntity>();

    private readonly Dictionary<string, SimDataDefinition> _samplingDefinitions = new Dictionary<string, SimDataDefinition>();
    private readonly Dictionary<string, SimDataDefinition> _extensionObjectDefinitions = new Dictionary<string, SimDataDefinition>();

    /// <summary>
    /// Stays null until SetApplicationContext is called; every create, load and remove path
    /// dereferences it through the ApplicationContext property.
    /// </summary>
    private ApplicationContext _applicationContext;

    public ExtensionObjectManager()
    {
      ContextName = "DesignXplorer";
    }

    protected override ExtensionAPI CreateExtensionApi(Extension extension)
    {
      return new ExtensionApi(extension);
    }

    public override ReadOnlyCollection<string> SupportedControls
    {
      get
      {
        // These four names are exactly the control kinds LoadEntitySpec turns into specs; a new
        // list is built on each read.
        return new List<string> { "text", "integer", "float", "select" }.AsReadOnly();
      }
    }

    public override IObjectManager ObjectManager
    {
      get
      {
        return this;
      }
    }

    public override ApplicationContext ApplicationContext
    {
      get
      {
        return _applicationContext;
      }
    }

    #region IDesignXplorer API

    public ReadOnlyCollection<string> OptimizerNames
    {
      get
      {
        // ToList copies the keys, so the returned collection does not change when definitions are
        // registered later.
        return _optimizerDefinitions.Keys.ToList().AsReadOnly();
      }
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing.
    /// </summary>
    public SimDataDefinition OptimizerDefinition(string optimizerFullName)
    {
      SimDataDefinition simDataDef;
      if (_optimizerDefinitions.TryGetValue(optimizerFullName, out simDataDef))
      {
        return simDataDef;
      }

      return null;
    }

    public SimDataDefinition SamplingDefinition(string samplingFullName)
    {
      SimDataDefinition simDataDef;
      if (_samplingDefinitions.TryGetValue(samplingFullName, out simDataDef))
      {
        return simDataDef;
      }

      return null;
    }

    public SimDataDefinition ExtensionObjectDefinition(string extensionObjectFullName)
    {
      SimDataDefinition simDataDef;
      if (_extensionObjectDefinitions.TryGetValue(extensionObjectFullName, out simDataDef))
      {
        return simDataDef;
      }

      return null;
    }

    /// <summary>
    /// An unknown name gives an empty caption rather than an exception.
    /// </summary>
    public string OptimizerCaption(string optimizerFullName)
    {
      SimDataDefinition definition;
      if (_optimizerDefinitions.TryGetValue(optimizerFullName, out definition))
      {
        return definition.Caption;
      }

      return String.Empty;
    }

    /// <summary>
    /// Returns null when no optimizer definitions are registered at all, but throws
    /// KeyNotFoundException when some exist and the name is not among them. On success the new
    /// entity's Id is paired with its spec, and the caller uses that Id for all later calls.
    /// </summary>
    public Pair<int, DataEntitySpec> CreateExtensionMethod(string optimizerFullName)
    {
      if (!_optimizerDefinitions.Any())
      {
        return null;
      }

      SimDataDefinition definition;
      if (_optimizerDefinitions.TryGetValue(optimizerFullName, out definition))
      {
        var simEntity = ApplicationContext.CreateEntity(definition, null, false);
        int id = simEntity.Id;
        // Dictionary.Add throws if this Id is already tracked.
        _simEntities.Add(id, simEntity);

        DataEntitySpec spec = LoadEntitySpec(simEntity.AllProperties, "OptimizationMethod");

        // Status members are added after the property-derived ones. The log file is a read-only
        // file-usage string in the "Optimization Status" group. The convergence chart is a
        // read-only data reference.
        SimOptimizer optimizer = simEntity as SimOptimizer;
        if (optimizer.LogFile)
        {
          DataSpec logFileSpec =
            new StringSpec
            {
              Label = "Log File",
              Access = SpecAccess.Read,
              Usage = SpecUsage.File,
              Group = "Optimization Status",
              Exposure = ExposureLevel.Basic
            };

          spec.AddMember("LogFile", logFileSpec);
        }
        if (optimizer.ConvergenceData)
        {
          DataSpec convergenceChartSpec =
            new DataReferenceSpec
            {
              Access = SpecAccess.Read,
              Exposure = ExposureLevel.Basic
            };

          spec.AddMember("ConvergenceChart", convergenceChartSpec);
        }

        return Pair.Make(id, spec);
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known name for an optimizer.", optimizerFullName));
    }

    /// <summary>
    /// Turns entity properties into one DataEntitySpec member each, named by the property name.
    /// Each member gets its kind from the property's control. Its exposure comes from an "advanced"
    /// attribute, and its access from ReadOnly. Properties with an unsupported control are left
    /// out.
    /// </summary>
    DataEntitySpec LoadEntitySpec(IEnumerable<SimProperty> properties, string entityType)
    {
      DataEntitySpec dataEntitySpec = new DataEntitySpec(entityType) { ReuseJournalVariables = true };

      foreach (var simProperty in properties)
      {
        // A property group counts only when its Display is Property; any other group display is
        // skipped entirely.
        if (simProperty.IsGroup)
        {
          var ISimPropertyGroup = simProperty as ISimPropertyGroup;
          if (ISimPropertyGroup.Display != PropertyDisplayEnum.Property)
          {
            continue;
          }
        }

        DataSpec spec;
        switch (simProperty.Control)
        {
          case "integer":
            var integerSpec = new IntegerSpec<int>();
            // The default, min and max are set only when present, so an integer spec keeps its own
            // defaults otherwise.
            if (simProperty.DefaultValue != null)
            {
              integerSpec.Default = simProperty.DefaultValue;
            }
            if (simProperty.Attributes.Contains("min"))
            {
              integerSpec.Min = simProperty.Attributes["min"];
            }
            if (simProperty.Attributes.Contains("max"))
            {
              integerSpec.Max = simProperty.Attributes["max"];
            }
            spec = integerSpec;
            break;
          case "float":
            spec = new RealSpec<double>();
            if (simProperty.DefaultValue != null)
            {
              spec.Default = simProperty.DefaultValue;
            }
            break;
          case "text":
            StringSpec stringSpec = new StringSpec();
            // Text properties take their default as is, null included.
            stringSpec.Default = simProperty.DefaultValue;
            spec = stringSpec;
            break;
          case "select":
            OptionSpec optionSpec = new OptionSpec();
            optionSpec.IsMultiSelect = false;
            // A select property's single default is wrapped in a one-element array.
            // GetPropertyValue returns the same shape and SetPropertyValue expects it, because
            // IsMultiSelect is false.
            optionSpec.Default = new[] { (string)simProperty.DefaultValue };
            optionSpec.Options = simProperty.Options.ToArray();
            spec = optionSpec;
            break;
          // Controls outside the four supported ones produce no member.
          default:
            spec = null;
            break;
        }

        if (spec != null)
        {
          if (simProperty.Attributes.Contains("advanced"))
          {
            // Boolean.Parse accepts only "true"/"false" in any letter case and throws
            // FormatException otherwise. For example, "True" gives Advanced and "false" gives
            // Basic.
            bool localBool = Boolean.Parse(simProperty.Attributes["advanced"].ToString());
            spec.Exposure = localBool ? ExposureLevel.Advanced : ExposureLevel.Basic;
          }
          else
          {
            spec.Exposure = ExposureLevel.Basic;
          }
          
          // Label and group are overwritten only by non-empty captions, so otherwise the spec
          // keeps whatever it already had.
          if (!String.IsNullOrEmpty(simProperty.Caption))
          {
            spec.Label = simProperty.Caption;
          }
          if (!String.IsNullOrEmpty(simProperty.ParentCaption))
          {
            spec.Group = simProperty.ParentCaption;
          }

          // ReadOnly properties become Read; all others ReadWrite.
          spec.Access = simProperty.ReadOnly ? SpecAccess.Read : SpecAccess.ReadWrite;
          dataEntitySpec.AddMember(simProperty.Name, spec);
        }
      }

      return dataEntitySpec;
    }

    /// <summary>
    /// Re-attaches an entity that already exists in the application context to this manager under
    /// the given Id. Returns null when the context does not know the Id. A tracked entity that is
    /// not a SimOptimizer still stays tracked, but the method returns null for it.
    /// </summary>
    public SimOptimizer LoadExtensionMethod(int methodId)
    {
      var simEntity = ApplicationContext.GetSimEntityById(methodId);
      if (simEntity == null)
      {
        return null;
      }
      _simEntities.Add(methodId, simEntity);

      SimOptimizer optimizer = simEntity as SimOptimizer;

      return optimizer;
    }

    public SimSampling LoadSamplingMethod(int methodId)
    {
      var simEntity = ApplicationContext.GetSimEntityById(methodId);
      if (simEntity == null)
      {
        return null;
      }
      // Same tracking step as LoadExtensionMethod; a second load of the same Id throws from
      // Dictionary.Add.
      _simEntities.Add(methodId, simEntity);

      SimSampling doe = simEntity as SimSampling;

      return doe;
    }

    public SimExtensionObject LoadExtensionObject(int methodId)
    {
      var simEntity = ApplicationContext.GetSimEntityById(methodId);
      if (simEntity == null)
      {
        return null;
      }
      // Same tracking step as the other Load methods.
      _simEntities.Add(methodId, simEntity);

      SimExtensionObject extObject = simEntity as SimExtensionObject;

      return extObject;
    }

    /// <summary>
    /// Unknown Ids are ignored. For a known Id the entity is removed from the application context
    /// first, then dropped from tracking.
    /// </summary>
    public void RemoveObject(int objectId)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        ApplicationContext.RemoveEntity(simEntity);
        _simEntities.Remove(objectId);
      }
    }

    /// <summary>
    /// Writes a value onto a tracked entity's property found by exact name. An unknown property
    /// name is ignored silently; only an unknown Id throws.
    /// </summary>
    public void SetPropertyValue(int objectId, string propertyName, object propertyValue)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        var property = simEntity.AllProperties.Find(t => t.Name == propertyName);
        if (property != null)
        {
          if (property.Control == "select")
          {
            var selectedOptions = (string[])propertyValue;
            // Select values arrive as a string array, and only the first element is stored. For
            // example, new[] { "Fast" } stores "Fast". A non-array value throws
            // InvalidCastException.
            property.Value = selectedOptions[0];
          }
          else
          {
            property.Value = propertyValue;
          }
        }
        return;
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known id for an optimizer object.", objectId));
    }

    /// <summary>
    /// Reads a property value by name. Returns null for an unknown property name and throws only
    /// for an unknown Id. Select values are wrapped back into a one-element string array, the shape
    /// SetPropertyValue consumes.
    /// </summary>
    public object GetPropertyValue(int objectId, string propertyName)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        var property = simEntity.AllProperties.Find(t => t.Name == propertyName);
        if (property != null)
        {
          if (property.Control == "select")
          {
            var selectedOptions = new[] { (string)property.Value };
            return selectedOptions;
          }
          else
          {
            return property.Value;
          }
        }
        return null;
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known id for an simEntity object.", objectId));
    }

    /// <summary>
    /// False when the property name is not found; throws KeyNotFoundException for an unknown Id.
    /// </summary>
    public bool IsVisibleProperty(int objectId, string propertyName)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        var property = simEntity.AllProperties.Find(t => t.Name == propertyName);

        return property != null && property.Visible;
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known id for an optimizer object.", objectId));
    }
    
    #endregion

    #region Application

    /// <summary>
    /// Lists only SimOptimizer, though BindEntityWithExistingObject also handles SimSampling and
    /// SimExtensionObject.
    /// </summary>
    public IEnumerable<Type> SupportedObjects
    {
      get
      {
        return new Type[] { typeof(SimOptimizer) };
      }
    }

    /// <summary>
    /// Parent and location are not used; binding is the same as for an existing object.
    /// </summary>
    public void BindEntityWithNewObject(SimEntity entity, object parent, ObjectLocationEnum location)
    {
      BindEntityWithExistingObject(entity);
    }

    /// <summary>
    /// Creates the application-side object pair for the entity's exact runtime type and binds both
    /// to it. The GetType() equality means subclasses of these types bind nothing. Entities of
    /// other types are left unbound.
    /// </summary>
    public void BindEntityWithExistingObject(SimEntity entity)
    {
      if (entity.GetType() == typeof(SimOptimizer))
      {
        DXOptimizer dsObject = new DXOptimizer();
        DXUserOptimizer usrObject = new DXUserOptimizer((SimOptimizer)entity, dsObject);

        entity.BindWithApplication(usrObject, dsObject);
      }
      else if (entity.GetType() == typeof(SimSampling))
      {
        DXSampling dsObject = new DXSampling();
        DXUserSampling usrObject = new DXUserSampling((SimSampling)entity, dsObject);

        entity.BindWithApplication(usrObject, dsObject);
      }
      else if (entity.GetType() == typeof(SimExtensionObject))
      {
        var simeEntity = (SimExtensionObject)entity;
        // Extension objects are dispatched by the target identifier's name. "InputParameter" gets
        // a parameter custom definition; "Objective" and "Constraint" share the
        // optimization-criterion one. Any other target stays unbound.
        if (entity.SimDataDefinition.TargetObjectIdentifier.Name == "InputParameter")
        {
          DXCustomDefinition dxObject = new DXCustomDefinition();
          DXUserParameterCustomDefinition usrObject = new DXUserParameterCustomDefinition(simeEntity, dxObject);

          entity.BindWithApplication(usrObject, dxObject);
        }
        else if ((entity.SimDataDefinition.TargetObjectIdentifier.Name == "Objective")
          || (entity.SimDataDefinition.TargetObjectIdentifier.Name == "Constraint"))
        {
          DXCustomDefinition dxObject = new DXCustomDefinition();
          DXUserOptimizationCriterionCustomDefinition usrObject = new DXUserOptimizationCriterionCustomDefinition(simeEntity, dxObject);

          entity.BindWithApplication(usrObject, dxObject);
        }
      }
    }

    public void Resume(BinaryReader reader)
    {

    }

    public void Save(BinaryWriter writer)
    {

    }

    /// <summary>
    /// Must be called before any create, load or remove, since those dereference the stored
    /// context.
    /// </summary>
    public void SetApplicationContext(ApplicationContext ctx)
    {
      _applicationContext = ctx;
    }

    public void BindEntityWithExistingObject(SimEntity entity, object applicationObject)
    {

    }

    /// <summary>
    /// Files a definition under its full name in the dictionary for its ObjectType. A name already
    /// registered keeps its first definition, and later ones are ignored. Definitions of other
    /// object types are not stored.
    /// </summary>
    public void RegisterObjectDefinition(SimDataDefinition definition)
    {
      var definitionFullName = BuildFullNameDefinition(definition);
      if (definition.ObjectType == typeof(SimOptimizer))
      {
        if (_optimizerDefinitions.ContainsKey(definitionFullName))
        {
          return;
        }
        _optimizerDefinitions.Add(definitionFullName, definition);
      }
      else if (definition.ObjectType == typeof(SimSampling))
      {
        if (!_samplingDefinitions.ContainsKey(definitionFullName))
        {
          _samplingDefinitions.Add(definitionFullName, definition);
        }
      }
      else if (definition.ObjectType == typeof(SimExtensionObject))
      {
        if (!_extensionObjectDefinitions.ContainsKey(definitionFullName))
        {
          _extensionObjectDefinitions.Add(definitionFullName, definition);
        }
      }
    }

    /// <summary>
    /// Does nothing for an entity that is not bound. For a bound one it unbinds first, then removes
    /// every tracked Id whose value is this same entity instance.
    /// </summary>
    public void UnbindEntity(SimEntity entity)
    {
      if (entity.BoundWithApplication)
      {
        entity.UnbindWithApplication();

        List<int> objectsIdToRemove =
          _simEntities.Where(obj => obj.Value == entity).Select(simObject => simObject.Key).ToList();

        foreach (int objectId in objectsIdToRemove)
        {
          _simEntities.Remove(objectId);
        }
      }
    }

    /// <summary>
    /// The full name is removed from all three dictionaries, whichever one held it. Tracked
    /// entities are matched by the bare definition Name, not by the "name@extension" key.
    /// </summary>
    public void UnregisterObjectDefinition(SimDataDefinition definition)
    {
      var definitionFullName = BuildFullNameDefinition(definition);
      _optimizerDefinitions.Remove(definitionFullName);
      _samplingDefinitions.Remove(definitionFullName);
      _extensionObjectDefinitions.Remove(definitionFullName);

      List<int> objectsIdToRemove =
        _simEntities.Where(opt => opt.Value.SimDataDefinition.Name == definition.Name).Select(
          simObject => simObject.Key).ToList();

      foreach (int objectId in objectsIdToRemove)
      {
        _simEntities.Remove(objectId);
      }
    }

    /// <summary>
    /// Example: a definition named "Opt1" from extension "Ext1" gives "Opt1@Ext1", the key used by
    /// every definition dictionary and name lookup.
    /// </summary>
    public string BuildFullNameDefinition(SimDataDefinition simDef)
    {
      return String.Format("{0}@{1}", simDef.Name, simDef.Extension.Name);
    }

    /// <summary>
    /// Returns null for an unknown Id instead of throwing.
    /// </summary>
    public SimEntity GetObject(int objectId)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        return simEntity;
      }

      return null;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="objectId">
    /// The optimizer Id
    /// </param>
    /// <returns>
    /// The optimization method
    /// </returns>
    public object CreateOptimizationMethod(int objectId)
    {
      // The cast throws InvalidCastException if the tracked entity is not a SimOptimizer. What the
      // method returns is whatever the entity's OnCreate produces.
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        SimOptimizer extensionOptimizer = (SimOptimizer)simEntity;
        object optimizationMethod = extensionOptimizer.OnCreate();

        return optimizationMethod;
      }
      else
      {
        throw new KeyNotFoundException(Message.Format("{0} is not an known id for an optimizer object.", objectId));
      }
    }

    #endregion

    #region Sampling

    #region IDesignXplorer API

    public ReadOnlyCollection<string> SamplingNames
    {
      get
      {
        // A copy of the sampling keys, in "name@extension" form.
        return _samplingDefinitions.Keys.ToList().AsReadOnly();
      }
    }

    public string SamplingCaption(string samplingFullName)
    {
      SimDataDefinition definition;
      if (_samplingDefinitions.TryGetValue(samplingFullName, out definition))
      {
        return definition.Caption;
      }

      return String.Empty;
    }

    /// <summary>
    /// Looks up a tracked sampling entity by Id and returns the result of its OnCreate. An unknown
    /// Id throws, and a non-SimSampling entity fails the cast.
    /// </summary>
    public object CreateSamplingMethod(int iMethodID)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(iMethodID, out simEntity))
      {
        SimSampling extensionSampling = (SimSampling)simEntity;
        object iSamplingMethod = extensionSampling.OnCreate();

        return iSamplingMethod;
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known id for an DOE object.", iMethodID));
    }

    /// <summary>
    /// Follows the optimizer creation path: null when no sampling definitions exist at all,
    /// KeyNotFoundException for an unknown name. The entity is tracked before its spec is built,
    /// and only a log file member is added, in the "Sampling Status" group.
    /// </summary>
    public Pair<int, DataEntitySpec> CreateSamplingMethod(string samplingFullName)
    {
      if (!_samplingDefinitions.Any())
      {
        return null;
      }

      SimDataDefinition definition;

      var method = samplingFullName;
      if (_samplingDefinitions.TryGetValue(method, out definition))
      {
        var simEntity = ApplicationContext.CreateEntity(definition, null, false);
        int id = simEntity.Id;
        _simEntities.Add(id, simEntity);

        DataEntitySpec spec = LoadEntitySpec(simEntity.AllProperties, "SamplingMethod");

        SimSampling sampling = simEntity as SimSampling;
        if (sampling.LogFile)
        {
          DataSpec logFileSpec =
            new StringSpec
            {
              Label = "Log File",
              Access = SpecAccess.Read,
              Usage = SpecUsage.File,
              Group = "Sampling Status",
              Exposure = ExposureLevel.Basic
            };

          spec.AddMember("LogFile", logFileSpec);
        }

        return Pair.Make(id, spec);
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known name for an DOE.", samplingFullName));
    }

    /// <summary>
    /// Returns bare definition names without the extension suffix, so two extensions with a
    /// same-named definition give repeated entries.
    /// </summary>
    internal List<string> GetListOfSamplingMethodsNames()
    {
      List<string> samplingNamesList = new List<string>();
      foreach (var value in _samplingDefinitions.Values)
      {
        samplingNamesList.Add(value.Name);
      }

      return samplingNamesList;
    }

    /// <summary>
    /// An iterator, so nothing runs until enumeration. An unknown Id yields an empty sequence
    /// instead of throwing.
    /// </summary>
    public IEnumerable<string> GetAllSamplingProperties(int objectId)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        foreach (var simProperty in simEntity.AllProperties)
        {
          yield return simProperty.Name;
        }
      }
    }

    #endregion

    #endregion

    #region Extension Object

    public ReadOnlyCollection<string> ExtensionObjectNames
    {
      get
      {
        return _extensionObjectDefinitions.Keys.ToList().AsReadOnly();
      }
    }

    public string ExtensionObjectCaption(string extensionObjectFullName)
    {
      SimDataDefinition definition;
      if (_extensionObjectDefinitions.TryGetValue(extensionObjectFullName, out definition))
      {
        return definition.Caption;
      }

      return String.Empty;
    }

    /// <summary>
    /// A deferred query, checked against the dictionary when enumerated. It keeps definitions with
    /// a target that is a ROM object placed as a child, and only those whose CanAdd accepts the
    /// given parent.
    /// </summary>
    public IEnumerable<SimDataDefinition> GetApplicableExtensionObjectDefinitions(IApplicationObject parent)
    {
      return from definition in _extensionObjectDefinitions
             where definition.Value.Target != null &&
                   definition.Value.Target.ObjectIdentifier.ObjectType == ObjectTypeEnum.Rom &&
                   definition.Value.Target.ObjectLocation == ObjectLocationEnum.Child &&
                   definition.Value.CanAdd(parent, ObjectLocationEnum.Child)
             select definition.Value;
    }

    /// <summary>
    /// Unlike the optimizer and sampling paths, the entity is created under the given parent with
    /// true passed. A null entity from the context returns null before anything is tracked. The
    /// caller picks the spec's entity type through targetEntityType.
    /// </summary>
    public Pair<int, DataEntitySpec> CreateExtensionObject(string extensionObjectFullName, string targetEntityType, object parent)
    {
      if (!_extensionObjectDefinitions.Any())
      {
        return null;
      }

      SimDataDefinition definition;
      if (_extensionObjectDefinitions.TryGetValue(extensionObjectFullName, out definition))
      {
        var simEntity = ApplicationContext.CreateEntity(definition, parent, true);
        if (simEntity == null)
        {
          return null;
        }

        int id = simEntity.Id;
        _simEntities.Add(id, simEntity);

        DataEntitySpec spec = LoadEntitySpec(simEntity.AllProperties, targetEntityType);

        return Pair.Make(id, spec);
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known name for an Custom Data.", extensionObjectFullName));
    }

    /// <summary>
    /// Bare definition names, as in GetListOfSamplingMethodsNames, so repeats are possible across
    /// extensions.
    /// </summary>
    internal List<string> GetListOfCustomDataNames()
    {
      List<string> customDataNamesList = new List<string>();
      foreach (var value in _extensionObjectDefinitions.Values)
      {
        customDataNamesList.Add(value.Name);
      }

      return customDataNamesList;
    }

    /// <summary>
    /// Deferred like GetAllSamplingProperties; an unknown Id yields nothing.
    /// </summary>
    public IEnumerable<string> GetAllCustomDataProperties(int objectId)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        foreach (var simProperty in simEntity.AllProperties)
        {
          yield return simProperty.Name;
        }
      }
    }

    #endregion

    /// <summary>
    /// Returns the entity's own CanRun result. Throws KeyNotFoundException both for an unknown Id
    /// and for a tracked entity that is not a SimDesignExplorer.
    /// </summary>
    internal bool CanRunExtension(int objectId)
    {
      SimEntity simEntity;
      if (_simEntities.TryGetValue(objectId, out simEntity))
      {
        SimDesignExplorer extensionOptimizer = simEntity as SimDesignExplorer;
        if (extensionOptimizer != null)
        {
          return extensionOptimizer.CanRun();
        }
      }

      throw new KeyNotFoundException(Message.Format("{0} is not an known id for an extension object.", objectId));
    }
  }
}
