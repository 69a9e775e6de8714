// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    public partial class ArgumentDictionary
    {
        public ArgumentDictionary(IDictionary<string, object> arguments) : base(arguments, StringComparer.Ordinal) { }
    }
}
