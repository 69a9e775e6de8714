namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// Contains details associated with a PAValue element of MatML.
    /// </summary>
    public class PADetails : MetadataDetails
    {
        /// <summary>
        /// The constructor's skipParam value is exposed as IsMaterialPropertyFlag.
        /// </summary>
        protected bool m_skipParam;
        /// <summary>
		/// Creates instance of PADetails with provided information
		/// </summary>
		/// <param name="name">Name of parameter</param>
		/// <param name="unitsName">Unit name</param>
        /// <param name="quantityName">Quantity name</param>	
		/// <param name="unitSystem">Unit System Name</param>
		/// <param name="hasUnits">Indicates whether Unit is available</param>
		/// <param name="hasUnitless">Indicated whether Unit is Unitless</param>
		internal PADetails(string name, string unitsName, string unitSystem, string quantityName, bool hasUnits, bool hasUnitless, bool skipParam, string id)
			: base(name, unitsName, unitSystem, quantityName, hasUnits, hasUnitless, id)
        {
            m_skipParam = skipParam;
        }
        /// <summary>
        /// Indicates if MaterialProperty created for this parameter, used by other parameters in MatML, can be Skipped.
        /// </summary>
        internal bool IsMaterialPropertyFlag
        { get { return m_skipParam; } }
    }
}
