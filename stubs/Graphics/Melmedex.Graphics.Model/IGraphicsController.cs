// Stand-in of the host charting library (see README): written from the EngineeringData chart controller.
namespace Melmedex.Graphics.Model
{
    /// <summary>Handles the user's input on one scene of a graphics view.</summary>
    public interface IGraphicsController
    {
        /// <summary>The controller was taken off the view's controller stack.</summary>
        void OnDetached();
    }
}
