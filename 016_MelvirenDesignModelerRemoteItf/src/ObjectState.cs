/*
 * Serializable enum of object states, numbered from kNoState at 0 in declared order up to kMeshed
 * at 16; StateUpdateObjects stores one per entry.
 */
using System;

namespace Melviren.DesignModeler.RemoteItf
{
    [Serializable]
    public enum ObjectState
    {
        kNoState = 0,
        kFullyDefined,
        kUnderDefined,
        kSuppressed,
        kNotSolved,
        kSolved,
        kObsolete,
        kError,
        kLicenseConflict,
        kIgnored,
        kHidden,
        kSolving,
        kSolvedNotLoaded,
        kSolveFailed,
        kSolveFailedNotLoaded,
        kPartialSolved,
        kMeshed
    }
}
