using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ICEngine.Data;

namespace Melmedex.ICEngine.Commands
{
    /// <summary> Reset ICE command. </summary>
    [DataContainerMethodForJournaling("Melmedex.ICEngine.Addin:ICEContainer", "Reset")]
    [Command(Exposure=Core.DataSpecs.ExposureLevel.Hidden, Name="ResetICEComponent", Namespace="ICEngine")]
    public class ResetICEComponentCommand : ICommand
    {
        /// <summary> The container for the ICE component </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">Context for executing commands.</param>
        public void Execute(IFullContext context)
        {
            // A null container makes the reset a no-op rather than an error.
            if (Container != null)
            {
                DataReference component;
                // Only the first ICEData reference is reset; an empty result throws here instead
                // of reaching the null check below.
                using (context.ContainerReadLock(Container))
                    component = context.Project.GetDataReferencesByType(Container, "ICEData")[0];
                if (component != null)
                {
                    // 1. Remove all existing parameters
                    Addin.clearExistingParameters(context, component, Container);
                    // 2. Set the default ICE scheme file.
                    AddSchemeFileCommand.InvokeAndWait(context,ICEData.DefaultSchemeFile);

                    // 3. Create the default engine and clear the connections.
                    EngineData defaultEngine = new EngineData();
                    // The default engine is built and given a depth of 1.25 m and a name, but it
                    // is never stored on the component.
                    defaultEngine.Depth = new Core.Units.Quantity(1.25, "m");
                    defaultEngine.Name = "Default Engine";
                    Dictionary<DataReference, List<Guid>> connections;
                    // The connections dictionary is read, cleared and written back under one
                    // write lock.
                    using (context.ContainerWriteLock(Container))
                    {
                        connections = (Dictionary<DataReference, List<Guid>>)context.Project.GetProperty(component, "Connections");
                        // Clearing the dictionary empties every data reference together with its list
                        // of GUIDs.
                        connections.Clear();
                        context.Project.SetProperty(component, "Connections", connections);
                    }

                    // Update the GUI 
                    DataObjectContainer dObject;
                    using (context.ContainerWriteLock(Container))
                    {
                        // The container object is cast with "as", so a different object type gives
                        // null here.
                        dObject = context.Project.GetContainerObject(Container,Addin.key) as DataObjectContainer;
                        // Signalling the update inside the write lock makes the display refresh
                        // only after the connections change has been written.
                        dObject.SignalUpdated();
                    }
                }
            }
        }
    }
}
