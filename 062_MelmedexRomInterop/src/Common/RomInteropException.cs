using System;

namespace Melmedex.Rom.Interop.Common
{
    /// <summary>
    /// A failure reported by the native ROM library, carrying its description.
    /// </summary>
    public class RomInteropException : Exception
    {
        public RomInteropException(string message) : base(message)
        {
        }
    }
}
