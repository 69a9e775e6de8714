// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of a colour value (red, green, blue), edited with a colour picker.</summary>
    public partial class RgbColorSpec : DataSpec
    {
        public RgbColorSpec() : base(typeof(Melmedex.Utilities.Color)) { }
    }
}
