/*
 * Gives data entities an update state and an error message, persisted alongside the entity's own
 * data and reported through IUpdatableEntity. State is treated as a bit set. The up-to-date check
 * tests only the UpToDate bit, while the IsUpToDate setter, ForceOutOfDate and SetErrorState
 * replace the whole value. Refreshing a batch calls the per-change Refresh for each change and
 * reports whether all succeeded. Derived classes override the per-change form, which accepts every
 * change by default.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities.Collections;


namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Helper base class for UpdatableEntities
    /// </summary>
    [DataEntity(Exposure = ExposureLevel.Internal)]
    public abstract class IUpdatableEntityDataObjectImpl 
        : DataObject, IUpdatableEntity, IRefreshableEntity
    {
        /// <summary>The name of the IsUpToDate property.</summary>
        public const string PropertyIsUpToDate = IUpdatableEntityDataObjectImplEntityProperties.IsUpToDate;

        [Spec(Label = "Up-To-Date", Group = "Internal", Access = SpecAccess.ReadOnly, Exposure = ExposureLevel.PlatformAndEditable)]
        public bool IsUpToDate
        {
            get { return GetIsUpToDate(); }
            // Replaces the entire state, so any other bits are dropped: true gives UpToDate and
            // false gives OutOfDate.
            set
            {
                _state = value ? UpdatableEntityState.UpToDate : UpdatableEntityState.OutOfDate;
            }
        }

        /// <summary>
        /// New entities start out of date until something marks them current.
        /// </summary>
        private UpdatableEntityState _state = UpdatableEntityState.OutOfDate;
        private string _errorMessage = String.Empty;

        protected IUpdatableEntityDataObjectImpl(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            // State is saved as its integer value, and the message only when non-empty, so on load
            // a missing ErrorMessage key leaves the current message unchanged.
            dataPairs.Add("State", Convert.ToInt32(_state));
            if (String.IsNullOrEmpty(_errorMessage)) return;
            dataPairs.Add("ErrorMessage", _errorMessage);
        }

        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            object val;
            if (dataPairs.TryGetValue("State", out val))
            {
                _state = (UpdatableEntityState)val;
            }
            if (dataPairs.TryGetValue("ErrorMessage", out val))
            {
                _errorMessage = (string)val;
            }
        }

        public bool GetIsUpToDate()
        {
            // Tests just the UpToDate bit, so other bits set alongside it do not change the
            // result.
            return (_state & UpdatableEntityState.UpToDate) == UpdatableEntityState.UpToDate;
        }

        public bool GetIsOutOfDate()
        {
            return !GetIsUpToDate();
        }

        public void ForceOutOfDate()
        {
            _state = UpdatableEntityState.OutOfDate;
        }

        #region IUpdatableEntity Members

        public UpdatableEntityState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        #endregion

        #region IRefreshableEntity Members

        public virtual bool Refresh(IFullContext context, IEnumerable<IDataChange> changes)
        {
            var allWereRefreshed = true;
            // Every change is refreshed even after one fails; the result is false if any single
            // refresh returned false, and true for an empty sequence.
            foreach (var change in changes)
            {
                if (!Refresh(context, change))
                {
                    allWereRefreshed = false;
                }
            }
            return allWereRefreshed;
        }

        public virtual bool Refresh(IFullContext context, IDataChange change)
        {
            // Accepts every change by default; override this to react to a specific change.
            return true;
        }

        #endregion

        protected void SetErrorState(UpdatableEntityState state, Exception ex)
        {
            _state = state;
            // A null exception clears the message while still setting the given state.
            _errorMessage = ex != null ? ex.Message : String.Empty;
        }

        protected void ClearErrorMessage()
        {
            _errorMessage = String.Empty;
        }
    }
}
