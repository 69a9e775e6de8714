// Stand-in of the host charting library (see README): written from the EngineeringData chart controller.
namespace Melmedex.Graphics.Model
{
    /// <summary>Handles the user's input on one scene of a graphics view.</summary>
    public interface IGraphicsController
    {
        /// <summary>The controller was taken off the view's controller stack.</summary>
        void OnDetached();

        /// <summary>The user clicked the point the qualifier names on what the view shows (current): the host's chart tells it so.</summary>
        Melmedex.Core.DataModel.DataReference OnContextChange(Melmedex.Core.DataModel.DataReference p_current, Melmedex.Graphics.Controller.IQualifier p_qualifier);
    }
}
