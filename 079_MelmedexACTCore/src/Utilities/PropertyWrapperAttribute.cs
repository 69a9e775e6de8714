/*
 * Attribute holding a DispId number and a ConverterType name, both fixed by the constructor and
 * read-only from outside.
 */
using System;

namespace Melmedex.ACT.Core.Utilities
{
    internal class PropertyWrapperAttribute : Attribute
    {
        public int DispId { get; private set; }
        public string ConverterType { get; private set; }

        public PropertyWrapperAttribute(int dispId, string converter)
        {
            DispId = dispId;
            ConverterType = converter;
        }
    }
}
