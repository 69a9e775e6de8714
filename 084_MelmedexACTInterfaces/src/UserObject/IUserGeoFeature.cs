using Melmedex.ACT.Interfaces.DataModel;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// Interface describing the object used for Geometry creation or feature objects.
    /// </summary>
    public interface IUserGeoFeature : IUserObject, IDataModelObject
    {
        /// <summary>
        /// Gets the integer-based feature id.  This is a feature/task specific value.
        /// </summary>
		int FeatureId { get; }

    }
}
