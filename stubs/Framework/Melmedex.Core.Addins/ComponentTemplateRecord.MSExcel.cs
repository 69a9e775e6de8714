// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public string DisplayName { get; private set; }
        public Type ResetCommand { get; private set; }

        public ComponentTemplateRecord SetDisplayName(string value) { DisplayName = value; return this; }
        public ComponentTemplateRecord SetResetCommand(Type value) { ResetCommand = value; return this; }
        /// <summary>One input set: each of the types once (the host connects a new system's cells by them).</summary>
        public ComponentTemplateRecord SetRequiredInputTypes(params string[] value) { return SetRequiredInputTypes(new[] { value }); }
    }
}
