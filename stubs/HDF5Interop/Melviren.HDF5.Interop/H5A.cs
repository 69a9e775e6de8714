// Plain stand-in of the host's HDF5 interop (see README): no HDF5 library is in this build, so files are
// recognised by their signature and opening one fails with NotSupportedException.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5A
    {
        public static bool Exists(H5GroupId groupId, string name)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }

        public static H5AttributeId Open(H5GroupId groupId, string name)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }

        public static void Close(H5AttributeId attributeId)
        {
        }

        public static partial class UTF8
        {
            public static void Read(H5AttributeId attributeId, ref string[] values)
            {
                throw new NotSupportedException("No HDF5 library in this build.");
            }
        }
    }
}
