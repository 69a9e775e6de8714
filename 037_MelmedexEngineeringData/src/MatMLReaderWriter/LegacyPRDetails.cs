using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// Legacy qualifiers are specific to handling of various legacy Parameter implementation requirements.
    /// For properly self defining PRValue entries, a legacy parameter is handled, but no legacy qualifier
    /// (which is akin to any parameter that has qualifications), is necessitated for MatML file.
    /// Deemed Definition item type is only required here, since the name of the parameter may need to be changed
    /// away from just PRName
    /// </summary>
    public class LegacyPRDetails : PRDetails
    {
        /// <summary>
        /// Suppression is fixed when the object is built, and this class gives no way to change it
        /// later.
        /// </summary>
        bool _bSuppress;
        public bool IsSuppressed
        {
            get { return _bSuppress; }
        }

        /// <summary>
        /// Constructor intended for internal use.
        /// </summary>
        /// <param name="name">A string value indicating the name of the PR value to be obtained, Workbench may not use the default provided in MatML</param>
        /// <param name="hasUnits">A boolean value indicating whether units are specified for the given PRValue</param>
        /// <param name="hasUnitless">A boolean value indicating whether PRValue should be unitless</param>
        /// <param name="bSuppress">A boolean value indicating whether the parameter should be suppressed</param>
        public LegacyPRDetails(string name, string unitsName, string unitSystem, string quantityName, bool hasUnits, bool hasUnitless, string id, bool bSuppress)
            : base(name, unitsName, unitSystem, quantityName, hasUnits, hasUnitless, id)
        {
            _bSuppress = bSuppress;
        }
    }
}
