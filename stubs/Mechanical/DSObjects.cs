// Stand-in of the structural editor's DS object interop (see README): plain types with only the members 096/097 call,
// over the in-memory model that the example host builds.

namespace Melmedex.Common.Interop.DSObjects
{
    public partial interface IDSAttached
    {
        dynamic GetReferences(object a0, object a1);
        dynamic getAttachmentType<T1>(object a0, ref T1 a1);
    }

    public partial interface IDSResultChart
    {
        dynamic setHasResults(object a0);
    }

    public partial interface IDSPrototype
    {
        dynamic getBeamSolverCrossSectionType<T0>(ref T0 a0);
        dynamic getReferenceFrame<T0>(ref T0 a0);
    }

    public partial interface IDSRemotePoint
    {
        dynamic getMeshNodeReferenceID<T0>(ref T0 a0);
        dynamic isUsedForDirectScoping<T0>(ref T0 a0);
    }

    public partial interface IDSBCInformation
    {
        dynamic getMelvirenBC<T0>(out T0 a0);
    }

    public partial interface IDSUnited
    {
        dynamic setSystem(object a0);
    }

    public partial interface IDSExternalEnhancedModel
    {
        dynamic getOutputFiles<T0>(ref T0 a0);
    }
}
