/*
 * Keeps a ParameterRelationshipsInfo for each registered container. It counts enabled parameter
 * relationships and flags disabled, undefined, less-than, greater-than, erroneous and infeasible
 * ones, and listeners are told when these values change. RegisterContainer subscribes to the
 * container's events and runs a first refresh. After that, creating or deleting a relationship, or
 * modifying a relationship property that RefreshCache reads, triggers a new refresh for the
 * sending container. RefreshCache rebuilds the info from the container's relationship objects,
 * raises PropertiesHaveChanged when the values differ from the previous ones, and writes a trace.
 * The getters only read the cached info.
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
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    ///  A data cache that stores information about parameter relationships in a design point
    /// </summary>
    public class ParameterRelationshipDataCache : IDisposable
    {
        ///////////////////////
        //PUBLIC FUNCTIONS

        //Getters
        /// <summary>
        ///  Check if there are enabled parameter relationships
        /// </summary>
        public bool HasEnabledParameterRelationship(DataObjectContainer containerObj)
        {
            ParameterRelationshipsInfo info;
            // Every getter returns false for a container that is not registered. A null container
            // makes TryGetValue throw ArgumentNullException.
            return _infos.TryGetValue(containerObj, out info) && 
                info.HasEnabledRelation;
        }
    
        /// <summary>
        ///  Check if there are disabled parameter relationships
        /// </summary>
        public bool HasDisabledParameterRelationship(DataObjectContainer containerObj)
        {
            ParameterRelationshipsInfo info;
            return _infos.TryGetValue(containerObj, out info) && 
                info.HasDisbaleRelation;
        }

        /// <summary>
        ///  Check if there are undefined parameter relationships
        /// </summary>
        public bool HasUndefinedParameterRelationship(DataObjectContainer containerObj)
        {
            ParameterRelationshipsInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasUndefinedRelation;
        }

        /// <summary>
        ///  Check if there are LessThan parameter relationships
        /// </summary>
        public bool HasLessThanParameterRelationship(DataObjectContainer containerObj)
        {
            ParameterRelationshipsInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasLessThanRelation;
        }

        /// <summary>
        ///  Check if there are GreaterThan parameter relationships
        /// </summary>
        public bool HasGreaterThanParameterRelationship(DataObjectContainer containerObj)
        {
            ParameterRelationshipsInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasGreaterThanRelation;
        }

        /// <summary>
        ///  Check if there are parameter relationships with error message
        /// </summary>
        public bool HasParameterRelationshipWithErrorMessage(DataObjectContainer containerObj)
        {
            ParameterRelationshipsInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasErrorMessage;
        }

        /// <summary>
        ///  Check there is an infeasible starting point in parameter relationships
        /// </summary>
        public bool HasInfeasibleStartingPoint(DataObjectContainer containerObj)
        {
            ParameterRelationshipsInfo info;
            return _infos.TryGetValue(containerObj, out info) &&
                info.HasInfeasibleStartingPoint;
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
                // Checked only by the event handlers. Events that arrive while it is set are
                // dropped rather than queued, and RefreshCache itself ignores it.
                _isSuspended = value;
            }
        }
        

        //////////////////////
        //PLUMBING

        private Dictionary<DataObjectContainer, ParameterRelationshipsInfo> _infos = new Dictionary<DataObjectContainer, ParameterRelationshipsInfo>();
        /// <summary>
        /// Kept in step with the keys of _infos by RegisterContainer and UnregisterContainer.
        /// RefreshCache works only on a container present in both.
        /// </summary>
        private List<DataObjectContainer> _containers = new List<DataObjectContainer>();
        private DataObjectContainer FirstContainer { get; set; }

        private bool _isDisposed;
        private bool _isSuspended;
        /// <summary>
        /// Set true at the end of each refresh that reaches a registered container, before the
        /// trace is written.
        /// </summary>
        private bool _isRefreshed;
        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterRelationshipDataCache(DataObjectContainer container)
        {
            FirstContainer = container;
            _isRefreshed = false;
            RegisterContainer(FirstContainer);
            _isSuspended = false;
        }

        /// <summary>
        /// Called when properties of at least one ParameterRelationshipsInfo has changed
        /// </summary>
        public event PropertiesHaveChangedHandler PropertiesHaveChanged;

        //////////////////////////////
        //Register/Unregister containers

        public void RegisterContainer(DataObjectContainer container)
        {
            // No type filter applies here: any non-null container not already in the list is
            // accepted, and a duplicate is ignored so its handlers are never attached twice.
            if (container != null && !_containers.Contains(container))
            {
                container.EntitiesCreated += _container_EntitiesCreated;
                container.EntitiesDeleted += _container_EntitiesDeleted;
                container.EntityModified += _container_EntityModified;
                _containers.Add(container);

                var paramsInfo = new ParameterRelationshipsInfo();
                _infos.Add(container, paramsInfo);
                // Runs only after the container is in both _containers and _infos, because
                // RefreshCache returns early for a container missing from either. The first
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
                // Once the info is removed, every getter returns false for this container.
                if (_infos.ContainsKey(container))
                    _infos.Remove(container);

                _containers.Remove(container);
            }
        }

        /// <summary>
        /// Refreshes the cache when a relevant property of a relationship is modified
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
            if (id.Type == "ParameterRelationship")
            {
                // This list matches exactly the properties RefreshCache reads. If RefreshCache
                // starts reading another property, that property must be added here, or edits to
                // it will not refresh the cache. Modifications of other entity types are ignored.
                refresh = propertyNames.Any(propName => propName == "Enabled" ||
                propName == "LeftExpression" ||
                propName == "RightExpression" ||
                propName == "LeftExpressionQuantityName" ||
                propName == "RightExpressionQuantityName" ||
                propName == "LeftExpressionUnitName" ||
                propName == "RightExpressionUnitName" ||
                propName == "RelationshipType" ||
                propName == "ErrorMessage" ||
                propName == "IsFeasible");
            }
            if (refresh)
            {
                RefreshCache(CurrentContext.AsQueryContext, sender, "EntityModified");
            }
        }

        /// <summary>
        /// Refreshes the cache when a relationship is deleted
        /// </summary>
        private void _container_EntitiesDeleted(
                IDataContainer sender, 
                IEnumerable<TypeNamePair> entities, 
                Dictionary<TypeNamePair, 
                Dictionary<string, object>> states)
        {
            if (_isSuspended)
                return;

            // A batch causes a single refresh if at least one deleted entity is a parameter
            // relationship.
            bool isParam = entities.Any(pair => pair.Type == "ParameterRelationship");
            if (isParam)
            {
                RefreshCache(CurrentContext.AsQueryContext, sender, "EntitiesDeleted");
            }
        }

        /// <summary>
        /// Refreshes the cache when a relationship is created
        /// </summary>
        private void _container_EntitiesCreated(IDataContainer sender, IEnumerable<TypeNamePair> entities)
        {
            if (_isSuspended)
                return;

            bool isParam = entities.Any(pair => pair.Type == "ParameterRelationship");
            if (isParam)
            {
                RefreshCache(CurrentContext.AsQueryContext, sender, "EntitiesCreated");
            }
        }

        /// <summary>
        /// Calcul HasEnabledRelation and HasDisbaleRelation boolean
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

            if (senderContainer == null || !_infos.TryGetValue(senderContainer, out ParameterRelationshipsInfo info))
            {
                // An unregistered sender ends the refresh here, with no event and no trace.
                return;
            }
            // The snapshot is taken before Reset, so NewProperties below is checked against the
            // values from the previous refresh. Reset also zeroes EnableCount, so the count
            // reflects only this pass.
            info.StorePropertiesSnapshot();
            info.Reset();

            foreach (var paramRel in senderContainer.GetDataObjectsByType<ParameterRelationshipDataObject>())
            {
                // Relationships with no Model are skipped entirely and count as neither enabled
                // nor disabled.
                if (paramRel.Model != null)
                {
                    var currentProps = paramRel.GetProperties();
                    bool enabled = (bool)currentProps["Enabled"];
                    if (enabled)
                    {
                        // Example: one enabled relationship with an empty RightExpression, one
                        // enabled LessThan relationship with no error message and IsFeasible
                        // false, and one disabled relationship. These give EnableCount 2, with
                        // HasEnabledRelation, HasUndefinedRelation, HasLessThanRelation,
                        // HasInfeasibleStartingPoint and HasDisbaleRelation true, and
                        // HasGreaterThanRelation and HasErrorMessage false.
                        info.EnableCount++;
                        info.HasEnabledRelation = true;

                        var leftExpression = (string)currentProps["LeftExpression"];
                        var rightExpression = (string)currentProps["RightExpression"];
                        var leftExpQuantityName = (string)currentProps["LeftExpressionUnitName"];
                        var rightExpQuantityName = (string)currentProps["RightExpressionUnitName"];
                        var leftQuantityName = (string)currentProps["LeftExpressionQuantityName"];
                        var rightQuantityName = (string)currentProps["RightExpressionQuantityName"];

                        //Undefined relation
                        if (string.IsNullOrEmpty(leftExpression) || string.IsNullOrEmpty(rightExpression) ||
                            (!string.IsNullOrEmpty(leftExpQuantityName) && string.IsNullOrEmpty(leftQuantityName)) ||
                            (!string.IsNullOrEmpty(rightExpQuantityName) && string.IsNullOrEmpty(rightQuantityName)))
                        {
                            // Reached when either expression is null or empty, or when a side has
                            // a non-empty unit name property but an empty quantity name property.
                            // Such a relationship sets no type, error or feasibility flag.
                            info.HasUndefinedRelation = true;
                        }
                        else
                        {
                            //'Less than' or 'greater than' relation
                            var relation = (enumParameterRelationshipType)currentProps["RelationshipType"];
                            // Any relationship type other than LessThan counts as greater-than.
                            if (relation == enumParameterRelationshipType.LessThan)
                            {
                                info.HasLessThanRelation = true;
                            }
                            else
                            {
                                info.HasGreaterThanRelation = true;
                            }

                            //Error message
                            var message = (string)currentProps["ErrorMessage"];
                            // A null or empty message is not counted.
                            if (!string.IsNullOrEmpty(message))
                            {
                                info.HasErrorMessage = true;
                            }

                            //Feasibility
                            var feasibility = (bool)currentProps["IsFeasible"];
                            // IsFeasible is checked only for enabled relationships whose
                            // expressions are defined.
                            if (!feasibility)
                            {
                                info.HasInfeasibleStartingPoint = true;
                            }
                        }
                    }
                    else
                    {
                        // Disabled relationships only set this flag. Their expressions, type,
                        // message and feasibility are not read.
                        info.HasDisbaleRelation = true;
                    }
                }
            }

            //Compare old and new properties and send event in case of changes
            if (info.NewProperties(context, out Dictionary<string, object> changes))
            {
                // The event sender is a pair of this cache and the container, so listeners can
                // tell which container's values changed.
                Pair<ParameterRelationshipDataCache, DataObjectContainer> pair = new Pair<ParameterRelationshipDataCache, DataObjectContainer>(this, senderContainer);
                PropertiesHaveChanged?.Invoke(
                        pair, new PropertiesChangedEventArgs(context, changes));
            }
            // The refresh completed, so the trace dumps the current state.
            _isRefreshed = true;
            // Written for every refresh that reached a registered container, whether or not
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
            trace.AppendLine("@@  Refresh ParamDataCache with reason: " + reason);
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
                TraceWriter.WriteLine("Exception catched when trying to dispose parameter relationship data cache : {0}.", ex.ToString());
            }
            finally
            {
                // Set in finally, so a second Dispose returns at once even if unregistering threw.
                _isDisposed = true;
            }
        }
    }
}
