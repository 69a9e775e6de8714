/*
 * Imports a legacy project file into a new system. It finds the template named "ICEMCFD" among the
 * schematic container's "Template" references and creates a system from it. It then takes the data
 * container of a component of that system and returns it through container. It records the source
 * file name in the system's Notes and passes the container and path to IC.Import.
 */
using System.IO;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ICEMCFD
{
    [Command("ImportLegacyProject")]
    public partial class ImportLegacyProject : ICommand
    {
        /// <summary>
        /// File name (e.g. "C:\Users\jdoe\Documents\pipe.prj")
        /// </summary>
        [Parameter]
        public string FilePath;

        /// <summary>
        /// DataContainerReference to the output data.
        /// </summary>
        [Parameter(Default = null, IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> container;

        public void Execute(IFullContext context)
        {
            var icemcfdTemplateRef = context.Project.GetStaticContainer("Schematic");
            DataReference icemcfdTemplate = null;

            // The read lock covers only the scan of template references and is released before the
            // system is created.
            using(context.ContainerReadLock(icemcfdTemplateRef))
            {
                foreach (var dataRef in context.Project.GetDataReferencesByType(icemcfdTemplateRef, "Template"))
                {
                    // The first reference with this name wins; if none matches, icemcfdTemplate
                    // stays null and is passed to CreateSystemCommand as is.
                    if (dataRef.Name == "ICEMCFD")
                    {
                        icemcfdTemplate = dataRef;
                        break;
                    }
                }
            }

            var system = CreateSystemCommand.InvokeAndWait(context, icemcfdTemplate, null, null, null, null, null, null, null, ComponentConnectionMode.Automatic);

            DataContainerReference mechanicalContainer = null;

            var components = DataModelHelper.GetProperty<List<DataReference>>(context, system, "Components");

            // Each pass overwrites mechanicalContainer, so the last component's container is kept;
            // with two components, the second one's container is used.
            foreach(var c in components)
            {
                mechanicalContainer = DataModelHelper.GetProperty<DataContainerReference>(context, c, "DataContainer");
            }

            // If there are no components, or the last one has no DataContainer, nothing is
            // returned, annotated or imported.
            if(mechanicalContainer != null)
            {
                container.SetIfNotNull(mechanicalContainer);

                using(context.ContainerWriteLock(system.Container))
                {
                    // For a path ending in "pipe.prj", the note reads: Imported from legacy
                    // project "pipe.prj".
                    var inputFileName = Path.GetFileName(FilePath);
                    context.Project.SetProperty(system, "Notes", Message.Format("Imported from legacy project \"{0}\".", inputFileName));
                }

                IC ic = new IC();
                ic.Import(context, mechanicalContainer, FilePath);
                
            }
        }
    }
}
