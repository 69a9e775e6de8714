using Melmedex.ACT.Interfaces.Post;

namespace Melmedex.ACTLSDYNA.Interfaces
{
    /// <summary>
    /// Enum of possible contact sides
    /// </summary>
    public enum ContactSideEnum
    {
        /// <summary>
        /// Master side
        /// </summary>
        Master,
        /// <summary>
        /// Slave side
        /// </summary>
        Slave
    }

    /// <summary>
    /// Interface of contact result readers.
    /// </summary>
    public interface ICustomContactResultReader : ICustomResultReader
    {
        /// <summary>
        /// Sets the parameters required for the current read operation.
        /// </summary>
        /// <param name="contactId">The id of the current contact</param>
        void SetContact(int contactId);

        /// <summary>
        /// Sets the contact side for the current contact read operation.
        /// </summary>
        /// <param name="side">The current contact side.</param>
        void SetContactSide(ContactSideEnum side);
    }
}
