// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melviren.TabularData;
using FilterData = Melmedex.EngineeringData.Utilities.FilterInformation.FilterData;

namespace Melmedex.EngineeringData.Commands.Deportment
{
    /// <summary>The toolbox catalogue of property definitions, read from the master material: a category a property
    /// type, an entry each of its tables (definition method, behavior and qualifiers), in the master's order. An
    /// entry's place in the catalogue orders the rows of the detail view.</summary>
    public class DeportmentManager
    {
        private static readonly DeportmentManager instance = new DeportmentManager();

        private List<Category> categories;

        public static DeportmentManager Instance { get { return instance; } }

        private List<Category> Categories
        {
            get
            {
                if (categories != null) return categories;
                var read = new List<Category>();
                IMaterial master = Addin.MasterMaterial;
                if (master != null)
                {
                    foreach (IMaterialProperty property in master.MaterialProperties)
                    {
                        var category = new Category(property.TypeName);
                        foreach (IMaterialPropertyData table in property.MaterialPropertyDatas)
                        {
                            var entry = new ToolboxMaterialProperty(property.TypeName, table.DefinitionMethod ?? string.Empty,
                                table.Behavior ?? string.Empty, table.QualifierColl == null ? string.Empty : table.QualifierColl.ToString());
                            // Named as the table's full name is (LocaleHelper): its definition's affix, the behavior before.
                            entry.MethodAffix = table.DefinitionAffix;
                            entry.BehaviorAffix = "prefix";
                            IQualifier source = table.QualifierColl == null ? null : table.QualifierColl.GetByName("source");
                            if (source != null && !string.IsNullOrEmpty(source.Qualification)) entry.Target.Add(source.Qualification);
                            category.Properties.Add(entry);
                        }
                        read.Add(category);
                    }
                }
                return categories = read;
            }
        }

        /// <summary>The catalogue for a solver filter: entries meant for other solvers only are left out.</summary>
        public IEnumerable<Category> GetCategories(FilterData target)
        {
            string solver = target == null ? null : target.Solver;
            foreach (Category category in Categories)
            {
                if (string.IsNullOrEmpty(solver)) { yield return category; continue; }
                var filtered = new Category(category.Name);
                filtered.Properties.AddRange(category.Properties.Where(p => p.Target.Count == 0 || p.Target.Contains(solver)));
                if (filtered.Properties.Count > 0) yield return filtered;
            }
        }

        /// <summary>The place of the entry of that type, definition, behavior and qualifiers (those given) in the
        /// catalogue; after every entry when it has none.</summary>
        public int GetDefinitionIndex(string typeName, string definitionMethod, string behavior, string qualifierColl)
        {
            int index = 0;
            foreach (Category category in Categories)
                foreach (ToolboxMaterialProperty entry in category.Properties)
                {
                    if (entry.Name == typeName && (definitionMethod == null || entry.Method == definitionMethod)
                        && (behavior == null || entry.Behavior == behavior)
                        && (string.IsNullOrEmpty(qualifierColl) || entry.QualifierColl == qualifierColl))
                        return index;
                    index++;
                }
            return index;
        }

        public int GetDefinitionIndex(MaterialPropertyKey key)
        {
            return GetDefinitionIndex(key.TypeName, key.DefinitionMethod, key.Behavior, key.QualifierColl);
        }

        /// <summary>The place of a table of another type added under a property (its supporting data): after the
        /// property's own entries, in the order of the added type's entries.</summary>
        public int GetAddDefinitionIndex(string propertyTypeName, string typeName, string definitionMethod, string behavior, string qualifierColl)
        {
            int count = Categories.Sum(c => c.Properties.Count);
            return GetDefinitionIndex(propertyTypeName, null, null, null) + count + GetDefinitionIndex(typeName, definitionMethod, behavior, qualifierColl);
        }
    }
}
