// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        public string DisplayName { get; private set; }
        public Type AboutToResetCommand { get; private set; }
        public Type ResetCommand { get; private set; }
        public bool CreateAllProvidesConnectionsToNewSystem { get; private set; }
        public Type EnvironmentForRsmDpUpdateQuery { get; private set; }

        public ComponentTemplateRecord SetDisplayName(string value) { DisplayName = value; return this; }
        public ComponentTemplateRecord SetAboutToResetCommand(Type value) { AboutToResetCommand = value; return this; }
        public ComponentTemplateRecord SetResetCommand(Type value) { ResetCommand = value; return this; }
        public ComponentTemplateRecord SetCreateAllProvidesConnectionsToNewSystem(bool value) { CreateAllProvidesConnectionsToNewSystem = value; return this; }
        public ComponentTemplateRecord SetGetEnvironmentForRsmDpUpdateQueryName(Type value) { EnvironmentForRsmDpUpdateQuery = value; return this; }
    }
}
