// Missing from the first commit (the EngineeringData command assembly): the command add-in's reactions to the
// framework's events, which the GUI add-in (031) hands on (FrameworkEventHandler, EventWorker). The first commit names
// each reaction and nothing more; where nothing says what a reaction changes, it changes nothing here.
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;

namespace Melmedex.EngineeringData.Commands
{
    public partial class Addin
    {
        public void ValidationCacheUpdate(IEvent eventInfo) { }

        public void ContainerUpToDate(IEvent eventInfo) { }

        public void UpdateCurveFitData(IEvent eventInfo) { }

        public void EntityModified(FrameworkEventArgs eventArgs) { }

        public void ParameterUpdate(IEvent eventInfo) { }

        public void FullSharingForContainerChangedEvent(IEvent eventInfo) { }

        public void RefreshCurveFitObjectsForUnitChange(IEvent eventInfo) { }

        public void UpdateIsotropicElasticity(IEvent eventInfo) { }

        public void CreateSystemEvent(IEvent eventInfo) { }

        public void RemapFileReferencesForEachContainer(IEvent eventInfo, string directory) { }

        public void SaveUserSessionInformation() { }

        public void ResetSessionInformation(IFullContext context) { }
    }
}
