// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class RealSpec<T> : DataSpec
    {
        public RealSpec() : base(typeof(T)) { }
        /// <summary>The bounds, of the spec's type (null: none); typed dynamic so callers compare them with values.</summary>
        public dynamic Min { get; set; }
        public dynamic Max { get; set; }
    }
}
