// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.Core.Commands.Journal
{
    /// <summary>What one journal line does: the command or method it calls, its arguments and the variable it assigns.</summary>
    public partial class JournalLineDetail
    {
        public string CommandName { get; set; }
        public string MethodName { get; set; }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        public string ReturnVariableName { get; set; }
        public Dictionary<string, string> Arguments { get; } = new Dictionary<string, string>();
    }
}
