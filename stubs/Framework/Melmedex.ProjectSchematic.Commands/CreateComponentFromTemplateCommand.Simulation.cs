// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class CreateComponentFromTemplateCommand
    {
        /// <summary>The form with the source cells as a list.</summary>
        public static void InvokeAndWait(IFullContext context, DataReference template, string name, DataReference system, List<DataReference> sourceComponents, SystemPropertyDictionary properties, Output<DataReference> component)
        {
            InvokeAndWait(context, template, name, system, sourceComponents == null ? null : sourceComponents.ToArray(), properties, component);
        }
    }
}
