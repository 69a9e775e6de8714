/*
 * Wraps a native binout reader pointer for managed callers: SetId and Close pass the stored
 * pointer to NativeMethods, and disposal hands it to NativeMethods.BinoutDestroy and then
 * NativeMethods.Delete. This object owns the pointer, and Dispose(true) clears the field before
 * freeing, so a repeated Dispose does nothing.
 */
using System;
using System.Runtime.InteropServices;
using Melmedex.ACTLSDYNA.Interfaces;

namespace ACTLSDynaReader
{
    public partial class BinoutReaderWrapper : Melmedex.ACTLSDYNA.Interfaces.IBinoutReader, IDisposable
    {
        unsafe lspost.reader.BinoutReader* _reader;


        //ACT EXPOSED FUNCTIONS 
        [return:MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool SetId(uint id, [MarshalAs(UnmanagedType.U1)] bool master)
        {
            return NativeMethods.BinoutSetId(_reader, id, master);
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool SetId(uint id)
        {
            return NativeMethods.BinoutSetId(_reader, id);
        }

        public virtual unsafe void Close()
        {
            NativeMethods.BinoutClose(_reader);
        }

        unsafe  private void DestroyReader()
        {
            lspost.reader.BinoutReader* s = _reader;
            if (s != null)
            {
                NativeMethods.BinoutDestroy(s);
                NativeMethods.Delete((void*)s);
            }
        }


        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool s)
        {
            if (s)
            {

                lspost.reader.BinoutReader* t = _reader;
                if (t != null)
                {
                    // The field is cleared before the native calls, so a second Dispose finds null
                    // and frees nothing twice.
                    _reader = null;
                    NativeMethods.BinoutDestroy(t);
                    NativeMethods.Delete((void*)t);
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
