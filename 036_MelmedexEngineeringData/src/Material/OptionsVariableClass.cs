using System;

using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Material
{
    /// <summary>
    /// Represents an options variable class within the material library.
    /// </summary>
    public class OptionsVariableClass : MaterialVariableClass
    {
        /// <summary>
        /// Constructs an instance of the <see cref="OptionsVariableClass"/> type.
        /// </summary>
        public OptionsVariableClass()
            : base()
        {
        }

        /// <summary>
        /// Constructs an instance of the <see cref="OptionsVariableClass"/> type.
        /// </summary>
        /// <param name="anotherVariable">The source options variable class to copy.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when <paramref name="anotherVariable" /> is null.</exception>
        public OptionsVariableClass(IDataVariable anotherVariable) : base(anotherVariable)
        {
        }
    }
}
