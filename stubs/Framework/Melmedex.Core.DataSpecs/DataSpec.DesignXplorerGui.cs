// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's property views).
namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        /// <summary>Whether the spec's access lets nobody edit the value.</summary>
        public bool IsReadOnly
        {
            get
            {
                switch (Access)
                {
                    case SpecAccess.Read:
                    case SpecAccess.ReadOnly:
                    case SpecAccess.READ_ONLY:
                    case SpecAccess.ReadOnlyExclusive:
                    case SpecAccess.ReadOnlyExposed:
                    case SpecAccess.DisplayOnly:
                    case SpecAccess.ReadSystem:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>How the view shows the value ("Slider", "Dropdown", ...); null: the default editor.</summary>
        public string Presentation { get; set; }

        /// <summary>The quantity of a quantity spec; null for others.</summary>
        public string GetQuantityName()
        {
            QuantitySpec quantitySpec = this as QuantitySpec;
            return quantitySpec != null ? quantitySpec.QuantityName : GetProperty("QuantityName") as string;
        }
    }

    public partial class BooleanSpec
    {
        /// <summary>The texts shown for true and false, in that order, where the value is shown as options.</summary>
        public string[] OptionLabels { get; set; }
    }
}
