// Plain stand-in of the host's HDF5 interop (see README): files are opened and read through the native "hdf5.dll"
// stand-in (over the system's HDF5 library); without that library opening one fails with NotSupportedException.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5G
    {
        public static H5GroupId Open(H5Id id, string path)
        {
            return new H5GroupId(Native.Check(Native.H5Gopen2(id.Id, path, 0), "H5Gopen2"));
        }
    }
}
