using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.Utilities;

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    /// <summary>
    /// Factory implementation that creates coupling components
    /// </summary>
    internal sealed class CouplingComponentsFactory
    {
        /// <summary>
        /// Guards both lazy creation of the singleton and every change CreateComponent makes to the
        /// component dictionary.
        /// </summary>
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Volatile so the unlocked null check in Instance never sees a half-built factory from
        /// another thread.
        /// </summary>
        private static volatile CouplingComponentsFactory instance;

        /// <summary>
        /// Dictionary of all coupling components in the project
        /// This may be undetermined at startup when containers are being resurrected
        /// </summary>
        internal Dictionary<DataContainerReference, CouplingComponent> CouplingContainerComponents;
        
        /// <summary>
        /// Private constructor
        /// </summary>
        private CouplingComponentsFactory()
        {
            CouplingContainerComponents = new Dictionary<DataContainerReference, CouplingComponent>();
        }

        /// <summary>
        /// Static instance of the factory, implemented as a singleton
        /// </summary>
        internal static CouplingComponentsFactory Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from creating two
                // factories.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new CouplingComponentsFactory();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Creates a Coupling component from the supplied container and data object definition
        /// </summary>
        /// <param name="container">The container type of the Coupling component to create</param>
        /// <returns></returns>
        internal CouplingComponent CreateComponent(DataContainerReference container)
        {
            if (container == null)
            {
                return null;
            }

            CouplingComponent couplingComponent = null;
            lock (syncRoot)
            {
                // Any other container type leaves the component null, and that null is still
                // stored for the container.
                switch (container.Type)
                {
                    case "Melmedex.MultiphysicsCoupling.Core.Addin:Setup":
                        couplingComponent = new CouplingSetupComponent(container);
                        break;
                    case "Melmedex.MultiphysicsCoupling.Core.Addin:Solution":
                        couplingComponent = new CouplingSolutionComponent(container);
                        break;
                }
                // A container seen again gets a fresh component in place of the old one, and the
                // old one is not disposed here.
                if (CouplingContainerComponents.ContainsKey(container))
                {
                    CouplingContainerComponents[container] = couplingComponent;
                }
                else
                {
                    CouplingContainerComponents.Add(container, couplingComponent);
                }
            }
            return couplingComponent;
        }

        /// <summary>
        /// Called from Core when a container is being removed from the project
        /// Calls IDisposable.Dispose on the component for the container being removed, then removes
        /// its entry in the dictionary of CouplingContainerComponents
        /// </summary>
        /// <param name="container">The container type of the Coupling component to remove</param>
        internal void RemoveComponent(DataContainerReference container)
        {
            // GetComponent returns null for an unknown container, so removing a container that has
            // no entry skips Dispose after the no-op Remove.
            CouplingComponent couplingComponent = GetComponent(container);
            CouplingContainerComponents.Remove(container);
            if (couplingComponent != null)
            {
                couplingComponent.Dispose();
            }
        }

        /// <summary>
        /// Retrieves a coupling component associated with the supplied data container
        /// </summary>
        /// <param name="container">The Coupling data container</param>
        /// <returns></returns>
        internal CouplingComponent GetComponent(DataContainerReference container)
        {
            CouplingComponent component = null;
            CouplingContainerComponents.TryGetValue(container, out component);
            return component;
        }
    }
}
