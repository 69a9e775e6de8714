/*
 * Wraps a design set with its ownership, keeps a copy of its ID and works out where its output
 * values come from and whether its results are current. The constructor holds the shared add-in
 * lock while it sets the output source and then the state. Equality and hashing use the stored ID
 * alone, so wrappers of the same set compare equal even after Clear drops the reference.
 */
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.DesignXplorer.DataModel
{
    public class DesignSetWrapper
    {
        public DesignSetWrapper(IDesignSet designSet, DesignSetOwnership ownership)
        {
            lock (Addin.Locker)
            {
                // DesignSet must be assigned before the two calls below, since both read it.
                DesignSet = designSet;
                Id = designSet.ID;
                Ownership = ownership;
                // The output source is only ever set here, so it keeps the value worked out at
                // construction.
                DetermineOutputSourceNoLock();
                RefreshState();
            }
        }

        public void Clear()
        {
             DesignSet = null;
        }

        public IDesignSet DesignSet { get; private set; }

        public string Id { get; private set; }

        public DesignSetOwnership Ownership { get; private set; }

        public OutputSource OutputSource { get; private set; }

        public UpdatableEntityState State { get; private set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as DesignSetWrapper);
        }

        /// <summary>
        /// Maps the solved and failed flags to four states, e.g. solved and failed gives
        /// UpToDateWithError, unsolved and not failed gives OutOfDate.
        /// </summary>
        public void RefreshState()
        {
            if (DesignSet.IsSolved)
            {
                State = DesignSet.Failed
                    ? UpdatableEntityState.UpToDateWithError
                    : UpdatableEntityState.UpToDate;
            }
            else
            {
                State = DesignSet.Failed
                    ? UpdatableEntityState.OutOfDateWithError
                    : UpdatableEntityState.OutOfDate;
            }
        }

        /// <summary>
        /// Expects the caller to hold the lock. Any group type outside the four listed becomes
        /// ResponseSurface whatever its editability.
        /// </summary>
        private void DetermineOutputSourceNoLock()
        {
            switch (DesignSet.DesignGroupType)
            {
                case enumDesignGroupType.DP:
                case enumDesignGroupType.DOE:
                case enumDesignGroupType.FULLPARAMETRIC:
                    if (DesignSet.OutputValuesEditable)
                    {
                        OutputSource = OutputSource.UserEdited;
                    }
                    else
                    {
                        OutputSource = OutputSource.Simulation;
                    }
                    break;
                case enumDesignGroupType.MANUAL:
                    if (DesignSet.OutputValuesEditable)
                    {
                        OutputSource = OutputSource.UserEdited;
                    }
                    else
                    {
                        OutputSource = OutputSource.Simulation;
                    }
                    break;

                default:
                    OutputSource = OutputSource.ResponseSurface;
                    break;
            }
        }

        public bool Equals(DesignSetWrapper other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The static object.Equals treats two null IDs as equal, and GetHashCode returns 0 for
            // a null ID to match.
            return Equals(other.Id, Id);
        }

        public override int GetHashCode()
        {
            return Id != null ? Id.GetHashCode() : 0;
        }
    }
}
