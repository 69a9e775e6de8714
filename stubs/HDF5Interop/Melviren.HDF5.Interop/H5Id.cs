// Plain stand-in of the host's HDF5 interop (see README): files are opened and read through the native "hdf5.dll"
// stand-in (over the system's HDF5 library); without that library opening one fails with NotSupportedException.
namespace Melviren.HDF5.Interop
{
    /// <summary>A native HDF5 handle.</summary>
    public class H5Id
    {
        public H5Id(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }

    public class H5DatasetId : H5Id
    {
        public H5DatasetId(int id) : base(id)
        {
        }
    }

    public class H5DataTypeId : H5Id
    {
        public H5DataTypeId(int id) : base(id)
        {
        }
    }

    public class H5DataSpaceId : H5Id
    {
        public H5DataSpaceId(int id) : base(id)
        {
        }
    }

    public class HDF5Exception : System.Exception
    {
        public HDF5Exception(string message) : base(message)
        {
        }
    }
}
