/*
 * A process-wide singleton that keeps one design-set calculation helper per model, keyed by
 * DataReference, with every map access taken under one lock. Load only parses stored helper
 * records into pending readers. The next access of any kind calls Reload, which resolves each
 * reader's model in the current project and adds a suspendable helper for it. Save writes only the
 * suspendable helpers. Getters also store the helper they return on the model's adapted object,
 * and RemoveHelper clears it again.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.DesignXplorer.Utils;
using Melmedex.Utilities;

#endregion

namespace Melmedex.DesignXplorer.Commands
{
    public sealed class UpdateDesignPointsProxy : Singleton<UpdateDesignPointsProxy>
    {

        #region Private Constants

        /// <summary>
        /// Name of the sub-object that both Save and Load use, so they must agree on it.
        /// </summary>
        private const string UpdateDesignPointsProxyTag = "UpdateDesignPointsProxy";

        #endregion

        #region Private Fields

        /// <summary>
        /// Guards both _activeHelpers and _readers.
        /// </summary>
        private readonly object _proxyLock = new object();
        private readonly Dictionary<DataReference, CalculateDesignSetHelper> _activeHelpers;
        /// <summary>
        /// Null means nothing is pending. Otherwise it holds records from Load that have not yet
        /// been turned into helpers.
        /// </summary>
        private List<CalculateDesignSetHelperReader> _readers;

        #endregion

        #region Private Constructor

        private UpdateDesignPointsProxy()
        {
            _activeHelpers = new Dictionary<DataReference, CalculateDesignSetHelper>();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns the existing helper of either kind, or adds a command-only one. It returns null
        /// for a null or unloaded model.
        /// </summary>
        internal CalculateDesignSetHelper GetHelper(ModelDataObject model)
        {
            if (model != null && model.IsLoaded)
            {
                lock (_proxyLock)
                {
                    CalculateDesignSetHelper helper;
                    Reload();
                    if (!_activeHelpers.TryGetValue(model.GetDataReference(), out helper))
                    {
                        helper = new CalculateDesignSetHelperCommandOnly(model.GetDataReference());
                        _activeHelpers.Add(model.GetDataReference(), helper);
                    }

                    model.AdaptedObject.CalculateDesignSetHelper = helper;
                    return helper;
                }
            }

            return null;
        }

        /// <summary>
        /// If the model already has a command-only helper, the as cast gives null. That null is
        /// then set on the model and returned, while the existing entry stays in the map.
        /// </summary>
        internal CalculateDesignSetHelperSuspendable GetSuspendableHelper(ModelDataObject model)
        {
            if (model != null && model.IsLoaded)
            {
                lock (_proxyLock)
                {
                    Reload();

                    CalculateDesignSetHelperSuspendable retVal;
                    CalculateDesignSetHelper helper;
                    if (_activeHelpers.TryGetValue(model.GetDataReference(), out helper))
                        retVal = helper as CalculateDesignSetHelperSuspendable;
                    else
                    {
                        retVal = new CalculateDesignSetHelperSuspendable(model.GetDataReference());
                        _activeHelpers.Add(model.GetDataReference(), retVal);
                    }

                    model.AdaptedObject.CalculateDesignSetHelper = retVal;
                    return retVal;
                }
            }

            return null;
        }

        /// <summary>
        /// Never creates a helper. It returns null when there is none or when the stored one is not
        /// suspendable.
        /// </summary>
        private CalculateDesignSetHelperSuspendable GetExistingSuspendableHelper(DataReference model)
        {
            CalculateDesignSetHelperSuspendable retVal = null;
            lock (_proxyLock)
            {
                Reload();

                CalculateDesignSetHelper value;
                if (_activeHelpers.TryGetValue(model, out value))
                    retVal = value as CalculateDesignSetHelperSuspendable;
            }

            return retVal;
        }

        /// <summary>
        /// Reload is not called here, so a pending reader for this model can still add a helper
        /// again on the next access.
        /// </summary>
        public void RemoveHelper(ModelDataObject model)
        {
            if (model != null && model.IsLoaded)
            {
                lock (_proxyLock)
                {
                    model.AdaptedObject.CalculateDesignSetHelper = null;

                    CalculateDesignSetHelper helper;
                    if (_activeHelpers.TryGetValue(model.GetDataReference(), out helper))
                    {
                        // The helper is disposed before its entry is removed. The model's own
                        // reference to it was cleared just above.
                        helper.Dispose();
                        _activeHelpers.Remove(model.GetDataReference());
                    }
                }
            }
        }

        public bool HasHelper(DataReference model)
        {
            lock (_proxyLock)
            {
                Reload();
                return _activeHelpers.ContainsKey(model);
            }
        }

        /// <summary>
        /// False when there is no helper or the helper is command-only.
        /// </summary>
        public bool IsRunningInBackground(DataReference model, IDesignSet dset)
        {
            CalculateDesignSetHelperSuspendable helper = GetExistingSuspendableHelper(model);
            return helper != null && helper.IsRunning(dset);
        }

        public void Save(IStorageObjectWriter storage, PersistenceContext context)
        {
            lock (_proxyLock)
            {
                // When no helper is suspendable, no sub-object is written. Load then finds none
                // and leaves nothing pending.
                if (_activeHelpers.Values.Any(helper => helper is CalculateDesignSetHelperSuspendable))
                {
                    IStorageObjectWriter writer = storage.CreateSubObject(UpdateDesignPointsProxyTag);
                    foreach (var helper in _activeHelpers.Values.Where(helper => helper is CalculateDesignSetHelperSuspendable))
                    {
                        ((CalculateDesignSetHelperSuspendable) helper).Save(writer, context);
                    }
                }
            }
        }

        public void Load(IStorageObjectReader storage, PersistenceContext context)
        {
            lock (_proxyLock)
            {
                // A new load discards readers that an earlier load left unprocessed.
                _readers = null;
                MethodResult<IStorageObjectReader> reader = storage.TryReadSubObject(UpdateDesignPointsProxyTag);
                if (reader.Success)
                {
                    _readers = new List<CalculateDesignSetHelperReader>();
                    foreach (var obj in reader.ResultObject.Objects)
                    {
                        // Children with other names are ignored. A child whose Read throws is
                        // logged and skipped, so one bad record does not stop the rest.
                        if (obj.Name == "CalculateDesignSetHelper")
                        {
                            try
                            {
                                CalculateDesignSetHelperReader cDSHReader = new CalculateDesignSetHelperReader();
                                cDSHReader.Read(obj);

                                _readers.Add(cDSHReader);
                            }
                            catch (Exception ex)
                            {
                                TraceWriter.WriteLine("Skipped one CalculateDesignSetHelperReader when loading the UpdateDesignPointProxy : {0}.", new object[] { ex.ToString() });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Callers already hold _proxyLock.
        /// </summary>
        private void Reload()
        {
            if (_readers != null)
            {
                foreach (var reader in _readers)
                {
                    try
                    {
                        // The reference is resolved through the current project, which is why this
                        // is deferred from Load to the first later access.
                        PersistentDataId persistId = new PersistentDataId(reader.Model);
                        DataReference reference = CurrentContext.AsQueryContext.Project.GetPersistedDataReference(
                        persistId);

                        // Create CalculateDesignSetHelperSuspendable from Reader
                        CalculateDesignSetHelperSuspendable newHelper = new CalculateDesignSetHelperSuspendable(reference);
                        newHelper.Load(reader);

                        // Add throws if the model already has a helper. That is caught below, so
                        // an existing helper wins over the stored record.
                        _activeHelpers.Add(reference, newHelper);
                    }
                    catch (Exception ex)
                    {
                        TraceWriter.WriteLine("Skipped one CalculateDesignSetHelper when reloading the UpdateDesignPointProxy : {0}.", new object[] { ex.ToString() });
                    }
                }

                // Cleared after one pass, so each loaded record is tried once, whether it
                // succeeded or not.
                _readers = null;
            }
        }

        #endregion
    }
}
