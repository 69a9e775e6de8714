// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class RealSpec<T> : DataSpec where T : struct
    {
        public RealSpec() : base(typeof(T)) { }
        public T? Min { get; set; }
        public T? Max { get; set; }
    }
}
