/*
 * Wraps an IDXVariableInfo in a data object registered under the "DXVariableInfo" entity type, and
 * exposes it through the generic Bind and Implements queries as IVariableInfo or
 * IVariableDataIter. Any other interface goes to the base class.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melviren.TabularData;

namespace Melmedex.DesignXplorer.DataModel
{
    [DataEntity(DXVariableInfoDataObject.EntityType, Exposure = ExposureLevel.SharedEvent)]
    class DXVariableInfoDataObject : DataObject
    {
        public const string EntityType = "DXVariableInfo";

        public DXVariableInfoDataObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
        }

        IDXVariableInfo _variable;
        public IDXVariableInfo Variable
        {
            get { return _variable; }
            set { _variable = value; }
        }

        public override TInterface Bind<TInterface>()
        {
            if (typeof(TInterface) == typeof(Melviren.TabularData.IVariableInfo))
                return (object)_variable as TInterface;
            if (typeof(TInterface) == typeof(Melviren.TabularData.IVariableDataIter))
                return _variable == null? default(TInterface): (object)_variable.GetValueIterator() as TInterface;

            return base.Bind<TInterface>();
        }

        public override bool Implements<TInterface>()
        {
            // Both interfaces are reported only while a variable is set. With no variable, the
            // answer comes from the base class.
            if (_variable != null
                && (typeof(TInterface) == typeof(Melviren.TabularData.IVariableInfo)
                || typeof(TInterface) == typeof(Melviren.TabularData.IVariableDataIter)))
                return true;
            return base.Implements<TInterface>();
        }
    }
}
