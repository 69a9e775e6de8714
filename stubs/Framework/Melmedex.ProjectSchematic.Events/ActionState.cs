// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic.Events
{
    public enum ActionState
    {
        Before,
        PerformingAction,
        After,
        Pending,
        Completed,
        Run_Started,
        AboutToDo,
        Executing,
        Starting,
        Ending,
        Changed,
        Postprocess,
        Successful,
        Failure,
        Post,
        Pre,
        BeforeAction,
        AfterAction,
        CancelAction,
        FailedAction,
        // Spellings part 017 uses.
        ProcessingCancelled,
        Completing,
        CompletingCancelled,
        AfterUndo,
        AfterRedo,
        Processing = PerformingAction
    }
}
