using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Validation;
using Melmedex.Core.DataModel;
using MelmedexCore = Melmedex.Core;
using CoreCommands = Melmedex.Core.Commands;
using ProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.State
{
    public static class ResultCache
    {
        static private readonly Object ClassLock = new Object();

        /// <summary>
        /// States are cached per object and then per filter, so one object can keep separate
        /// results for different active filters.
        /// </summary>
        static private Dictionary<Object, Dictionary<FilterDataColl, IState>> _cacheStateColl = new Dictionary<object, Dictionary<FilterDataColl, IState>>();

        static public IState GetState(Object objUnknown)
        {
            lock (ClassLock)
            {
                if (!_cacheStateColl.ContainsKey(objUnknown) || 
                    !_cacheStateColl[objUnknown].ContainsKey(FilterInformation.ActiveStateFilter))
                {
                    // On a miss, StateCheck.GetState runs the checkers and stores the result
                    // through LogValidation, so the lookups below find an entry for the active
                    // filter.
                    StateCheck.GetState(objUnknown);
                }

                // return a unique copy
                return new EDState(
                    _cacheStateColl[objUnknown][FilterInformation.ActiveStateFilter].State, 
                    _cacheStateColl[objUnknown][FilterInformation.ActiveStateFilter].Message);
            }
        }

        static internal void LogValidation(Object objUnknown, IState state)
        {
            lock (ClassLock)
            {
                // Both branches leave the state stored under the active filter. A missing inner
                // dictionary is created first, and entries cached under other filters are kept.
                if (_cacheStateColl.ContainsKey(objUnknown) &&
                    _cacheStateColl[objUnknown].ContainsKey(FilterInformation.ActiveStateFilter))
                {
                    _cacheStateColl[objUnknown][FilterInformation.ActiveStateFilter] = state;
                }
                else
                {
                    if (!_cacheStateColl.ContainsKey(objUnknown))
                    {
                        _cacheStateColl[objUnknown] = new Dictionary<FilterDataColl, IState>();
                    }
                    _cacheStateColl[objUnknown][FilterInformation.ActiveStateFilter] = state;
                }
            }
        }

        /// <summary>
        /// Removes the cached state results of materials whose data reference is alive in the project.
        /// If the DataContainer parameter is null, all such states are removed; otherwise only those of that container.
        /// </summary>
        /// <param name="queryContext">from the callback</param>
        /// <param name="container">the relevant container or null for all</param>
        static public void RemoveCachedState(CoreCommands.IQueryContext queryContext, ProjectSystem.DataContainerReference container)
        {
            lock (ClassLock)
            {
                List<Object> keyObjToRemove = new List<Object>();
                foreach (KeyValuePair<object, Dictionary<FilterDataColl, IState>> pair in _cacheStateColl)
                {
                    // Keys that are not materials have no data reference, and their entries are
                    // left in the cache.
                    DataReference materialDataReference = pair.Key is IMaterial ? Addin.GetMaterialDataReference(pair.Key as IMaterial) : null;
                    // Only materials whose data reference is alive and whose container is in the
                    // project are removed, further limited to the given container when one is
                    // passed.
                    if (materialDataReference != null && materialDataReference.IsAlive && queryContext.Project.HasContainer(materialDataReference.Container) &&
                        (container == null || materialDataReference.Container == container))
                    {
                        //to never reuse a state whose contain has been removed
                        keyObjToRemove.Add(pair.Key);

                        /// Since the multiple filtering cases do not include whether or not the material has a linked data reference, 
                        /// we cannot assume a state message will still apply here after a basic editor change.  The user could for instance
                        /// have a 2nd linked catalog material when the basic editor change is shared amongst the 2.  Better to be safe here and
                        /// Remove the whole cached key.
                    }
                }
                // Keys are removed in a second pass because the dictionary cannot be changed while
                // it is being enumerated.
                foreach (object keyObjUnknown in keyObjToRemove)
                {
                    _cacheStateColl.Remove(keyObjUnknown);
                }
            }
        }

        static public void RemoveCachedState(String typeUnknown, uint idUnknown)
        {
            lock (ClassLock)
            {
                if (typeUnknown == "Material")
                {
                    foreach (KeyValuePair<object, Dictionary<FilterDataColl, IState>> pair in _cacheStateColl)
                    {
                        // Keys that are not an IMaterial are skipped.
                        if (pair.Key is IMaterial && ((IMaterial)pair.Key).ID == idUnknown)
                        {
                            RemoveCachedState(pair.Key);
                            // RemoveCachedState changes the dictionary, so the loop stops at once.
                            // Only the first material with a matching ID is cleared.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remove any cache state value
        /// </summary>
        static public void RemoveCachedState(Object objUnknown)
        {
            if (objUnknown == null)
            {
                return;
            }

            lock (ClassLock)
            {
                if (!_cacheStateColl.ContainsKey(objUnknown))
                {
                    return;
                }

                /// cached state is anything that also is in the validation result
                _cacheStateColl.Remove(objUnknown);
                // The validation cache entry is dropped together with the state, so the next check
                // validates again instead of reusing an old result.
                Validation.ResultCache.RemoveCachedValidationResult(objUnknown);
            }
        }
    }  // class
}  // namespace 
