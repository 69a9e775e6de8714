// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        /// <summary>The quantity of the parameter's value: its QuantityName.</summary>
        [Melmedex.Core.DataSpecs.Spec]
        public string ValueQuantityName
        {
            get { return QuantityName; }
            set { QuantityName = value; }
        }
    }
}
