using Melmedex.Addins.Infrastructure.ModelAssembly;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// The one event source through which a model assembly source (a mesh, a model) tells the cells it
    /// feeds that it changed: the source container is the sender, the arguments say what changed.
    /// </summary>
    public class SourceChangedEvent
    {
        /// <summary>
        /// Handles a change of a model assembly source.
        /// </summary>
        public delegate void ModelAssemblySourceChangedEventHandler(object source, ModelAssemblySourceChangedArgs args);

        private static readonly SourceChangedEvent instance = new SourceChangedEvent();

        /// <summary>
        /// Raised when a model assembly source is modified.
        /// </summary>
        public event ModelAssemblySourceChangedEventHandler ModelAssemblySourceModified;

        /// <summary>
        /// The shared event source.
        /// </summary>
        public static SourceChangedEvent Instance()
        {
            return instance;
        }

        /// <summary>
        /// Tells the subscribers that the source container changed.
        /// </summary>
        public void TriggerEvent(DataContainerReference source, ModelAssemblySourceChangedArgs args)
        {
            ModelAssemblySourceChangedEventHandler handler = ModelAssemblySourceModified;
            if (handler != null)
            {
                handler(source, args);
            }
        }
    }
}
