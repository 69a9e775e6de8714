// Missing from the first commit: the name 026 gives a property's collection of tables (IVariableTableColl).
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Core
{
    public partial interface TabularDataCollection : ICollectionCpp { }
}
