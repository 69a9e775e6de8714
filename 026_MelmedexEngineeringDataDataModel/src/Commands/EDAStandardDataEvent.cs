// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>An event of the Engineering Data on the "Data" topic, as the GUI's models read it ("EngineeringData:FavoriteChanged",
    /// "EngineeringData::ContainerPropertyModified"): where it comes from and the container it is about, if any.</summary>
    public class EDAStandardDataEvent : StandardDataEvent
    {
        public EDAStandardDataEvent(string name, string source, DataContainerReference container) : base(name, "Data")
        {
            Source = source;
            ContainerReference = container;
            SetData("Container", container);
        }

        public DataContainerReference ContainerReference { get; private set; }
    }

    /// <summary>The names of the Engineering Data events (the GUI raises them as EDAStandardDataEvent).</summary>
    public static class EngineeringDataEvents
    {
        public const string ContainerPropertyModified = "EngineeringData::ContainerPropertyModified";
    }
}
