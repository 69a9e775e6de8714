using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>
    /// Base datum class to be used as a base class for any template which contains base datum type like double/ float etc.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="EDBaseClass" />
    [Serializable]
    public abstract class BaseDatumClass<T> : EDBaseClass
    {
        /// <summary>
        /// The value
        /// </summary>
        protected T _value;
        /// <summary>
        /// The unit
        /// </summary>
        protected string _unit;
        protected uint _id;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDatumClass{T}"/> class.
        /// </summary>
        public BaseDatumClass()
        {
            // "[undefval]" marks a datum with no unit; the conversion methods return a plain copy
            // of any datum whose unit contains this marker.
            _unit = "[undefval]";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDatumClass{T}"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        public BaseDatumClass(BaseDatumClass<T> obj)
        {
            // A null source leaves the value at default(T) and marks the unit as undefined, rather
            // than throwing.
            if (obj != null)
            {
                _value = obj.Value;
                _unit = obj.Unit;
            }
            else
            {
                _unit = "[undefval]";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDatumClass{T}"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public BaseDatumClass(T value, string unit)
        {
            _value = value;
            _unit = unit;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public virtual T Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit
        {
            get
            {
                return _unit;
            }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public virtual void SetValue(T value, string unit)
        {
            _value = value;
            _unit = unit;

            // Raised on every call; DatumClass overrides this to skip the event when nothing
            // changed.
            OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
        }
        /// <summary>
        /// Retrieves the datums with the specified unit or unit system.
        /// If unit or unit system is empty or not set, the default unit will be taken.
        /// If the requested unit or unit system is different that the unit used in this datum object, then the datum value will
        /// be converted to the requested unit or requested unit from the unit system.
        /// If the quantityType is not set, then it will be automatically determined. But it is recommended to set the quantityType.
        /// You need to use the quantityType if the requested unitOrSystem is a unit  system.
        /// </summary>
        /// <param name="requestedUnitOrSystem">The required unit or unit system.</param>
        /// <param name="quantityType">Type of the quantity. Typcial quantity types include : Pressure, Acceleration, Height, Length, Stress, force, energy, power, temperature...</param>
        /// <returns></returns>
        public abstract IDatum GetConvertedDatum(string requestedUnitOrSystem, string quantityType);

        /// <summary>
        /// Gets the datum with the specified unit or unit system.
        /// The difference from GetConvertedDatum is the way Value is converted. This call gets a normal conversion factor and multiplies it by the datum's value and not including the offsets. This method is used typically for temperature when getting gradients. The temperature conversion is typically respresented by some scale factor (k) and an offset (n). Gradient conversion is just a thermal difference so aligns with the multiplier so we just use k * deltaT. This is different to GetConvertedDatum which calcuates conversion factor k * value + n.
        /// Returns  GetConvertedDatum(uniSystem, quantityType).Value minus the converted value of 0.
        /// Handling of unit system or undefined values. 
        /// In such conditions, we return the datum as it is.
        /// If unit or unit system is empty or not set, the default unit will be taken.
        /// If the requested unit or unit system is different that the unit used in this datum object, then the datum value will
        /// be converted to the requested unit or requested unit from the unit system.
        /// If the quantityType is not set, then it will be automatically determined. But it is recommended to set the quantityType.
        /// You need to use the quantityType if the requested unitOrSystem is a unit system.
        /// </summary>
        /// <param name="requestedUnitOrSystem">The required unit or unit system.</param>
        /// <param name="quantityType">Type of the quantity. Typcial quantity types include : Pressure, Acceleration, Height, Length, Stress, force, energy, power, temperature...</param>
        /// <returns></returns>
        public abstract IDatum GetConvertedOffsetDatum(string requestedUnitOrSystem, string quantityType);
    }

    /// <summary>
    /// A double-valued datum. The default constructor stores the sentinel 7.888609052210118e-31 as
    /// its value, and conversion passes that sentinel through unchanged so an unset value is never
    /// scaled.
    /// </summary>
    [Serializable]
    [Guid("8CD6EDF4-908A-4ae6-B48A-978CA39AE3F5")]
    public class DatumClass : BaseDatumClass<double>, IDatum
    {
        protected  EnumEDChangedType EDChangedType;
        protected  string EDChangedTypeName;
     
        /// <summary>
        /// The ID counter lock
        /// </summary>
        protected readonly static Object IdCounterLock = new Object();
        private static uint _idCounter = 1;
     

        /// <summary>
        /// Initializes a new instance of the <see cref="DatumClass"/> class.
        /// </summary>
        public DatumClass()
            : base(7.888609052210118e-31, "[undefval]")
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DatumClass"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        public DatumClass(DatumClass obj)
            : base(obj)
        {
        }


 

        /// <summary>
        /// Initializes a new instance of the <see cref="DatumClass"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public DatumClass(double value, string unit)
            : base(value, unit)
        {
        }

        /// <summary>
        /// IDs are unique per process until the counter reaches uint.MaxValue; it then wraps to 1,
        /// so IDs can repeat after about 4.29 billion instances.
        /// </summary>
        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                if (_idCounter == uint.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n DatumClass ID reached MaxValue");
                }
                // The post-increment runs under the lock, so concurrent constructions never share
                // an ID.
                this.ID = _idCounter++;
            }
        }

        /// <summary>
        /// Copies the value and unit, and always raises DataModified, even when they are equal to
        /// the current ones.
        /// </summary>
        public void Clone(IDatum datum)
        {
            _value = datum.Value;
            _unit = datum.Unit;

            OnDataModified(new DataModifiedEventArgs(this.ToString(), null, false));
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="unit">The unit.</param>
        public override void SetValue(double value, string unit)
        {
            // Skips the base call, and so the DataModified event, when the value is equal within
            // Util.DBL_Equal and the unit string is identical.
            if (Util.DBL_Equal(value, _value) && unit == _unit)
                return;

            base.SetValue(value, unit);
        }

        /// <summary>
        /// Returns a new datum and never changes this one. If the conversion throws, the error is
        /// only written to the console and the result keeps the unconverted value with this
        /// datum's own unit.
        /// </summary>
        public override IDatum GetConvertedDatum(string requestedUnitOrSystem, string quantityType)
        {
            // Empty or undefined units on either side, or an identical unit, give an unconverted
            // copy.
            if (string.IsNullOrEmpty(_unit) || string.IsNullOrEmpty(requestedUnitOrSystem) ||
                _unit.Contains("[undefval]") || requestedUnitOrSystem.Contains("[undefval]") || _unit == requestedUnitOrSystem)
                return new DatumClass(this);

             String requestedUnit = requestedUnitOrSystem;
             double value = _value;
            try
            {
                // If the requested unit or unit system is a unit system and not a unit,
                // for example "cgs","si", we need to know what is its corresponding unit, specific to the quantity type.
                // An example of a quantity type is "Velocity".
                if (Util.IsUnitSystem(requestedUnitOrSystem))
                {
                    // A unit system names no single unit, so the quantity type is needed to pick
                    // one; for example, a velocity in "si" resolves to that system's velocity
                    // unit.
                    if (quantityType == null)
                        throw new Exception(String.Format("Unit system [{0}] used without a quantityType", requestedUnitOrSystem));
                    else if (!Util.UnitsManagerWrapper.IsValidQuantityName(quantityType) || !Util.UnitsManagerWrapper.IsValidQuantityUnit(quantityType, _unit))
                        throw new Exception(String.Format("Invalid quantityType [{0}] used with unit [{1}]", quantityType, _unit));

                    requestedUnit = Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(requestedUnitOrSystem, quantityType);
                }

                            // The unset sentinel is passed through as is; converting it would turn
                            // it into an ordinary number that no longer matches the sentinel.
                            if (Util.DBL_Equal(_value, 7.888609052210118e-31))
                            {
                     value = _value;
                }
                else
                {
                    value = Util.UnitsManagerWrapper.ConvertUnit(_value, _unit, requestedUnit, quantityType);

                }
            }
            catch (Exception exp)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat(@"Failed to convert from [{0}] to [{1}]", _unit, requestedUnit);
                if (!string.IsNullOrEmpty(quantityType))
                    builder.AppendFormat(@", using quantityType [{0}]", quantityType);

                Console.WriteLine(builder.ToString());
                Console.WriteLine(exp.StackTrace);
                requestedUnit = _unit;
                value = _value;
            }

            return new DatumClass(value, requestedUnit);
        }

        /// <summary>
        /// Converts a difference, such as a temperature gradient, without the scale offset: the
        /// result is conv(v) - conv(0). With a conversion k*v + n, this gives k*v. For example, a
        /// step of 10 degC becomes 18 degF, because conv(10) = 50, conv(0) = 32, and 50 - 32 = 18.
        /// </summary>
        public override IDatum GetConvertedOffsetDatum(string requestedUnitOrSystem, string quantityType)
        {
            if (string.IsNullOrEmpty(_unit) || string.IsNullOrEmpty(requestedUnitOrSystem) ||
                _unit.Contains("[undefval]") || requestedUnitOrSystem.Contains("[undefval]") || _unit == requestedUnitOrSystem)
                return new DatumClass(this);

            String requestedUnit = requestedUnitOrSystem;
            // First offset the value by the difference between the from unit 0 value and the unit value
            Melmedex.EngineeringData.Core.IDatum datum = GetConvertedDatum(requestedUnit, quantityType);
            // A sentinel result means the value was unset; it is returned without subtracting the
            // zero point.
            if ( Util.DBL_Equal(datum.Value, 7.888609052210118e-31))
                return datum;

            // If the zero-point conversion fails, value stays 0, so the result falls back to the
            // full offset conversion.
            double value = 0;
            try
            {
                // If the requested unit or unit system is a unit system and not a unit,
                // for example "cgs","si", we need to know what is its corresponding unit, specific to the quantity type.
                if (Util.IsUnitSystem(requestedUnitOrSystem))
                {
                    if (quantityType == null)
                        throw new Exception(String.Format("Unit system [{0}] used without a quantityType", requestedUnitOrSystem));
                    else if (!Util.UnitsManagerWrapper.IsValidQuantityName(quantityType) || !Util.UnitsManagerWrapper.IsValidQuantityUnit(quantityType, _unit))
                        throw new Exception(String.Format("Invalid quantityType [{0}] used with unit [{1}]", quantityType, _unit));

                    requestedUnit = Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(requestedUnitOrSystem, quantityType);
                }

                // Converting 0 gives the offset n of the target scale, which is subtracted from
                // the converted value below.
                value =Util.UnitsManagerWrapper.ConvertUnit(0, _unit, requestedUnit, quantityType);
            }
            catch (Exception exp)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat(@"Failed to convert from [{0}] to [{1}]", _unit, requestedUnit);
                if (!string.IsNullOrEmpty(quantityType))
                    builder.AppendFormat(@", using quantityType [{0}]", quantityType);

                Console.WriteLine(builder.ToString());
                Console.WriteLine(exp.StackTrace);
            }

            return new DatumClass(datum.Value - value, datum.Unit);
        }

        #region IDatum Members
        public IDatum Clone()
        {
             return new DatumClass(this);
        }
        public override double Value
        {
            get
            {
                return base.Value;
            }
            
        }
      

        /// <summary>
        /// Compares in this datum's units by converting itself to the other datum's unit before
        /// comparing. It records the outcome for GetLastState, and a null argument is reported as
        /// datumRemoved.
        /// </summary>
        public bool EqualsTo(IDatum DatumObj)
        {
             

            EDChangedType = EnumEDChangedType.datumNotModified;
           EDChangedTypeName="";
            if (DatumObj == null || DatumObj==null)
            {
                EDChangedType = EnumEDChangedType.datumRemoved;
                EDChangedTypeName = "";
                return false;
            }

            IDatum localDatumRef = DatumObj;

            if (localDatumRef == null || localDatumRef == null)
            {
                EDChangedType = EnumEDChangedType.datumRemoved;
                EDChangedTypeName = "";
                return false;
            }
            else
            {
                 bool theFlag=true;
                 if(localDatumRef.Unit!=this._unit)
                 {
                     // The quantity type is passed as null, so the conversion relies on the unit
                     // strings alone.
                     if(Util.DBL_Equal(localDatumRef.Value,this.GetConvertedDatum(localDatumRef.Unit,null).Value))
                     {
                         EDChangedType = EnumEDChangedType.datumNotModified;
                         theFlag=true;
                     }
                     else
                     {
                         EDChangedType = EnumEDChangedType.datumValueChanged;
                         // The status text holds this datum's own value and unit, formatted with
                         // the invariant culture so the decimal separator is the same on every
                         // locale.
                         EDChangedTypeName = this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)+ " "+this.Unit.ToString();
                         theFlag=false;
                     }
                 }
                 else
                 {
                     if (Util.DBL_Equal(localDatumRef.Value, this._value))
                     {
                         EDChangedType = EnumEDChangedType.datumNotModified;
                         theFlag = true;
                     }
                     else
                     {
                         EDChangedType = EnumEDChangedType.datumValueChanged;
                         EDChangedTypeName = this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + this.Unit.ToString();
                         theFlag = false;
                     }
                 }
                 return theFlag;
            }
        }

        public bool GetLastState(out EnumEDChangedType Status, out string StatusText)
        {
            Status = EDChangedType;
            StatusText = EDChangedTypeName;
            // Returns true when the numeric status code is a multiple of 100, which is how the
            // "not modified" codes are treated here.
            return ((int)EDChangedType % 100 == 0);
        }

        #endregion
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
       
    }
}
