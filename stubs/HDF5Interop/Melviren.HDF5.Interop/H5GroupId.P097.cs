// Plain stand-in of the host's HDF5 interop (see README): no HDF5 library is in this build, so files are
// recognised by their signature and opening one fails with NotSupportedException.
namespace Melviren.HDF5.Interop
{
    public partial class H5GroupId : H5Id
    {
        public H5GroupId() : base(-1)
        {
        }
    }
}
