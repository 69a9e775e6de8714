/*
 * Pushes each AQWA container's stored coordinate value back through its own set command. The
 * system is found from the given container, then the setup, solution and model containers and
 * their entities are looked up. Each container's "coordinate" property goes, with the value 1, to
 * the matching invoker for that container, and each call waits to finish before the next.
 */
using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Set the Analysis component identifier in the AQWA editor
    /// </summary>
    [SessionCommand("SetAllCoordinate", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
    public class SetAllCoordinate : ICommand
    {
        /// <summary>Setup container</summary>
        [Parameter]
        public DataContainerReference Container = null;

        public void Execute(IFullContext context)
        {
            // A FrameworkBusyException from any step ends the sequence early. Steps already run
            // are not undone, and the exception is only printed, so the caller sees no failure.
            try
            {
               var helper = new DataSourceHelper(context);
                var systemRef = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
                var aqwaSetup = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, systemRef);
                var setupModel = helper.GetEntity(aqwaSetup, "AqwaSetup");
                var aqwaSolution = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, systemRef);
                var solutionModel = helper.GetEntity(aqwaSolution, "AqwaSolution");
                var aqwaModel = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, systemRef);
                var modelModel = helper.GetEntity(aqwaModel, "AqwaModel");
                // Each container's value is read just before its own command runs, and the model's
                // value goes only to the model command.
                var coordinateSub = DataModelHelper.GetProperty<string>(context, modelModel, "coordinate");

                // The order is model, then setup, then solution, so a busy failure part way leaves
                // the later containers unchanged.
                SetModelCoordinateInvoker.InvokeAndWait(context, aqwaModel, 1, coordinateSub);
                coordinateSub = DataModelHelper.GetProperty<string>(context, setupModel, "coordinate");
                SetSetupCoordinate.InvokeAndWait(context, aqwaSetup, 1, coordinateSub);
                coordinateSub = DataModelHelper.GetProperty<string>(context, solutionModel, "coordinate");
                SetSolutionCoordinate.InvokeAndWait(context, aqwaSolution, 1, coordinateSub);
            }
            catch (Melmedex.Core.Commands.FrameworkBusyException ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

    }
}
