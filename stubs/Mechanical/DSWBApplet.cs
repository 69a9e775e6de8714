// Stand-in of the structural editor's application object interop (DSWBApplet) (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.DSWBApplet
{
    public partial interface IDSAppObject
    {
        dynamic GUIState { get; set; }
        dynamic OnProcessingStateFinished { get; set; }
        dynamic OnProcessingStateStarted { get; set; }
        dynamic UnitSystem { get; set; }
    }

    public partial interface IMelvirenProcessingStateEventArgs
    {
        dynamic SubType { get; set; }
        dynamic Type { get; set; }
    }

    public enum DSProcessingStateType
    {
        DSProcessingStatePROCESS,
        SolveAssemblyMeshComplete,
        SolveObjectsComplete
    }

    public enum DSProcessingStateSubType
    {
        DSProcessingStateSolveCommandUpToDate,
        DSProcessingStateSolveMELMEDEXSolve,
        DSProcessingStateSolveRelinkingGeometry,
        DSProcessingStateSolveUnknown
    }
}
