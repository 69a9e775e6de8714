/*
 * Base attribute that tags a property with a converter name, a value type and a dispId, and turns
 * its value into a Python journal line.
 */
using System;

namespace Melmedex.ACT.Core.Utilities.Converters
{
    public abstract class PropertyConverterAttribute : Attribute
    {
        public string Name { get; private set; }
        public Type ValueType { get; private set; }

        public int DispId { get; private set; }

        protected PropertyConverterAttribute(string name, Type valueType, int dispId) { Name = name; ValueType = valueType; DispId = dispId; }
        
        /// <summary>
        /// The default match is exact equality with DispId. The method is virtual so a subclass can
        /// claim more ids.
        /// </summary>
        public virtual bool IsWrappingDispId(int dispId) { return dispId == DispId; }

        public abstract string ConvertToPythonJournalString(string variableName, object value);
    }

}
