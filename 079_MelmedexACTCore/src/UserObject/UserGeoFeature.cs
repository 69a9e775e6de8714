/*
 * Presents a SimGeoFeature through IUserGeoFeature. FeatureId reads and writes the wrapped feature
 * directly, and StartAfterGenerate is an empty virtual hook for subclasses.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.UserObject
{
    /// <summary>
    /// Implements <see cref="IUserGeoFeature" />.
    /// </summary>
    public class UserGeoFeature : UserEntity, IUserGeoFeature
    {
        public UserGeoFeature(SimGeoFeature feature) : base(feature) { }

        /// <summary>
        /// The cast throws if the base entity is not a SimGeoFeature.
        /// </summary>
        protected SimGeoFeature Entity { get { return (SimGeoFeature)base.Entity; } }

        public int FeatureId { get { return Entity.FeatureId; } set { Entity.FeatureId = value; } }

        internal virtual void StartAfterGenerate(){}
    }
}
