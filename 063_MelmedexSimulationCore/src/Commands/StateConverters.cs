/*
 * Translates remote solver states (ObjectState) and cell states (WB2CellState) into the
 * ProjectSchematic State values shown on schematic cells. There is one ObjectState mapping per
 * cell kind (result, mesh, model, environment) and one for WB2CellState. Each function is a pure
 * switch with no shared state, so they can be called in any order. The class is public, but every
 * member is internal, so only this assembly can call them. Any enum value a switch does not list
 * falls through to that function's fallback value.
 */
using System;
using System.Linq;
using Melmedex.ProjectSchematic;
using Melviren.Simulation.RemoteItf;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// State Converters are intended to be used within the Melmedex.Simulation.Core namespace
    /// so are only in "internal" scope.
    /// </summary>
    public static class StateConverters
    {
        #region internal functions
        /// <summary>
        /// Convert Result state for Mech Results cell
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        internal static State convertResultState( ObjectState state )
        {
            // Each listed case returns at once. A value not listed goes through the default branch
            // to the Failed return after the switch. For example, ServerJobFinished gives Up2Date,
            // while ServerJobFailed gives Failed.
            switch ( state )
            {
            // Dirty is returned for NoActivity, ReceivedInput, CalculationsFinished,
            // CalculationsInProgress, ClientReceivedExitRequest and QueuedServerJob. Up2Date is
            // returned for ClientDoingProcess, ClientProducingResults, CanceledByUserRequest and
            // ServerJobFinished.
            case ObjectState.NoActivity:
                return State.Dirty;

            case ObjectState.ClientDoingProcess:
                return State.Up2Date;

            case ObjectState.ReceivedInput:
                return State.Dirty;

            case ObjectState.ClientProducingResults:
                return State.Up2Date;

            case ObjectState.UpdateFailed:
                return State.Failed;

            case ObjectState.CanceledByUserRequest:
                return State.Up2Date;

            case ObjectState.InterruptedByException:
                return State.Failed;

            case ObjectState.CalculationsFinished:
                return State.Dirty;

            case ObjectState.CalculationsInProgress:
                return State.Dirty;

            // This is the only value this function maps to Interrupted. The model mapping below
            // does the same.
            case ObjectState.RestartPointsAreUp2Date:
                return State.Interrupted;

            // The three client viewing and solver-control states all give Failed for the result
            // cell.
            case ObjectState.ClientWaitsForViewingResults:
                return State.Failed;

            case ObjectState.ClientGotSolverControl:
                return State.Failed;

            case ObjectState.ClientIsViewingResults:
                return State.Failed;

            case ObjectState.ClientReceivedExitRequest:
                return State.Dirty;

            case ObjectState.QueuedServerJob:
                return State.Dirty;

            case ObjectState.ServerJobFailed:
                return State.Failed;

            case ObjectState.ServerJobFinished:
                return State.Up2Date;

            default:
                break;
            }
            // Fallback for ObjectState values added later or not listed above. An unmapped state
            // shows as Failed rather than Up2Date.
            return State.Failed;
        }

        /// <summary>
        /// Convert Meshing state for Mech Meshing cell
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        internal static State ConvertMeshState(ObjectState state)
        {
            // For the mesh cell, only CanceledByUserRequest yields Up2Date. Every other listed
            // value, and the fallback, yields Failed, so no value here gives Dirty or Interrupted.
            switch (state)
            {
            case ObjectState.NoActivity:
                return State.Failed;

            case ObjectState.ClientDoingProcess:
                return State.Failed;

            case ObjectState.ReceivedInput:
                return State.Failed;

            case ObjectState.ClientProducingResults:
                return State.Failed;

            case ObjectState.UpdateFailed:
                return State.Failed;

            case ObjectState.CanceledByUserRequest:
                // The single non-Failed outcome of the mesh mapping. Changing it changes the only
                // way this function can report Up2Date.
                return State.Up2Date;

            case ObjectState.InterruptedByException:
                return State.Failed;

            case ObjectState.CalculationsFinished:
                return State.Failed;

            case ObjectState.CalculationsInProgress:
                return State.Failed;

            case ObjectState.RestartPointsAreUp2Date:
                return State.Failed;

            case ObjectState.ClientWaitsForViewingResults:
                return State.Failed;

            case ObjectState.ClientGotSolverControl:
                return State.Failed;

            case ObjectState.ClientIsViewingResults:
                return State.Failed;

            case ObjectState.ClientReceivedExitRequest:
                return State.Failed;

            case ObjectState.QueuedServerJob:
                return State.Failed;

            case ObjectState.ServerJobFailed:
                return State.Failed;

            case ObjectState.ServerJobFinished:
                return State.Failed;

            default:
                break;
            }
            return State.Failed;
        }


        /// <summary>
        /// Convert Model state for Mech Model cell
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        internal static State ConvertModelState(ObjectState state)
        {
            // Matches the result-cell mapping in all but three cases. NoActivity gives Failed
            // instead of Dirty, ClientProducingResults gives Failed instead of Up2Date, and
            // ServerJobFailed gives Up2Date instead of Failed.
            switch (state)
            {
            case ObjectState.NoActivity:
                // Differs from the result mapping, where NoActivity gives Dirty.
                return State.Failed;

            case ObjectState.ClientDoingProcess:
                return State.Up2Date;

            case ObjectState.ReceivedInput:
                return State.Dirty;

            case ObjectState.ClientProducingResults:
                // Differs from the result mapping, where this state gives Up2Date.
                return State.Failed;

            case ObjectState.UpdateFailed:
                return State.Failed;

            case ObjectState.CanceledByUserRequest:
                return State.Up2Date;

            case ObjectState.InterruptedByException:
                return State.Failed;

            case ObjectState.CalculationsFinished:
                return State.Dirty;

            case ObjectState.CalculationsInProgress:
                return State.Dirty;

            case ObjectState.RestartPointsAreUp2Date:
                return State.Interrupted;

            case ObjectState.ClientWaitsForViewingResults:
                return State.Failed;

            case ObjectState.ClientGotSolverControl:
                return State.Failed;

            case ObjectState.ClientIsViewingResults:
                return State.Failed;

            case ObjectState.ClientReceivedExitRequest:
                return State.Dirty;

            case ObjectState.QueuedServerJob:
                return State.Dirty;

            case ObjectState.ServerJobFailed:
                // A failed server job leaves the model cell Up2Date, while the result cell for the
                // same state reports Failed.
                return State.Up2Date;

            case ObjectState.ServerJobFinished:
                return State.Up2Date;

            default:
                break;
            }
            return State.Failed;
        }

        /// <summary>
        /// Convert Environment state for Mech Setup cell
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        internal static State ConvertEnvironmentState(ObjectState state)
        {
            // For the environment (setup) cell, Dirty is returned for NoActivity, ReceivedInput
            // and ClientReceivedExitRequest. Up2Date is returned for ClientDoingProcess and
            // CanceledByUserRequest, and every other listed value gives Failed.
            switch (state)
            {
            case ObjectState.NoActivity:
                return State.Dirty;

            case ObjectState.ClientDoingProcess:
                return State.Up2Date;

            case ObjectState.ReceivedInput:
                return State.Dirty;

            case ObjectState.ClientProducingResults:
                return State.Failed;

            case ObjectState.UpdateFailed:
                return State.Failed;

            case ObjectState.CanceledByUserRequest:
                return State.Up2Date;

            case ObjectState.InterruptedByException:
                return State.Failed;

            case ObjectState.CalculationsFinished:
                return State.Failed;

            case ObjectState.CalculationsInProgress:
                return State.Failed;

            case ObjectState.RestartPointsAreUp2Date:
                // Unlike the result and model mappings, RestartPointsAreUp2Date gives Failed here,
                // not Interrupted.
                return State.Failed;

            case ObjectState.ClientWaitsForViewingResults:
                return State.Failed;

            case ObjectState.ClientGotSolverControl:
                return State.Failed;

            case ObjectState.ClientIsViewingResults:
                return State.Failed;

            case ObjectState.ClientReceivedExitRequest:
                return State.Dirty;

            case ObjectState.QueuedServerJob:
                // Queued and finished or failed server-job states all give Failed for this cell.
                return State.Failed;

            case ObjectState.ServerJobFailed:
                return State.Failed;

            case ObjectState.ServerJobFinished:
                return State.Failed;

            default:
                break;
            }
            // This is the only ObjectState mapping whose fallback is Dirty instead of Failed. An
            // unlisted value marks the setup cell as needing update rather than failed.
            return State.Dirty;
        }

        /// <summary>
        /// Convert from Simulation Cell state to ProjectSchematic state
        /// </summary>
        /// <param name="eCellState"></param>
        /// <returns></returns>
        internal static State ConvertCellState(WB2CellState eCellState)
        {
            // Starts as Up2Date, and the default branch leaves it unchanged. Any WB2CellState
            // value not listed below is therefore reported as Up2Date, the opposite of the
            // ObjectState fallbacks.
            var state = State.Up2Date;
            switch (eCellState)
            {
            case Melviren.Simulation.RemoteItf.WB2CellState.WB2_CLEAN:
                state = State.Up2Date;
                break;
            // A dirty cell gives Dirty and a failed update gives Failed.
            case Melviren.Simulation.RemoteItf.WB2CellState.WB2_DIRTY:
                state = State.Dirty;
                break;
            case Melviren.Simulation.RemoteItf.WB2CellState.WB2_UPDATE_FAILED:
                state = State.Failed;
                break;
            // Both shrunken variants map to Dirty, including WB2_SHRUNKEN_CLEAN, so only WB2_CLEAN
            // among the listed values yields Up2Date.
            case Melviren.Simulation.RemoteItf.WB2CellState.WB2_SHRUNKEN_CLEAN:
                state = State.Dirty;
                break;
            case Melviren.Simulation.RemoteItf.WB2CellState.WB2_SHRUNKEN_DIRTY:
                state = State.Dirty;
                break;
            default:
                break;
            }

            // A single return after the switch, so every path goes through the state variable, set
            // either by a case or by its initial value.
            return state;
        }
        #endregion
    }
}
