// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class StandardDataEvent
    {
        /// <summary>The key of the event's data that holds the names of the properties that changed.</summary>
        public const string DATA_PROPERTIES = "Properties";

        /// <summary>The key of the event's data that holds the context of the command that raised it.</summary>
        public const string DATA_COMMANDCONTEXT = "CommandContext";

        /// <summary>The data objects a data event is about (none for any other event).</summary>
        public static Melmedex.Core.DataModel.IDataReferenceSet GetDataEntities(IEvent eventInfo)
        {
            StandardDataEvent dataEvent = eventInfo as StandardDataEvent;
            return dataEvent != null ? dataEvent.GetDataEntities() : new Melmedex.Core.DataModel.DataReferenceSet();
        }
    }
}
