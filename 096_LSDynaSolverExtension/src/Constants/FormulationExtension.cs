/*
 * Converts enum members to and from their DescriptionAttribute text by reflecting over the enum's
 * fields.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace LSDynaSolverExtension.Constants
{
    public static class FormulationExtension
    {
        /// <summary>
        /// Returns the first description on the field named after the value, else the bare name;
        /// the value must be one named member, since a combined or undefined value has no field of
        /// that name.
        /// </summary>
        public static string GetDescription(this Enum myEnum) 
        {   
            string result;
            FieldInfo fieldInfo = myEnum.GetType().GetField(myEnum.ToString(CultureInfo.InvariantCulture)); 
            var descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (descriptionAttributes.Length > 0)
            {
                result = descriptionAttributes[0].Description;
            }
            else
            {
                result = myEnum.ToString(CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Scans members in Enum.GetValues order and returns the first whose description equals
        /// value exactly; members without a description never match, and no match returns
        /// defaultValue.
        /// </summary>
        public static T ToEnum<T>(this string value, T defaultValue)
        {
            foreach (T enumValue in Enum.GetValues(typeof(T)))
            {
                FieldInfo fieldInfo = enumValue.GetType().GetField(enumValue.ToString()); 
                var descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (descriptionAttributes.Length > 0 && descriptionAttributes[0].Description == value)
                {
                    return enumValue;
                }
            }
            return defaultValue;
        }
    }
}
