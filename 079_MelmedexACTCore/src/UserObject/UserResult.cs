/*
 * Presents a SimResult through IUserResult. Every property passes straight through to the wrapped
 * result, so setting one changes the underlying entity right away and reading one reflects that
 * entity's current state.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Mesh;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.UserObject
{
    /// <summary>
    /// Implements <see cref="IUserResult" />.
    /// </summary>
    public class UserResult : UserEntity, IUserResult
    {
        public UserResult(SimResult result) : base(result) { }

        /// <summary>
        /// The cast throws if the base entity is not a SimResult.
        /// </summary>
        protected SimResult Entity { get { return (SimResult)base.Entity; } }

        public ResultLocationEnum ResultLocation { get { return Entity.ResultLocation; } set { Entity.ResultLocation = value; } }

        public ResultTypeEnum ResultType { get { return Entity.ResultType; } set { Entity.ResultType = value; } }

        public ResultAveragingEnum ResultAveraging { get { return Entity.ResultAveraging; } set { Entity.ResultAveraging = value; } }

        public string Unit { get { return Entity.Unit; } set { Entity.Unit = value; } }

        public bool HasImaginary { get { return Entity.HasImaginary; } set { Entity.HasImaginary = value; } }

        /// <summary>
        /// CalculateTimeHistory maps to the entity's TimeHistory member despite the different name.
        /// </summary>
        public bool CalculateTimeHistory { get { return Entity.TimeHistory; } set { Entity.TimeHistory = value; } }

        public bool IsContactResult { get { return Entity.IsContactResult; } set { Entity.IsContactResult = value; } }

        public bool Suppressed { get { return Entity.Suppressed; } set { Entity.Suppressed = value; } }
    }
}
