/*
 * Names the kinds of node a tree can hold, as integer constants numbered from zero in declaration
 * order.
 */
namespace Melmedex.MultiphysicsCoupling.GUI.Models
{
    /// <summary>
    /// Internal, so only code in the same assembly can use it; Participants is the zero default.
    /// </summary>
    internal enum SCTreeNodeType
    {
        Participants,
        Participant,
        Regions,
        Region,
        Variable,
        Setup,
        Solution,
        AnalysisInformation,
        DataTransfers,
        DataTransfer,
        SolutionControls,
        LogFile,
        SystemCoupling,
        RegionInformation,
        VariableInformation,
        ExecutionControl,
        SequenceControls,
        DebugOutputControls,
        ChartMonitors,
        ChartMonitor,
        ExpertSettings,
        IntermediateResultFilesOutputControls,
        SolutionInformation,
        ChartVariable
    }
}
