// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec : IDataSpecProperties
    {
        /// <summary>Whether the spec's attribute sets a default.</summary>
        public bool DefaultSetOnSpecAttribute { get { return Default != null; } }

        /// <summary>Whether two values of the member are the same (numbers compared as numbers).</summary>
        public bool AreValuesEqual(object first, object second)
        {
            if (Equals(first, second)) return true;
            if (first == null || second == null) return false;
            if (first is IConvertible && second is IConvertible && !(first is string) && !(second is string))
            {
                try { return Convert.ToDouble(first, CultureInfo.InvariantCulture) == Convert.ToDouble(second, CultureInfo.InvariantCulture); }
                catch (FormatException) { return false; }
                catch (InvalidCastException) { return false; }
            }
            return false;
        }

        /// <summary>The members of the entity that apply to it: those of its properties the type declares (all of them
        /// where the spec lists no members).</summary>
        public string[] GetObjectApplicableMembers(DataReference entity, IEnumerable<KeyValuePair<string, object>> properties, IQueryContext context)
        {
            IEnumerable<string> names = properties.Select(p => p.Key);
            var structure = this as StructSpec;
            if (structure != null)
            {
                var declared = new HashSet<string>(structure.GetMemberNames());
                if (declared.Count > 0) names = names.Where(declared.Contains);
            }
            return names.ToArray();
        }
    }

    /// <summary>The spec of a list member: the spec of its items.</summary>
    public interface IListSpecProperties : IDataSpecProperties
    {
        DataSpec ElementSpec { get; }
    }

    /// <summary>The spec of a dictionary member: the spec of its values.</summary>
    public interface IDictionarySpecProperties : IDataSpecProperties
    {
        DataSpec ElementSpec { get; }
    }

    internal static class ElementSpecs
    {
        public static DataSpec Of(Type type)
        {
            if (type == typeof(DataReference)) return new DataReferenceSpec();
            if (type == typeof(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)) return new DataContainerReferenceSpec();
            if (type == typeof(List<DataReference>)) return new ListSpec<DataReference>();
            return new DataSpec(type);
        }
    }

    public partial class ListSpec<T> : IListSpecProperties
    {
        public DataSpec ElementSpec { get { return ElementSpecs.Of(typeof(T)); } }
    }

    public partial class DictionarySpec<TKey, TValue> : IDictionarySpecProperties
    {
        public DataSpec ElementSpec { get { return ElementSpecs.Of(typeof(TValue)); } }
    }
}
