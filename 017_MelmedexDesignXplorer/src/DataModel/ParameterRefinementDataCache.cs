/*
 * Keeps a ParameterRefinementInfo of flags for each registered response-surface container,
 * describing its input and output parameters, and tells listeners when those flags change.
 * Registering a container subscribes to its create, delete and modify events and runs a first
 * refresh. After that, creating or deleting an output parameter, or editing a response surface
 * model, calls RefreshCache for the sending container. RefreshCache rebuilds the flags, raises
 * PropertiesHaveChanged when they differ, and writes a trace. The public getters only read the
 * cached flags, and IsSuspended makes the handlers ignore events until it is cleared.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.DesignXplorer.API.Common;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    ///  A data cache that stores information about parameter refinement in a design point
    /// </summary>
    public class ParameterRefinementDataCache : IDisposable
    {
        ///////////////////////
        //PUBLIC FUNCTIONS

        //Getters
        /// <summary>
        ///  Check if there are output parameter to refine
        /// </summary>
        public bool HasOutputParameterToRefine(DataObjectContainer containerObj)
        {
            // All three getters work the same way: a container that is not registered, including
            // one rejected by the type filter, yields false. A null container makes TryGetValue
            // throw ArgumentNullException.
            ParameterRefinementInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasOutputParameterToRefine;
        }   
    
         /// <summary>
        ///  Check if there are output parameters with undefined tolerance
        /// </summary>
        public bool HasUndefinedTolerance(DataObjectContainer containerObj)
        {
            ParameterRefinementInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasUndefinedTolerance;
        }   

       /// <summary>
        ///  Check if there are discrete input parameters
        /// </summary>
        public bool HasDiscrete(DataObjectContainer containerObj)
        {
            ParameterRefinementInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasDiscrete;
        }   

        /// <summary>
        /// Check if the cache is suspended
        /// </summary>
        public bool IsSuspended
        {
            get
            {
                return _isSuspended;
            }
            internal set
            {
                // Only the event handlers check this flag. While it is set, events are dropped
                // rather than queued, and RefreshCache can still be called directly.
                _isSuspended = value;
            }
        }
        

        //////////////////////
        //PLUMBING

        private Dictionary<DataObjectContainer, ParameterRefinementInfo> _infos = new Dictionary<DataObjectContainer, ParameterRefinementInfo>();
        /// <summary>
        /// RegisterContainer and UnregisterContainer keep this list in step with the keys of
        /// _infos. RefreshCache does no work for a container missing from either.
        /// </summary>
        private List<DataObjectContainer> _containers = new List<DataObjectContainer>();
        private DataObjectContainer FirstContainer { get; set; }

        private bool _isDisposed;
        private bool _isSuspended;
        /// <summary>
        /// Set true at the start of each refresh and reset to false when any parameter is still
        /// unloaded. WriteTrace uses it to choose between dumping state and reporting failure.
        /// </summary>
        private bool _isRefreshed;
        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterRefinementDataCache(DataObjectContainer container)
        {
            FirstContainer = container;
            _isRefreshed = false;
            RegisterContainer(FirstContainer);
            _isSuspended = false;
        }

        /// <summary>
        /// Called when properties of at least one ParameterRefinementInfo has changed
        /// </summary>
        public event PropertiesHaveChangedHandler PropertiesHaveChanged;

        //////////////////////////////
        //Register/Unregister containers

        public void RegisterContainer(DataObjectContainer container)
        {
            // Only containers with the response-surface type string are tracked. A container
            // already in the list is ignored, so its handlers are never attached twice.
            if (container != null && container.GetTypeString() == "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface" && !_containers.Contains(container))
            {
                container.EntitiesCreated += _container_EntitiesCreated;
                container.EntitiesDeleted += _container_EntitiesDeleted;
                container.EntityModified += _container_EntityModified;
                _containers.Add(container);

                var paramsInfo = new ParameterRefinementInfo();
                _infos.Add(container, paramsInfo);
                // Runs after the container has been added to both _containers and _infos, because
                // RefreshCache returns early for a container missing from either. The initial
                // refresh has no query context.
                RefreshCache(null, container, "constructor");
            }
        }

        public void UnregisterContainer(DataObjectContainer container)
        {
            if (container != null && _containers.Contains(container))
            {
                container.EntitiesCreated -= _container_EntitiesCreated;
                container.EntitiesDeleted -= _container_EntitiesDeleted;
                container.EntityModified -= _container_EntityModified;
                // Once the info is removed, the getters return false for this container.
                if (_infos.ContainsKey(container))
                    _infos.Remove(container);

                _containers.Remove(container);
            }
        }

        /// <summary>
        /// Refreshes the cache when a response surface model is edited
        /// </summary>
        private void _container_EntityModified(
                IDataContainer sender,
                TypeNamePair id,
                string[] propertyNames,
                string[] memberPaths,
                Dictionary<string, SpecUsage> propChangeUsages,
                Dictionary<string, SpecUsage> memberPathChangeUsages,
                bool isUnderlyingDataModified)
        {
            if (_isSuspended)
                return;

            bool refresh = false;
            // A refresh happens only when a ResponseSurfaceModel entity is modified and the
            // changed properties include "Edited". Modifications of any other entity type are
            // ignored.
            if (id.Type == "ResponseSurfaceModel")
            {
                refresh = propertyNames.Any(propName => propName == "Edited");
            }
            if (refresh)
            {
                RefreshCache(CurrentContext.AsQueryContext, sender, "EntityModified");
            }
        }

        /// <summary>
        /// Refreshes the cache when an output parameter is deleted
        /// </summary>
        private void _container_EntitiesDeleted(
                IDataContainer sender, 
                IEnumerable<TypeNamePair> entities, 
                Dictionary<TypeNamePair, Dictionary<string, object>> states)
        {
            if (_isSuspended)
                return;

            // A batch causes a single refresh if at least one deleted entity is an output
            // parameter.
            bool isParam = entities.Any(pair => pair.Type == "OutputParameter");
            if (isParam)
            {
                RefreshCache(CurrentContext.AsQueryContext, sender, "EntitiesDeleted");
            }
        }

        /// <summary>
        /// Refreshes the cache when an output parameter is created
        /// </summary>
        private void _container_EntitiesCreated(IDataContainer sender, IEnumerable<TypeNamePair> entities)
        {
            if (_isSuspended)
                return;

            bool isParam = entities.Any(pair => pair.Type == "OutputParameter");
            if (isParam)
            {
                RefreshCache(CurrentContext.AsQueryContext, sender, "EntitiesCreated");
            }
        }

        /// <summary>
        /// Calcul HasOutputParameterToRefine boolean
        /// </summary>
        internal void RefreshCache(IQueryContext context, IDataContainer sender, string reason)
        {

            DataObjectContainer senderContainer = null;
            // Finds the registered container that raised the event by comparing references through
            // IDataContainer. The variable is reset to null after each mismatch, so it stays null
            // when nothing matches.
            foreach (DataObjectContainer _container in _containers)
            {
                senderContainer = _container;
                IDataContainer _senderContainer = senderContainer;

                if (_senderContainer == sender)
                {
                    break;
                }
                senderContainer = null;
            }

            if (senderContainer == null || !_infos.TryGetValue(senderContainer, out ParameterRefinementInfo info))
            {
                // An unregistered sender ends the refresh here, with no event and no trace.
                return;
            }
            // The snapshot is taken before Reset, so NewProperties below is checked against the
            // flags from the previous refresh. Reset then sets every flag to false, so a flag
            // turns on only for parameters found in this pass.
            info.StorePropertiesSnapshot();
            info.Reset();
            _isRefreshed = true;

            foreach (var inputParam in senderContainer.GetDataObjectsByType<InputParameterDataObject>())
            {
                // An unloaded parameter is skipped and makes the trace report failure. Flags from
                // the loaded parameters are still stored and reported.
                if (inputParam.IsLoaded == false)
                {
                    _isRefreshed = false;
                    continue;
                }

                var currentProps = inputParam.GetProperties();
                bool enabled = (bool)currentProps["Enabled"];
                if (enabled)
                {
                    // Disabled inputs are ignored. HasDiscrete needs an enabled input whose Type
                    // is ParameterizedModel and whose Nature is eNatureDiscrete.
                    enumSimulationType type = (enumSimulationType)currentProps["Type"];
                    InputParameterDataObject.enumParameterNature nature = (InputParameterDataObject.enumParameterNature)currentProps["Nature"];

                    //Discrete input parameter
                    if (type == enumSimulationType.ParameterizedModel &&
                        nature == InputParameterDataObject.enumParameterNature.eNatureDiscrete)
                    {
                        info.HasDiscrete = true;
                    }
                }
            }

            //Refined output parameters
            foreach (var outputParam in senderContainer.GetDataObjectsByType<OutputParameterDataObject>())
            {
                if (outputParam.IsLoaded == false)
                {
                    _isRefreshed = false;
                    continue;
                }

                object param;
                object tolerance;

                // Both attributes are read under the shared Addin.Locker, keyed by the container's
                // name.
                lock (Addin.Locker)
                {
                    param = outputParam.AdaptedObject.GetAttributeValue(senderContainer.Name, "EnableRefinement");
                    tolerance = outputParam.AdaptedObject.GetAttributeValue(senderContainer.Name, "TargetedTolerance");
                }

                // An EnableRefinement value of 1 marks the output for refinement, and the
                // tolerance is checked only for such outputs. Example: output A has
                // EnableRefinement 1 and no TargetedTolerance, output B has 0; this gives
                // HasOutputParameterToRefine true and HasUndefinedTolerance true. If A had a
                // tolerance, only the first flag would be true.
                if (param != null && (int)param == 1)
                {
                    info.HasOutputParameterToRefine = true;

                    //Undefined tolerance
                    if (tolerance == null)
                    {
                        info.HasUndefinedTolerance = true;
                    }
                }
            }

            //Compare old and new properties and send event in case of changes
            if (info.NewProperties(context, out Dictionary<string, object> changes))
            {
                // The event sender is a pair of this cache and the container, so listeners can
                // tell which container's flags changed. The changes argument holds what
                // NewProperties reported.
                Pair<ParameterRefinementDataCache, DataObjectContainer> pair = new Pair<ParameterRefinementDataCache, DataObjectContainer>(this, senderContainer);
                PropertiesHaveChanged?.Invoke(
                        pair, new PropertiesChangedEventArgs(context, changes));
            }
            // Written on every refresh that reached a registered container, whether or not
            // anything changed.
            WriteTrace(reason);
        }
        
        /// <summary>
        /// Writing function for debugging
        /// </summary>
        private void WriteTrace(string reason)
        {
            var trace = new StringBuilder();
            trace.AppendLine("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            trace.AppendLine("@@  Refresh ParamRefinementDataCache with reason: " + reason);
            if (_isRefreshed)
            {
                trace.Append(ToString());
            }
            else
            {
                trace.AppendLine("@@ Refresh has failed");
            }
            trace.AppendLine("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
            TraceWriter.Write(trace.ToString());
        }

        /// <summary>
        /// Clear a data cache
        /// </summary>
        public void Dispose()
        {
            //
            // Backs off if already disposed
            //
            if (_isDisposed)
                return;

            try
            {
                // Iterates over a copy because UnregisterContainer removes items from _containers,
                // and changing a List<T> during foreach throws InvalidOperationException.
                var containers = new List<DataObjectContainer>(_containers);
                foreach (var container in containers)
                    UnregisterContainer(container);
                _containers = null;
                FirstContainer = null;
            }
            catch (Exception ex)
            {
                TraceWriter.WriteLine("Exception catched when trying to dispose parameter refinement data cache : {0}.", ex.ToString());
            }
            finally
            {
                // Set in finally, so a second Dispose returns at once even if unregistering threw.
                _isDisposed = true;
            }
        }
    }
}
