/*
 * Wraps one task of a project schematic for automation scripts, exposing its caption, state,
 * parameters, data-sharing links, properties and lifecycle commands. An instance holds either a
 * component identifier or a container name. TryGetComponent and TryGetContainer each derive the
 * missing one on first use, cache it, and afterwards look the entity up by the cached value,
 * returning false when it is gone. Nearly every member first resolves one of the two and falls
 * back to an empty string, null, false or an empty collection, so a removed task reads as empty
 * rather than throwing. Related tasks are returned as wrappers obtained from the schematic manager
 * by container name. GetPropertyNames fills a name-to-entity map that Properties then reads, so
 * Properties always calls it first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ACT.WorkBench.Schematic.Queries;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Interfaces.Workflow;
using Melmedex.ProjectSchematic;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;
using Melmedex.Utilities.Collections;

namespace Melmedex.ACT.WorkBench.Automation.Workflows
{
     ///<summary>
     ///  Defines the methods associated with tasks.
     /// 
     ///  @version 15.0
     ///</summary>
     [Published]
     public class Task : ACTMarshalByRefObject, ITask
     {
          /// <summary>
          /// Identifier of the task's component. It is set by the constructor, or cached by
          /// TryGetComponent from the first component of the container.
          /// </summary>
          private DataIdentifier _id;
          /// <summary>
          /// Name of the task's container. The empty default marks it as not yet known, so
          /// TryGetContainer derives it from the component on first use.
          /// </summary>
          private string _containerName = "";
          /// <summary>
          /// Rebuilt on every GetPropertyNames call. Each property name maps to the entities that
          /// declared it, one entry per occurrence, in the order the names were returned.
          /// </summary>
          private Dictionary<string, List<DataReference>> _propertyToEntityMap = new Dictionary<string, List<DataReference>>();

          /// <summary>
          /// Do not call this constructor explicitly.  Always use Workflow.FindTask!
          /// </summary>
          /// <param name="identifier"></param>
          public Task(object identifier)
          {
               // Exactly one of the two fields is filled here, and the other is resolved lazily.
               // An identifier that is neither a DataIdentifier nor a string leaves _containerName
               // null.
               if (identifier is DataIdentifier)
                    _id = identifier as DataIdentifier;
               else
                    _containerName = identifier as string;
          }

          /// <summary>
          /// Gets or sets the caption of the Task.
          /// 
          /// @python.name caption
          /// </summary>
          [Published]
          public string Caption
          {
               // As in the other component-backed properties, the getter returns an empty string
               // when the component cannot be resolved. Because the value is read with 'as
               // string', a non-string property value gives null instead.
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return GetEntityPropertyQuery.InvokeAndWait(component, "DisplayText") as string;
                    
                    return string.Empty;
               }
               // The setter does nothing, with no error or log, when the component cannot be
               // resolved. Every setter in this class behaves the same way.
               set
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         SetEntityPropertyCommand.InvokeAndWait(component, "DisplayText", value);
               }
          }

          /// <summary>
          /// Gets the ID unique to the Task.
          /// 
          /// @python.name task_id
          /// </summary>
          [Published]
          public string TaskId
          {
               // The component name takes precedence. The container name is used only when no live
               // component resolves, and an empty string when neither does.
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return component.Name;
                    
                    DataContainerReference container;
                    if (TryGetContainer(out container))
                         return container.Name;

                    return string.Empty;
               }
          }

          

          /// <summary>
          /// Gets the name of the Task.
          /// </summary>
          [Published]
          public string Name
          {
               // Returns exactly TaskId, including its empty-string fallback.
               get { return TaskId; }
          }

          /// <summary>
          /// Gets the Task Group to which the Task belongs.
          /// </summary>
          [Published]
          public ITaskGroup TaskGroup
          {
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                    {
                         // The system that owns the component serves as the task group. Its
                         // identifier is passed to GetWrapper both as the first argument and as
                         // the only entry of the argument array.
                         DataReference system = GetSystemForComponentQuery.InvokeAndWait(component);
                         return Addin.SchematicManager._wrappers.GetWrapper<TaskGroup>(system.DataIdentifier, new object[] {system.DataIdentifier});
                    }
                   
                    // A task whose component cannot be resolved has no group.
                    return null;
               }
          }

          /// <summary>
          /// Gets the template to which the Task belongs.
          /// </summary>
          [Published]
          public TaskTemplate Template
          {
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                    {
                         // The Template property is read as a DataReference and wrapped by its
                         // identifier, the same way as the task group.
                         DataReference de = GetEntityPropertyQuery.InvokeAndWait(component, "Template") as DataReference;
                         return Addin.SchematicManager._wrappers.GetWrapper<TaskTemplate>(de.DataIdentifier, new object[] {de.DataIdentifier});
                    }

                    return null;
               }
          }

          /// <summary>
          /// Exposes the raw component reference, or null when it cannot be resolved. CoordinateId
          /// uses it as an alternative coordinate source.
          /// </summary>
          [Published]
          public object InternalObject
          {
               get 
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return component; 

                    return null;
               }
          }

          ///<summary>
          ///  Gets the sources of a Task.
          /// 
          ///  @return a list of sources for a Task(ITask[])
          /// 
          ///  @python.name source_tasks
          ///</summary>
          [Published]
          public IEnumerable<ITask> SourceTasks
          {
               get 
               {
                    // An empty list is returned when the container cannot be resolved. Container
                    // also logs a warning in that case.
                    List<ITask> ret = new List<ITask>();
                    var container = Container as DataContainerReference;
                    if (container != null)
                    {
                         List<DataContainerReference> devices = new List<DataContainerReference>();
                         // The query returns groups of source containers. They are flattened into
                         // one list without repeats, keeping first-seen order. Example: groups
                         // [c1, c2] and [c2, c3] give c1, c2, c3.
                         var dict = GetSourcesForContainerQuery.InvokeAndWait( container );
                         foreach (var cs in dict)
                         {
                              foreach (DataContainerReference s in cs.Value)
                              {
                                   if (!devices.Contains(s))
                                        devices.Add(s);
                              }
                         }

                         foreach (DataContainerReference device in devices)
                         {
                              // Each source is wrapped by container name, so that wrapper resolves
                              // its own component lazily.
                              ret.Add( Addin.SchematicManager._wrappers.GetWrapper<Task>(device.Name, device.Name) );
                         }
                    }

                    return ret;
               }
          }

          /// <summary>
          /// Gets Tasks that are targets of the Task.
          /// 
          /// Returns a list of targets for a Task.
          /// @python.name target_tasks
          /// </summary>
          [Published]
          public IEnumerable<ITask> TargetTasks
          {
	          get 
	          { 
		          List<ITask> ret = new List<ITask>();
                                   
                    List<DataContainerReference> devices = new List<DataContainerReference>();
                    var srcContainer = Container as DataContainerReference;
                    // Targets are found by scanning every component of every system and keeping
                    // those whose own sources include this container. The result is empty when
                    // there is no container or no current context.
                    if (srcContainer != null && CurrentContext.IsAvailable)
                    {
                         var qCtx = CurrentContext.AsQueryContext;
                         foreach (DataReference assy in GetAllSystemsQuery.InvokeAndWait())
                         {
                              // Each system's components are read from its Components property as
                              // a list of references.
                              List<DataReference> comps = GetEntityPropertyQuery.InvokeAndWait(assy, "Components") as List<DataReference>;
                              foreach (DataReference comp in comps)
                              {
                                   DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(comp);
                                   var dict = GetSourcesForContainerQuery.InvokeAndWait(cont);
                                   foreach (List<DataContainerReference> srcTasks in dict.Values)
                                   {
                                        // A container is added at most once. The break stops
                                        // checking its remaining source groups as soon as one of
                                        // them matches.
                                        if (srcTasks.Contains(srcContainer) && !devices.Contains(cont))
                                        {
                                             devices.Add(cont);
                                             break;
                                        }
                                   }
                              }
                         }
                    }

                    // Targets are wrapped by container name, in the order in which systems and
                    // components were visited.
                    foreach (DataContainerReference device in devices)
                    {
                         ret.Add(Addin.SchematicManager._wrappers.GetWrapper<Task>(device.Name, device.Name));
                    }

                    return ret;
	          }
          }

          /// <summary>
          /// Gets the state of the Task. 
          /// 
          /// @python.name state
          /// </summary>
          [Published]
          public Melmedex.ACT.Interfaces.Common.State State
          {
               get 
               {
                    DataReference component;
                    // The component's schematic state is translated into the ACT state
                    // enumeration. Undefined marks a task whose component cannot be resolved.
                    if (TryGetComponent(out component))
                         return Melmedex.ACT.WorkBench.State.ProjectStateHelper.GetACTStateForSchematicState(GetComponentStateQuery.InvokeAndWait(component).State);
                    
                    return Melmedex.ACT.Interfaces.Common.State.Undefined;
               }
          }

          /// <summary>
          /// Gets the parameters of the Task.
          /// 
          /// @python.name parameters
          /// </summary>
          [Published]
          public List<IWBParameter> Parameters
          {
               get
               {
                    List<IWBParameter> parameters = new List<IWBParameter>();
                    var container = Container as DataContainerReference;
                    if (container != null)
                    {
                         // Every parameter attached to the container is wrapped by its identifier.
                         // Without a container the list is empty.
                         foreach (DataReference param in GetAllParametersForContainerQuery.InvokeAndWait(container))
                         {
                              parameters.Add(Addin.SchematicManager._wrappers.GetWrapper<Parameter>(param.DataIdentifier, new object[] {param.DataIdentifier}) );
                         }
                    }

                    return parameters;
               }
          }

          /// <summary>
          /// Gets or sets the UserId of the Task.
          /// 
          /// @python.name user_id
          /// </summary>
          [Published]
          public string UserId
          {
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return GetEntityPropertyQuery.InvokeAndWait(component, "UserId") as string;
                    
                    return string.Empty;
               }
               set
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         SetEntityPropertyCommand.InvokeAndWait(component, "UserId", value);
               }
          }

          /// <summary>
          /// Gets the user task extension for the Task.
          /// 
          /// @python.name user_task
          /// </summary>
          [Published]
          public Melmedex.ACT.Interfaces.UserObject.IUserObject UserTask
          {
               get
               {
                    var container = Container as DataContainerReference;
                    if (container == null)
                         return null;

                    // The query result is cast with 'as'. A result that is not an IUserObject
                    // gives null, as does a missing container.
                    return GetACTTaskForContainerQuery.InvokeAndWait(container) as Melmedex.ACT.Interfaces.UserObject.IUserObject;
               }
          }

          ///<summary>
          /// Gets or sets a directory name for Task arguments.
          /// </summary>
          /// @python.name directory_name
          [Published]
          public string DirectoryName
          {
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return GetEntityPropertyQuery.InvokeAndWait(component, "DirectoryName") as string;
                    
                    return string.Empty;
               }
               set
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         SetEntityPropertyCommand.InvokeAndWait(component, "DirectoryName", value);
               }
          }

          ///<summary>
          /// Gets the master task if Data is being shared.
          ///</summary>
          [Published]
          public ITask MasterTask
          {
               get
               {
                    ITask task = null;
                    DataReference component;
                    if (TryGetComponent(out component))
                    {
                         // DataSharedFrom holds the component this one shares data from. Its
                         // container is resolved and wrapped by name. Without that link, or
                         // without a component, the result is null.
                         DataReference de = GetEntityPropertyQuery.InvokeAndWait(component, "DataSharedFrom") as DataReference;
                         if (de != null)
                         {
                              DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(de);
                              task = Addin.SchematicManager._wrappers.GetWrapper<Task>(cont.Name, cont.Name);
                         }
                    }

                    return task;
               }
          }

          /// <summary>
          /// Gets the real task if the Task is a COMPONENT that's referencing another task.
          /// </summary>
          [Published]
          public ITask RealTask
          {
               get
               {
                    ITask task = null;
                    DataReference component;
                    if (TryGetComponent(out component))
                    {
                         // Resolved the same way as MasterTask, but following the RealComponent
                         // link.
                         DataReference de = GetEntityPropertyQuery.InvokeAndWait(component, "RealComponent") as DataReference;
                         if (de != null)
                         {
                              DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(de);
                              task = Addin.SchematicManager._wrappers.GetWrapper<Task>(cont.Name, cont.Name);
                         }
                    }
                    return task;
               }
          }

          /// <summary>
          /// Gets whether the Task is sharing.
          /// </summary>
          [Published]
          public bool IsSharing
          {
               get
               {
                    bool ret = false;
                    DataReference component;
                    if (TryGetComponent(out component))
                    {
                         // The property value is unboxed straight to ComponentShare, so it must
                         // hold that enum. Export and Import both count as sharing. None, any
                         // other value, or a missing component leave the result false.
                         var val = (ProjectSchematic.Data.ComponentShare)GetEntityPropertyQuery.InvokeAndWait(component, "DataSharing");
                         switch(val)
                         {
                              case ProjectSchematic.Data.ComponentShare.None:
                                             ret = false;
                                             break;
                              case ProjectSchematic.Data.ComponentShare.Export:
                              case ProjectSchematic.Data.ComponentShare.Import:
                                             ret = true;
                                             break;
                         }
                    }

                    return ret;
               }
          }

          /// <summary>
          /// Gets the Task's container as an internal object.
          /// 
          /// @python.name container
          /// </summary>
          [Published]
          public object Container
          {
               get
               {
                    // Logs a warning and returns null when the container cannot be resolved. Most
                    // callers test the result with 'as' and a null check.
                    DataContainerReference container = null;
                    if (! TryGetContainer(out container))
                         Melmedex.ACT.Core.Messages.Log.WriteWarning("Container not accessible for Task!");
                    
                    return container;
               }
          }

          /// <summary>
          /// Gets the Task's active directory.
          /// 
          ///  @python.name active_directory
          /// </summary>
          [Published]
          public string ActiveDirectory
          {
               get
               {
                    // Returns an empty string, after the warning, when there is no container.
                    // Otherwise it returns the active directory reported for the container.
                    string dir = "";
                    DataContainerReference container = null;
                    if (!TryGetContainer(out container))
                         Melmedex.ACT.Core.Messages.Log.WriteWarning("Container not accessible for Task!");
                    
                    if (container != null)
                         dir = GetActiveTaskDirectoryQuery.InvokeAndWait(container);
                    
                    return dir;
               }
          }

          /// <summary>
          /// Resolves the same way as Container, but logs no warning on failure.
          /// </summary>
          internal object InternalContainer
          {
               get 
               {
                    DataContainerReference container = null;
                    TryGetContainer(out container);
                    return container;
               }
          }

          /// <summary>
          /// Gets or sets notes about the Task.
          /// 
          /// @python.name notes
          /// </summary>
          [Published]
          public string Notes
          {
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return GetEntityPropertyQuery.InvokeAndWait(component, "Notes") as string;
                    
                    return string.Empty;
               }
               set
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         SetEntityPropertyCommand.InvokeAndWait(component, "Notes", value);
               }
          }

          /// <summary>
          /// Gets the licenses used by the Task.
          /// 
          ///  @python.name used_licenses
          /// </summary>
          [Published]
          public Dictionary<string, int> UsedLicenses
          {
               get
               {
                    // Starts as an empty dictionary, which is kept for unresolved components. Once
                    // the component resolves, it is replaced by the property value read with 'as',
                    // which is null when that value is not a Dictionary<string, int>.
                    Dictionary<string, int> usedLicenses = new Dictionary<string, int>();
                    DataReference component;
                    if (TryGetComponent(out component))
                         usedLicenses = GetEntityPropertyQuery.InvokeAndWait(component, "UsedLicenses") as Dictionary<string, int>;

                    return usedLicenses;
               }
          }

          /// <summary>
          /// Gets or sets the solver for the Task.
          /// </summary>
          [Published]
          public string Solver
          {
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return GetEntityPropertyQuery.InvokeAndWait(component, "Solver") as string;

                    return string.Empty;
               }
               set
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         SetEntityPropertyCommand.InvokeAndWait(component, "Solver", value);
               }
          }

          /// <summary>
          /// Gets the image name of a Task.
          /// 
          /// @python.name image_name
          /// </summary>
          [Published]
          public string ImageName
          {
               get
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         return GetEntityPropertyQuery.InvokeAndWait(component, "ImageName") as string;
                    
                    return string.Empty;
               }
               set
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         SetEntityPropertyCommand.InvokeAndWait(component, "ImageName", value);
               }
          }

          /// <summary>
          /// Gets whether the Task is in failed state.
          /// 
          ///  @python.name is_failed_state
          /// </summary>
          [Published]
          public bool IsFailedState
          {
               get
               {
                    // The property is unboxed with a direct cast, so it must hold a bool. The
                    // result is false when the component is missing or the property is false.
                    bool bFailed = false;
                    DataReference component;
                    if (TryGetComponent(out component))
                         bFailed = (bool)GetEntityPropertyQuery.InvokeAndWait(component, "IsFailedState");

                    return bFailed;
               }
          }

          /// <summary>
          /// Gets or sets whether to always perform this Task for 
          /// Design Point Update.
          /// 
          /// @python.name always_include_in_dp_update
          /// </summary>
          [Published]
          public bool AlwaysIncludeInDPUpdate
          {
               get
               {
                    // Backed by the AlwaysBePartOfDpUpdate property. The getter unboxes it
                    // directly and returns false when the component cannot be resolved.
                    bool bAlwaysInclude = false;
                    DataReference component;
                    if (TryGetComponent(out component))
                         bAlwaysInclude = (bool)GetEntityPropertyQuery.InvokeAndWait(component, "AlwaysBePartOfDpUpdate");
                    return bAlwaysInclude;
               }
               set
               {
                    DataReference component;
                    if (TryGetComponent(out component))
                         SetEntityPropertyCommand.InvokeAndWait(component, "AlwaysBePartOfDpUpdate", value);
               }
          }

          ///<summary>
          ///  <para>
          ///       Gets the names of the properties of the (root) ACT DataModel entity and its components when
          ///       for the component representing the task. Be aware that each component also might implement
          ///       the IComponentPropertyData which will allow a GetPropertyNames query to be called to
          ///       include additional names which otherwise are not possible to query for. A query
          ///       referenced in the property with the name ComponentPropertyDataQueryName obtainable from
          ///       a query for the root entity (obtained from the Components ACT property) will be used to
          ///       request the additional property names.
          ///  </para>
          /// 
          ///  @python.name properties_names
          ///</summary>
          [Published]
          public IEnumerable<string> GetPropertyNames()
          {
               // The map is cleared first, so entries from an earlier call never survive. It ends
               // up empty whenever no names are returned.
               _propertyToEntityMap.Clear();
               List<string> propertyNames = new List<string>();
               DataReference component;
               // Both a live component and an available current context are required. Otherwise
               // the result is an empty list.
               if (TryGetComponent(out component) && CurrentContext.IsAvailable)
               {
                    IQueryContext context = CurrentContext.AsQueryContext;

                    // Only entities supplied by the template's property-data query are read.
                    // GetComponentPropertyEntities does not add the component itself.
                    foreach (DataReference propertiesEntity in GetComponentPropertyEntities(component, context))
                    {
                         List<string> propertyNamesFromEntity;
                         // Each entity's names are read while holding a read lock on that entity's
                         // own container.
                         using (context.ContainerReadLock(propertiesEntity.Container))
                         {
                              propertyNamesFromEntity = new List<string>(context.Project.GetPropertyNames(propertiesEntity));
                         }
                         // DisplayText is dropped, so it is neither returned nor mapped.
                         // List.Remove takes out only its first occurrence.
                         if (propertyNamesFromEntity.Contains("DisplayText"))
                              propertyNamesFromEntity.Remove("DisplayText");

                         foreach (string propertyName in propertyNamesFromEntity)
                         {
                              // An entity is appended once per occurrence of the name. A name
                              // declared by two entities therefore maps to both, in visiting
                              // order.
                              if (_propertyToEntityMap.ContainsKey(propertyName))
                              {
                                   _propertyToEntityMap[propertyName].Add(propertiesEntity);
                              }
                              else
                              {
                                   _propertyToEntityMap.Add(propertyName, new List<DataReference>(new DataReference[] {propertiesEntity}));
                              }
                         }

                         // may contain duplicates.
                         propertyNames.AddRange(propertyNamesFromEntity);
                    }
               }

			return propertyNames; 
          }

          /// <summary>
          /// Returns a dictionary of IWBProperty objects.
          /// </summary>
          [Published]
          public Dictionary<string,IWBProperty> Properties
          {
               get
               {
                    Dictionary<string,IWBProperty> properties = new Dictionary<string, IWBProperty>();
                    DataReference component;
                    if (TryGetComponent(out component))
                    {
                         // GetPropertyNames also refills _propertyToEntityMap. Every name it
                         // returns is therefore a key there, with one entity per occurrence in
                         // the same order, which makes the indexed lookup below valid.
                         Dictionary<string, int> occurrences = new Dictionary<string, int>();
                         // The count of earlier sightings of a name is the index into that name's
                         // entity list. Example: names Mesh, Solver, Mesh map Mesh to [E1, E3].
                         // The first Mesh uses index 0 (E1) and the second uses index 1 (E3).
                         foreach (string name in GetPropertyNames())
                         {
                              int index;
                              // TryGetValue leaves index at 0 for a name not yet seen.
                              occurrences.TryGetValue(name, out index);
                              occurrences[name] = index + 1;
                              DataReference propEntity = _propertyToEntityMap[name][index];
                              // Each Property keeps the original name and the identifier of its
                              // entity. Only the dictionary key is changed below.
                              Property prop = new Property(propEntity.DataIdentifier, name);
                              // property name could contain duplicates. Solve by renaming properties.
                              string newName = name;
                              int count = 1;
                              // A duplicate key gets a counter suffix starting at 1. The second
                              // Mesh becomes Mesh1, and if Mesh1 is already taken the counter
                              // rises to give Mesh2, and so on.
                              while (properties.ContainsKey(newName))
                              {
                                   newName = string.Format("{0}{1}", name, count.ToString());
                                   count += 1;
                              }

                              properties.Add(newName, prop);
                         }
                    }

                    return properties;
               }
          }

          ///<summary>
          ///  Gets a list of the data sharing client tasks of the master
          ///  Task.
          /// 
          ///  @return A list of client Tasks(ITask[]).
          /// 
          ///  @python.name coupled_clients
          ///</summary>
          [Published]
          public List<ITask> CoupledClients
          {
               get 
               {
                    List<ITask> tasks = new List<ITask>();
                    DataReference component;
                    if (TryGetComponent(out component) )
                    {
                         // CoupledClients is read as a list of containers, and each is wrapped by
                         // container name. Without a component the list is empty.
                         List<DataContainerReference> clients = GetEntityPropertyQuery.InvokeAndWait(component, "CoupledClients") as List<DataContainerReference>;
                         foreach (DataContainerReference client in clients)
                         {
                              tasks.Add(Addin.SchematicManager._wrappers.GetWrapper<Task>(client.Name, client.Name) );
                         }

                    }

                    return tasks;
               }
          }

          /// <summary>
          /// Gets the master component of the selected Task if it is sharing data.
          ///
          /// @python.name coupled_to_task
          /// </summary>
          [Published]
          public ITask CoupledToTask
          {
               get
               {
                    ITask task = null;
                    DataReference component;
                    if (TryGetComponent(out component))
                    {
                         // Resolved the same way as MasterTask, following the CoupledTo link.
                         DataReference de = GetEntityPropertyQuery.InvokeAndWait(component, "CoupledTo") as DataReference;
                         if (de != null)
                         {
                              DataContainerReference cont = GetContainerForComponentQuery.InvokeAndWait(de);
                              task = Addin.SchematicManager._wrappers.GetWrapper<Task>(cont.Name, cont.Name);
                         }
                    }
                    return task;
               }
          }

          /// <summary>
          /// Gets the coordinateId associated with the Task.
          /// @python.name coordinate_id
          /// </summary>
          [Published]
          public string CoordinateId
          {
               get
               {
                    string id = "";
                    // The container is the default coordinate source. The component replaces it
                    // when MasterTask, compared by reference, is not this wrapper. That includes
                    // the case where MasterTask is null.
                    object source = Container;
                    // Detect if this is sharing and get the ID of coordinate associated with that 
                    // instead
                    if (MasterTask != this as ITask)
                         source = InternalObject;
                    if (source != null)
                    {
                         // In an interactive session, the first coordinate that the
                         // ProjectSchematic view maps to the source is turned into an alphabetic
                         // label; the cast requires the source to be a DataContainerReference.
                         // Otherwise a command initializes the task coordinates and returns the
                         // label.
                         if (Melmedex.UI.UIManager.IsRunningInteractively)
                         {
                              var view = Melmedex.UI.UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                              var coord = view.CoordinateMap[(DataContainerReference)source][0];
                              id = Melmedex.UI.IDManager.GetAlphabeticLabelFromCoordinate(coord);
                         }
                         else
                              id = InitializeAndGenerateTaskCoordinatesCommand.InvokeAndWait(source);
                    }

                    // An empty string is returned when no source resolves.
                    return id;
               }
          }

          /// <summary>
          /// Gets the input properties of the Task.
          /// Dictionary of IEnumerable&lt;object&gt;.
          ///  @python.name input_data
          /// </summary>
          [Published]
          public IDictionary<string, List<object>> InputData
          {
               get 
               {
                    var container = Container as DataContainerReference;
                    // With no resolvable container, an empty dictionary is returned instead of
                    // null. OutputData follows the same rule.
                    if (container != null)
                         return GetInputDataQuery.InvokeAndWait(container);

                    return new Dictionary<string, List<object>>();
               }
          }

          /// <summary>
          /// Gets the output properties of the Task. 
          /// Dictionary of IEnumerable&lt;object&gt;.
          /// 
          /// @python.name output_data
          /// </summary>
          [Published]
          public IDictionary<string, List<object>> OutputData
          {
               get 
               {
                    var container = Container as DataContainerReference;
                    if (container != null)
                         return GetOutputDataQuery.InvokeAndWait(container);

                    return new Dictionary<string, List<object>>();
               }
          }

          /// <summary>
          /// Executes the specified command.
          /// </summary>
          [Published]
          public void ExecuteCommand(string commandName, IDictionary<string,object> arguments)
          {
               // Nothing happens, and nothing is reported, when the container or the command
               // context is missing.
               DataContainerReference container = Container as DataContainerReference;
               if (container != null)
               {
                    // A null argument set is replaced by an empty one before being wrapped in an
                    // ArgumentDictionary.
                    if (arguments == null)
                         arguments = new Dictionary<string, object>();

                    IProtectedContext ctx = CurrentContext.AsCommandContext;
                    if (ctx != null)
                    {
                         // The command is invoked by name on the container, not on the component,
                         // and the call waits for it to finish.
                         ctx.InvokeMethodWithValidArgsAndWait(container, commandName, new ArgumentDictionary(arguments));
                    }
               }

          }

          ///<summary>
          /// Cleans the Task.
          ///</summary>
          [Published]
          public void Clean()
          {
               // Clean, Refresh, Reset, Update and Remove all go through InvokeComponentMethod.
               // They do nothing when the component cannot be resolved.
               InvokeComponentMethod("Clean", null);
          }

          ///<summary>
          ///  Refreshes the Task.
          ///</summary>
          [Published]
          public void Refresh()
          {
               InvokeComponentMethod("Refresh", null);
          }

          ///<summary>
          /// Resets the Task.
          ///</summary>
          [Published]
          public void Reset()
          {
               InvokeComponentMethod("Reset", null);
          }

          ///<summary>
          /// Updates the Task.
          ///</summary>
          [Published]
          public void Update()
          {
               InvokeComponentMethod("Update", null);
          }

          /// <summary>
          /// Removes the Task.
          /// </summary>
          [Published]
          public void Remove()
          {
               InvokeComponentMethod("Remove", null);
          }

          /// <summary>
          /// Maps a lifecycle name to its component command and waits for that command to finish.
          /// Names outside the five cases are ignored.
          /// </summary>
          private object InvokeComponentMethod(string name, Dictionary<string, object> arguments)
          {
               object obj = null;
               DataReference component;
               if (TryGetComponent(out component))
               {
                    switch (name)
                    {
                         case "Clean":
                              CleanComponentCommand.InvokeAndWait(component);
                              break;

                         case "Refresh":
                              RefreshComponentCommand.InvokeAndWait(component);
                              break;

                         case "Reset":
                              ResetComponentCommand.InvokeAndWait(component);
                              break;

                         case "Update":
                              UpdateComponentCommand.InvokeAndWait(component, false, false);
                              break;

                         case "Remove":
                              // The owning system is looked up first because the removal command
                              // takes it as an argument alongside the component.
                              var system = GetSystemForComponentQuery.InvokeAndWait(component);
                              RemoveComponentAndBelowFromSystemCommand.InvokeAndWait(component, system );
                              break;
                    }
               }
               return obj;
          }

          /// <summary>
          /// Finds the entities that carry the task's properties by asking the component's template
          /// which query supplies them. Returns an empty set when there is no template or the
          /// template names no query.
          /// </summary>
          private IEnumerable<DataReference> GetComponentPropertyEntities(DataReference component, IQueryContext context)
          {
               string getComponentPropertysCandidate = null;
               DataContainerReference task = Container as DataContainerReference;
               DataReference templateEntity = null;
               // Each property read holds a read lock on the container of the entity being read.
               // The component's container is locked for Template, and the template's container
               // for the query name.
               using (context.ContainerReadLock(component.Container))
               {
                    templateEntity = context.Project.GetProperty(component, "Template") as DataReference;
               }
               if( templateEntity != null )
               {
                    using (context.ContainerReadLock(templateEntity.Container))
                    {
                         getComponentPropertysCandidate = context.Project.GetProperty(templateEntity, "ComponentPropertyDataQueryName") as string;
                    }
               }

               // A Set collects the outputs, so an entity returned both singly and within the
               // group appears only once.
               Set<DataReference> result = new Set<DataReference>();
               if (getComponentPropertysCandidate != null)
               {
                    // The named query receives the task container and two output slots, one for a
                    // group of entities and one for a single entity. The query may fill either
                    // slot, both, or neither.
                    CommandManager.ArgDictionary args = new CommandManager.ArgDictionary();
                    args.Add("Container", task);
                    
                    Output<DataReferenceSet> propertiesEntitysOutput =  new Output<DataReferenceSet>();
                    args.Add("PropertiesEntities", propertiesEntitysOutput);
                    
                    Output<DataReference > propertiesEntityOutput =  new Output<DataReference >();
                    args.Add("PropertiesEntity", propertiesEntityOutput);

                    // The call is waited on, so the outputs are final. TryGetNoWait then reads
                    // them without blocking and reports false for a slot that was never set.
                    context.InvokeWithValidArgs(getComponentPropertysCandidate, args).Wait();
                    DataReferenceSet propertiesEntities;
                    if (propertiesEntitysOutput.TryGetNoWait(out propertiesEntities))
                         if( propertiesEntities != null )
                             result.AddMany(propertiesEntities);                    

                    DataReference propertiesEntity;
                    if (propertiesEntityOutput.TryGetNoWait(out propertiesEntity))
                         if( propertiesEntity != null )
                              result.Add(propertiesEntity);
               }

               return new DataReferenceSet( result );
          }

          /// <summary>
          /// Resolves the component with derivation from the container enabled.
          /// </summary>
          private bool TryGetComponent(out DataReference component)
          {
               return TryGetComponent(false, out component);
          }

          /// <summary>
          /// internalCall is true only when TryGetContainer calls in. It skips the derivation step,
          /// so the two methods never call each other back and forth.
          /// </summary>
          private bool TryGetComponent(bool internalCall, out DataReference component)
          {
               // Select right port, if task has changed name
               if (_id == null && !internalCall)
               {
                    // If older code calls this, we need to try and retrieve the right component
                    DataContainerReference container = null;
                    // The container is resolved with internalCall true, so it is looked up by its
                    // stored name only.
                    if (TryGetContainer(true, out container))
                    {
                         if (container != null)
                         {
                              var comps = GetComponentsForContainerQuery.InvokeAndWait(container);
                              if ((comps != null) && (comps.Count() > 0))
                              {
                                   // Only the container's first component is used. Its identifier
                                   // is cached before the liveness check, so later calls look it
                                   // up directly even if it was not alive this time.
                                   DataReference c = comps.First();
                                   _id = c.DataIdentifier;
                                   if (c.IsAlive)
                                   {
                                        component = c;
                                        return true;
                                   }
                              }
                         }
                    }
               }
               else
               {
                    try
                    {
                         // Once _id is known, the entity is fetched by the identifier's string
                         // form. A dead or non-DataReference result counts as failure, and any
                         // exception is logged as an error and treated as failure.
                         object obj = GetDataEntityQuery.InvokeAndWait(_id.ToString());
                         DataReference dataRef = obj as DataReference;
                         if (null != dataRef && dataRef.IsAlive)
                         {
                              component = dataRef;
                              return true;
                         }
                    }
                    catch (Exception e)
                    {
                         Melmedex.ACT.Core.Messages.Log.WriteError("Task no longer exists!", e);
                    }
               }

               // Every failure path ends here with a null component.
               component = null;
               return false;
          }

          /// <summary>
          /// Resolves the container with derivation from the component enabled.
          /// </summary>
          private bool TryGetContainer(out DataContainerReference container)
          {
               return TryGetContainer(false, out container);
          }

          private bool TryGetContainer(bool internalCall, out DataContainerReference container)
          {
               // An empty or null name triggers derivation from the component, except on the
               // internal call from TryGetComponent.
               if (string.IsNullOrEmpty(_containerName) && !internalCall)
               {
                    // If older code calls this, we need to try and retrieve the right container
                    DataReference component = null;
                    // Passing internalCall true stops TryGetComponent from trying to derive the
                    // component from the container again.
                    if (TryGetComponent(true, out component))
                    {
                         if (component != null)
                         {
                              DataContainerReference container2 = GetContainerForComponentQuery.InvokeAndWait(component);
                              if (container2 != null)
                              {
                                   // The name is cached before the liveness check, in the same way
                                   // TryGetComponent caches the identifier.
                                   _containerName = container2.Name;
                                   if (container2.IsAlive)
                                   {
                                        container = container2;
                                        return true;
                                   }
                              }
                              
                         }
                    }
               }
               else
               {
                    try
                    {
                         // Containers are looked up by name. A missing or dead container, or an
                         // exception, gives false, and exceptions are logged as errors.
                         object obj = GetDataContainerQuery.InvokeAndWait(_containerName);
                         DataContainerReference dataContainer = obj as DataContainerReference;
                         if (null != dataContainer && dataContainer.IsAlive)
                         {
                              container = dataContainer;
                              return true;
                         }
                    }
                    catch(Exception e)
                    {
                         Melmedex.ACT.Core.Messages.Log.WriteError("Task no longer exists!", e);
                    }
               }

               // Every failure path ends here with a null container.
               container = null;
               return false;
          }
     }
}
