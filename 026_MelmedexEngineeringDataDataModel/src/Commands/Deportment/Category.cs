// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands.Deportment
{
    /// <summary>A group of the Engineering Data toolbox: its property entries and its sub-groups.</summary>
    public class Category
    {
        public Category(string name)
        {
            Name = name;
            Properties = new List<ToolboxMaterialProperty>();
            SubCategories = new List<Category>();
        }

        public string Name { get; private set; }

        public List<ToolboxMaterialProperty> Properties { get; private set; }

        public List<Category> SubCategories { get; private set; }
    }
}
