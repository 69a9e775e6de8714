// Plain stand-in of the host's HDF5 interop (see README): files are opened and read through the native "hdf5.dll"
// stand-in (over the system's HDF5 library); without that library opening one fails with NotSupportedException.
namespace Melviren.HDF5.Interop
{
    public partial class H5GroupId : H5Id
    {
        public H5GroupId() : base(-1)
        {
        }

        public H5GroupId(int id) : base(id)
        {
        }
    }
}
