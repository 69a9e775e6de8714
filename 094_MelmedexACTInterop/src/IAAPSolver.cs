/*
 * Describes a native dual COM interface for a solver. It exposes read-only identity, extension,
 * analysis-type and physics-type values, and lookup of its properties. It also has callbacks to
 * solve, write an input file, check the analysis, show or hide, and check results. Every string
 * crosses as a BSTR, and every boolean, returned or passed, is marshaled as a one-byte I1 value.
 */
using System;
using System.Runtime.InteropServices;

namespace Melmedex.ACT.Interop
{
    [Guid("5d0cc131-ecaf-4840-94eb-2a08943fffe2")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAAPSolver
    {
        int Id { get; }

        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Icon { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string ExtensionName { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string AnalysisType { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string PhysicsType { [return: MarshalAs(UnmanagedType.BStr)] get; }

        object FirstDProperties { [return: MarshalAs(UnmanagedType.IUnknown)] get; }

        object NextDProperties { [return: MarshalAs(UnmanagedType.IUnknown)] get; }

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object PropertyById([In]int tid);

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object PropertyByUniqueName([In, MarshalAs(UnmanagedType.BStr)] string name);

        [return: MarshalAs(UnmanagedType.I1)]
        bool OnSolve();

        [return: MarshalAs(UnmanagedType.I1)]
        bool OnWriteInputFile([In, MarshalAs(UnmanagedType.BStr)] string filename);

        /// <summary>
        /// firstCheck goes across as a one-byte boolean, while the result comes back as a plain int
        /// and not a boolean.
        /// </summary>
        int IsAnalysisValid([In, MarshalAs(UnmanagedType.I1)] bool firstCheck);

        void OnShow();

        void OnHide();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFiles();

        [return: MarshalAs(UnmanagedType.I1)]
        bool OnCheckResults();

        string ResultsFileName { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
