/*
 * HDF5 dataspace helpers: ALL (0) selects a whole dataspace, UNLIMITED (-1) marks a dimension with
 * no maximum, and GetSimpleExtentDims reads the current size of each dimension.
 */
using System;
using System.Runtime.InteropServices;

using Melviren.HDF5.Interop;

namespace MechanicalTools
{
    public static class H5SExt
    {
        public const int ALL = 0;
        public const int UNLIMITED = -1;

        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "H5Sget_simple_extent_dims")]
        public static extern int H5Sget_simple_extent_dims(int dataSpaceId, [MarshalAs(UnmanagedType.LPArray)] UInt64[] dims, [MarshalAs(UnmanagedType.LPArray)] UInt64[] maxDims);

        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "H5close")]
        public static extern int H5close();

        /// <summary>
        /// Fixed 32-slot arrays receive the dimensions, and the native return value is the rank,
        /// with ranks above 32 rejected. The returned array always has 32 entries, and only the
        /// first rank of them are meaningful. For a 100 by 3 dataset it returns [100, 3, 0, ...].
        /// The rank and the maximum dimensions are not returned.
        /// </summary>
        public static UInt64[] GetSimpleExtentDims(H5DataSpaceId spaceId)
        {
            UInt64[] dims = new UInt64[32];
            UInt64[] maxDims = new UInt64[32];
            int ierr = H5SExt.H5Sget_simple_extent_dims(spaceId.Id, dims, maxDims);
            if (ierr < 0 || ierr > 32)
                throw new HDF5Exception("H5Sget_simple_extent_dims failed in HDF5.");

            return dims;
        }
    }
}
