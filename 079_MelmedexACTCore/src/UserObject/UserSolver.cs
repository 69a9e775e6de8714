/*
 * Presents a SimSolver through IUserSolver, with read-only analysis and physics types taken from
 * the entity.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.UserObject
{
    /// <summary>
    /// Implements <see cref="IUserSolver" />.
    /// </summary>
    public class UserSolver : UserEntity, IUserSolver
    {
        public UserSolver(SimSolver solver) : base(solver) { }

        protected SimSolver Entity { get { return (SimSolver)base.Entity; } }

        public string AnalysisType { get { return Entity.AnalysisType; } }

        public string PhysicsType { get { return Entity.PhysicsType; } }

        /// <summary>
        /// ResultsFileName is an auto-property kept on this wrapper, not on the solver entity.
        /// </summary>
        public string ResultsFileName { get; set; }
    }
}
