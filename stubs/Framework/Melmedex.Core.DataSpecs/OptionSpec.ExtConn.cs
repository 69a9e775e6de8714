// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>An option member of a run-time entity type (its value is a one-element array).</summary>
    public partial class OptionSpec : DataSpec
    {
        public OptionSpec() : base(typeof(string[])) { }
    }
}
