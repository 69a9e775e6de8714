using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Utilities
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the exception and of each inner exception, outermost first.
        /// </summary>
        public static IEnumerable<string> GetAllMessages(this Exception exception)
        {
            for (Exception e = exception; e != null; e = e.InnerException)
                yield return e.Message;
        }
    }
}
