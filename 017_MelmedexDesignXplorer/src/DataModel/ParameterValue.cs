namespace Melmedex.DesignXplorer.DataModel
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Events;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Units;

    #region value interfaces

    /// <summary>
    /// Represents a value of a parameter e.g. input, output and level parameter. 
    /// </summary>
    public abstract class ParameterValue<T> : IParameterValue
    {
        /// <summary>
        /// Creates an instance of <see cref="ParameterValue{T}"/> with the provided value.
        /// </summary>
        /// <param name="value"></param>
        protected ParameterValue(T value)
        {
            // The value is set only here. The private setter keeps it fixed for the life of the
            // instance.
            Value = value;
        }

        /// <summary>
        /// The typed value of a input.
        /// </summary>
        protected T Value { get; private set; }

        #region variations to reference

        /// <summary>
        /// The variation to the reference that is calculated
        /// </summary>
        protected double? VariationToReference { private get; set; }

        /// <summary>
        /// Returns the casted Value.
        /// </summary>
        /// <returns>Value casted to object.</returns>
        public object GetValue()
        {
            // Boxes the typed value. Callers must cast back to T, for example Quantity, int or
            // string, to use it.
            return Value;
        }

        /// <summary>
        /// Returns the calculated variation to reference
        /// </summary>
        /// <returns>The calculated variation</returns>
        public double? GetVariationToReference()
        {
            // null means no variation is available, for example when the reference is zero or of a
            // different type. 0 means no difference.
            return VariationToReference;
        }

        /// <summary>
        /// Calculates the variation of this value to the reference value.
        /// </summary>
        /// <param name="referenceParameterValue">The reference value</param>
        /// <param name="userUnit">The user unit</param>
        /// <param name="quantityName">The name of the quantity</param>
        public virtual void CalculateVariationToReference(IParameterValue referenceParameterValue, string userUnit, string quantityName)
        {
            // Always return 0 for parameters who do not specify a variation to reference calculation
            VariationToReference = 0.0;
        }

        /// <summary>
        /// Clears the calculated variation to reference
        /// </summary>
        public void ClearVariationToReference()
        {
            // Clearing sets 0, not null, so a cleared value reads as "same as reference" rather
            // than "not available".
            VariationToReference = 0.0;
        }

        /// <summary>
        /// Calculates the variation to the reference if the reference value is not zero.
        /// </summary>
        /// <param name="testValue">The test value</param>
        /// <param name="refValue">The reference value</param>
        /// <returns>The variation </returns>
        protected static double? CalculateVariation(double testValue, double refValue)
        {
            // For a positive reference this is the relative change. For example, test 12 and
            // reference 10 give 0.2, and test 8 gives -0.2.
            if (refValue > 0)
                return testValue / refValue - 1;
            // For a negative reference the sign is flipped so that a larger value still gives a
            // positive result. For example, reference -10 and test -8 give 1 - 0.8 = 0.2, and test
            // -12 gives -0.2.
            if (refValue < 0)
                return 1 - testValue / refValue;
            // A zero reference has no relative variation, so null is returned instead of dividing
            // by zero.
            return null;
        }       

        
        #endregion variations to reference
    }


    /// <summary>
    /// Represents a value of an input parameter in a concrete sense.
    /// </summary>
    public abstract class InputParameterValue<T> : ParameterValue<T>
    {
        /// <summary>
        /// Creates an instance of <see cref="InputParameterValue{T}"/> with value.
        /// </summary>
        /// <param name="value">value typed as <typeparamref name="T"/></param>
        protected InputParameterValue(T value) : base(value) { }

        /// <summary>
        /// <c>True</c> if the value is a real value e.g. not fixed by a level value. 
        /// Otherwise <c>False</c>.
        /// </summary>
        public virtual bool IsRealValue { get { return true; } }

        /// <summary>
        /// <c>True</c> if the underlying Value represents a real level value. 
        /// Otherwise <c>False</c> 
        /// </summary>
        public virtual bool IsRealLevel
        {
            // Only manufacturable values override this to true. Discrete levels keep it false.
            get { return false; }
        }

        /// <summary>
        /// <c>True</c> if the underlying Value represents an integer level value.
        /// Otherwise <c>False</c> 
        /// </summary>
        public virtual bool IsIntegerLevel
        {
            get { return false; }
        }

        /// <summary>
        /// <c>True</c> if the underlying Value represents an string level value.
        /// Otherwise <c>False</c> 
        /// </summary>
        public virtual bool IsStringLevel
        {
            get { return false; }
        }

        /// <summary>
        /// Represents the level index within the discrete values array of the related input parameter, 0 by default.
        /// </summary>
        public virtual int LevelIndex
        {
            // 0 is only a default. Check IsRealLevel, IsIntegerLevel or IsStringLevel before
            // trusting the index.
            get { return 0; }
        }

        /// <summary>
        /// Represents the reference of a level data object. 
        /// Returns <c>null</c> by default, must be overridden to provide this.
        /// </summary>
        public virtual DataReference DiscreteLevelEntity
        {
            // Only discrete level values carry a level entity. Quantity and manufacturable values
            // return null.
            get { return null; }
        }
    }

    /// <summary>
    /// Represents a discrete level value of an input parameter. 
    /// </summary>
    public abstract class DiscreteInputParameterValue<T> : InputParameterValue<T>
    {
        /// <summary>
        /// the index of this value within the parents discrete levels.
        /// </summary>
        private readonly int _levelIndex;
        /// <summary>
        /// determines if the underlying value is an integer value
        /// </summary>
        private readonly bool _isInteger;

        /// <summary>
        /// The reference to the level data object this value was created from.
        /// </summary>
        private readonly DataReference _discreteLevelEntity;

        /// <summary>
        /// Creates a <see cref="DiscreteInputParameterValue{T}"/>.
        /// </summary>
        protected DiscreteInputParameterValue(T value, int levelIndex, DataReference discreteLevelEntity, bool isInteger) : base(value)
        {
            // A discrete value is either an integer level or a string level. _isInteger chooses
            // which one, so IsIntegerLevel and IsStringLevel are always opposites.
            _levelIndex = levelIndex;
            _discreteLevelEntity = discreteLevelEntity;
            _isInteger = isInteger;
        }

        /// <summary>
        /// <c>True</c> if the underlying Value represents an integer level value.
        /// Otherwise <c>False</c> 
        /// </summary>
        public override bool IsIntegerLevel { get { return _isInteger; } }

        /// <summary>
        /// <c>False</c>, since the underlying value typed as <typeparamref name="T"/> is a discrete value.
        /// </summary>
        public override bool IsRealValue { get { return false; } }

        /// <summary>
        /// <c>False</c>, since the underlying value typed as <typeparamref name="T"/> is a discrete value.
        /// </summary>
        public override bool IsRealLevel { get { return false; } }

        /// <summary>
        /// <c>True</c> if the underlying Value represents an string level value.
        /// Otherwise <c>False</c> 
        /// </summary>
        public override bool IsStringLevel { get { return !_isInteger; } }

        /// <summary>
        /// Returns the index of this value within the parent input parameter's discrete level collection.
        /// </summary>
        public override int LevelIndex { get { return _levelIndex; } }

        /// <summary>
        /// Return the data reference that has been provided on construction.
        /// </summary>
        public override DataReference DiscreteLevelEntity { get { return _discreteLevelEntity; } }
    }
    #endregion

    #region output values

    /// <summary>
    /// Represents a value of an output parameter.
    /// </summary>
    public abstract class OutputParameterValue<T> : ParameterValue<T>
    {
        /// <summary>
        /// Creates an instance of <see cref="OutputParameterValue{T}"/> with value.
        /// </summary>
        /// <param name="value">Typed value of the output.</param>
        /// <param name="isDerived">Specifies if the output is derived.</param>
        protected OutputParameterValue(T value, bool isDerived) : base(value)
        {
            // Set once at construction and never changed afterwards.
            IsDerived = isDerived;
        }

        /// <summary>
        /// True if the output value is derived.
        /// </summary>
        public bool IsDerived { get; private set; }
    }
    #endregion

    #region unsolved values

    /// <summary>
    /// Represents a value of an unsolved output value
    /// </summary>
    public class UnsolvedOutputParameterValue : IParameterValue
    {
        /// <summary>
        /// Creates an instance <see cref="UnsolvedOutputParameterValue"/>.
        /// </summary>
        public UnsolvedOutputParameterValue()
        {
        }

        /// <summary>
        /// Returns the maximum value of double.
        /// </summary>
        /// <returns>A place holder that represents an unsolved output value -> double.MaxValue</returns>
        public object GetValue()
        {
            // An unsolved output has no real value. double.MaxValue is returned as a sentinel, so
            // callers must not treat it as a computed result.
            return double.MaxValue;
        }

        /// <summary>
        /// Returns null, which means VariationToReference is not available.
        /// </summary>
        /// <returns>null</returns>
        public double? GetVariationToReference()
        {
            // Always null, because an unsolved output never has a variation, whatever reference is
            // given.
            return null;
        }

        /// <summary>
        /// VariationToReference cannot be calculated for an unsolved value.
        /// </summary>
        public void CalculateVariationToReference(IParameterValue referenceParameterValue, string userUnit, string quantityName)
        {
            // specifically do not calculate anything
        }

        /// <summary>
        /// Clears the variation to reference - but actually not required
        /// </summary>
        public void ClearVariationToReference()
        {
            // specifically do not clear anything
        }
    }

    #endregion

    #region quantity stuff

    /// <summary>
    /// Represents a input value that is typed from the <see cref="Quantity"/> value. This 
    /// value can be transformed into a string value if required.
    /// </summary>
    public class QuantityInputParameterValue : InputParameterValue<Quantity>
    {
        /// <summary>
        /// Creates a <see cref="QuantityInputParameterValue"/> with a specified quantity.
        /// </summary>
        /// <param name="value">Quantity that should be casted to the value.</param>
        public QuantityInputParameterValue(Quantity value)
            : base(value) { }

        /// <summary>
        /// Calculates the variation to the referenceParameterValue.
        /// If the referenceParameterValue is not a <see cref="QuantityInputParameterValue"/>variationToReference will be set null.
        /// </summary>
        /// <param name="referenceParameterValue">The reference which will be used for calculating the variation to reference</param>
        public override void CalculateVariationToReference(IParameterValue referenceParameterValue, string userUnit, string quantityName)
        {
            // A null reference, or a reference of another value type, leaves the variation as
            // null, not 0.
            if (referenceParameterValue != null)
            {
                var referenceValue = referenceParameterValue as QuantityInputParameterValue;
                if (referenceValue != null)
                {
                    // Both sides are converted to the same user unit first, so the ratio does not
                    // depend on the units each quantity was stored in.
                    var testValue = Value.ConvertUnit(userUnit, quantityName).Value;
                    var refValue = referenceValue.Value.ConvertUnit(userUnit, quantityName).Value;
                    VariationToReference = CalculateVariation(testValue, refValue);
                    return;
                }
            }
            VariationToReference = null;
        }
    }
    /// <summary>
    /// Represents a output value that is typed from the <see cref="Quantity"/> value. This 
    /// value can be transformed into a string value if required.
    /// </summary>
    public class QuantityOutputParameterValue : OutputParameterValue<Quantity>
    {
        /// <summary>
        /// Creates a <see cref="QuantityOutputParameterValue"/> with a specified quantity.
        /// </summary>
        /// <param name="value">Quantity that should be casted to the value.</param>
        /// <param name="isDerived">Specifies if the output is a user derived output.</param>
        public QuantityOutputParameterValue(Quantity value, bool isDerived)
            : base(value, isDerived) { }

        /// <summary>
        /// Calculates the variation to the referenceParameterValue.
        /// If the referenceParameterValue is not a <see cref="QuantityOutputParameterValue"/> variationToReference will be set null.
        /// </summary>
        /// <param name="referenceParameterValue">The reference which will be used for calculating the variation to reference</param>
        /// <param name="userUnit">The user unit to convert the reference</param>
        /// <param name="quantityName">The name of the quantity</param>
        public override void CalculateVariationToReference(IParameterValue referenceParameterValue, string userUnit, string quantityName)
        {
            if (referenceParameterValue != null)
            {
                var referenceValue = referenceParameterValue as QuantityOutputParameterValue;
                if (referenceValue != null)
                {
                    // As for inputs, both quantities are converted to the user unit before the
                    // ratio is taken.
                    var testValue = Value.ConvertUnit(userUnit, quantityName).Value;
                    var refValue = referenceValue.Value.ConvertUnit(userUnit, quantityName).Value;
                    VariationToReference = CalculateVariation(testValue, refValue);
                    return;
                }
            }
            VariationToReference = null;
        }
    }

    /// <summary>
    /// Represents a continuous input with a manufacturable value that is typed from the <see cref="Quantity"/> value. This
    /// value can be transformed into a string value if required.
    /// </summary>
    public class ManufacturableInputParameterValue : QuantityInputParameterValue
    {
        /// <summary>
        /// The level index of the value
        /// </summary>
        private readonly int _levelIndex;

        /// <summary>
        /// Creates a <see cref="ManufacturableInputParameterValue"/> with the specified quantity and a level index.
        /// </summary>
        /// <param name="value">Quantity that should be casted to the value.</param>
        /// <param name="levelIndex">The index of the level</param>
        public ManufacturableInputParameterValue(Quantity value, int levelIndex)
            : base(value)
        {
            // The index into the parameter's manufacturable values.
            // CustomCandidatePointDataObject.Refresh resets it when the list changes.
            _levelIndex = levelIndex;
        }

        /// <summary>
        /// Indicates if the underlying value represents a level value.
        /// </summary>
        public override bool IsRealLevel
        {
            // Marks the quantity as bound to a manufacturable level. IsRealValue stays true
            // because the value is still a continuous quantity.
            get { return true; }
        }

        /// <summary>
        /// Returns the index of the level.
        /// </summary>
        public override int LevelIndex
        {
            get { return _levelIndex; }
        }
    }

    #endregion quantity stuff

    #region integer stuff
    /// <summary>
    /// Represents an discrete integer input value. The underlying value is typed <see cref="int"/>. 
    /// </summary>
    public class DiscreteIntegerInputParameterValue : DiscreteInputParameterValue<int>
    {
        /// <summary>
        /// Creates an instance -> <see cref="DiscreteIntegerInputParameterValue"/> that represents a fixed integer level value.
        /// </summary>
        /// <param name="value">value typed as <see cref="int"/></param>
        /// <param name="levelIndex">the index within the underlying input's discrete levels 
        /// collection. This instance represents.</param>
        /// <param name="discreteLevelEntity">the actual level object as <see cref="DataReference"/></param>
        public DiscreteIntegerInputParameterValue(int value, int levelIndex, DataReference discreteLevelEntity)
            : base(value, levelIndex, discreteLevelEntity, true) { }

        /// <summary>
        /// Calculates the variation to the referenceParameterValue.
        /// If the referenceParameterValue is not a <see cref="DiscreteIntegerInputParameterValue"/> variationToReference will be set null.
        /// </summary>
        /// <param name="referenceParameterValue">The reference which will be used for calculating the variation to reference</param>
        public override void CalculateVariationToReference(IParameterValue referenceParameterValue, string userUnit, string quantityName)
        {
            if (referenceParameterValue != null)
            {
                var referenceValue = referenceParameterValue as DiscreteIntegerInputParameterValue;
                if (referenceValue != null)
                {
                    // Integer levels are compared by their numeric value, not by their level
                    // index. No unit conversion applies.
                    VariationToReference = CalculateVariation(Value, referenceValue.Value);
                    return;
                }
            }
            VariationToReference = null;
        }
    }

    // real contains quantity
    #endregion integer stuff

    #region string stuff
    /// <summary>
    /// This instance represent an discrete string input value, the underlying value typed as <see cref="string"/>.
    /// </summary>
    public class DiscreteStringInputParameterValue : DiscreteInputParameterValue<string>
    {
        /// <summary>
        /// Creates an instance -> <see cref="DiscreteStringInputParameterValue"/> with a value, index and a entity reference
        /// </summary>
        /// <param name="value">The value that represents a level of the parameter</param>
        /// <param name="levelIndex">the index of this input at the parents discrete level collection</param>
        /// <param name="discreteLevelEntity">the actual level object as <see cref="DataReference"/></param>
        public DiscreteStringInputParameterValue(string value, int levelIndex, DataReference discreteLevelEntity)
            : base(value, levelIndex, discreteLevelEntity, false) { }

        /// <summary>
        /// Calculates the variation to the referenceParameterValue.
        /// </summary>
        /// <param name="referenceParameterValue">The reference which will be used for calculating the variation to reference</param>
        public override void CalculateVariationToReference(IParameterValue referenceParameterValue, string userUnit, string quantityName)
        {
            // String levels have no numeric meaning, so the variation is never available.
            VariationToReference = null;
        }
    }
    #endregion string stuff
}
