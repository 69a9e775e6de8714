namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Units;
    using Melmedex.DesignXplorer;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.DataModel;
    using Melmedex.Utilities.Collections;

    /// <summary>
    /// Represents a point defined for an <see cref="EvaluationContainer"/>.
    /// </summary>
    [DataEntity(EntityType, Label = "Candidate Point")]
    public class CandidatePointDataObject : PointDataObject
    {
        /// <summary>
        /// Specifies the data entity type used for candidate point objects.
        /// </summary>
        public const string EntityType = "CandidatePoint";

        /// <summary>
        /// Standard constructor.  Requires a specified unique data entity name and a container object.
        /// </summary>
        /// <param name="name">Unique string for this data entity.</param>
        /// <param name="owningContainer">The data container into which this data entity will be inserted.</param>
        public CandidatePointDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // Fixed candidate points cannot be edited by the user; only the custom subclass sets
            // Editable to true.
            Editable = false;
        }

        /// <summary>
        /// Public boolean exposure of whether the point is a starting point for optimization.  Immutable to the user.
        /// </summary>
        [Spec(Group = "Internal", Access = SpecAccess.Read, Exposure = ExposureLevel.Hidden)]
        public bool IsStartingPoint;
    }
}
