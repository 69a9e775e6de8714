/*
 * Creates a solution data container in the project and fills it with its initial data objects.
 * ExecuteCommand builds the container through the addin and adds it to the project. Holding that
 * container's write lock, it then constructs a connections object, component properties and a
 * default information entity. After the lock is released, it registers a coupling solution
 * component for the container, links the information entity to it and applies scene graph
 * settings. The new container reference is returned through the CreatedContainer output.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Events;
using System;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    [Command("CreateSolutionContainer", Namespace = "MultiphysicsCoupling", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class CreateSolutionContainer : CommandHelper
    {
        // Parameters
        [Parameter]
        public System.String Name;

        [Parameter]
        public Melmedex.Core.DataModel.DataReference System;

        [Parameter]
        public Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer;
        
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        public override void ExecuteCommand(IFullContext context)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference contRef;
            {
                DataObjectContainer container = Addin.CreateDataObjectContainer("Melmedex.MultiphysicsCoupling.Core.Addin:Solution");

                // The container is added to the project first because the write lock, the
                // component factory and the graphics settings all work on the returned reference,
                // not on the container object.
                contRef = context.Project.AddContainer(container, Name, SCConstants.MagicKey);
                SolutionConnectionsDataObject codo;
                // Declared outside the lock so the entity can be handed to the solution component
                // after the lock is released.
                SolutionInformationEntity coie;
                using (((IWriteLockContainer)context).ContainerWriteLock(contRef))
                {
                    // Add dataobject container
                    codo = new SolutionConnectionsDataObject(SCConstants.DefaultSolutionConnectionsName, container);
                    // Hooks the connections object to the schematic's component-delete event;
                    // nothing in this command removes the handler.
                    SchematicEventSource.GetEventSource().ComponentsDelete += codo.OnComponentsDelete;

                    var scp = new SolutionComponentProperties(SCConstants.DefaultSolutionComponentPropertiesName, container);

                    coie = new SolutionInformationEntity(SCConstants.DefaultSolutionInformationEntityName, container)
                    {
                        IsDefault = true,
                        DisplayText = Melmedex.Core.Locale.Message.Format("System Coupling"),
                    };
                }

                //track for update
                if (contRef != null)
                {
                    // Component registration and graphics setup run after the write lock is
                    // released, and only when the project returned a reference.
                    var md = CouplingComponentsFactory.Instance.CreateComponent(contRef) as CouplingSolutionComponent;
                    md.FilesHandler.InformationFile = coie;
                    GrahpicsSettings.SetSceneGraphSetting(context, contRef);
                }
                
            }

            // Hands the new container reference back to the caller.
            Output.SetIfNotNull(CreatedContainer, contRef);
        }

        /// <summary>
        /// Checks run in declaration order, so the exception names the first null parameter found.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            if (Name == null)
                throw new System.ArgumentException("Name cannot be null.");
            if (System == null)
                throw new System.ArgumentException("System cannot be null.");
            if (CreatedContainer == null)
                throw new System.ArgumentException("CreatedContainer cannot be null.");
            if (AllSystemProperties == null)
                throw new System.ArgumentException("AllSystemProperties cannot be null.");
        }
    }
}
