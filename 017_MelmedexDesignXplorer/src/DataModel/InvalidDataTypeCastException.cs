using System;

namespace Melmedex.DesignXplorer.DataModel
{
    /// <summary>A value of a parameter asked for as a type its data type cannot give (string levels as numbers).</summary>
    public class InvalidDataTypeCastException : InvalidCastException
    {
        public InvalidDataTypeCastException(string message) : base(message)
        {
        }
    }
}
