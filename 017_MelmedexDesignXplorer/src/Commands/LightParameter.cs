using System.Diagnostics;
using Melmedex.Core.Units;
using Melmedex.Utilities;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>Light parameter - parameter, unit, quantity name.</summary>
    /// <typeparam name="T">The parameter type.</typeparam>
    internal class LightParameter<T> where T : class
    {
        #region Fields
        private readonly string _quantityName;
        #endregion

        #region Properties
        /// <summary>Gets the parameter.</summary>
        public T Parameter
        {
            get;
            private set;
        }

        /// <summary>Gets unit.</summary>
        public string Unit
        {
            get;
            private set;
        }

        /// <summary>Gets id.</summary>
        public string Id
        {
            get;
            private set;
        }
        #endregion

        #region Construction
        /// <summary>Instantiate a LightParameter.</summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="quantityName">Name of the quantity.</param>
        public LightParameter(T parameter, string unit, string quantityName)
        {
            // The asserts only run in debug builds; a release build accepts null or empty values
            // here and fails later, for example in GetConvertedValue.
            Debug.Assert(parameter != null);
            Debug.Assert(!string.IsNullOrEmpty(unit));
            Debug.Assert(!string.IsNullOrEmpty(quantityName));

            Parameter = parameter;
            Unit = unit;
            _quantityName = quantityName;
        }

        /// <summary>Instantiate a LightParameter.</summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="id">The id.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="quantityName">Name of the quantity.</param>
        public LightParameter(T parameter, string id, string unit, string quantityName)
            : this(parameter, unit, quantityName)
        {
            // Id is left null when the three-argument constructor is used, so callers must not
            // rely on it unless they passed an id.
            Id = id;
        }
        #endregion

        #region Methods
        /// <summary>Gets converted value.</summary>
        /// <param name="quant">The quant.</param>
        /// <returns>The converted value.</returns>
        public double GetConvertedValue(Quantity quant)
        {
            // The result is expressed in this parameter's Unit, using the quantity name given at
            // construction to pick the conversion. Only the numeric Value is returned, so the unit
            // is lost and must be taken from Unit.
            return quant.ConvertUnit(Unit, _quantityName).Value;
        }
        #endregion
    }
}
