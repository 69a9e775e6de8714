// Stand-in of the structural editor's core-object interop (see README): native events as plain in-memory lists
// of handlers, and the string and number collections.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Melmedex.Common.Interop.MelvirenCoreObjects
{
    public partial interface IMelvirenDelegate
    {
    }

    public partial interface INoMarshalMelvirenDelegate : IMelvirenDelegate
    {
        void AddCFncPtr(IntPtr function);
        void RemoveCFncPtr(IntPtr function);
    }

    public delegate void MelvirenDelegateFunc(object sender, object args);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int MelvirenNativeFunc([MarshalAs(UnmanagedType.IUnknown)] object sender, [MarshalAs(UnmanagedType.IUnknown)] object args);

    /// <summary>A native event: handlers come as managed delegates or as function pointers; Fire calls them in order.</summary>
    public class MelvirenDelegate : INoMarshalMelvirenDelegate
    {
        private readonly List<MelvirenDelegateFunc> _handlers = new List<MelvirenDelegateFunc>();
        private readonly List<IntPtr> _pointers = new List<IntPtr>();

        public void Add(MelvirenDelegateFunc function)
        {
            _handlers.Add(function);
        }

        public void Remove(MelvirenDelegateFunc function)
        {
            _handlers.Remove(function);
        }

        public void AddCFncPtr(IntPtr function)
        {
            _pointers.Add(function);
        }

        public void RemoveCFncPtr(IntPtr function)
        {
            _pointers.Remove(function);
        }

        public void Fire(object sender, object args)
        {
            foreach (MelvirenDelegateFunc handler in _handlers.ToArray())
                handler(sender, args);
            foreach (IntPtr pointer in _pointers.ToArray())
                Marshal.GetDelegateForFunctionPointer<MelvirenNativeFunc>(pointer)(sender, args);
        }
    }

    public partial interface IMelvirenBSTRColl
    {
        uint Count { get; }
        string this[uint index] { get; }
    }

    /// <summary>A string collection, indexed from 1.</summary>
    public class MelvirenBSTRColl : IMelvirenBSTRColl
    {
        private readonly List<string> _items;

        public MelvirenBSTRColl(IEnumerable<string> items)
        {
            _items = new List<string>(items);
        }

        public uint Count { get { return (uint)_items.Count; } }

        public string this[uint index] { get { return _items[(int)index - 1]; } }
    }

    public partial interface IMelvirenDoubleColl
    {
        uint Count { get; }
        double this[uint index] { get; }
    }
}
