/*
 * Binds a scalar model parameter to a float property shown as a slider. The slider's range is the
 * parameter's Min and Max, converted from the parameter's unit into the unit the property
 * displays. ConvertedValue reads the property's value in the parameter's unit and skips conversion
 * when the two unit strings are equal. The constructor registers the instance as the property's
 * controller and sets IgnoreChange, which callers can read and toggle.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.DesignXplorer.RomApi.DataModel;
using Melmedex.DesignXplorer.RomViewer.Core.PropertyControllers;
using Melmedex.DesignXplorer.RomViewer.DataModel.UserObjectControllers;
using Melmedex.DesignXplorer.RomViewer.Interfaces;
using Melmedex.DesignXplorer.RomViewer.Utils;
using Melmedex.Core.Units;
using System.Globalization;

namespace Melmedex.DesignXplorer.RomViewer.DataModel.PropertyControllers
{
    public class ScalarParameterPropertyController : FloatPropertyController, IParameterPropertyController
    {
        private readonly AnalysisUserObjectController _analysis;
        private readonly Parameter _parameter;
        private bool _ignoreChange;

        public ScalarParameterPropertyController(ICustomAppExtAPI api, AnalysisUserObjectController analysis, ACT.Core.SimData.SimProperty prop, Parameter parameter) : base(api, analysis.UserObject, prop)
        {
            _analysis = analysis;
            _parameter = parameter;
            prop.Controller = this;
            // The flag starts true. This class only stores it, so it has effect only through
            // callers that check IgnoreChange.
            _ignoreChange = true;
        }

        public Parameter Parameter { get { return _parameter; } }
        public AnalysisUserObjectController Analysis { get { return _analysis; } }
        public string ParameterShortId { get { return Parameter.GetShortId(); } }
        public bool IgnoreChange { get { return _ignoreChange; } set { _ignoreChange = value; } }

        public double ConvertedValue
        {
            get
            {
                // Converts the displayed value from the property's unit back into the parameter's
                // unit, using the property's quantity name.
                var unit = Property.UnitString;
                if (CheckUnit(unit))
                    return PropertyValue;
                return UnitsManager.ConvertUnit(PropertyValue, unit, Parameter.Unit, Property.QuantityName);
            }
            set
            {
                var unit = Property.UnitString;
                if (CheckUnit(unit))
                    PropertyValue = value;
                PropertyValue = UnitsManager.ConvertUnit(value, Parameter.Unit, unit, Property.QuantityName);
            }
        }

        /// <summary>
        /// This is an exact, case-sensitive comparison of unit strings, so differently spelled
        /// names for the same unit still go through UnitsManager.
        /// </summary>
        private bool CheckUnit(string propUnit) => string.Equals(propUnit, Parameter.Unit);

        public override void oninit(IUserObject userObject, ISimProperty prop)
        {
            ((ACT.Core.SimData.SimProperty)Property).QuantityName = Parameter.Quantity;

            Property.Attributes.SetValue("presentation", "slider");
            var minDbl = Parameter.Min;
            var maxDbl = Parameter.Max;
            // conversion
            var propertyUnit = prop.UnitString;
            if (!CheckUnit(propertyUnit))
            {
                minDbl = UnitsManager.ConvertUnit(minDbl, Parameter.Unit, propertyUnit, Property.QuantityName);
                maxDbl = UnitsManager.ConvertUnit(maxDbl, Parameter.Unit, propertyUnit, Property.QuantityName);
            }
            // The invariant culture keeps '.' as the decimal separator whatever the user's locale
            // is.
            Property.Attributes.SetValue("min", minDbl.ToString(CultureInfo.InvariantCulture));
            Property.Attributes.SetValue("max", maxDbl.ToString(CultureInfo.InvariantCulture));
            Property.Attributes.SetValue("maxDigitsNumber", 5);

            // Only an unset value is initialised. It gets the midpoint of the converted range, so
            // min 10 and max 30 give 20; an existing value is kept.
            if (Property.Value == null)
                Property.Value = (minDbl + maxDbl)/2;

        }

        private void Property_ValueChanged(object sender, SimPropertyValueChangedEventArgs e)
        {
        }
    }
}
