// Plain stand-in of the host's HDF5 interop (see README): the calls it hands on to the native "hdf5.dll"
// (stubs/HDF5Interop/native/hdf5.c, over the system's HDF5 library), with the 32-bit handles 097 holds.
using System;
using System.Runtime.InteropServices;

namespace Melviren.HDF5.Interop
{
    internal static class Native
    {
        private const string Library = "hdf5.dll";

        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        private static extern int H5stand_in_available();
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Fopen(string name, uint flags, int fapl);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Fclose(int id);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Gopen2(int loc, string name, int gapl);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Gclose(int id);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Dopen2(int loc, string name, int dapl);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Dclose(int id);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Dget_type(int id);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern long H5Sget_simple_extent_npoints(int id);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Aopen(int obj, string name, int aapl);
        [DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
        internal static extern int H5Aclose(int id);

        /// <summary>Throws as the stand-in did before when no HDF5 library is on this machine.</summary>
        internal static void Require(string what)
        {
            bool available;
            try
            {
                available = H5stand_in_available() != 0;
            }
            catch (DllNotFoundException)
            {
                available = false;
            }
            if (!available)
                throw new NotSupportedException("No HDF5 library on this machine: cannot open " + what);
        }

        /// <summary>The handle, or an HDF5Exception naming the call that failed.</summary>
        internal static int Check(int id, string call)
        {
            if (id < 0)
                throw new HDF5Exception(call + " failed in HDF5.");
            return id;
        }
    }
}
