/*
 * Converts numbers between two units using value * Factor + Offset and its inverse, taking Factor
 * and Offset from UnitsManager once both units are known. Units can be set directly by name, or
 * resolved from a unit-system name plus a quantity name. Every setter path ends in Update, which
 * refreshes the factors and raises ConversionFactorChange. While either unit is null the convertor
 * is uninitialized and acts as identity (Factor 1, Offset 0), and the batch conversions pass their
 * data through untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Units;

namespace Melmedex.ACT.Core.Utilities
{
    public class QuantityConvertor : ICloneable
    {

        /// <summary>
        /// Payload for ConversionFactorChange, carrying the factor and offset that Update has just
        /// obtained.
        /// </summary>
        public class ConvertorChangedEventArgs : EventArgs
        {
            public double Factor { get; set; }

            public double Offset { get; set; }

            public ConvertorChangedEventArgs(double factor, double offset)
            {
                Factor = factor;
                Offset = offset;
            }
        }

        /// <summary>
        /// IsInitialized tests that both unit names are non-null. Assigning these fields directly
        /// skips Update, so any code that does so must decide for itself whether a refresh is
        /// needed.
        /// </summary>
        private string _toUnit;
        private string _fromUnit;

        /// <summary>
        /// Raised only when Update obtains factors for an initialized pair of units; falling back
        /// to the uninitialized identity does not raise it.
        /// </summary>
        public event EventHandler<ConvertorChangedEventArgs> ConversionFactorChange;

        /// <summary>
        /// Starts as identity so Convert and Unconvert return their input unchanged before any
        /// units are set.
        /// </summary>
        public QuantityConvertor()
        {
            Factor = 1d;
            Offset = 0d;
        }

        public QuantityConvertor(string fromUnit, string toUnit)
            : this()
        {
            SetUnits(fromUnit, toUnit);
        }

        public QuantityConvertor(string fromUnitSystem, string toUnitSystem, string quantityName)
            : this()
        {
            SetUnits(fromUnitSystem, toUnitSystem, quantityName);
        }

        public bool IsInitialized
        {
            get { return _fromUnit != null && _toUnit != null; }
        }

        public string FromUnit
        {
            get { return _fromUnit; }
            set
            {
                // An unchanged value returns early, so neither the UnitsManager lookup nor the
                // event runs again.
                if (value == _fromUnit)
                    return;

                _fromUnit = value;
                Update();
            }
        }

        public string ToUnit
        {
            get { return _toUnit; }
            set
            {
                if (value == _toUnit)
                    return;

                _toUnit = value;
                Update();
            }
        }

        public double Factor { get; private set; }

        public double Offset { get; private set; }

        public void OnConvertorChanged(double factor, double offset)
        {
            // With no subscribers the event field is null, and this check avoids invoking it.
            if (ConversionFactorChange != null)
            {
                ConversionFactorChange(this, new ConvertorChangedEventArgs(factor, offset));
            }
        }

        private void Update()
        {
            if (IsInitialized)
            {
                double factor, offset;
                UnitsManager.GetConversionFactors(_fromUnit, _toUnit, out factor, out offset);

                Factor = factor;
                Offset = offset;

                OnConvertorChanged(factor, offset);
            }
            else
            {
                Factor = 1d;
                Offset = 0d;
            }
        }

        public void SetUnits(string fromUnit, string toUnit)
        {
            // Comparing before writing both fields means a change to both units triggers one
            // Update and one event, where two property assignments would run it twice.
            var updateNeeded = (fromUnit != FromUnit) || (toUnit != ToUnit);
            _fromUnit = fromUnit;
            _toUnit = toUnit;

            if (updateNeeded)
                Update();
        }

        public void SetUnits(string fromUnitSystem, string toUnitSystem, string quantityName)
        {
            var previousFromUnit = FromUnit;
            var previousToUnit = ToUnit;
            // A missing or unknown quantity clears both units and leaves the convertor
            // uninitialized. An unknown unit system clears only its own side.
            if (string.IsNullOrEmpty(quantityName) || !UnitsManager.GetQuantityNames().Contains(quantityName))
            {
                _fromUnit = null;
                _toUnit = null;
            }
            else 
            {
                if (!string.IsNullOrEmpty(fromUnitSystem) && UnitsManager.GetUnitSystemNames().Contains(fromUnitSystem))
                    _fromUnit = UnitsManager.GetQuantityUnitForUnitSystem(fromUnitSystem, quantityName);
                else
                    _fromUnit = null;

                if (!string.IsNullOrEmpty(toUnitSystem) && UnitsManager.GetUnitSystemNames().Contains(toUnitSystem))
                    _toUnit = UnitsManager.GetQuantityUnitForUnitSystem(toUnitSystem, quantityName);
                else
                    _toUnit = null;
            }

            // Compares against the names captured on entry, so resolving to the same unit names
            // causes no refresh.
            if (previousFromUnit != FromUnit || previousToUnit != ToUnit)
                Update();
        }

        public void SetFromUnit(string fromUnit)
        {
            FromUnit = fromUnit;
        }

        public void SetFromUnit(string fromUnitSystem, string quantityName)
        {
            var previousFromUnit = FromUnit;
            if (string.IsNullOrEmpty(quantityName) || !UnitsManager.GetQuantityNames().Contains(quantityName))
            {
                _fromUnit = null;
            }
            else
            {
                if (!string.IsNullOrEmpty(fromUnitSystem) && UnitsManager.GetUnitSystemNames().Contains(fromUnitSystem))
                    _fromUnit = UnitsManager.GetQuantityUnitForUnitSystem(fromUnitSystem, quantityName);
                else
                    _fromUnit = null;
            }

            if (previousFromUnit != FromUnit)
                Update();
        }

        public void SetToUnit(string toUnit)
        {
            ToUnit = toUnit;
        }

        public void SetToUnit(string toUnitSystem, string quantityName)
        {
            var previousToUnit = ToUnit;
            if (string.IsNullOrEmpty(quantityName) || !UnitsManager.GetQuantityNames().Contains(quantityName))
            {
                _toUnit = null;
            }
            else
            {
                if (!string.IsNullOrEmpty(toUnitSystem) && UnitsManager.GetUnitSystemNames().Contains(toUnitSystem))
                    _toUnit = UnitsManager.GetQuantityUnitForUnitSystem(toUnitSystem, quantityName);
                else
                    _toUnit = null;
            }

            if (previousToUnit != ToUnit)
                Update();
        }

        public IEnumerable<double> Unconvert(IEnumerable<double> values)
        {
            if (IsInitialized)
                return values.Select(value => (value - Offset) / Factor);

            return values;
        }

        public IEnumerable<double> Convert(IEnumerable<double> values)
        {
            if (IsInitialized)
                return values.Select(value => value * Factor + Offset);

            return values;
        }

        /// <summary>
        /// Rewrites each element in place and undoes Convert: with Factor 1.8 and Offset 32, 212
        /// becomes (212 - 32) / 1.8 = 100.
        /// </summary>
        public void Unconvert(ref double[] values)
        {
            if (IsInitialized)
            {
                for (int index = 0; index < values.Length; index++)
                {
                    values[index] -= Offset;
                    values[index] /= Factor;
                }
            }
        }

        public void Convert(ref double[] values)
        {
            if (IsInitialized)
            {
                for (int index = 0; index < values.Length; index++)
                {
                    values[index] *= Factor;
                    values[index] += Offset;
                }
            }
        }

        /// <summary>
        /// Inverse of the power overload of Convert; with Factor 2 and power 3 it divides by 8.
        /// </summary>
        public double Unconvert(double value, int power)
        {
            if (Offset != 0d)
                throw new NotSupportedException("Convert with power do not support offset.");

            return value / System.Math.Pow(Factor, power);
        }

        /// <summary>
        /// Scales by Factor raised to power, for quantities built from powers of the unit; with
        /// Factor 2 and power 3 it multiplies by 8. An additive offset cannot be scaled this way,
        /// which is why a nonzero Offset throws.
        /// </summary>
        public double Convert(double value, int power)
        {
            if (Offset != 0d)
                throw new NotSupportedException("Convert with power do not support offset.");

            return value * System.Math.Pow(Factor, power);
        }

        /// <summary>
        /// Unlike the batch overloads, this does not check IsInitialized; the identity defaults set
        /// while uninitialized still make it return the input unchanged.
        /// </summary>
        public double Unconvert(double value)
        {
            return (value - Offset) / Factor;
        }

        public double Convert(double value)
        {
            return (value * Factor + Offset);
        }

        /// <summary>
        /// Copies the unit names and factors straight into fields, so no UnitsManager lookup runs
        /// and no event fires. The copy starts with no ConversionFactorChange subscribers.
        /// </summary>
        public QuantityConvertor Clone()
        {
            return new QuantityConvertor {_toUnit = _toUnit, _fromUnit = _fromUnit, Factor = Factor, Offset = Offset};
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
