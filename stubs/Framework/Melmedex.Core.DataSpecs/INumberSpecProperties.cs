// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The bounds of a number spec, whatever its number type.</summary>
    public interface INumberSpecProperties : IDataSpecProperties
    {
        object Min { get; }
        object Max { get; }
    }
}
