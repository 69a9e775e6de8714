/*
 * Finds the project-schematic system whose components include GeometryCell and refreshes that
 * system's AQWA model. It reads the systems from the schematic's static container and walks each
 * system's Components list, comparing each entry with GeometryCell. On the first match it resolves
 * the system's AqwaModel and AqwaSetup containers. If the model entity is missing it stops.
 * Otherwise it runs the setup editor and then refreshes the model, waiting for each to finish.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// A command for the Simulation Addin that updates the CAD parameters
    /// </summary>
    [Command("GetCADParameters",
       Namespace = "AQWA",
       Exposure = ExposureLevel.Hidden)]
    public class GetCADParameters : CommandHelper
    {
        /// <summary>
        /// The readable name of the parameters
        /// </summary>
        [Parameter]
        public DataReference GeometryCell;

        /// <summary>
        /// Action when the ExecuteCommand method is hit
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            var helper = new DataSourceHelper(context);
            var FolderSchNew = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            // Systems are found by type name inside the schematic container; an empty result means
            // the loops do nothing and the command ends without effect.
            IEnumerable<DataReference> systemsList = ProjectSchematicHelper.GetDataReferencesByType(
                context, FolderSchNew, "System");

            foreach (var singleSystem in systemsList)
            {
                List<DataReference> componentsInSysteam = DataModelHelper.GetProperty<List<DataReference>>(context,
                singleSystem, "Components");
                foreach (var dr in componentsInSysteam)
                {
                    DataModelHelper.GetProperty<DataContainerReference>(context,
                         dr, "DataContainer");
                    // Components are matched by equality with GeometryCell, so only the system
                    // that actually contains this geometry cell is acted on.
                    if (dr.Equals(GeometryCell))
                    {
                        DataReference dataRef = singleSystem;
                        DataContainerReference containerReference =
                            ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel",
                            context, dataRef);
                        DataReference Model = helper.GetEntity(containerReference, "AqwaModel");
                        // A system with no AqwaModel entity gets neither the editor start nor the
                        // refresh, and no later system is examined.
                        if (Model == null)
                        {
                            return;
                        }
                        DataContainerReference containerReferenceSetup =
                            ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup",
                            context, dataRef);
                        // The setup editor runs to completion before the model refresh starts,
                        // because both calls wait.
                        SmartEditorStartInvoker.InvokeAndWait(context, containerReferenceSetup);
                        RefreshModelInvoker.InvokeAndWait(context, containerReference);

                        // Only the first matching system is processed; any later systems that also
                        // contain GeometryCell are not visited.
                        return;
                    }
                }
            }

        }

        /// <summary>
        /// Check to see if any of the arguments need processing before the command is run
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
