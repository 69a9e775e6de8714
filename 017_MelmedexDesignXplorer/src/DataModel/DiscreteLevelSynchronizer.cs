/*
 * Mirrors discrete level entities into the input parameters of one model container by reacting to
 * data events. Receive reads the command context from each StandardDataEvent and branches on the
 * event name. Created levels are copied into the container and inserted into their owning
 * parameter. Deleted levels are gathered per parameter and removed in two write-locked passes.
 * Modified levels have their value copied to the container's level at the same index. After each
 * change the parameter recomputes its values and signals DiscreteLevels and NumberOfLevels as
 * changed.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Events;
    using Melmedex.Utilities;
    using System.Collections.Generic;

    /// <summary>
    /// Is always present and observing added / deleted commands in all <see cref="ModelContainer"/>
    /// when a level is manipulated.
    /// </summary>
    public class DiscreteLevelSynchronizer : IEventObserver
    {
        /// <summary>
        /// The container that 'll be manipulated if needed.
        /// </summary>
        private readonly ModelContainer _container;

        /// <summary>
        /// Constructs a <see cref="DiscreteLevelSynchronizer"/> with the container.
        /// </summary>
        /// <param name="modelContainer">The container which is observed and maybe manipulated if needed.</param>
        public DiscreteLevelSynchronizer(ModelContainer modelContainer)
        {
            // Every parameter lookup, write lock and deletion in Receive goes through this
            // container.
            _container = modelContainer;
        }

        /// <summary>
        /// Receive an event and perform an action if the event name matches.
        /// </summary>
        /// <param name="eventInfo">the generic event object which should be inspected.</param>
        public void Receive(IEvent eventInfo)
        {
            // Only StandardDataEvent instances are handled; any other event type returns without
            // even reaching the unhandled-event trace.
            StandardDataEvent evt = eventInfo as StandardDataEvent;

            if (evt != null)
            {
                var context = evt.GetData("CommandContext");
                // Without a command context nothing can be bound, locked or looked up, so the
                // event is dropped before its name is checked.
                if (context == null)
                    return;
                // The rest of the method needs the full context for Project binding, write locks
                // and parameter lookup.
                var tmpContext = (IFullContext)context;

                if (evt.Name == "EntitiesCreated")
                {
                    var entities = evt.GetData("Entities") as DataReferenceSet;
                    foreach (var entity in entities)
                    {
                        // Dead references are skipped, and TryBind yields null for created
                        // entities that are not discrete levels, so those are ignored too.
                        if (entity.IsAlive)
                        {
                            var level = tmpContext.Project.TryBind<DiscreteLevelDataObject>(entity);
                            if (level != null)
                            {
                                // The owner is found in this container by the level's ParameterID;
                                // a level whose parameter is not an input parameter here is
                                // skipped.
                                var owner =
                                    _container.GetParameterDataObject(tmpContext, level.ParameterID) as
                                    InputParameterDataObject;
                                if (owner == null)
                                    continue;
                                DiscreteLevelDataObject level2;
                                // The copy is built under a write lock, tied to this container and
                                // to the owner's reference and ID; it is then inserted outside the
                                // lock at its own Index.
                                using(_container.LockForWrites(tmpContext))
                                {
                                    level2 = new DiscreteLevelDataObject(level, _container, owner.GetDataReference(), owner.ID);
                                }
                                owner.InsertDiscreteLevel(tmpContext, level2.Index, level2);
                                // Runs after the insert so the recomputed values include the new
                                // level.
                                owner.UpdateValues();
                                using(_container.LockForWrites(tmpContext))
                                {
                                    owner.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels");
                                }
                                TraceWriter.WriteLine("DiscreteLevelSynchronizer({0}): {1} {2} \n[Index={3}, Value={4}, Parameter={5}]",
                                    _container.Name, entity.ToString(), evt.Name, level.Index.ToString(), level.Value.ToString(), level.Parameter.ToString());
                            }
                        }                        
                    }
                }
                else if (evt.Name == "EntitiesDeleted")
                {
                    var entities = evt.GetData("Entities") as DataReferenceSet;
                    // Groups level references per owning parameter so each parameter is updated
                    // once, e.g. deleting levels 1 and 3 of parameter P yields the single entry P
                    // → [level1, level3].
                    var deletion = new Dictionary<InputParameterDataObject, List<DataReference>>();
                    foreach (var entity in entities)
                    {
                        // A deleted entity can no longer be bound, so its Index, Value, Parameter
                        // and ParameterID come from the PropertiesMap snapshot keyed by that
                        // entity.
                        var properties =
                            (evt.GetData("PropertiesMap") as
                                Melmedex.Utilities.Collections.ReadOnlyDictionary<DataReference, Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>>)
                                [entity];
                        TraceWriter.WriteLine("DiscreteLevelSynchronizer({0}): {1} {2} \n[Index={3}, Value={4}, Parameter={5}]",
                           _container.Name, entity.ToString(), evt.Name, properties["Index"].ToString(), properties["Value"].ToString(), properties["Parameter"].ToString());
                        var paramRef = properties["Parameter"] as DataReference;
                        // Convert.ToInt32 accepts the boxed index whatever numeric type it was
                        // stored as.
                        var levelIndex = System.Convert.ToInt32(properties["Index"]);
                        if (paramRef.IsAlive)
                        {
                            var propsId = properties["ParameterID"].ToString();
                            var owner = _container.GetParameterDataObject(tmpContext, propsId) as InputParameterDataObject;
                            
                            if (owner != null)
                            {
                                // An index past the owner's list is skipped, e.g. Count 3 with
                                // index 3 adds nothing.
                                if (owner.DiscreteLevels.Count > levelIndex)
                                {
                                    // The reference queued for deletion is the container's own
                                    // level at that index, not the deleted entity itself.
                                    var lvl = owner.DiscreteLevels[levelIndex];
                                    if (lvl != null)
                                    {
                                        List<DataReference> levels;
                                        if (deletion.TryGetValue(owner, out levels))
                                        {
                                            levels.Add(lvl);
                                        }
                                        else
                                        {
                                            levels = new List<DataReference>(1);
                                            levels.Add(lvl);
                                            deletion.Add(owner, levels);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A dead parameter reference is only traced; nothing is deleted for
                            // it.
                            TraceWriter.WriteLine("Cannot delete: {0} is not alive!", properties["Parameter"].ToString());
                        }
                    }
                    // First pass deletes the container's level objects; the second pass then
                    // removes the same references from each parameter's list and refreshes it.
                    using (_container.LockForWrites(tmpContext))
                    {
                        foreach(var kvp in deletion)
                        {
                            foreach(var dataRef in kvp.Value)
                            {
                                var pDel = tmpContext.Project.TryBind<DiscreteLevelDataObject>(dataRef);
                                _container.DeleteDataObject(pDel);
                            }
                        }
                    }
                    using(_container.LockForWrites(tmpContext))
                    {
                        foreach(var kvp in deletion)
                        {
                            var param = kvp.Key;
                            // Removes all collected references for this parameter in one call
                            // before its values are recomputed.
                            param.DeleteDiscreteLevels(tmpContext, kvp.Value);
                            param.UpdateValues();
                            param.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels");
                        }
                    }
                }
                else if (evt.Name == "EntityModified")
                {
                    // Modified events carry a single entity rather than a set.
                    var entity = evt.GetData("Entity") as DataReference;
                    if(!entity.IsAlive)
                        return;
                    var level = tmpContext.Project.TryBind<DiscreteLevelDataObject>(entity);
                    if(level == null)
                        return;
                    var owner = _container.GetParameterDataObject(tmpContext, level.ParameterID) as
                                                                InputParameterDataObject;
                    // A level whose Index lies beyond the owner's list ends handling, e.g. Index 2
                    // with two levels.
                    if (owner == null || owner.DiscreteLevels.Count <= level.Index)
                        return;
                    // The matching level is found by position, not identity: the container's level
                    // at the same index receives the new value.
                    DiscreteLevelDataObject index = tmpContext.Project.TryBind<DiscreteLevelDataObject>(owner.DiscreteLevels[level.Index]);
                    if (index != null)
                    {
                        index.Value = level.Value;
                        // Syncing follows the value assignment so the parameter's levels reflect
                        // the new value before values are recomputed.
                        owner.SyncDiscreteLevels(tmpContext);
                        owner.UpdateValues();
                        using (_container.LockForWrites(tmpContext))
                        {
                            owner.SignalPropertyChanges("DiscreteLevels", "NumberOfLevels");
                        }
                        TraceWriter.WriteLine("DiscreteLevelSynchronizer({0}): {1} {2} \n[Index={3}, Value={4}, Parameter={5}]",
                                        _container.Name, entity.ToString(), evt.Name, index.Index.ToString(), index.Value.ToString(), index.Parameter.ToString());
                    }
                }
                else
                {
                    // Event names other than EntitiesCreated, EntitiesDeleted and EntityModified
                    // are only traced.
                    TraceWriter.WriteLine("DiscreteLevelSynchronizer({0}), Event not handled: {1}",_container.Name, eventInfo);
                }
            }
        }
    }
}
