using System;
using System.ComponentModel;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>
    /// Thrown when an external CUE application could not be started.
    /// </summary>
    public class CUEAppRunFailedException : Exception
    {
        /// <summary>
        /// The inner exception is always the Win32Exception from the failed process start.
        /// </summary>
        public CUEAppRunFailedException(string msg, Win32Exception inner) : base(msg, inner)
        {
        }
    }
}
