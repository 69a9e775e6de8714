// Missing from the first commit: what the Engineering Data GUI (031) reads of a property, written from its calls.
namespace Melmedex.EngineeringData.Material
{
    public partial interface IMaterialProperty
    {
        /// <summary>The reference the Engineering Data add-in keeps for the property's data object.</summary>
        Melmedex.Core.DataModel.DataReference DataReference { get; set; }

        /// <summary>The table of the property's own type under its active qualifiers (its definition and behaviour), found as
        /// GetMaterialPropertyDataByType finds it: a table's further qualifiers (its "Derive from", ...) need not be asked for.</summary>
        IMaterialPropertyData ActiveMaterialPropertyData { get; }
    }

    public partial interface IMaterialPropertyData
    {
        /// <summary>The reference the Engineering Data add-in keeps for the table's data object.</summary>
        Melmedex.Core.DataModel.DataReference DataReference { get; set; }

        /// <summary>The variable the table's value rows show: its first dependent variable, or null.</summary>
        Melmedex.EngineeringData.Core.IDataVariable DefaultVariable { get; }
    }

    public partial class MaterialPropertyClass
    {
        public Melmedex.Core.DataModel.DataReference DataReference { get; set; }

        public IMaterialPropertyData ActiveMaterialPropertyData
        {
            get { return GetMaterialPropertyDataByType(TypeName); }
        }
    }
}
