using System;
using System.Globalization;

namespace Melmedex.DesignXplorer.RomApi.DataModel
{
    /// <summary>
    /// Base for a project part that is looked up by id in the native project. Derived constructors
    /// read their metadata through InternalPtr, which is already resolved by the time they run.
    /// </summary>
    public abstract class ProjectComponent
    {
        private readonly IntPtr _internalPtr;
        private readonly string _id;
        private string _caption;
        private string _unit;
        private string _quantity;
        private readonly Project _project;
        protected abstract IntPtr GetInternalPtrFromApi();

        protected ProjectComponent(string id, Project project)
        {
            _id = id;
            _project = project;
            // This virtual call runs the derived override before the derived constructor body. The
            // override can therefore rely only on Id and Project, which are assigned just above.
            // Placing this line before them would hand the override null values.
            _internalPtr = GetInternalPtrFromApi();
        }

        /// <summary>
        /// Gets the caption of the parameter/field/response.
        /// </summary>
        /// <value>Caption of parameter/field/response.</value>
        public string Caption
        {
            get { return _caption; }
            set
            {
                // A null or empty caption is ignored, so an existing caption is kept. Once a
                // caption has been set, it can never be cleared back to empty.
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }
                _caption = value;
            }
        }

        /// <summary>
        /// Defines the unit of the parameter/field/response.
        /// </summary>
        /// <remarks>
        /// Units for fields/responses are given by MELMEDEX Mechanical/Fluent.
        /// Units are case-sensitive, e.g. use "m" instead of "M".
        /// </remarks>
        /// <value>String representing the parameter's unit</value>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Defines the quantity of the parameter/field/response.
        /// </summary>
        /// <example>
        /// Quantity: "Total Deformation", Unit: "mm"
        /// </example>
        /// <remarks>
        /// Quantities are given by MELMEDEX Mechanical/Fluent.
        /// </remarks>
        /// <value>Quantity string representing the parameter's quantity</value>
        public string Quantity
        {
            get { return _quantity; }
            set
            {
                // The value is lowercased and then title-cased with the current culture, so "TOTAL
                // deformation" becomes "Total Deformation". The result depends on the calling
                // thread's culture, and null becomes an empty string.
                _quantity = string.IsNullOrEmpty(value)
                    ? string.Empty
                    : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value.ToLower());
            }
        }

        /// <summary>
        /// Holds a reference to the global project for which this instance has been created.
        /// </summary>
        /// <value>Public Attribute representing the ROM project associated with this parameter</value>
        public Project Project
        {
            get { return _project; }
        }

        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Pointer to the current object in managed memory space.
        /// </summary>
        internal IntPtr InternalPtr
        {
            get { return _internalPtr; }
        }
    }
}
