// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Core.DataSpecs
{
    /// <summary>The spec of an object that adapts a parameter: a "Value" of the parameter's type, and what is added.</summary>
    public partial class ParameterAdapterTypeSpec : DataEntitySpec
    {
        public ParameterAdapterTypeSpec(Type valueType, DataObjectContainer container) : base("ParameterAdapter")
        {
            Container = container;
            AddMember("Value", new DataSpec(valueType));
        }
    }
}
