using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.DesignXplorer.Utils;
using System;
namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// This calls is used to maintain a dictionary of design point vs design set
    /// and design set vs design point. Used to mimic 2-way binding, and updating
    /// operations among parameter set with result tab.
    /// </summary>
    public class ParameterSetDataBase
    {
        /// <summary>
        /// Holds a design point dictionary 1:M. Design set holds the ID
        /// as ID, whereas design point holds the Reference as ID.
        /// </summary>
        private Dictionary<String, List<DataReference>> _linkToDesignPoint;

        /// <summary>
        /// Design point for a design set, which holds the DataModel objects
        /// </summary>
        private readonly Dictionary<DataReference, List<IDesignSet>> _linkToDesignSet;

        /// <summary>
        /// Default Consructor
        /// </summary>
        public ParameterSetDataBase()
        {
            _linkToDesignPoint = new Dictionary<string, List<DataReference>>();
            _linkToDesignSet = new Dictionary<DataReference, List<IDesignSet>>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterSetDataBase(DataReferenceSet designPointsSet)
        {
            // Both maps are created here, as in the parameterless constructor.
            _linkToDesignPoint = new Dictionary<string, List<DataReference>>();
            _linkToDesignSet = new Dictionary<DataReference, List<IDesignSet>>();

            // Every design point starts with an empty design-set list, so DesignPointCount counts
            // points that have no links yet.
            foreach (DataReference dr in designPointsSet)
            {
                _linkToDesignSet.Add(dr, new List<IDesignSet>());
            }
        }

        /// <summary>
        /// Returns Design point count
        /// </summary>
        public int DesignPointCount
        {
            // Counts keys of the point-to-set map, so points with no design sets are included.
            get { return _linkToDesignSet.Count; }
        }

        /// <summary>
        /// Returns the link count
        /// </summary>
        public int LinkCount
        {
            // Counts design sets that have at least one point; DeleteDesignPoint and
            // DeleteLinkToDesignSet remove a set's entry once its last point is gone.
            get { return _linkToDesignPoint.Count; }
        }

        /// <summary>
        /// Returns all design points
        /// </summary>
        public List<DataReference> AllDesignPoints
        {
            get
            {
                // Builds a new list each call, so callers may change it without touching the map.
                List<DataReference> designPoints = new List<DataReference>(DesignPointCount);
                designPoints.AddRange(_linkToDesignSet.Keys);
                return designPoints;
            }
        }

        /// <summary>
        /// Returns the Design Point dictionary
        /// </summary>
        public Dictionary<DataReference, List<IDesignSet>> DesignPointDictionary
        {
            // Hands out the live map, so any change a caller makes skips the reverse index.
            get { return _linkToDesignSet; }
        }

        /// <summary>
        /// Addes a Design Point object and creates an empty list of
        /// design set to maintain 2-way binding.
        /// </summary>
        public void AddDesignPoint(DataReference designPoint)
        {
            if (designPoint == null)
                return;

            // A point added twice keeps its first list, so links it already has are kept.
            if (_linkToDesignSet.ContainsKey(designPoint))
                return;

            _linkToDesignSet.Add(designPoint, new List<IDesignSet>());
        }

        /// <summary>
        /// Adds a bi-directional link 
        /// </summary>
        public void AddLink(IDesignSet designSet, DataReference designPoint)
        {
            if (designSet == null || designPoint == null)
                return;

            // Both directions are written here; LinkOnlyDesignPoint writes just the point-to-set
            // side.
            AddLinkToDesignPoint(designSet, designPoint);
            AddLinkToDesignSet(designPoint, designSet);
        }

        /// <summary>
        /// Links the given design set an using 2-way binding
        /// returns the Design Point of the design set.
        /// 
        /// Returns a null if no Design point is found for a design set.
        /// </summary>
        public DataReference GetLink(IDesignSet designSet)
        {
            List<DataReference> drList;
            // Throws if designSet is null, because its ID is read before any check.
            if (_linkToDesignPoint.TryGetValue(designSet.ID, out drList))
            {
                if (drList.Count <= 0)
                {
                    return null;
                }

                // Requirement: If a design set has more than one corresponding design point,
                // we would like to return the latest one, as the last inserted one.
                return drList[0];
            }

            return null;
        }

        /// <summary>
        /// Links the given design set an using 2-way binding
        /// returns the Design Point of the design set.
        /// This returns all the designset linked for a given design point.
        /// 
        /// Returns a null if no Design point is found for a design set.
        /// </summary>
        public List<IDesignSet> GetLink(DataReference designPoint)
        {
            if (_linkToDesignSet.ContainsKey(designPoint))
            {
                // Returns the live list, so changes to it skip the set-to-point index.
                return _linkToDesignSet[designPoint];
            }
            return null;
        }

        /// <summary>
        /// Updates the Design Set Dictionary Index using the given
        /// design point set as the key.
        /// </summary>
        public void UpdateDesignSetDictionary()
        {
            // Rebuilds the set-to-point index from the point-to-set map, for instance after links
            // made with LinkOnlyDesignPoint; pairs already present are skipped.
            foreach (KeyValuePair<DataReference, List<IDesignSet>> keyValuePair in _linkToDesignSet)
            {
                foreach (IDesignSet designSet in keyValuePair.Value)
                {
                    AddLinkToDesignPoint(designSet, keyValuePair.Key);
                }
            }
        }

        /// <summary>
        /// Updates the design set dictionary for the given
        /// design point thru the key.
        /// </summary>
        public void UpdateDesignSetDictionary(DataReference dp)
        {

            // Throws KeyNotFoundException if dp was never added.
            List<IDesignSet> designSets = _linkToDesignSet[dp];
            foreach (var designset in designSets)
            {
                AddLinkToDesignPoint(designset, dp);
            }
        }

        /// <summary>
        /// Use this only to add a dummy design point.
        /// </summary>
        public void LinkOnlyDesignPoint(IDesignSet designSet, DataReference designPoint)
        {
            // Writes only the point-to-set side; GetLink(designSet) cannot see this link until
            // UpdateDesignSetDictionary runs.
            AddLinkToDesignSet(designPoint, designSet);
        }

        /// <summary>
        /// Maintain 1st pass
        /// </summary>
        private void AddLinkToDesignPoint(IDesignSet designSet, DataReference designPoint)
        {
            if (designSet == null || designPoint == null)
                return;

            List<DataReference> drList;
            if (!_linkToDesignPoint.TryGetValue(designSet.ID, out drList))
            {
                _linkToDesignPoint.Add(designSet.ID, new List<DataReference> { designPoint });
            }
            else
            {
                if (!drList.Contains(designPoint))
                {
                    // Inserting at the front keeps the list newest-first, which
                    // GetLink(IDesignSet) depends on; a point already listed keeps its old place.
                    drList.Insert(0, designPoint);
                }
            }
        }

        /// <summary>
        /// Maintain 2nd pass
        /// </summary>
        private void AddLinkToDesignSet(DataReference designPoint, IDesignSet designSet)
        {
            if (designPoint == null || designSet == null)
                return;

            if (!_linkToDesignSet.ContainsKey(designPoint))
            {
                _linkToDesignSet.Add(designPoint, new List<IDesignSet> { designSet });
            }
            else
            {
                // A set already linked to this point is not added again, so each list holds no
                // duplicates.
                if (!_linkToDesignSet[designPoint].Contains(designSet))
                {
                    _linkToDesignSet[designPoint].Add(designSet);
                }
            }
        }

        /// <summary>
        /// Deletes the associated DesignSets
        /// </summary>
        public void DeleteLinkToDesignSet(DataReference designPoint)
        {
            if (designPoint == null)
                return;

            List<IDesignSet> designSets;
            if (_linkToDesignSet.TryGetValue(designPoint, out designSets))
            {
                foreach (var designSet in designSets)
                {
                    string designSetID = designSet.ID;
                    List<DataReference> dps;
                    if (_linkToDesignPoint.TryGetValue(designSetID, out dps))
                    {
                        // Once a set has no points left its entry is removed, so LinkCount holds
                        // only sets that are linked.
                        dps.Remove(designPoint);
                        if (dps.Count == 0)
                        {
                            _linkToDesignPoint.Remove(designSetID);
                        }
                    }
                }
                // Clears the list but keeps the point as a key, so the point still counts in
                // DesignPointCount.
                designSets.Clear();
            }
        }

        /// <summary>
        /// Removes the required design point from the maintined list
        /// removes from our dictionary as well as the design set links.
        /// </summary>
        public void DeleteDesignPoint(DataReference designPoint)
        {
            if (designPoint == null)
                return;

            List<IDesignSet> designSets;
            if (_linkToDesignSet.TryGetValue(designPoint, out designSets))
            {
                if (designSets.Count > 0)
                {
                    foreach (var designSet in designSets)
                    {
                        string designSetID = designSet.ID;
                        List<DataReference> dps;
                        if (_linkToDesignPoint.TryGetValue(designSetID, out dps))
                        {
                            dps.Remove(designPoint);
                            if (dps.Count == 0)
                            {
                                _linkToDesignPoint.Remove(designSetID);
                            }
                        }
                    }
                }
                // Unlike DeleteLinkToDesignSet, this also drops the point key itself.
                _linkToDesignSet.Remove(designPoint);
            }
        }

        /// <summary>
        /// deletes the design set
        /// </summary>
        public void DeleteDesignSet(IDesignSet designSet)
        {
            if (designSet == null)
                return;

            List<DataReference> dps;
            if (_linkToDesignPoint.TryGetValue(designSet.ID, out dps) && dps.Count > 0)
            {
                foreach (DataReference dp in dps)
                {
                    // Each listed point is expected to be a key in the point-to-set map; a point
                    // missing from it throws KeyNotFoundException.
                    _linkToDesignSet[dp].Remove(designSet);
                }
                _linkToDesignPoint.Remove(designSet.ID);
            }
        }

        /// <summary>
        /// Implement this routine, when the project is about to close..
        /// or call on project closing
        /// </summary>
        public void ClearAllData()
        {
            _linkToDesignSet.Clear();
            _linkToDesignPoint.Clear();
        }

        /// <summary>
        /// Saves the Parameter Assember Data Base
        /// </summary>
        public void Save(IStorageObjectWriter storage, PersistenceContext context)
        {
            int index = 0;
            foreach (var dptods in _linkToDesignSet)
            {
                // Points are stored by persistent id and sets by their ID string, because object
                // references cannot be saved.
                string designPoint = context.Project.GetPersistentId(dptods.Key).ToString();
                // Slot 0 holds the point id and the set IDs follow, so a point with 2 sets writes
                // 3 strings and a count of 3.
                string[] designSets = new string[dptods.Value.Count + 1];

                int i = 0;
                designSets[i++] = designPoint;
                foreach (var ds in dptods.Value)
                {
                    designSets[i++] = ds.ID;
                }

                // The stored count counts the leading point too; Load compares it with the
                // collection length.
                storage.WriteInt32("design-point-to-design-set_" + index + "Count", dptods.Value.Count + 1);
                storage.WriteStringCollection("design-point-to-design-set_" + index, designSets);

                index++;
            }

            // The number of entries is written after them, under its own key, so Load knows how
            // many indexed keys to read.
            storage.WriteInt32("linkToDSCount", index);

            index = 0;
            foreach (var dstodps in _linkToDesignPoint)
            {
                string designSet = dstodps.Key;
                string[] designPoints = new string[dstodps.Value.Count + 1];

                int i = 0;
                designPoints[i++] = designSet;
                foreach (var dp in dstodps.Value)
                {
                    designPoints[i++] = context.Project.GetPersistentId(dp).ToString();
                }

                storage.WriteInt32("design-set-to-design-point_" + index + "Count", dstodps.Value.Count + 1);
                storage.WriteStringCollection("design-set-to-design-point_" + index, designPoints);

                index++;
            }

            storage.WriteInt32("linkToDPCount", index);
        }

        /// <summary>
        /// Loads the Parameter Assembler Data Base
        /// </summary>
        public void Load(IStorageObjectReader storage, PersistenceContext context)
        {
            var countResult = storage.TryReadInt32("linkToDSCount");
            // A missing or zero count loads nothing; Load adds to whatever the maps already hold.
            if (countResult.Success && countResult.ResultObject > 0)
            {
                for (int k = 0; k < countResult.ResultObject; k++)
                {
                    var innerCountResult = storage.TryReadInt32("design-point-to-design-set_" + k + "Count");
                    if (innerCountResult.Success && innerCountResult.ResultObject > 0)
                    {
                        var designPointWithDesignSet = storage.TryReadStringCollection("design-point-to-design-set_" + k);
                        // An entry whose length differs from its stored count is skipped whole.
                        if (designPointWithDesignSet.Success && designPointWithDesignSet.ResultObject.Count == innerCountResult.ResultObject)
                        {
                            DataReference designPoint = context.Project.GetPersistedDataReference(new PersistentDataId(designPointWithDesignSet.ResultObject[0]));
                            List<IDesignSet> designSet = new List<IDesignSet>();
                            for (int i = 1; i < designPointWithDesignSet.ResultObject.Count; i++)
                            {
                                // Sets that can no longer be resolved are dropped without notice,
                                // so the reloaded lists may be shorter than the saved ones.
                                IDesignSet ds = Addin.GetObject<IDesignSet>(designPointWithDesignSet.ResultObject[i]);

                                if (ds != null)
                                {
                                    designSet.Add(ds);
                                }
                            }
                            // Add throws if this point is already a key, for example when two
                            // entries resolve to the same point or Load runs on a map that is not
                            // empty.
                            if (designPoint != null)
                            {
                                _linkToDesignSet.Add(designPoint, designSet);
                            }
                        }
                    }
                }
            }

            // Load design set and design point 2 way binding logic
            var countResultDP = storage.TryReadInt32("linkToDPCount");
            if (countResultDP.Success && countResultDP.ResultObject > 0)
            {
                for (int k = 0; k < countResultDP.ResultObject; k++)
                {
                    var innerCountResult = storage.TryReadInt32("design-set-to-design-point_" + k + "Count");
                    if (innerCountResult.Success && innerCountResult.ResultObject > 0)
                    {
                        var designSetWithDesignPoint = storage.TryReadStringCollection("design-set-to-design-point_" + k);
                        if (designSetWithDesignPoint.Success && designSetWithDesignPoint.ResultObject.Count == innerCountResult.ResultObject)
                        {

                            string designSet = designSetWithDesignPoint.ResultObject[0];
                            List<DataReference> designPoints = new List<DataReference>();
                            for (int i = 1; i < designSetWithDesignPoint.ResultObject.Count; i++)
                            {
                                // Points that do not resolve are dropped; the saved newest-first
                                // order is kept for those that remain.
                                DataReference dr = context.Project.GetPersistedDataReference(new PersistentDataId(designSetWithDesignPoint.ResultObject[i]));
                                if (dr != null)
                                {
                                    designPoints.Add(dr);
                                }
                            }
                            _linkToDesignPoint.Add(designSet, designPoints);
                        }
                    }
                }
            }
        }
    }
}
