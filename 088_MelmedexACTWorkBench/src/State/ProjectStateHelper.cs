/*
 * Converts between the ACT state enumeration and the project schematic's display state in both
 * directions, using two static switch methods that hold no state. Each method maps any value it
 * does not list to NeedsAttention. The two mappings are not inverses, because several ACT states
 * merge into one schematic state. A round trip can therefore change the value: Consistent becomes
 * UpToDate on the way out and comes back as UpToDate.
 */
using ACTState = Melmedex.ACT.Interfaces.Common.State;

namespace Melmedex.ACT.WorkBench.State
{
    public class ProjectStateHelper
    {
        /// <summary>
        /// Returns the schematic state used to display an ACT state. Most members map to the
        /// schematic member of the same name; the cases below rename or merge the others.
        /// </summary>
        public static Melmedex.ProjectSchematic.State GetSchematicStateForACTState(ACTState state)
        {
            Melmedex.ProjectSchematic.State displayState = Melmedex.ProjectSchematic.State.NeedsAttention;
            switch (state)
            {
                case ACTState.Undefined:
                    displayState = Melmedex.ProjectSchematic.State.Undefined;
                    break;

                case ACTState.NeedsAttention:
                    displayState = Melmedex.ProjectSchematic.State.NeedsAttention;
                    break;

                case ACTState.UpToDate:
                    displayState = Melmedex.ProjectSchematic.State.UpToDate;
                    break;

                case ACTState.Updating:
                    displayState = Melmedex.ProjectSchematic.State.Updating;
                    break;

                // Blocked is shown as Canceled, and GetACTStateForSchematicState turns Canceled
                // back into Blocked.
                case ACTState.Blocked:
                    displayState = Melmedex.ProjectSchematic.State.Canceled;
                    break;

                case ACTState.ReadyToUpdate:
                    displayState = Melmedex.ProjectSchematic.State.ReadyToUpdate;
                    break;

                case ACTState.RefreshNotSupported:
                    displayState = Melmedex.ProjectSchematic.State.RefreshNotSupported;
                    break;

                case ACTState.Refreshing:
                    displayState = Melmedex.ProjectSchematic.State.Refreshing;
                    break;

                // Failed is shown as Error, and the reverse method turns Error back into Failed.
                case ACTState.Failed:
                    displayState = Melmedex.ProjectSchematic.State.Error;
                    break;

                // UpToDateNeedsUpdate, Consistent and Dirty are merged into ReadyToUpdate,
                // UpToDate and NeedsAttention. The reverse mapping cannot tell them apart from
                // those states.
                case ACTState.UpToDateNeedsUpdate:
                    displayState = Melmedex.ProjectSchematic.State.ReadyToUpdate;
                    break;

                case ACTState.Consistent:
                    displayState = Melmedex.ProjectSchematic.State.UpToDate;
                    break;

                case ACTState.Dirty:
                    displayState = Melmedex.ProjectSchematic.State.NeedsAttention;
                    break;

                // Any ACT value not listed above is displayed as NeedsAttention.
                default:
                    displayState = Melmedex.ProjectSchematic.State.NeedsAttention;
                    break;
            }
            return displayState;
        }

        /// <summary>
        /// Returns the ACT state for a schematic state. It works as the reverse of
        /// GetSchematicStateForACTState for the states that the forward mapping does not merge.
        /// </summary>
        public static ACTState GetACTStateForSchematicState(Melmedex.ProjectSchematic.State state)
        {
            ACTState actState = ACTState.NeedsAttention;
            switch (state)
            {
                case Melmedex.ProjectSchematic.State.Canceled:
                    actState = ACTState.Blocked;
                    break;

                case Melmedex.ProjectSchematic.State.RefreshNotSupported:
                    actState = ACTState.RefreshNotSupported;
                    break;

                // Up_To_Date and UpToDate are separate case labels, and both yield
                // ACTState.UpToDate.
                case Melmedex.ProjectSchematic.State.Up_To_Date:
                    actState = ACTState.UpToDate;
                    break;

                case Melmedex.ProjectSchematic.State.Error:
                    actState = ACTState.Failed;
                    break;

                case Melmedex.ProjectSchematic.State.ReadyToUpdate:
                    actState = ACTState.ReadyToUpdate;
                    break;

                case Melmedex.ProjectSchematic.State.Refreshing:
                    actState = ACTState.Refreshing;
                    break;

                case Melmedex.ProjectSchematic.State.UpToDate:
                    actState = ACTState.UpToDate;
                    break;

                case Melmedex.ProjectSchematic.State.NeedsAttention:
                    actState = ACTState.NeedsAttention;
                    break;

                case Melmedex.ProjectSchematic.State.Updating:
                    actState = ACTState.Updating;
                    break;

                case Melmedex.ProjectSchematic.State.Undefined:
                    actState = ACTState.Undefined;
                    break;

                // Unlisted schematic values become NeedsAttention, the same fallback the forward
                // mapping uses.
                default:
                    actState = ACTState.NeedsAttention;
                    break;
            }
            return actState;
        }
    }
}
