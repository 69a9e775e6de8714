using System;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Holds toolbox field variable data, which is used as defaults for the toolbox when data is loaded from
    /// a material into the toolbox.
    /// </summary>
    [Serializable]
    public sealed class FieldVariableData : IFieldVariableData
    {
        /// <summary>
        /// The value marking program controlled data.
        /// </summary>
        private const double DefaultDataValue = 7.888609052210118e-31;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldVariableData"/> class.
        /// </summary>
        public FieldVariableData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldVariableData"/> class based on some initial parameters.
        /// </summary>
        /// <param name="variableName">The variable name.</param>
        /// <param name="quantityType">The quantity type.</param>
        /// <param name="data">The data.</param>
        /// <param name="unit">The unit.</param>
        public FieldVariableData(string variableName, string quantityType, double data = DefaultDataValue, string unit = null)
        {
            // The name is stored as given, with no check for null or empty.
            this.VariableName = variableName;

            if (!string.IsNullOrEmpty(quantityType))
            {
                this.QuantityType = quantityType;
                // With a quantity type, the unit defaults to that quantity's SI unit. An explicit
                // unit argument below overrides it.
                this.Unit = Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem("SI", quantityType);
            }
            else
            {
                // This would be the case when data is defined on a material level without using field variables.
                this.QuantityType = "Dimensionless";
                // With no quantity type, the variable is stored as Dimensionless with an empty
                // unit.
                this.Unit = string.Empty;
            }

            // Only null keeps the derived unit. An empty string passed in does replace it.
            if (unit != null)
            {
                this.Unit = unit;
            }

            // Variables built here never have limits. Both limits get the program-controlled
            // marker, and only Data can be supplied.
            this.LowerLimit = DefaultDataValue;
            this.UpperLimit = DefaultDataValue;
            this.Data = data;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldVariableData"/> class, based on <see cref="FieldVariableClass"/>.
        /// </summary>
        /// <param name="variable">The variable.</param>
        public FieldVariableData(FieldVariableClass variable)
        {
            this.VariableName = variable.TypeName;
            // A missing quantity type is stored as Dimensionless, the same rule as the other
            // constructor.
            this.QuantityType = string.IsNullOrEmpty(variable.QuantityType) ? "Dimensionless" : variable.QuantityType;
            this.Unit = variable.FieldUnit;
            this.Data = variable.DefaultDataValue;

            this.UpperLimit = variable.UpperLimitValue;
            this.LowerLimit = variable.LowerLimitValue;
        }

        #region IFieldVariableData_rw

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        /// <value>
        /// Variable name.
        /// </value>
        public string VariableName { get; set; }

        /// <summary>
        /// Gets or sets the type of the quantity.
        /// </summary>
        /// <value>
        /// Quantity type.
        /// </value>
        public string QuantityType { get; set; }

        /// <summary>
        /// Gets or sets the data value.
        /// </summary>
        /// <value>
        /// The data value.
        /// </value>
        public double Data { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the lower limit.
        /// </summary>
        public double LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets the upper limit.
        /// </summary>
        public double UpperLimit { get; set; }

        #endregion IFieldVariableData_rw

        /// <summary>
        /// Compares two field variables by their variable name.
        /// </summary>
        /// <param name="other">The other field variable.</param>
        /// <returns><c>true</c> if the variable names are equal.</returns>
        public bool Equals(IFieldVariableData other)
        {
            // Identity is the variable name alone, compared with case sensitivity. Unit, quantity
            // type and values are ignored, so List.Contains and Remove match by name.
            return other != null && string.Equals(this.VariableName, other.VariableName);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash follows the same name-only identity as Equals. Changing VariableName while
            // the object is in a hashed collection loses it.
            if (this.VariableName == null)
            {
                return 0;
            }

            return this.VariableName.GetHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(obj, this))
            {
                return true;
            }

            // Any IFieldVariableData can be equal to this object, not only FieldVariableData.
            if (!(obj is IFieldVariableData))
            {
                return false;
            }

            return this.Equals((IFieldVariableData)obj);
        }
    }
}
