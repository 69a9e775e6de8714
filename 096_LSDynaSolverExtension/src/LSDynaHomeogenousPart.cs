/*
 * Part for a geometry body that reports element formulation 15 as its default and can carry a
 * material transfer id given at construction.
 */
using Melmedex.ACT.Interfaces.Geometry;

namespace LSDynaSolverExtension
{
    public class LSDynaHomeogenousPart : LsDynaPart
    {
        private readonly string _materialId;

        #region Constructor

        /// <summary>
        /// With this constructor the material transfer id stays null.
        /// </summary>
        public LSDynaHomeogenousPart(IGeoBody body, int id)
            : base(body, id)
        {
        }

        public LSDynaHomeogenousPart(IGeoBody body, int id, string materialId)
            : base(body, id)
        {
            _materialId = materialId;
        }

        #endregion

        #region Methods

        public string MaterialTransferId { get { return _materialId; } }

        protected override int GetDefaultElementFormulation()
        {
            return 15;
        }

        #endregion
    }
}
