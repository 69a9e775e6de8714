// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a text value.</summary>
    public partial class StringSpec : DataSpec
    {
        public StringSpec() : base(string.Empty) { }
        public bool IsParameterizable { get; set; }
    }
}
