using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.Tests.Host
{
    /// <summary>The containers of the schematic's cells made from a component template, in the order the cells were made
    /// (a cell and its container are named by the cell's text in its system, "Setup", not by its template).</summary>
    public static class TemplateCells
    {
        public static IEnumerable<DataContainerReference> Of(Project project, string template)
        {
            return Schematic.Components(project).Where(c => c.Template != null && c.Template.BaseName == template && project.HasContainer(c.DataContainer))
                .Select(c => c.DataContainer).Distinct().ToList();
        }
    }
}
