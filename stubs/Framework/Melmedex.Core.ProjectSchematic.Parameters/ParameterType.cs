// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProjectSchematic.Parameters
{
    /// <summary>The kind of a parameter: an input, an output, or none named.</summary>
    public enum ParameterType
    {
        NoType,
        Input,
        Output,
        eSimulationParameterFloat
    }
}
