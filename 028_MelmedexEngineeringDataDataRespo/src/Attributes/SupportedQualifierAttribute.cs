/*
 * Declares a qualifier that a responder requires. Several may be placed on one class, and the
 * controller gathers them into a name-to-value dictionary.
 */
using System;

namespace Melmedex.EngineeringData.DataResponder.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class SupportedQualifierAttribute : Attribute
    {
        private String  _qualifierName;

        private String  _qualifierValue;

        public String QualifierName
        {
            get
            {
                return _qualifierName;
            }
        }

        public String QualifierValue
        {
            get
            {
                return _qualifierValue;
            }
        }


        /// <summary>
        /// A null filter means any value of that qualifier matches; otherwise the data's
        /// qualification must equal the filter. The controller ignores empty names.
        /// </summary>
        public SupportedQualifierAttribute(String name, String filter = null)
        {
            _qualifierName = name;
            _qualifierValue = filter;
        }
    }
}
