// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Commands
{
    public partial class CommandFailedException
    {
        public CommandFailedException(IList<Exception> exceptions)
            : this(string.Join(Environment.NewLine, exceptions.Select(e => e.Message)), exceptions.FirstOrDefault())
        {
        }
    }
}
