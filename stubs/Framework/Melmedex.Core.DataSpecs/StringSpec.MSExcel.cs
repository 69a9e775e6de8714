// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class StringSpec
    {
        /// <summary>Whether the value may be exposed as a parameter.</summary>
        public bool IsParameterizable { get; set; }
    }
}
