// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class IntegerSpec<T> : DataSpec
    {
        public IntegerSpec() : base(typeof(T)) { }
        public object Min { get; set; }
        public object Max { get; set; }
    }
}
