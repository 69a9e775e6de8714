// Plain stand-in of the host's HDF5 interop (see README): no HDF5 library is in this build, so files are
// recognised by their signature and opening one fails with NotSupportedException.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5TB
    {
        public static void GetTableInfo(H5GroupId groupId, string tableName, out long fields, out long records)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }

        public static partial class UTF8
        {
            public static void ReadTable(H5GroupId groupId, string tableName, ref string[] data)
            {
                throw new NotSupportedException("No HDF5 library in this build.");
            }
        }
    }
}
