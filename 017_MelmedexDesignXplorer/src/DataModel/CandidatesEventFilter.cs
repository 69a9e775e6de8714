using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Event filter for the CandidatesRetrieved event.
    /// </summary>
    public class CandidatesEventFilter : IEventFilter
    {
        /// <summary>
        /// Initializes a new instance of the CandidatesEventFilter class.
        /// </summary>
        /// <param name="container"> Formfactory container. </param>
        public CandidatesEventFilter(Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            _containerReference = container;
        }

        /// <summary>
        /// Returns true if the event indicates that the candidates have been retrieved from the server.
        /// </summary>
        /// <param name="eventInfo"> Incoming event. </param>
        /// <returns> True if the event matches the expected conditions, false otherwise. </returns>
        public bool IsMatch(IEvent eventInfo)
        {
            // Only these four standard entity events are considered.
            if (eventInfo is StandardDataEvent)
            {
                var standardEventInfo = eventInfo as StandardDataEvent;

                if (standardEventInfo.Name == "EntitiesCreated"
                    || standardEventInfo.Name == "EntityModified"
                    || standardEventInfo.Name == "EntitiesDeleted"
                    || standardEventInfo.Name == "AllEntitiesDeleted")
                {
                    var data = StandardDataEvent.GetDataEntities(eventInfo);
                    // Matches if at least one affected entity is a candidate point of this
                    // filter's container.
                    return data != null && data.Any(e => EntityMatches(e));
                }
            }

            return false;
        }

        private bool EntityMatches(DataReference entity)
        {
            // Null entries in the entity list are skipped rather than dereferenced.
            if (entity == null)
            {
                return false;
            }

            // Containers are compared with ==, so the reference passed to the constructor must
            // equal the entity's container.
            return entity.Container == _containerReference
                && (entity.Type == "CandidatePoint"
                        || entity.Type == "CustomCandidatePoint");
        }

        private readonly Core.DataModel.ProjectSystem.DataContainerReference _containerReference;
    }
}
