// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>Whether publishing is held back (while a batch of changes is made); the stand-in never holds it.</summary>
        public bool Suspended { get; set; }
    }
}
