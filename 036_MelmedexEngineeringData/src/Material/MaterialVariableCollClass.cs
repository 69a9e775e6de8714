/*
 * Gives each collection instance an ID from a counter shared by all instances, and creates the
 * variable type that fits the owning material property.
 */
using Melmedex.EngineeringData.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Melmedex.EngineeringData.Material
{
    [Serializable]
    [Guid("ED146414-5D6E-4cad-930B-E5FFB4E36F83")]
    public class MaterialVariableCollClass : VariableColl, IMaterialVariableColl
    {
        protected static readonly object IdCounterLock = new object();
        /// <summary>
        /// The lock keeps two constructions from taking the same ID. When the counter reaches
        /// UInt32.MaxValue it restarts at 1, so IDs can repeat after the wrap and MaxValue itself
        /// is never handed out.
        /// </summary>
        protected override void CounterConstruct()
        {
            lock (IdCounterLock)
            {
                if (_idCounter == UInt32.MaxValue)
                {
                    _idCounter = 1;
                    TraceWrapper.WriteLine("\n MaterialVariableCollClass ID reached MaxValue");
                }
                ID = _idCounter;
                _idCounter++;
            }
        }
        private static uint _idCounter = 1;
        /// <summary>
        /// Checks run in a fixed order: an "Options Variable" name, then a "Field Variable"
        /// qualifier, then the owner's type. The first two return before TypeName is set.
        /// </summary>
        protected override IDataVariable CreateVariable(string name = null, IEnumerable<string> qualifiers = null)
        {
            if (name != null && name == "Options Variable")
            {
                return new OptionsVariableClass() as IDataVariable;
            }
            if (qualifiers != null && qualifiers.Contains("Field Variable"))
            {
                return new FieldVariableClass() as IDataVariable;
            }
            IDataVariable newVariable;
            if (this.Owner.TypeName == "Elasticity" && this.Owner.Behavior == "Isotropic")
            {
                newVariable = new MaterialIsoElasticVariableClass() as IDataVariable;
            }
            else if (this.Owner.TypeName == "S-N Curve" && this.Owner.DefinitionMethod == "Bilinear")
            {
                // Bilinear S-N curves get the deriving variable class, the type DeriveSNCurveDatum
                // casts its siblings to.
                newVariable = new MaterialSNCurveVariableClass() as IDataVariable;
            }
            else if (this.Owner.TypeName == "Prony")
            {
                newVariable = new MaterialItemVariableClass() as IDataVariable;
            }
            else
            {
                newVariable = new MaterialVariableClass() as IDataVariable;
            }
            if (name != null)
            {
                newVariable.TypeName = name;
            }
            return newVariable;
        }
    }
}
