/*
 * Dictionary spec for any key and element types whose text conversion is taken over by a bound
 * simulation property's callback when present.
 */
namespace Melmedex.ACT.WorkBench.DataSpecs
{
    using Melmedex.ACT.Core.SimData;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core;

    public class CustomDictionarySpec<TKey, TElement> : DictionarySpec<TKey, TElement>, ICustomSpec
    {
        private SimProperty _property;

        public override string ConvertToString(object value, IExecutionContext context)
        {
            if (_property != null && _property.IsValue2StringCallbackDefined)
            {
                return _property.Value2String(_property.Value);
            }

            return base.ConvertToString(value, context);
        }

        /// <summary>
        /// Holds one property at a time; binding null restores base conversion.
        /// </summary>
        public void BindToProperty(SimProperty property)
        {
            _property = property;
        }
    }
}
