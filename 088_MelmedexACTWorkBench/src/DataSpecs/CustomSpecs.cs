/*
 * Six data specs (integer, list, option, quantity, real and string) each let a bound SimProperty
 * supply the text shown for a value. BindToProperty stores the property, and ConvertToString then
 * asks it for text through its Value2String callback. The callback is used only when a property is
 * bound and reports the callback as defined. Before binding, or without a callback, the inherited
 * spec's own conversion is returned.
 */
using Melmedex.ACT.Core.SimData;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.DataSpecs
{
    public class CustomIntegerSpec<TInt>:IntegerSpec<TInt>, ICustomSpec
    {
        /// <summary>
        /// Null until BindToProperty is called; while null, every conversion goes to the inherited
        /// formatter.
        /// </summary>
        private SimProperty _property;

        public override string ConvertToString(object value, IExecutionContext context)
        {
            // On the callback path the value argument is ignored: the text is built from the
            // property's current Value, so passing some other value still yields the property's
            // own text.
            return _property != null && _property.IsValue2StringCallbackDefined ? 
                _property.Value2String(_property.Value) : 
                base.ConvertToString(value, context);
        }

        public void BindToProperty(SimProperty property)
        {
            // A later call replaces the earlier property, and passing null returns conversion to
            // the base spec.
            _property = property;
        }
    }

    public class CustomListSpec<TElement>:ListSpec<TElement>, ICustomSpec
    {
        private SimProperty _property;

        public override string ConvertToString(object value, IExecutionContext context)
        {
            return _property != null && _property.IsValue2StringCallbackDefined ? 
                _property.Value2String(_property.Value) : 
                base.ConvertToString(value, context);
        }

        public void BindToProperty(SimProperty property)
        {
            _property = property;
        }
    }

    public class CustomOptionSpec:OptionSpec, ICustomSpec
    {
        private SimProperty _property;

        public override string ConvertToString(object value, IExecutionContext context)
        {
            return _property != null && _property.IsValue2StringCallbackDefined ? 
                _property.Value2String(_property.Value) : 
                base.ConvertToString(value, context);
        }

        public void BindToProperty(SimProperty property)
        {
            _property = property;
        }
    }

    public class CustomQuantitySpec:QuantitySpec, ICustomSpec
    {
        private SimProperty _property;

        public override string ConvertToString(object value, IExecutionContext context)
        {
            return _property != null && _property.IsValue2StringCallbackDefined ? 
                _property.Value2String(_property.Value) : 
                base.ConvertToString(value, context);
        }

        public void BindToProperty(SimProperty property)
        {
            _property = property;
        }
    }

    public class CustomRealSpec<TReal>:RealSpec<TReal>, ICustomSpec
    {
        private SimProperty _property;

        public override string ConvertToString(object value, IExecutionContext context)
        {
            return _property != null && _property.IsValue2StringCallbackDefined ? 
                _property.Value2String(_property.Value) : 
                base.ConvertToString(value, context);
        }

        public void BindToProperty(SimProperty property)
        {
            _property = property;
        }
    }

    public class CustomStringSpec:StringSpec, ICustomSpec
    {
        private SimProperty _property;

        public override string ConvertToString(object value, IExecutionContext context)
        {
            // A property that is bound but has no callback still falls through to StringSpec's
            // conversion rather than returning null.
            return _property != null && _property.IsValue2StringCallbackDefined ? 
                _property.Value2String(_property.Value) : 
                base.ConvertToString(value, context);
        }

        public void BindToProperty(SimProperty property)
        {
            _property = property;
        }
    }
}
