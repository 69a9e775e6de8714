// Missing from the first commit: members written from the classes that implement it and their callers.
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    public partial interface IVariableTableColl : ICollectionCpp
    {
        IVariableTable AddNew();
        IVariableTable GetByType(string typeName);
        IVariableTable GetByType(IVariableTable srcTable);
        IVariableTable GetByType(string type, string definitionMethod, string behavior);
        IVariableTable GetByQualifier(string typeName, IQualifierColl qualifierColl, bool bSparseLookUp, bool bIgnoreOptionQualifiers);
        IVariableTable GetByName(string name);
        void Remove(IVariableTable item);
        void RemoveAt(int index);
        void RemoveAll();
        bool EqualsTo(IVariableTableColl VariableTableCollObj);
        bool GetLastState(out EnumEDChangedType Status, out string StatusText);
        void Add(IVariableTable item);
        bool Contains(IVariableTable item);
        IVariableTable Get(int index);
    }
}
