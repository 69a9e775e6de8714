// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The properties of a member's data spec.</summary>
    public interface IDataSpecProperties
    {
        /// <summary>Where the member shows (part 017 reads it).</summary>
        ExposureLevel Exposure { get; }
    }
}
