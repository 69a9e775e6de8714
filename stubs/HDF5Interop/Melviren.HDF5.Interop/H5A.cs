// Plain stand-in of the host's HDF5 interop (see README): files are opened and read through the native "hdf5.dll"
// stand-in (over the system's HDF5 library); without that library opening one fails with NotSupportedException.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5A
    {
        public static bool Exists(H5GroupId groupId, string name)
        {
            throw new NotSupportedException("The HDF5 interop stand-in does not hand this call on.");
        }

        public static H5AttributeId Open(H5GroupId groupId, string name)
        {
            return new H5AttributeId(Native.Check(Native.H5Aopen(groupId.Id, name, 0), "H5Aopen"));
        }

        public static void Close(H5AttributeId attributeId)
        {
            Native.H5Aclose(attributeId.Id);
        }

        public static partial class UTF8
        {
            public static void Read(H5AttributeId attributeId, ref string[] values)
            {
                throw new NotSupportedException("The HDF5 interop stand-in does not hand this call on.");
            }
        }
    }
}
