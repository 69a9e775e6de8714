namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.Commands;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.Graphics.Controller;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents an interface to access the charts
    /// </summary>
    public interface IChartDataModelAccess
    {
        /// <summary>
        /// Determines whether the user may copy values to response points.
        /// </summary>
        bool CanCopyValuesToResponsePoint { get; }

        /// <summary>
        /// Returns true if the feature has data of the designated type selected.
        /// </summary>
        /// <param name="type">The design point selection type to check.</param>
        /// <param name="dataCurrentlyAvailable">Whether the data is currently available, if supported for the given selected type.</param>
        /// <returns>Returns whether of not the feature has design points selected.</returns>
        bool CanProvideSelectedData(enumPointTypes type, out bool dataCurrentlyAvailable);

        /// <summary>
        /// Attempts to set only the single sample point selected to be highlighted.
        /// </summary>
        /// <param name="context">A full context in which to execute the command.</param>
        /// <param name="entity">A entity for which to request data.</param>
        /// <param name="qualifier">The picked mouse position.</param>
        /// <returns>Returns whether or not this feature supports showing mouse-over highlighting.</returns>
        bool SetSingleSelectedPoint(IProtectedContext context, DataReference entity, IQualifier qualifier);

        /// <summary>
        /// Gets all of the currently selected parameters for this feature's model.
        /// </summary>
        /// <param name="context">A query context in which to execute the command.</param>
        /// <returns>Returns an IEnumerable of parameter names.</returns>
        IEnumerable<DataReference> GetSelectedParameters(IQueryContext context);

        /// <summary>
        /// The charts returns a value indicating whether it supports showing single selected point feedback.
        /// </summary>
        /// <param name="entity">The entity to chart.</param>
        /// <returns>Returns true if it supports showing single selected point feedback.</returns>
        bool ProvidesMouseOverFeedback(DataReference entity);

        /// <summary>
        /// Assuming we've been delegated control for mouse over feedback, return the qualifier representing the point we pixel-picked down on.
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="entity">The entity.</param>
        /// <param name="qualifier">The picked qualifier.</param>
        /// <returns>Returns the qualifier representing the point selected.</returns>
        ChartPointQualifier GetCurrentChartPointQualifier(IQueryContext context, DataReference entity, IQualifier qualifier);

        /// <summary>
        /// The chart clears the single selected point from being displayed as hilighted.
        /// </summary>
        void ClearSingleSelectedPoint();

        /// <summary>
        /// Provides the qualifier info for the design set in the previous desiginSetData
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <returns>The chart point qualifiers relevant to this chart </returns>
        IEnumerable<ChartPointQualifier> GetSelectedChartPointQualifiers(IQueryContext context);


    }

}
