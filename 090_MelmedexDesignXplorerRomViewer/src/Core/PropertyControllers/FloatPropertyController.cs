/*
 * Checks a double-valued property against optional upper and lower bounds taken from its "max" and
 * "min" attributes. oninit turns each attribute into a limit: if its text names another property
 * of the same user object, that property becomes a dynamic limit; otherwise the text is parsed as
 * a number and kept as a static limit. isvalid compares the current value with whichever limits
 * were set. oninit must run before isvalid, or no bound applies.
 */
using System;
using System.Globalization;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers
{
    public class FloatPropertyController : PropertyController<double>
    {
        double? _staticUpperLimit;
        public double UpperDynamicLimit
        {
            // Reads the other property's value on every call, so the limit follows later edits to
            // it; isvalid reads it only when oninit found a limit property.
            get { return Convert.ToDouble(_upperLimitProperty.Value); }
        }

        public double LowerDynamicLimit
        {
            get { return Convert.ToDouble(_lowerLimitProperty.Value); }
        }

        double? _staticLowerLimit;
        ISimProperty _upperLimitProperty;
        bool _hasDynamicUpperLimit;
        ISimProperty _lowerLimitProperty;
        bool _hasDynamicLowerLimit;

        protected bool BoundStrict;

        public FloatPropertyController(ICustomAppExtAPI api, IUserObject userObject, ISimProperty prop)
            :
                base(api, userObject, prop)
        {
            _upperLimitProperty = null;
            _lowerLimitProperty = null;
            _staticLowerLimit = null;
            _staticUpperLimit = null;
        }

        public virtual void oninit(IUserObject userObject, ISimProperty prop)
        {
            string tmpMaxString, tmpMinString;
            ISimProperty tmpProp;
            double tmpMax, tmpMin;

            // max
            if (Property.Attributes.Contains("max"))
            {
                tmpMaxString = Property.Attributes.GetStringValue("max");

                // A matching property of the same user object is preferred over parsing the text
                // as a number. For example, "Thickness" gives a dynamic limit, while "2.5" gives a
                // static limit of 2.5.
                tmpProp = UserObject.Properties[tmpMaxString];

                if (tmpProp != null)
                {
                    _upperLimitProperty = tmpProp;
                    _hasDynamicUpperLimit = true;
                }
                else if (Double.TryParse(tmpMaxString, NumberStyles.Any, CultureInfo.InvariantCulture, out tmpMax))
                {
                    // Parsing uses the invariant culture, so "0.5" reads the same in every locale.
                    // Text that neither names a property nor parses leaves this side with no
                    // limit.
                    _staticUpperLimit = tmpMax;
                }
            }

            // min
            if (Property.Attributes.Contains("min"))
            {
                tmpMinString = Property.Attributes.GetStringValue("min");

                tmpProp = UserObject.Properties[tmpMinString];

                if (tmpProp != null)
                {
                    _lowerLimitProperty = tmpProp;
                    _hasDynamicLowerLimit = true;
                }
                else if (Double.TryParse(tmpMinString, NumberStyles.Any, CultureInfo.InvariantCulture, out tmpMin))
                {
                    _staticLowerLimit = tmpMin;
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive, and the first failed check returns false. With min 0 and max
        /// 1, a value of 1 passes and 1.2 fails. A side has a static or a dynamic limit, never
        /// both, because oninit sets only one of them.
        /// </summary>
        public bool isvalid(IUserObject userObject, ISimProperty prop)
        {
            // static upper bound
            if (_staticUpperLimit.HasValue)
            {
                if (PropertyValue > _staticUpperLimit && _staticUpperLimit.HasValue)
                    return false;
            }

            // dynamic upper bound
            if (_hasDynamicUpperLimit)
            {      
                if (PropertyValue > UpperDynamicLimit)
                    return false;
            }

            // static lower bound
            if (_staticLowerLimit.HasValue)
            {
                if (PropertyValue < _staticLowerLimit && _staticLowerLimit.HasValue)
                    return false;
            }

            // dynamic lower bound
            if (_hasDynamicLowerLimit)
            {
                if (PropertyValue < LowerDynamicLimit)
                    return false;
            }

            return true;
        }
    }
}
