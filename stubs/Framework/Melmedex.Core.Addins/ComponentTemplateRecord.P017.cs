// Stand-in of the host framework (see README): written from part 017's calls.
using System;

namespace Melmedex.Core.Addins
{
    public partial class ComponentTemplateRecord
    {
        /// <summary>The command that writes the component's part of the project report.</summary>
        public Type ReportContentCreationCommand { get; private set; }

        public ComponentTemplateRecord SetReportContentCreationCommand(Type value) { ReportContentCreationCommand = value; return this; }
    }
}
