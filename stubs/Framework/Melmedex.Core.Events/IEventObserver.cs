// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Gets the events its filter lets through.</summary>
    public partial interface IEventObserver
    {
        void Receive(IEvent eventInformation);
    }
}
