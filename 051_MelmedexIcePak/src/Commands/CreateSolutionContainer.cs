/*
 * Creates a solution-type data container under the given name, after adding entity types from the
 * assembly that defines SolverTask. While holding the write lock, it fills the container with a
 * results object, component solve settings under their default name, and expert properties for
 * desktop runs with file-based communication off. It also adds a
 * ComponentSettingsForRsmDpUpdateHelpers instance, then passes the reference to the output
 * parameter.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using static Melmedex.IcePak.Core.Addin;
using Melmedex.IcePak.DataModel;
using System.Reflection;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.JobManager.Data;

namespace Melmedex.IcePak.Commands
{
    [Command("CreateSolutionContainer", Exposure = ExposureLevel.Documented)]
    public class CreateSolutionContainer : ICommand
    {
        [Parameter]
        public System.String Name;

        [Parameter]
        public Output<DataContainerReference> CreatedContainer;


        /// <summary>
        /// This function is called when the command is executed in the project.
        /// </summary>
        /// <param name="context">A full context, with write permission, in the current project</param>
        public void Execute(IFullContext context)
        {
            var dataObjectContainer = new DataObjectContainer(ContainerInfo.SolutionContainerType);
            // Entity types are added while the container is still detached, before AddContainer,
            // so the types in SolverTask's assembly are available to the container from the start.
            dataObjectContainer.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(SolverTask)));
            var containerRef = context.Project.AddContainer(dataObjectContainer, Name, IcepakContainerKey);
            // The using block keeps all four setup steps under write access and releases the lock
            // even if one of them throws.
            using (context.ContainerWriteLock(containerRef))
            {
                var data = new ResultsDataObject("IcePakResults", dataObjectContainer);
                var componentSettingFactory = new ComponentSolveSettingsEntityFactory();
                // The factory creates the component solve settings entity under its default name
                // inside this container.
                componentSettingFactory.CreateWithDefaultEntityName(dataObjectContainer);
                // Expert properties start in desktop run mode, and file-based communication is
                // then switched off, so the stored value is false whatever the default is.
                var expertProperties = ExpertProperties.NewExpertProperties(dataObjectContainer, JobRunMode.Desktop);
                expertProperties.EnableFileBasedCommunication = false;
                ComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(dataObjectContainer);
            }
            
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(containerRef);
            }

            CreatedContainer.SetIfNotNull(containerRef);
            return;
        }
    }
}
