using System;

namespace Melmedex.ACT.Core.Utilities
{
    /// <summary>
    /// Use this attribute to wrap an objet with an adaptor. 
    /// Example : [Wrapper(typeof(Melmedex.Core.Units.Quantity))]
    /// </summary>
    public class WrapperAttribute : Attribute
    {
        public Type WrappedType { get; private set; }

        public WrapperAttribute(Type wrappedType)
        {
            WrappedType = wrappedType;
        }
    }
}
