// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Components.Validation
{
    /// <summary>Licence checks by licence feature number. The stand-in's licence server always refuses.</summary>
    public static partial class Validator
    {
        public static bool Check(int requirement)
        {
            return Melmedex.UI.Attributes.Validator.GetRequirement(requirement).Count > 0;
        }
    }
}
