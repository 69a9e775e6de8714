// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic.View
{
    /// <summary>The schematic's view, with its status bar.</summary>
    public partial class ProjectSchematicView : Melmedex.UI.Views.View
    {
        public ProjectSchematicView()
        {
            Images = new Dictionary<string, string> { { "busy", "busy" } };
            // The schematic's control (the stand-in draws nothing), shown.
            Control = new Melmedex.UI.Toolkit.UserControl();
        }

        public Dictionary<string, string> Images { get; private set; }
    }
}
