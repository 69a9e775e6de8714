using System.Runtime.InteropServices;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Wrapper for public methods.
    /// </summary>
    static class SafeNativeMethods
    {
        /// <summary>
        /// Function lexicographical comparison.
        /// </summary>
        /// <param name="psz1">The first string.</param>
        /// <param name="psz2">The second string.</param>
        /// <returns>0, -1 or +1 following ordering.</returns>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        public static extern int StrCmpLogicalW(string psz1, string psz2);
    }
}
