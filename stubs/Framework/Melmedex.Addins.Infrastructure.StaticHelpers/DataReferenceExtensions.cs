// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>DataModelHelper's reads and writes, called on the reference.</summary>
    public static partial class DataReferenceExtensions
    {
        public static T TryBind<T>(this DataReference reference, IQueryContext context) where T : class
        {
            return DataModelHelper.TryBind<T>(context, reference);
        }

        public static T GetProperty<T>(this DataReference reference, IQueryContext context, string property)
        {
            return DataModelHelper.GetProperty<T>(context, reference, property);
        }

        public static void SetProperty<T>(this DataReference reference, IProtectedContext context, string property, T value)
        {
            DataModelHelper.SetProperty<T>(context, reference, property, value);
        }
    }
}
