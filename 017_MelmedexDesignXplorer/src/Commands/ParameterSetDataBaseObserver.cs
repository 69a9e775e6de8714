using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Melviren.ComponentSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ParameterManager.Queries;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Observer which gets the current DataModel and links the DesignPoints with their DesignSets
    /// </summary>
    public class ParameterSetDataBaseObserver : IEventObserver, IDisposable
    {
        // Guid of IDesignSet.
        private const string IDesignSetGuid = "737ffeb6-82ab-4239-a300-404c8fae7d09";

        private ParameterSetDataBase _dataBase;
        private bool _isDispose;
        private Dictionary<DataReference, Dictionary<DataReference, object>> _dpValues;
        private Dictionary<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>> _dsValues;

        #region Public Methods

        /// <summary>
        /// Observer constructor
        /// </summary>
        public ParameterSetDataBaseObserver()
        {
            IProtectedContext context = CurrentContext.AsCommandContext;

            // Without a command context, nothing is built and no events are subscribed.
            if (context == null)
                return;

            InitializeDataBase(context);
            SubscribeEvent(context);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~ParameterSetDataBaseObserver()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (!_isDispose)
            {
                UnsubscribeEvent();
                // Once unsubscribed, finalization is not needed.
                GC.SuppressFinalize(this);
                _isDispose = true;
            }
        }

        /// <summary>
        /// This method receives DesignPointCreated events
        /// </summary>
        /// <param name="eventInformation">IEvent instance</param>
        public void Receive(IEvent eventInformation)
        {
            StandardDataEvent evt = eventInformation as StandardDataEvent;
            
            bool dataBaseModified = false;
            bool updated = false;

            if (evt == null)
                return;

            IProtectedContext context = evt.GetData("CommandContext") as IProtectedContext;

            List<DataReference> links = new List<DataReference>();

            // Inside the using, a return still releases the read lock.
            using (context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
            {
                switch (evt.Name)
                {
                    case "EntitiesCreated":
                        // Creations and changes are ignored while updates are active. Deletions
                        // are still applied so that no removed point stays cached.
                        if (Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
                            return;

                        foreach (DataReference item in evt.GetDataEntities())
                        {
                            _dataBase.AddDesignPoint(item);
                            links.Add(item);
                            dataBaseModified = true;
                        }
                        break;
                    case "EntitiesDeleted":
                        foreach (DataReference dp in evt.GetDataEntities())
                        {
                            _dataBase.DeleteDesignPoint(dp);
                            _dpValues.Remove(dp);
                        }
                        break;
                    case "EntityModified":
                        if (Singleton<UpdateMonitor>.Instance.HasActiveUpdates())
                            return;

                        ReadOnlyCollection<string> properties = evt.GetData("Properties") as ReadOnlyCollection<string>;
                        // Only value changes count. Changes raised while a parameter is being
                        // created are ignored.
                        if (properties.Contains("CurrentValues") && context.EventManager != null && context.EventManager.Name != "Parameters.CreateParameter")
                        {
                            foreach (DataReference dp in evt.GetDataEntities())
                            {
                                links.Add(dp);
                                // Old links are dropped because the values changed. The point is
                                // then matched again against all design sets below, as if newly
                                // created.
                                _dataBase.DeleteLinkToDesignSet(dp);
                                dataBaseModified = true;
                                updated = true;
                            }
                        }
                        break;
                    case "AllEntitiesDeleted":
                        _dataBase.ClearAllData();
                        _dpValues.Clear();
                        break;
                }
            }

            //When DB is Modified send event
            if (dataBaseModified)
            {
                bool dataBaseLinkFound = false;
                // The read lock was released after the switch and is taken again here to re-read
                // the current values.
                using (context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
                {
                    foreach (DataReference item in links)
                    {
                        // A modified point is already cached, so its entry is overwritten. A
                        // created point goes through Add, which throws if the same point is
                        // already cached.
                        if (updated)
                            _dpValues[item] = context.Project.GetProperty(item, "CurrentValues") as Dictionary<DataReference, object>;
                        else
                            _dpValues.Add(item, context.Project.GetProperty(item, "CurrentValues") as Dictionary<DataReference, object>);

                        if (CheckForLinkAllNoLock(context, item, _dsValues))
                            dataBaseLinkFound = true;
                    }
                }

                // Listeners are told only when a created or changed point matched at least one
                // design set. Deletions never publish.
                if (dataBaseLinkFound)
                    context.EventManager.PublishAndWait(new DXLinkUpdatedEvent("NewLink"));
            }
        }

        /// <summary>
        /// Return the list of all design points
        /// </summary>
        /// <returns>the list of all design points</returns>
        public List<DataReference> GetAllDesignPoints()
        {
            return _dataBase.AllDesignPoints;
        }

        /// <summary>
        /// Makes the Link bettween the dp and the ds. 
        /// For adding a Link with the FDP and the DS, use the LinkFDPToDesignSetCommand
        /// </summary>
        /// <param name="designPoint">The datareference of the DP.</param>
        public void Link(IProtectedContext context, IDesignSet designSet, DataReference designPoint)
        {
            // An empty set map is rebuilt from all design sets before matching. Otherwise a new
            // point could not match any set.
            if (_dsValues.Count == 0)
                _dsValues = GetAllDesignSets(context);

            using (context.ContainerReadLock(designPoint.Container))
            {
                LinkNoLock(context, designSet, designPoint);
                // LinkNoLock has just cached the point's values, which CheckForLinkAllNoLock
                // needs. It then also links every other design set whose input values equal this
                // point's.
                CheckForLinkAllNoLock(context, designPoint, _dsValues);
            }
        }


        /// <summary>
        /// Makes the Link bettween the dp and the ds. 
        /// For adding a Link with the FDP and the DS, use the LinkFDPToDesignSetCommand
        /// </summary>
        /// <param name="designPoint">The datareference of the DP.</param>
        public void LinkNoLock(IQueryContext context, IDesignSet designSet, DataReference designPoint)
        {
            // The caller must already hold a read lock on the point's container. The values are
            // read once and then served from the cache.
            Dictionary<DataReference, object> dpValues;
            if (!_dpValues.TryGetValue(designPoint, out dpValues))
            {
                dpValues = context.Project.GetProperty(designPoint, "CurrentValues") as Dictionary<DataReference, object>;
                _dpValues.Add(designPoint, dpValues);
            }

            _dataBase.AddLink(designSet, designPoint);
        }

        /// <summary>
        /// Return the linked designPoint for the given designSet.
        /// </summary>
        /// <param name="designSet">Design Set</param>
        /// <returns>DataReference of the linked design point.</returns>
        public DataReference GetLink(IDesignSet designSet)
        {
            return _dataBase.GetLink(designSet);
        }

        /// <summary>
        /// Return the list of design sets for the given design point
        /// </summary>
        /// <param name="designPoint">Design Point</param>
        /// <returns>List of test point where the design point exists</returns>
        public List<IDesignSet> GetLink(DataReference designPoint)
        {
            return _dataBase.GetLink(designPoint);
        }

        /// <summary>
        /// Delete the Link for a given Design Set (DataReference)
        /// </summary>
        /// <param name="designSet">Test point</param>
        public void DeleteLink(IDesignSet designSet)
        {
            _dataBase.DeleteDesignSet(designSet);
        }


        /// <summary>Checks whether a Design Point is Link to a design set.</summary>
        public void CheckForLink(IProtectedContext protectedContext, DataReference model, IDesignSet designSet)
        {
            if (protectedContext == null)
                return;

            DesignSetHelper dsHelper = new DesignSetHelper(protectedContext, model);
            DataReferenceSet dbSet = GetAllDesignPointsQuery.InvokeAndWait(protectedContext);
            // A fresh helper map is used, so this entry does not share helpers with the sets built
            // by GetAllDesignSets. The set's entry is replaced even if there are no design points.
            Pair<DesignSetHelper, Dictionary<DataReference, object>> dsValue = BuildDesignSetEntry(protectedContext, new Dictionary<string, DesignSetHelper>(), designSet);
            if (dsValue != null)
                _dsValues[designSet] = dsValue;

            if (dbSet == null)
                return;

            using (protectedContext.ContainerReadLock(protectedContext.Project.GetStaticContainer("Parameters")))
            {
                Dictionary<DataReference, object> dpValue;
                foreach (DataReference dp in dbSet)
                {
                    if (!_dpValues.TryGetValue(dp, out dpValue))
                    {
                        dpValue = protectedContext.Project.GetProperty(dp, "CurrentValues") as Dictionary<DataReference, object>;
                        _dpValues.Add(dp, dpValue);
                    }

                    // Matching here is decided by the helper built from the model, not by the
                    // plain value comparison used elsewhere.
                    if (dsHelper.NeedLinkDp(designSet, dpValue))
                        LinkNoLock(protectedContext, designSet, dp);
                }
            }
        }

        /// <summary>
        /// Returns the designPointDictionary from the DataBase
        /// </summary>
        /// <returns>Design Point dictionary</returns>
        public Dictionary<DataReference, List<IDesignSet>> GetDesignPointDictionary()
        {
            return _dataBase.DesignPointDictionary;
        }

        /// <summary>
        /// Returns the input values of design point from the dictionary.
        /// </summary>
        /// <param name="context">Environment.</param>
        /// <param name="dp">DataReference of design point.</param>
        /// <returns>Dictionary of input parameter values.</returns>
        public Dictionary<DataReference, object> GetInputValuesNoLock(IQueryContext context, DataReference dp)
        {
            Dictionary<DataReference, object> dpValue;
            // The caller must hold the read lock. The cached dictionary itself is returned.
            if (!_dpValues.TryGetValue(dp, out dpValue))
            {
                dpValue = context.Project.GetProperty(dp, "CurrentValues") as Dictionary<DataReference, object>;
                _dpValues.Add(dp, dpValue);
            }

            return dpValue;
        }

        /// <summary>
        /// Unsubscribe the event of this observer.
        /// </summary>
        public void UnsubscribeEvent()
        {
            EventManager.FrameworkInstance.Unsubscribe(this);
        }

        /// <summary>
        /// Register the event of this observer.
        /// </summary>
        /// <param name="context">Environment of command.</param>
        public void SubscribeEvent(IQueryContext context)
        {
            // Only design point events from the Parameters container reach Receive.
            EventManager.FrameworkInstance.SubscribeData(this, "DesignPoint", context.Project.GetStaticContainer("Parameters").Name, null);
        }

        /// <summary>
        /// Update the dataBase
        /// </summary>
        /// <param name="context">Calling object</param>
        public void UpdateDataBase(IProtectedContext context)
        {
            DataReferenceSet dbSet = GetAllDesignPointsQuery.InvokeAndWait(context);

            // All design sets are rebuilt, so sets created or removed during a suspension are
            // picked up.
            _dsValues = GetAllDesignSets(context);

            using (context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
            {
                Dictionary<DataReference, object> values;
                foreach (DataReference item in dbSet)
                {
                    // Points not yet cached are read and matched. Points already cached are read
                    // again and matched again when their input values changed. Every point still
                    // has its design set dictionary updated.
                    values = context.Project.GetProperty(item, "CurrentValues") as Dictionary<DataReference, object>;
                    Dictionary<DataReference, object> cachedValues;
                    if (!_dpValues.TryGetValue(item, out cachedValues))
                    {
                        _dpValues.Add(item, values);
                        _dataBase.AddDesignPoint(item);
                        CheckForLinkOnlyDesignPoint(context, item, _dsValues);
                    }
                    else
                    {
                        _dpValues[item] = values;
                        if (!DesignSetHelper.AreInputParameterValuesEqual(cachedValues, values))
                        {
                            _dataBase.DeleteLinkToDesignSet(item);
                            CheckForLinkOnlyDesignPoint(context, item, _dsValues);
                        }
                    }
                    _dataBase.UpdateDesignSetDictionary(item);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the design point associated with the given input parameter value.
        /// </summary>
        /// <param name="paramValues">Parameters.</param>
        /// <returns>Design point data reference.</returns>
        public DataReference GetDesignPointFromParametersValues(Dictionary<DataReference, object> paramValues)
        {
            // Returns the first cached point whose input values equal paramValues, or null if none
            // does. If several match, which one is returned depends on dictionary order.
            return _dpValues.Where(dp => DesignSetHelper.AreInputParameterValuesEqual(paramValues, dp.Value)).Select(dp => dp.Key).FirstOrDefault();
        }

        private void InitializeDataBase(IProtectedContext context)
        {
            DataReferenceSet dbSet = GetAllDesignPointsQuery.InvokeAndWait(context);

            _dataBase = new ParameterSetDataBase(dbSet);
            _dsValues = GetAllDesignSets(context);
            _dpValues = new Dictionary<DataReference, Dictionary<DataReference, object>>();

            using (context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
            {
                foreach (DataReference item in dbSet)
                {
                    Dictionary<DataReference, object> dpValue = context.Project.GetProperty(item, "CurrentValues") as Dictionary<DataReference, object>;
                    _dpValues.Add(item, dpValue);

                }
            }

            // Every point was cached above, so this parallel pass only reads _dpValues and never
            // adds to it. The dictionary is updated once, after all links are made.
            System.Threading.Tasks.Parallel.ForEach(dbSet, dp => CheckForLinkOnlyDesignPoint(context, dp, _dsValues));
            _dataBase.UpdateDesignSetDictionary();
        }

        private static Dictionary<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>> GetAllDesignSets(IProtectedContext context)
        {
            IListCpp designSetList = Addin.GetObjectsByType(IDesignSetGuid);

            // Build the map to hold the parameter values of design set and DS helper objects.
            Dictionary<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>> dsValues = new Dictionary<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>>(designSetList.Count);

            // Design sets that share a meta model ID share one DesignSetHelper. For example, three
            // sets on one meta model build one helper.
            Dictionary<string, DesignSetHelper> dictContext = new Dictionary<string, DesignSetHelper>();

            int count = designSetList.Count;
            for (int i = 0; i < count; ++i)
            {
                // Objects that are not IDesignSet become null and are left out by
                // BuildDesignSetEntry.
                IDesignSet designSet = designSetList[i] as IDesignSet;

                Pair<DesignSetHelper, Dictionary<DataReference, object>> dsValue = BuildDesignSetEntry(context, dictContext, designSet);
                if (dsValue != null)
                    dsValues.Add(designSet, dsValue);
            }

            return dsValues;
        }

        private static Pair<DesignSetHelper, Dictionary<DataReference, object>> BuildDesignSetEntry(IProtectedContext context, Dictionary<string, DesignSetHelper> dictContext, IDesignSet designSet)
        {
            Pair<DesignSetHelper, Dictionary<DataReference, object>> dsValue = null;

            if (designSet != null)
            {
                // Only direct optimization, response surface and GOA optimization sets are
                // matched. Any other type yields null.
                if (enumDesignGroupType.DX_DIRECT_OPTIMIZATION == designSet.DesignGroupType ||
                    enumDesignGroupType.DX_RESPONSE_SURFACE == designSet.DesignGroupType ||
                    enumDesignGroupType.DX_GOA_OPTIMIZATION == designSet.DesignGroupType)
                {
                    string designSetMetaModelId = designSet.MetaModelID;

                    DesignSetHelper dsHelper;
                    if (!dictContext.TryGetValue(designSetMetaModelId, out dsHelper))
                    {
                        IDXMetaModel metaModel = Addin.GetObject<IDXMetaModel>(designSetMetaModelId);
                        // A set whose meta model cannot be found yields null and is left out of
                        // the map.
                        if (metaModel == null)
                            return null;

                        IDXContext designSetContext = metaModel.Context as IDXContext;

                        dsHelper = new DesignSetHelper(designSetContext, context);
                        dictContext.Add(designSetMetaModelId, dsHelper);
                    }

                    Dictionary<DataReference, object> inputParameterValue = null;
                    try
                    {
                        // Any exception while reading the inputs is swallowed, and the set is left
                        // out, the same as when it has no values.
                        inputParameterValue = dsHelper.GetInputValues(designSet);
                    }
                    catch
                    { }

                    if (inputParameterValue != null)
                        dsValue = new Pair<DesignSetHelper, Dictionary<DataReference, object>>(dsHelper, inputParameterValue);
                }
            }

            return dsValue;
        }

        /// <summary>
        /// Checks for the link according the the Context (replacement of the CheckForLinkCommnand)
        /// if the dp was found it will make the linkonlymeta
        /// </summary>
        private bool CheckForLinkOnlyDesignPoint(IQueryContext context, DataReference designPoint, Dictionary<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>> dictionary)
        {
            bool isLinked = false;


            Dictionary<DataReference, object> dpValue;
            if (!_dpValues.TryGetValue(designPoint, out dpValue))
            {
                dpValue = context.Project.GetProperty(designPoint, "CurrentValues") as Dictionary<DataReference, object>;
                _dpValues.Add(designPoint, dpValue);
            }

            // Check which design sets are Link to the current design point.
            foreach (KeyValuePair<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>> pair in dictionary)
            {
                // One point can match several design sets. Each match is linked.
                if (DesignSetHelper.AreInputParameterValuesEqual(pair.Value.Second, dpValue))
                {
                    // Only the link is recorded. Unlike LinkNoLock, this never adds to the value
                    // cache beyond the read above.
                    _dataBase.LinkOnlyDesignPoint(pair.Key, designPoint);
                    isLinked = true;
                }
            }

            return isLinked;
        }

        /// <summary>
        /// Checks for the link according the the Context
        /// </summary>
        private bool CheckForLinkAllNoLock(IQueryContext context, DataReference designPoint, Dictionary<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>> dictionary)
        {
            bool isLinked = false;

            // Indexer, not TryGetValue: the point must already be cached in _dpValues, or this
            // throws KeyNotFoundException. Link and Receive cache it before calling here.
            Dictionary<DataReference, object> dpValue = _dpValues[designPoint];

            // Check which design sets are Link to the current design point.
            foreach (KeyValuePair<IDesignSet, Pair<DesignSetHelper, Dictionary<DataReference, object>>> pair in dictionary)
            {
                if (DesignSetHelper.AreInputParameterValuesEqual(pair.Value.Second, dpValue))
                {
                    LinkNoLock(context, pair.Key, designPoint);
                    isLinked = true;
                }
            }

            return isLinked;
        }
    }
}
