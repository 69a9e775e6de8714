/*
 * Describes a native dual COM interface for a result object. It exposes read-only identity,
 * naming, unit and flag values, three settable fields (Caption, TimeHistory, IsContactResult),
 * lookup of its properties, and show and hide callbacks. As a dual interface it can also be
 * reached through IDispatch, but the declaration order here still fixes its vtable slots.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Interop
{
    [Guid("787eaf69-4e70-4556-aea4-58223e3c854c")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAAPResult
    {
        int Id { get; }

        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        string Icon { [return: MarshalAs(UnmanagedType.BStr)] get; }

        bool HasImaginary { [return: MarshalAs(UnmanagedType.I1)] get; }

        bool WithDisp { [return: MarshalAs(UnmanagedType.I1)] get; }

        bool TimeHistory { [return: MarshalAs(UnmanagedType.I1)] get; [param: In, MarshalAs(UnmanagedType.I1)] set; }

        string Unit { [return: MarshalAs(UnmanagedType.BStr)] get; }

        int UnitType { get; }

        /// <summary>
        /// These property objects, like those from PropertyById and PropertyByUniqueName, come back
        /// as bare IUnknown references. Callers have to cast them to the interface they expect.
        /// </summary>
        object FirstDProperties { [return: MarshalAs(UnmanagedType.IUnknown)] get; }

        object NextDProperties { [return: MarshalAs(UnmanagedType.IUnknown)] get; }

        bool IsContactResult { [return: MarshalAs(UnmanagedType.I1)] get; [param: In, MarshalAs(UnmanagedType.I1)] set; }

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object PropertyById([In] int tid);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object PropertyByUniqueName([In, MarshalAs(UnmanagedType.BStr)] string name);

        void OnShow();

        void OnHide();
    }
}
