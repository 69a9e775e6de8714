namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// Contains details associated with a PRValue element.
    /// </summary>
    public class PRDetails : MetadataDetails
    {
        /// <summary>
        /// Creates instance of PRDetails with provided information
        /// </summary>
        /// <param name="name">Name of parameter</param>
        /// <param name="unitsName">Unit name</param>
        /// <param name="quantityName">Quantity name</param>	
        /// <param name="unitSystem">Unit System Name</param>
        /// <param name="hasUnits">Indicates whether Unit is available</param>
        /// <param name="hasUnitless">Indicated whether Unit is Unitless</param>
        internal PRDetails(string name, string unitsName, string unitSystem, string quantityName, bool hasUnits, bool hasUnitless, string id)
            : base(name, unitsName, unitSystem, quantityName, hasUnits, hasUnitless, id)
        {
        }

    }
}
