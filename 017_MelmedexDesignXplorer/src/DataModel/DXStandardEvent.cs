using Melmedex.Core.Events;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>
    /// Base of the DesignXplorer events: a standard event under its name, raised by a source, with
    /// its data added by key.
    /// </summary>
    public class DXStandardEvent : StandardEvent
    {
        public DXStandardEvent(string name, string source)
            : base(name, name, source)
        {
        }

        protected void AddData(string key, object value)
        {
            SetData(key, value);
        }
    }
}
