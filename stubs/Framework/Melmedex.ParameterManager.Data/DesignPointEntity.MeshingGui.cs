// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ParameterManager.Data
{
    public partial class DesignPointEntity
    {
        /// <summary>The design point's Name property is its number ("0" for DP0), the number its folder dp0 carries.</summary>
        protected internal override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            if (propertyName == "Name" && Name.StartsWith("DP"))
            {
                propertyValue = Name.Substring(2);
                return true;
            }
            return base.DoPropertyLookup(propertyName, out propertyValue);
        }
    }
}
