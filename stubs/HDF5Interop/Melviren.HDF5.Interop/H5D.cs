// Plain stand-in of the host's HDF5 interop (see README): no HDF5 library is in this build, so files are
// recognised by their signature and opening one fails with NotSupportedException.
using System;

namespace Melviren.HDF5.Interop
{
    public static partial class H5D
    {
        public static H5DatasetId Open(H5GroupId groupId, string name)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }

        public static void Close(H5DatasetId dataSetId)
        {
        }

        public static H5DataTypeId GetDataType(H5DatasetId dataSetId)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }
    }

    public static partial class H5S
    {
        public static int GetSimpleExtentNPoints(H5DataSpaceId spaceId)
        {
            throw new NotSupportedException("No HDF5 library in this build.");
        }
    }

    public static partial class H5T
    {
        public enum CSET
        {
            ASCII,
            UTF8
        }
    }
}
