// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class RealSpec<T> : DataSpec
    {
        public RealSpec() : base(typeof(T)) { }
        public object Min { get; set; }
        public object Max { get; set; }
    }
}
