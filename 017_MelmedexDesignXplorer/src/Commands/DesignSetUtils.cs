using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>Design set utilities.</summary>
    internal class DesignSetUtils : DesignSetHelper
    {
        #region Constants
        /// <summary>Map design point to design tag.</summary>
        internal const string MapDesignPointToDesignSetTag = "map-design-point-to-design-set";

        /// <summary>Map design set to duplicates tag.</summary>
        internal const string MapDesignSetToDuplicate = "map-design-set-to-duplicate";
        #endregion

        #region Fields
        private readonly bool _exportDesignPoints;
        private readonly bool _retainDesignPoints;

        /// <summary>Map DP to DS.</summary>
        private Dictionary<DataReference, IDesignSet> _mapDP2DS = new Dictionary<DataReference, IDesignSet>();

        /// <summary>Map DS to Duplicate DP DS.</summary>
        private Dictionary<IDesignSet, List<IDesignSet>> _mapDS2Duplicate = new Dictionary<IDesignSet, List<IDesignSet>>();

        /// <summary>Design points configured for CalculateDesignSetHelper.Update.</summary>
        private readonly List<Pair<DataReference, Dictionary<DataReference, object>>> _designPoints = new List<Pair<DataReference, Dictionary<DataReference, object>>>();

        /// <summary>Reference design point configured for CalculateDesignSetHelper.Update.</summary>
        private readonly DataReference _referenceDP;

        /// <summary>Cell Display Text.</summary>
        private readonly string _cellDisplayText = "Design Explorer";
        #endregion

        #region Construction
        /// <summary>Initializes a new instance of the DesignSetUtils class.</summary>
        /// <param name="context">The query context.</param>
        /// <param name="model">The model.</param>
        /// <param name="referenceDesignPoint">Reference design point</param>
        /// <param name="exportDesignPoints">DPS in IDesignSet are to be marked for export</param>
        /// <param name="retainDesignPoints">DPS in IDesignSet are to be marked for retain</param>
        public DesignSetUtils(IQueryContext context, DataReference model, DataReference referenceDesignPoint, bool exportDesignPoints, bool retainDesignPoints)
            : base(context, model)
        {
            _referenceDP = referenceDesignPoint;
            // Retaining and exporting never both apply. When retained design points are both shown
            // and processed, export is forced off; otherwise retain is forced off and the export
            // flag is used.
            if (RetainedDesignPointAvailability.ShowRetainedDesignPoints && RetainedDesignPointAvailability.ProcessRetainedDesignPoints)
            {
                _exportDesignPoints = false;
                _retainDesignPoints = retainDesignPoints;
            }
            else
            {
                _exportDesignPoints = exportDesignPoints;
                _retainDesignPoints = false;
            }

            if (context != null && model != null)
            {
                var master = GetMasterComponentForContainerQuery.InvokeAndWait(context, model.Container);
                if (master != null)
                {
                    // The display text of the container's master component replaces the default
                    // label used in the note on generated design points. If the context or model
                    // is null, or no master is found, the default stays.
                    _cellDisplayText = (string)GetEntityPropertyQuery.InvokeAndWait(context, master, "DisplayText");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>Clear the state of this component.</summary>
        public void Clear()
        {
            _mapDP2DS.Clear();
            _mapDS2Duplicate.Clear();
            // All three collections are emptied together. Keeping _designPoints while the maps are
            // cleared would let FindExistingDesignPoint return points that no longer have a design
            // set mapped.
            _designPoints.Clear();
        }
        /// <summary>Create a design point for the input parameter values.</summary>
        /// <param name="pDesignSet">The DesignSet IDesignSet input to CalculateDesignSetHelper.Update.</param>
        /// <param name="checkHasPendingTasks">Filter pending design points.</param>
        /// <param name="designPoint">Design point.</param>
        /// <param name="designSetUpdated">[out] If True, there exists a IDesignSet for that input.</param>
        /// <returns>True if a new design point was added.</returns>
        public bool CreateDesignPoint(IDesignSet pDesignSet, bool checkHasPendingTasks, out DataReference designPoint, out bool designSetUpdated)
        {
            if (Context == null)
            {
                throw new ArgumentNullException("Context");
            }

            designSetUpdated = false;

            ParameterSetDataBaseObserver obs = Addin.ParameterSetObserver;

            Dictionary<DataReference, object> values = GetInputValues(pDesignSet);

            // The lookup runs before any duplication, so matching input values reuse an existing
            // design point instead of creating a new one. In that case the method returns false.
            designPoint = FindExistingDesignPoint(values, checkHasPendingTasks);
            if (designPoint != null)
            {
                // The point is already linked to another design set, so this set is recorded as a
                // duplicate of that first set. It is not added as a second key, because _mapDP2DS
                // holds one set per point.
                if (_mapDP2DS.ContainsKey(designPoint))
                {
                    designSetUpdated = true;

                    UpdateDesignSet(designPoint, pDesignSet, true /* update output */, false /* update state */);
                    if (_mapDS2Duplicate.ContainsKey(_mapDP2DS[designPoint]))
                    {
                        _mapDS2Duplicate[_mapDP2DS[designPoint]].Add(pDesignSet);
                    }
                    else
                    {
                        var dpIDS = new List<IDesignSet> { pDesignSet };
                        _mapDS2Duplicate.Add(_mapDP2DS[designPoint], dpIDS);
                    }
                    if (obs != null)
                    {
                        obs.Link(Context, pDesignSet, designPoint);
                    }
                }
                else
                {
                    _mapDP2DS.Add(designPoint, pDesignSet);
                    if (obs != null)
                    {
                        obs.Link(Context, pDesignSet, designPoint);
                    }
                    // Retained or Exported is set only when a reused point is first mapped, so
                    // duplicates never change these flags again.
                    designSetUpdated = UpdateDesignSet(designPoint, pDesignSet, true /*update output*/, false/* update state*/);
                    if (_retainDesignPoints)
                    {
                        SetEntityPropertyCommand.InvokeAndWait(Context, designPoint, "Retained", true);
                    }
                    else if (_exportDesignPoints)
                    {
                        SetEntityPropertyCommand.InvokeAndWait(Context, designPoint, "Exported", true);
                    }
                }

                return false;
            }

            // No match was found, so the reference point is copied. Its inputs are overwritten
            // below with this set's values.
            designPoint = DuplicateDesignPointCommand.InvokeAndWait(Context, _referenceDP);
            _mapDP2DS.Add(designPoint, pDesignSet);

            var properties = new Dictionary<string, object>(4);
            properties["Retained"] = _retainDesignPoints;
            properties["Exported"] = _exportDesignPoints;
            properties["Note"] = Message.Format("Generated from {0}", _cellDisplayText);
            properties["UpdateOrder"] = pDesignSet.UpdateOrder;
            SetEntityPropertiesCommand.InvokeAndWait(Context, designPoint, properties);

            var newInputs = new Dictionary<DataReference, string>(values.Count);
            foreach (var kvp in values)
            {
                // Values are formatted with the invariant culture so that, for example, 1.5 is
                // written as "1.5" and never "1,5" under a comma-decimal locale.
                newInputs.Add(kvp.Key, Convert.ToString(kvp.Value, CultureInfo.InvariantCulture));
            }
            SetParametersInDesignPointCommand.InvokeAndWait(Context, designPoint, newInputs);
            if (obs != null)
            {
                obs.Link(Context, pDesignSet, designPoint);
            }

            // The new point is cached so that a later design set with the same inputs reuses it
            // rather than duplicating the reference point again.
            _designPoints.Add(Pair.Make(designPoint, values));
            return true;
        }

        /// <summary>Updates the IDesignSet.</summary>
        /// <param name="designPoint">The design point.</param>
        /// <param name="updateState">Control whether we update the state or not.</param>
        /// <returns>True if it succeeds, false if it fails.</returns>
        public bool UpdateDesignSet(DataReference designPoint, bool updateState)
        {
            IDesignSet pDesignSet;
            return UpdateDesignSet(designPoint, updateState, out pDesignSet);
        }

        /// <summary>Updates the IDesignSet.</summary>
        /// <param name="designPoint">The design point.</param>
        /// <param name="updateState">Control whether we update the state or not.</param>
        /// <param name="designSet">Result by reference for IDesignSet.</param>
        /// <returns>True if it succeeds, false if it fails.</returns>
        public bool UpdateDesignSet(DataReference designPoint, bool updateState, out IDesignSet designSet)
        {
            // This throws KeyNotFoundException if the point was never mapped by CreateDesignPoint
            // or Load. The same applies to SetAsFailed, HasFailed and
            // HasOutputParameterWithInterruptedState.
            designSet = _mapDP2DS[designPoint];

            if (_mapDS2Duplicate.ContainsKey(designSet))
            {
                List<IDesignSet> lstIDS = _mapDS2Duplicate[designSet];
                foreach (var ds in lstIDS)
                {
                    UpdateDesignSet(designPoint, ds, true, updateState);
                }
            }
            // Duplicates are updated first, and the primary set's result is the only one returned.
            return UpdateDesignSet(designPoint, designSet, true, updateState);
        }

        /// <summary>Sets design point as failed in IDesignSet array.</summary>
        /// <param name="designPoint">The design point.</param>
        /// <param name="failureMessage">Message describing the failure.</param>
        /// <returns>List of IDesignSet.</returns>
        public List<IDesignSet> SetAsFailed(DataReference designPoint, string failureMessage)
        {
            var designSet = _mapDP2DS[designPoint];
            List<IDesignSet> lstIDesignSets;
            if (_mapDS2Duplicate.ContainsKey(designSet))
            {
                lstIDesignSets = _mapDS2Duplicate[designSet];
                // The primary set is appended to the stored duplicate list itself, not to a copy.
                // Each call therefore adds it again, and a later UpdateDesignSet will also update
                // the primary through that list.
                lstIDesignSets.Add(designSet);
                foreach (var ds in lstIDesignSets)
                {
                    ds.Failed = true;
                    ds.FailureMessage = failureMessage;
                }
            }
            else
            {
                lstIDesignSets = new List<IDesignSet> { designSet };
                {
                    designSet.Failed = true;
                    designSet.FailureMessage = failureMessage;
                }
            }
            return lstIDesignSets;
        }

        /// <summary>Query whether a design point is marked invalid.</summary>
        /// <param name="designPoint">Design point.</param>
        /// <param name="failure">[out] A UpdateFailure.</param>
        /// <returns>True if invalid, false otherwise.</returns>
        public bool HasFailed(DataReference designPoint, out UpdateFailure failure)
        {
            IDesignSet designSet = _mapDP2DS[designPoint];

            if (designSet.Failed)
            {
                failure = new UpdateFailure(
                    designPoint.Name,
                    new FailedDesignPointException(designSet.FailureMessage, designSet.HasTag("Interrupted")),
                    designSet.DesignGroupType == enumDesignGroupType.Factors ? UpdateFailure.Types.Simulation : UpdateFailure.Types.PostCalculation);
                return true;
            }

            failure = null;
            return false;
        }

        /// <summary>
        /// Save this into the persistence for undo/redo purposes
        /// </summary>
        /// <param name="storage">Persistency</param>
        /// <param name="context">Persistency context</param>
        public void Save(IStorageObjectWriter storage, PersistenceContext context)
        {
            // write map design set to design points
            var mapDP2DSC = new Dictionary<string, string>(_mapDP2DS.Count);
            // Design points are saved by persistent id and design sets by ID, so Load can rebuild
            // references after undo or redo. Two points with the same persistent id would make Add
            // throw.
            foreach (Pair<string, string> p in _mapDP2DS.Select(kvp => Pair.Make(((object)context.Project.GetPersistentId(kvp.Key)).ToString(), kvp.Value.ID)))
            {
                mapDP2DSC.Add(p.First, p.Second);
            }
            storage.WriteString(MapDesignPointToDesignSetTag, ScriptSyntaxHelper.ConvertDictionaryToString(mapDP2DSC));

            // write map design set to duplicate design set
            var mapDS2Dup = new Dictionary<string, List<string>>(_mapDS2Duplicate.Count);
            foreach (Pair<string, List<string>> p in _mapDS2Duplicate.Select(kvp => Pair.Make(kvp.Key.ID, kvp.Value.Select(ds => ds.ID).ToList())))
            {
                mapDS2Dup.Add(p.First, p.Second);
            }
            storage.WriteString(MapDesignSetToDuplicate, ScriptSyntaxHelper.ConvertDictionaryToString(mapDS2Dup));
        }

        /// <summary>
        /// Restore persisted state - as used in design set dialogs when they are cancelled
        /// relies on DSCs being reused to get allocationalID to design point mapping right
        /// </summary>
        /// <param name="reader">DSC state reader</param>
        public void Load(CalculateDesignSetHelperReader reader)
        {
            _mapDP2DS = new Dictionary<DataReference, IDesignSet>(reader.MapDesignPointToDesignSet.Count);
            _designPoints.Clear();
            foreach (KeyValuePair<string, string> kvp in reader.MapDesignPointToDesignSet)
            {
                // The maps are replaced rather than merged, so state existing before Load is
                // dropped. _designPoints is emptied, not restored, and the next lookup rebuilds it.
                _mapDP2DS.Add(Context.Project.GetPersistedDataReference(new PersistentDataId(kvp.Key)), Addin.GetObject<IDesignSet>(kvp.Value));
            }
            _mapDS2Duplicate = new Dictionary<IDesignSet, List<IDesignSet>>(reader.MapDesignSetToDuplicate.Count);
            foreach (KeyValuePair<string, List<string>> kvp in reader.MapDesignSetToDuplicate)
            {
                _mapDS2Duplicate.Add(Addin.GetObject<IDesignSet>(kvp.Key), kvp.Value.ConvertAll(Addin.GetObject<IDesignSet>));
            }
        }
        #endregion

        /// <summary>Query whether a design set with the same Id as pDesignSet is mapped to a design point.</summary>
        /// <param name="pDesignSet">The IDesignSet.</param>
        /// <returns>True if this CalculateDesignSetHelper knows about a IDesignSet with the same Id as pDesignSet.</returns>
        internal bool IsInvolvedInUpdate(IDesignSet pDesignSet)
        {
            // Sets are compared by ID, not by reference, so a separate instance of the same set
            // counts as involved. Sets held only as duplicates are not checked.
            return _mapDP2DS.Values.Any(dset => dset.ID == pDesignSet.ID);
        }

        /// <summary>Query whether the specified design point contains an output parameter in the Interrupted state.</summary>
        /// <param name="designPoint">Design point.</param>
        /// <returns>True if the specified design point contains an output parameter in the Interrupted state, false otherwise.</returns>
        public bool HasOutputParameterWithInterruptedState(DataReference designPoint)
        {
            return _mapDP2DS[designPoint].HasTag("Interrupted");
        }
        /// <summary>Finds an existing DesignPoint with the given input values.</summary>
        /// <param name="values">The input parameter values in which to match a design point.</param>
        /// <param name="checkHasPendingTasks">Filter design points that have pending tasks.</param>
        /// <returns>A DataReference of a matching design point or null.</returns>
        private DataReference FindExistingDesignPoint(Dictionary<DataReference, object> values, bool checkHasPendingTasks)
        {
            // With no inputs there is nothing to match, so the caller always duplicates the
            // reference point.
            if (null == values || values.Count == 0)
            {
                return null;
            }

            DataReference designPoint;
            // The first lookup fills the cache from the project. Later lookups search only the
            // cache, so points added to the project by other means after that are not seen until
            // Clear is called.
            if (_designPoints.Count == 0)
            {
                designPoint = null;

                DataReferenceSet designPoints = GetAllDesignPointsQuery.InvokeAndWait(Context);
                if (checkHasPendingTasks)
                    designPoints = designPoints.Difference(GetPendingDesignPointsQuery.InvokeAndWait(Context, false));

                using (Context.ContainerReadLock(Context.Project.GetStaticContainer("Parameters")))
                {
                    foreach (DataReference dataRef in designPoints)
                    {
                        var existingValues = (Dictionary<DataReference, object>)Context.Project.GetProperty(dataRef, "CurrentValues");

                        // Every point is cached, not only matches. Scanning does not stop at a
                        // match, so when several points match, the last one found is returned.
                        _designPoints.Add(Pair.Make(dataRef, existingValues));

                        if (AreInputParameterValuesEqual(values, existingValues))
                        {
                            designPoint = dataRef;
                        }
                    }
                }
                return designPoint;
            }

            // On cached lookups the first match is returned, which can differ from the last-match
            // rule used when the cache is filled.
            Pair<DataReference, Dictionary<DataReference, object>> designPointInputParametersPair = _designPoints.FirstOrDefault(dp => AreInputParameterValuesEqual(values, dp.Second));
            if (designPointInputParametersPair == null)
            {
                return null;
            }
            return designPointInputParametersPair.First;
        }
    }
}
