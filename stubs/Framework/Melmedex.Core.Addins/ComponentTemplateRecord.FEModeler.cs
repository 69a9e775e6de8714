// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public Type AboutToResetCommand { get; private set; }
        public Type EnvironmentForRsmDpUpdateQuery { get; private set; }

        public ComponentTemplateRecord SetAboutToResetCommand(Type value) { AboutToResetCommand = value; return this; }
        public ComponentTemplateRecord SetGetEnvironmentForRsmDpUpdateQueryName(Type value) { EnvironmentForRsmDpUpdateQuery = value; return this; }
    }
}
