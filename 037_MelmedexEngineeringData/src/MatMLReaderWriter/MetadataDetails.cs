namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    /// <summary>
    /// Base class for details associated with parameters.
    /// </summary>
    public abstract class MetadataDetails
    {
        /// <summary>
        /// HasUnits takes priority over HasUnitless when UnitsNameString is worked out.
        /// </summary>
        protected bool m_hasUnits, m_hasUnitless;
        protected string m_Name;
        protected string m_UnitsNameString = string.Empty;
        protected string m_UnitSystem = string.Empty;
        protected string m_QuantityName = string.Empty;
        protected string _id = string.Empty;
        /// <summary>
		/// Creates instance of MetadataDetails with provided information.
		/// </summary>
		/// <param name="name">Name of parameter</param>
		/// <param name="unitsName">Unit name</param>
        /// <param name="quantityName">Quantity name</param>	
		/// <param name="unitSystem">Unit System Name</param>
		/// <param name="hasUnits">Indicates whether Unit is available</param>
		/// <param name="hasUnitless">Indicated whether Unit is Unitless</param>
		internal MetadataDetails(string name, string unitsName, string unitSystem, string quantityName, bool hasUnits, bool hasUnitless, string id)
        {
            m_UnitsNameString = unitsName;
            m_UnitSystem = unitSystem;
            m_QuantityName = quantityName;
            m_hasUnits = hasUnits;
            m_Name = name;
            m_hasUnitless = hasUnitless;			
            _id = id;
        }

        internal virtual string Id
        {
            get { return _id; }
        }
        /// <summary>
		/// Retrieves Parameter name for the details
		/// </summary>
		/// <returns></returns>
		internal virtual string Name
        {
            get { return m_Name; }
        }
        /// <summary>
		/// Indicates whether Unitless conditions are specified
		/// </summary>
		/// <returns></returns>
		internal virtual bool HasUnitless
        {
            get { return m_hasUnitless; }
        }
        /// <summary>
		/// Intended to indicate whether defined units are specified.
		/// </summary>
		/// <returns></returns>
		internal virtual bool HasUnits
        {
            get { return m_hasUnits; }
        }
        /// <summary>
		/// Retrivies units specified for this parameter
		/// </summary>
		/// <returns>string -- units</returns>
		internal virtual string UnitsNameString
        {
            get
            {
                // Defined units return the stored name, and unitless returns an empty string. When
                // neither is set, the marker "[undefval]" is returned, so callers can tell that no
                // unit was defined.
                if (HasUnits) return m_UnitsNameString;
                else if (HasUnitless) return string.Empty;
                else
                    return "[undefval]";
            }
        }
        internal virtual string UnitSystem
        {
            get { return m_UnitSystem; }
        }
        internal virtual string QuantityName
        {
            get { return m_QuantityName; }
        }

        /// <summary>
        /// Called during readables to override the names provided in MatML.  
        /// This method sets the internal string unitsName
        /// </summary>
        /// <param name="str">string - unitsName</param>
        public void SetUnitNameString(string str)
        {
            // This replaces the name returned by UnitsNameString, but only while HasUnits is true.
            m_UnitsNameString = str;
        }
    }
}
