/*
 * Marks a responder class with the data type name it answers. At most one is allowed per class,
 * and DataResponseController throws for a null or empty name.
 */
using System;

namespace Melmedex.EngineeringData.DataResponder.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=false, Inherited=false)]
    public sealed class SupportedDataAttribute : Attribute
    {
        private String _DataName;

        public String DataName
        {
            get
            {
                return _DataName;
            }
        }

        public SupportedDataAttribute(string type)
        {
            _DataName       = type;
        }
    }
}
