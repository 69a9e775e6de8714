/*
 * Wraps the native H5close call: a negative status throws an HDF5Exception, and any other status
 * is returned.
 */
using System.Runtime.InteropServices;

using Melviren.HDF5.Interop;

namespace MechanicalTools
{
    public static class H5Ext
    {
        [DllImport("hdf5.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto, EntryPoint = "H5close")]
        public static extern int H5close();

        public static int Close()
        {
            int ierr = H5Ext.H5close();
            if (ierr < 0)
                throw new HDF5Exception("H5close failed in  HDF5.");
            return ierr;
        }

        
    }
}
