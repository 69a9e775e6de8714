/*
 * Declares the managed view of a native COM interface that extension code uses to talk to its
 * host. The host logs messages, errors and warnings, reports progress, creates and checks
 * extensions from definitions, and saves or loads state as strings or byte buffers. It also
 * reports file names, licence features and simulation data types. Because the interface is
 * IUnknown-based, calls go only through its vtable, so the order of these declarations must match
 * the native layout slot for slot.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Interop
{
    [Guid("9863dd0a-6ac7-4a3a-a11c-cede63136e1e")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAAPManager
    {
        /// <summary>
        /// No method sets PreserveSig, so a failing HRESULT from the native side is thrown as an
        /// exception instead of being returned. Each string parameter is passed as a COM BSTR.
        /// </summary>
        void WriteMessage([In, MarshalAs(UnmanagedType.BStr)] string msg);

        void WriteError([In, MarshalAs(UnmanagedType.BStr)] string msg);

        void WriteWarning([In, MarshalAs(UnmanagedType.BStr)] string msg);

        [return: MarshalAs(UnmanagedType.Interface)]
        IExtensionInternal CreateExtension([In, MarshalAs(UnmanagedType.BStr)] string context, [In, MarshalAs(UnmanagedType.Interface)] IExtensionDefinition pDef);

        /// <summary>
        /// The I1 return marshals a one-byte boolean, so the native method must return a single
        /// byte and not a four-byte BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SendProgressInfo([In, MarshalAs(UnmanagedType.BStr)] string message, [In] int pct);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SendProgressInfoW([In, MarshalAs(UnmanagedType.BStr)] string message, [In] int pct);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SendProgressInfoE([In, MarshalAs(UnmanagedType.BStr)] string message, [In] int pct);

        [return: MarshalAs(UnmanagedType.Interface)]
        IGZipHelper GZipHelper();

        [return: MarshalAs(UnmanagedType.BStr)]
        string SaveToString();

        void LoadFromString([In, MarshalAs(UnmanagedType.BStr)] string buffer);

        /// <summary>
        /// SizeParamIndex = 1 ties the array's element count to size, because the index counts from
        /// zero and context is parameter 0.
        /// </summary>
        void LoadFromBuffer([In, MarshalAs(UnmanagedType.BStr)] string context, [In] int size, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] byte[] buffer);

        int SaveAndGetSize([In, MarshalAs(UnmanagedType.BStr)] string context);

        /// <summary>
        /// The buffer is a raw pointer and no length travels with it, so the marshaler copies
        /// nothing and checks no bounds on it.
        /// </summary>
        void GetSavedArray([In] IntPtr buffer);

        void DatabaseSaved([In, MarshalAs(UnmanagedType.BStr)] string filename);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetACTFileName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetWBVersion();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTempFileName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckLicFeature([In] int licId);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckDefinition([In, MarshalAs(UnmanagedType.Interface)] IExtensionDefinition pDef);

        void CheckExtensionName([In, MarshalAs(UnmanagedType.BStr)] string name);

        [return: MarshalAs(UnmanagedType.I1)]
        bool InstallBinaryExtension([In, MarshalAs(UnmanagedType.BStr)] string installDirectory, [In, MarshalAs(UnmanagedType.BStr)] string filename);

        int GetSimDataTypeCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSimDataType([In] int index);

        void CheckXMLSyntax([In, MarshalAs(UnmanagedType.BStr)] string filename);

        void ReadXmlDataModel([In, MarshalAs(UnmanagedType.Interface)] IExtensionDefinition pDef, [In, MarshalAs(UnmanagedType.I1)] bool modifyDefinition);

        [return: MarshalAs(UnmanagedType.BStr)]
        string ReadXmlContent([In, MarshalAs(UnmanagedType.BStr)] string filename);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsExtensionValidForContext([In, MarshalAs(UnmanagedType.BStr)] string context, [In, MarshalAs(UnmanagedType.Interface)] IExtensionDefinition pDef);
    }
}
