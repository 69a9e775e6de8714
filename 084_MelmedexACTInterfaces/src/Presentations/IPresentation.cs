using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.Presentations
{
    /// <summary>
    /// Presentation interface.
    /// </summary>
    public interface IPresentation
    {
        /// <summary>
        /// The owner of the presentation, if there is no UserObject associatied to the presentation this method will return null.
        /// </summary>
        IUserObject UserObject { get; }
    }
}
