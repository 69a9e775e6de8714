using System;

using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Post;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// Result objects (derivatives) are objects which describe *any* type of custom result which is added
    /// into a Mechanical analysis.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("Mechanical")]
    public interface IUserResult : IUserObject, IDataModelObject
    {
        /// <summary>
        /// Gets and sets the result location with which this result object is associated.
        /// </summary>
        [PublishedAttribute]
        ResultLocationEnum ResultLocation { get; set; }
        /// <summary>
        /// Gets and sets the result type with which this result object is associated.
        /// </summary>
        [PublishedAttribute]
        ResultTypeEnum ResultType { get; set; }
        /// <summary>
        /// Gets and sets the result averaging type with which this result object is associated.
        /// </summary>
        [PublishedAttribute]
        ResultAveragingEnum ResultAveraging { get; set; }
        /// <summary>
        /// Gets and sets the unit string-based data and type which is associated with this result object.
        /// This is the unit with which the calculations on this result object according to the solved solver
        /// data object.
        /// </summary>
        [PublishedAttribute]
        String Unit { get; set; }
        /// <summary>
        /// Gets and sets whether or not this result object has an imaginary component.
        /// </summary>
        [PublishedAttribute]
        Boolean HasImaginary { get; set; }
        /// <summary>
        /// Gets and sets whether or not this result object enables and is able to calculate a time-domain history result, as
        /// defined by User2Calculate() and ImaginaryUser2Calculate().  These functions are defined by the derivative class.
        /// </summary>
        [PublishedAttribute]
        Boolean CalculateTimeHistory { get; set; }
        /// <summary>
        /// Gets and sets whether or not this result object has been suppressed.  Result objects which are suppressed are
        /// not calculated and do not occur in any meaningful way for the calculations of downstream objects.
        /// </summary>
        [PublishedAttribute]
        Boolean Suppressed { get; set; }

    }
}
