// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    public partial class CommandFailedException
    {
        /// <summary>The failures the command stopped at: here its one inner exception.</summary>
        public IList<Exception> InnerExceptions
        {
            get { return InnerException == null ? new Exception[0] : new[] { InnerException }; }
        }
    }
}
