// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a colour (red, green, blue) a cell edits.</summary>
    public partial class RgbColorSpec : DataSpec
    {
        public RgbColorSpec() : base(typeof(Melmedex.Utilities.Color)) { }
    }
}
