using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// Base of every wrapper around a native ROM object handle, with the helpers that call the
    /// native entry points on that handle and turn a returned native exception into a
    /// RomInteropException.
    /// </summary>
    public abstract class RomObject
    {
        private static readonly WeakRomObjectCache Cache = new();

        protected delegate nint CreateCall(out nint ptr);
        protected delegate nint RetCall<TRet>(nint ptr, out TRet ret);
        protected delegate nint RetCall<TArg, TRet>(nint ptr, TArg arg, out TRet ret);

        protected RomObject(nint ptr)
        {
            Ptr = ptr;
        }

        /// <summary>
        /// The native handle.
        /// </summary>
        internal nint Ptr { get; private set; }

        /// <summary>
        /// Gets the wrapper of a native handle: the cached one while it lives, else a new one made
        /// through T's private constructor. A zero handle gives null.
        /// </summary>
        protected static T GetObjectWrapper<T>(nint ptr) where T : RomObject
        {
            if (ptr == IntPtr.Zero)
                return null;
            var obj = Cache.Pull<T>(ptr);
            if (obj == null)
            {
                obj = (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { ptr }, null);
                Cache.Push(obj);
            }
            return obj;
        }

        /// <summary>
        /// Creates a native object from the managed side, which its wrapper then owns.
        /// </summary>
        protected static nint Create(CreateCall create)
        {
            ThrowIfException(create(out var ptr));
            return ptr;
        }

        /// <summary>
        /// Deletes the native object that this wrapper owns.
        /// </summary>
        protected void Release()
        {
            if (Ptr == IntPtr.Zero)
                return;
            Cache.Remove(Ptr);
            var ptr = Ptr;
            Ptr = IntPtr.Zero;
            ThrowIfException(Wrapper.RomObjectDelete(ptr));
        }

        protected void DoCall(Func<nint, nint> call)
        {
            ThrowIfException(call(Ptr));
        }

        protected void DoCall<T>(Func<nint, T, nint> call, T arg)
        {
            ThrowIfException(call(Ptr, arg));
        }

        protected void DoCall<T1, T2>(Func<nint, T1, T2, nint> call, T1 arg1, T2 arg2)
        {
            ThrowIfException(call(Ptr, arg1, arg2));
        }

        protected TRet DoCallRet<TRet>(RetCall<TRet> call)
        {
            ThrowIfException(call(Ptr, out var ret));
            return ret;
        }

        protected TRet DoCallRet<TArg, TRet>(RetCall<TArg, TRet> call, TArg arg)
        {
            ThrowIfException(call(Ptr, arg, out var ret));
            return ret;
        }

        /// <summary>
        /// Calls an entry point that returns its value directly and reports no native exception.
        /// </summary>
        protected T DoNoThrowCall<T>(Func<nint, T> call)
        {
            return call(Ptr);
        }

        protected static string RetToString(nint str)
        {
            return Marshal.PtrToStringAnsi(str);
        }

        /// <summary>
        /// Reads the description of a native exception, frees it and throws it as a RomInteropException.
        /// </summary>
        protected static void ThrowIfException(nint exception)
        {
            if (exception == IntPtr.Zero)
                return;
            Wrapper.RomExceptionGetDescription(exception, out var description);
            var message = Marshal.PtrToStringAnsi(description);
            Wrapper.RomExceptionDelete(exception);
            throw new RomInteropException(message);
        }
    }
}
