/*
 * Keeps a set of tracked data references, together with the sheets they came from, and drops them
 * when the project deletes them. Each tracked reference is stored with the container it lived in.
 * The deletion handler is attached to a container when its first reference is tracked and detached
 * when its last one leaves, because the dictionary is checked for that container before adding and
 * after removing. When a container reports deletions, the matching references are untracked and
 * any tracked sheet with a matching type-name pair is removed from the sheet list. ClearTracking
 * unwinds all of this and empties both collections.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using ProjectSystem = Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignXplorer.GUI
{
    #region --- Misc ---
    class EntityTrackingHelper
    {
        /// <summary>
        /// The value is the entity's container at tracking time; SetContainerDelegate and
        /// UnsetContainerDelegate test these values to tell whether a container still has tracked
        /// entries.
        /// </summary>
        readonly Dictionary<DataReference, ProjectSystem.DataContainerReference> _trackedEntities = new Dictionary<DataReference, ProjectSystem.DataContainerReference>();
        private readonly List<Melviren.TabularData.ISheetInfo> _sheets = new List<Melviren.TabularData.ISheetInfo>();

        #region --- Public Properties ---
        public IEnumerable<Melviren.TabularData.ISheetInfo> Sheets
        {
            // A read-only view over the live list, so later tracking changes show through it.
            get { return new ReadOnlyCollection<Melviren.TabularData.ISheetInfo>(_sheets); }
        }
        #endregion

        #region --- Tracking ---
        public void TrackEntity(DataReference entity)
        {
            if (entity == null || !entity.IsAlive)
                return;

            if (!IsEntityTracked(entity))
            {
                // This must run before the Add so that ContainsValue sees only earlier entries,
                // and the handler is subscribed just for the first entity of a container.
                SetContainerDelegate(entity);
                _trackedEntities.Add(entity, entity.Container);
            }
        }

        public void TrackEntity(Melviren.TabularData.ISheetInfo sheet)
        {
            if (sheet == null)
                return;

            // The sheet is stored as passed, wrapper included, while only its underlying data
            // object is tracked by reference. That underlying object has to be a DataObject for
            // GetDataReference to be reached.
            if (!_sheets.Contains(sheet))
                _sheets.Add(sheet);

            var s = sheet as Melmedex.DesignXplorer.DataModel.PresentationSheetInfo;
            if (s != null)
            {
                sheet = s.WrappedSheetInfo;
            }

            DataObject r = sheet as DataObject;
            TrackEntity(r.GetDataReference());
        }

        private void UntrackEntity(DataReference entity, bool lockContainer)
        {
            if (entity == null)
                return;

            if (IsEntityTracked(entity))
            {
                _trackedEntities.Remove(entity);
                // This runs after Remove, so the handler is detached only when no other tracked
                // entity shares the container.
                UnsetContainerDelegate(entity);

                // If the context is gone or the entity is dead, the matching sheet stays in
                // _sheets; ClearTracking empties the list anyway.
                if (!CurrentContext.IsAvailable || !entity.IsAlive)
                    return;
                if (lockContainer)
                {
                    // When locking, the entity must still be an ISheetInfo in the project, read
                    // under the container lock, or the sheet list is left untouched.
                    using (CurrentContext.AsQueryContext.ContainerReadLock(entity.Container))
                    {
                        if (!CurrentContext.AsQueryContext.Project.Implements<Melviren.TabularData.ISheetInfo>(entity))
                            return;
                    }
                }

                TypeNamePair tnp = entity.DataIdentifier.GetTypeNamePair();
                // Sheets are matched by type-name pair, looking through a presentation wrapper,
                // and only the first match is removed.
                Melviren.TabularData.ISheetInfo sheet = _sheets.FirstOrDefault(sh =>
                {
                    DataObject obj = sh as DataObject;
                    if (obj == null)
                    {
                        var presentation = sh as Melmedex.DesignXplorer.DataModel.PresentationSheetInfo;
                        if (presentation != null)
                            obj = presentation.WrappedSheetInfo as DataObject;
                    }
                    return obj != null && obj.GetDataIdentifier().GetTypeNamePair() == tnp;
                });
                if (sheet != null)
                    _sheets.Remove(sheet);
            }
        }

        public void ClearTracking()
        {
            // The keys are copied because UntrackEntity removes entries from the dictionary, which
            // would break a live enumeration.
            List<DataReference> trackedEntities = new List<DataReference>(_trackedEntities.Keys);
            foreach (var entity in trackedEntities)
            {
                UntrackEntity(entity, true);
            }
            _trackedEntities.Clear();
            _sheets.Clear();
        }

        public bool IsEntityTracked(DataReference entity)
        {
            return _trackedEntities.ContainsKey(entity);
        }

        private void SetContainerDelegate(DataReference entity)
        {
            if (!CurrentContext.IsAvailable || entity == null || !entity.IsAlive)
                return;

            if (!_trackedEntities.ContainsValue(entity.Container))
            {
                DataObjectContainer trackedObject_Container = CurrentContext.AsQueryContext.Project.GetContainerObject(entity.Container, "DesignXplorer_MagicKey") as DataObjectContainer;
                trackedObject_Container.EntitiesDeleted += TrackedObject_Container_EntitiesDeleted;
            }
        }

        private void UnsetContainerDelegate(DataReference entity)
        {
            if (!CurrentContext.IsAvailable || entity == null || !entity.IsAlive)
                return;

            if (!_trackedEntities.ContainsValue(entity.Container))
            {
                DataObjectContainer trackedObject_Container = CurrentContext.AsQueryContext.Project.GetContainerObject(entity.Container, "DesignXplorer_MagicKey") as DataObjectContainer;
                trackedObject_Container.EntitiesDeleted -= TrackedObject_Container_EntitiesDeleted;
            }
        }

        private void TrackedObject_Container_EntitiesDeleted(IDataContainer sender, IEnumerable<TypeNamePair> entities, Dictionary<TypeNamePair, Dictionary<string, object>> states)
        {
            // Matches are gathered into a list first, since untracking mutates the dictionary
            // being queried.
            List<DataReference> entitesToUntrack = _trackedEntities.Keys.Select(entity => new { entity = entity, pair = entity.DataIdentifier.GetTypeNamePair() })
                .Where(a => entities.Contains(a.pair))
                .Select(a => a.entity)
                .ToList();

            foreach (DataReference entityToUntrack in entitesToUntrack)
            {
                // Called with lockContainer false, so no lock is taken, the ISheetInfo check is
                // skipped and a matching sheet is removed directly.
                UntrackEntity(entityToUntrack, false);
            }
        }
        #endregion
    }
    #endregion
}
