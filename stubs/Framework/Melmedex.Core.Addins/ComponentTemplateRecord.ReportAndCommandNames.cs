// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Addins
{
    /// <summary>The names under which the template's commands and queries are registered (as the session journals them).</summary>
    public partial class ComponentTemplateRecord
    {
        public Type CanDuplicateQuery { get; private set; }

        /// <summary>The commands that write the component's part of the project report, and of a design point's.</summary>
        public Type ReportContentCreationCommand { get; private set; }
        public Type DesignPointReportContentCreationCommand { get; private set; }

        public ComponentTemplateRecord SetReportContentCreationCommand(Type value) { ReportContentCreationCommand = value; return this; }

        public ComponentTemplateRecord SetDesignPointReportContentCreationCommand(Type value) { DesignPointReportContentCreationCommand = value; return this; }

        public ComponentTemplateRecord SetCanDuplicateQuery(Type value) { CanDuplicateQuery = value; return this; }

        private static string NameOf(Type command)
        {
            if (command == null) return null;
            CommandAttribute attribute = (CommandAttribute)Attribute.GetCustomAttribute(command, typeof(CommandAttribute));
            return attribute != null && attribute.Name != null ? attribute.Name : DocumentCommandAttribute.NameOf(command);
        }

        public string ResetCommandName { get { return NameOf(ResetCommand); } }
        public string RefreshCommandName { get { return NameOf(RefreshCommand); } }
        public string UpdateCommandName { get { return NameOf(UpdateCommand); } }
        public string DuplicateComponentCommandName { get { return NameOf(DuplicateContainerCommand); } }
        public string DataSourceListChangedCommandName { get { return NameOf(DataSourceListChangedCommand); } }
        public string CreatingCommandName { get { return NameOf(CreatingCommand); } }
        public string DeletingCommandName { get { return NameOf(DeletingCommand); } }
        public string CanUseTransferDataQueryName { get { return NameOf(CanUseTransferDataQuery); } }
        public string CanDuplicateQueryName { get { return NameOf(CanDuplicateQuery); } }
        public string ComponentStatusQueryName { get { return NameOf(ComponentStatusQuery); } }
        public string ComponentPropertyDataQueryName { get { return NameOf(ComponentPropertyDataQuery); } }
    }
}
