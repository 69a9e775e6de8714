// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Commands
{
    /// <summary>Named arguments of a command invoked by name.</summary>
    public partial class ArgumentDictionary : Dictionary<string, object>
    {
        public ArgumentDictionary() : base(StringComparer.Ordinal) { }
    }
}
