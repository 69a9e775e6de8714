/*
 * Describes a native dual COM interface for one property of a simulation entity. It covers
 * identity, caption, display and validity state, an indexed option list and units. It also offers
 * actions such as activation, validation and button handling. Values cross the boundary as
 * VARIANTs or BSTRs, and the declaration order defines the vtable slots that follow the IDispatch
 * methods.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Interop
{
    [Guid("1fcc0595-678d-4ee4-983a-47b57ea47eb2")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAAPSimEntityProperty
    {
        int Id { get; }

        string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Control { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string UniqueName { [return: MarshalAs(UnmanagedType.BStr)] get; }

        bool Visible { [return: MarshalAs(UnmanagedType.I1)] get; }

        bool ReadOnly { [return: MarshalAs(UnmanagedType.I1)] get; }

        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a COM VARIANT. Value and
        /// UserInternalValue therefore take any VARIANT-compatible value, such as a number, a
        /// string or null.
        /// </summary>
        object Value { [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        object UserInternalValue { [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        string DisplayString { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        bool IsValid { [return: MarshalAs(UnmanagedType.I1)] get; }

        bool Displayed { [return: MarshalAs(UnmanagedType.I1)] get; }

        int NumOptions { get; }

        string UnitString { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string ParentCaption { [return: MarshalAs(UnmanagedType.BStr)] get; }

        bool NeedUpdate { [return: MarshalAs(UnmanagedType.I1)] get; }

        bool IsParameter { [return: MarshalAs(UnmanagedType.I1)] get; }

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOption([In] int index);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOptionString([In] int index);

        void Activate();

        void Validate();

        /// <summary>
        /// Unlike the I1 members, this bool return has no MarshalAs, so it is marshaled as a
        /// four-byte Win32 BOOL. The same default applies to the activate parameter of
        /// OnActivateProperty.
        /// </summary>
        bool OnButtonClick([In, MarshalAs(UnmanagedType.BStr)] string btnName);

        int OnActivateProperty([In] bool activate, [In] int x, [In] int y, [In] int width, [In] int height);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAttributeValueAsString([In, MarshalAs(UnmanagedType.BStr)] string attrName);

        bool HasParameterAssociated { [return: MarshalAs(UnmanagedType.I1)] get; [param: In, MarshalAs(UnmanagedType.I1)] set; }

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCleanUniqueName();

        string QuantityName { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsChildOfControlType([In, MarshalAs(UnmanagedType.BStr)] string control);
    }
}
