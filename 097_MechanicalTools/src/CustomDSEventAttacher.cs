/*
 * Registers managed callbacks with a native delegate object as C function pointers and unregisters
 * them again. Each callback is wrapped in a Cdecl delegate that returns 0. Both the pointer and
 * the wrapper are kept per callback, so attaching the same callback twice is ignored, and
 * detaching needs that callback or an equal delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.Common.Interop.MelvirenCoreObjects;
using Melmedex.ACT.Mechanical;

namespace MechanicalTools
{
    internal class CustomDSEventAttacher
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int MelvirenDelegateFuncWithReturn([MarshalAs(UnmanagedType.IUnknown)] object sender, [MarshalAs(UnmanagedType.IUnknown)] object args);

        private INoMarshalMelvirenDelegate _delegate;

        private readonly Dictionary<MelvirenDelegateFunc, IntPtr> _ptrs = new Dictionary<MelvirenDelegateFunc, IntPtr>();
        /// <summary>
        /// Holding the wrapper delegates keeps them from being garbage-collected while native code
        /// still holds their pointers.
        /// </summary>
        private readonly Dictionary<MelvirenDelegateFunc, MelvirenDelegateFuncWithReturn> _functions = new Dictionary<MelvirenDelegateFunc, MelvirenDelegateFuncWithReturn>();

        public CustomDSEventAttacher(IMelvirenDelegate melvirenDelegate)
        {
            _delegate = (INoMarshalMelvirenDelegate)melvirenDelegate;
        }

        public void Attach(MelvirenDelegateFunc function)
        {
            MelvirenDelegateFuncWithReturn dfn = null;
            var name = function.Method.Name;
            if (!_ptrs.ContainsKey(function))
            {
                if (dfn == null) dfn = (sender, args) => { function(sender, args); return 0; };
                var ptr = Marshal.GetFunctionPointerForDelegate(dfn);
                _delegate.AddCFncPtr(ptr);
                _ptrs.Add(function, ptr);
                _functions.Add(function, dfn);
            }
        }

        public void Dettach(MelvirenDelegateFunc function)
        {
            if (function != null && _ptrs.ContainsKey(function))
            {
                _delegate.RemoveCFncPtr(_ptrs[function]);
                _ptrs.Remove(function);
                _functions.Remove(function);
            }
        }

        public void DettachAll()
        {
            // The keys are copied first because Dettach removes entries from the dictionaries
            // being enumerated.
            foreach (var key in _functions.Keys.ToList())
            {
                Dettach(key);
            }
        }

        /// <summary>
        /// After Dispose the native delegate reference is null, so a later Attach throws.
        /// </summary>
        public void Dispose()
        {
            DettachAll();
            _delegate = null;
        }
    }
}
