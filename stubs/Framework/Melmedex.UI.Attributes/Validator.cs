// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Utilities;

namespace Melmedex.UI.Attributes
{
    /// <summary>
    /// Licence checks of GUI operations. The stand-in has no licence server: every requirement is
    /// refused, so an operation with a [Validation] requirement does not run from the host's menus.
    /// </summary>
    public static partial class Validator
    {
        /// <summary>The licences (name, label) that meet the requirement: none here.</summary>
        public static List<Pair<string, string>> GetRequirement(int requirement)
        {
            return new List<Pair<string, string>>();
        }

        public static void CheckOperation(Type operation)
        {
            var validations = (ValidationAttribute[])Attribute.GetCustomAttributes(operation, typeof(ValidationAttribute));
            if (validations.Any(v => v.Requirements.Any(r => GetRequirement(r).Count == 0)))
                throw new UnauthorizedAccessException("No licence meets the requirements of '" + operation.Name + "'.");
        }
    }
}
