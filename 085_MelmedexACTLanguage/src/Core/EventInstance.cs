namespace Melmedex.ACT.Language.Core
{
    /// <summary>
    /// Link from an event to an action it executes.
    /// </summary>
    public class EventInstance
    {
        public ActionInstance ActionInstance { get; private set; }

        public EventInstance(ActionInstance actionInstance)
        {
            ActionInstance = actionInstance;
        }
    }
}
