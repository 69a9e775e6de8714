// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public enum SpecUsage
    {
        Input,
        Output,
        OutputSpec,
        Internal,
        Local,
        Advanced,
        ConsumedOrProduced,
        Restricted,
        Link,
        InitialValue,
        Serializable,
        Hidden,
        ReadOnly,
        Extrinsic,
        Settable,
        Read,
        Parameter,
        Specification,
        ReadWrite,
        OUTPUT_ONLY,
        Default,
        AffectsCalculatedOutput,
        Configurational,
        ContainerInternal,
        Display,
        OutputParameter,
        Optional,
        ExposedCreating
    }
}
