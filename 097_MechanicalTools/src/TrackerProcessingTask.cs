/*
 * Internal task kinds for tracker processing; None is 0 and the default, and Unknown comes last.
 */
namespace MechanicalTools
{
    enum TrackerProcessingTask
    {
        None,
        Update,
        ReLinkingGeometry,
        Solve,
        Unknown
    }
}
