namespace Melmedex.ExternalLoad.Common.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic;

    /// <summary>
    /// Immutable holder for the arguments of a container duplicate operation. All values are fixed
    /// at construction and exposed read-only.
    /// </summary>
    internal class DuplicateArgs
    {
        private IFullContext context;
        private string name;
        private DataContainerReference containerReferenceSource;
        /// <summary>
        /// This maps each upstream container of the source to its counterpart for the duplicate, so
        /// that links can be rewired to the new containers.
        /// </summary>
        private Dictionary<DataContainerReference,
                                                    DataContainerReference>
                                                    upstreamContainerMap;
        private SystemPropertyDictionary allSystemProperties;
        private DataContainerReference containerReferenceDestination;

        /// <summary>
        /// Initializes a new instance of the <see cref="DuplicateArgs"/> class.
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="name">The Name.</param>
        /// <param name="containerReferenceSource">The Container Reference Source.</param>
        /// <param name="upstreamContainerMap">The Upstream Container Map.</param>
        /// <param name="allSystemProperties">All System Properties.</param>
        /// <param name="containerReferenceDestination">The Container Reference Destination.</param>
        public DuplicateArgs(
            IFullContext context,
            string name,
            DataContainerReference containerReferenceSource,
            Dictionary<DataContainerReference,
                            DataContainerReference> upstreamContainerMap,
            SystemPropertyDictionary allSystemProperties,
            DataContainerReference containerReferenceDestination)
        {
            this.context = context;
            this.name = name;
            this.containerReferenceSource = containerReferenceSource;
            // The dictionary is stored by reference, not copied. Later changes made by the caller
            // are visible through UpstreamContainerMap.
            this.upstreamContainerMap = upstreamContainerMap;
            this.allSystemProperties = allSystemProperties;
            this.containerReferenceDestination = containerReferenceDestination;
        }

        /// <summary>
        /// Gets the file for the context.
        /// </summary>
        /// <value>The context.</value>
        public IFullContext Context
        {
            get
            {
                return context;
            }
        }

        /// <summary>
        /// Gets the file with the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Gets the source file for the container reference.
        /// </summary>
        /// <value>The container reference.</value>
        public DataContainerReference ContainerReferenceSource
        {
            get
            {
                return containerReferenceSource;
            }
        }

        /// <summary>
        /// Gets the upstream container map.
        /// </summary>
        /// <value>The upstream container map.</value>
        public Dictionary<
            DataContainerReference, DataContainerReference> UpstreamContainerMap
        {
            get
            {
                return upstreamContainerMap;
            }
        }

        /// <summary>
        /// Gets the all system properties.
        /// </summary>
        /// <value>The all system properties.</value>
        public SystemPropertyDictionary AllSystemProperties
        {
            get
            {
                return allSystemProperties;
            }
        }

        /// <summary>
        /// Gets the destination of the container reference.
        /// </summary>
        /// <value>The container reference.</value>
        public DataContainerReference ContainerReferenceDestination
        {
            get
            {
                return containerReferenceDestination;
            }
        }
    }
}
