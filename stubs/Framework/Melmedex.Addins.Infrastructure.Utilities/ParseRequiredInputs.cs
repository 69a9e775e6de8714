// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>Reads the input types a component template takes.</summary>
    public static partial class ParseRequiredInputs
    {
        /// <summary>Every input type of the named component template, each once, in the template's order.</summary>
        public static List<string> GetAllInputTypes(IQueryContext context, string componentTemplateName)
        {
            ComponentTemplateRecord template = context.Session.TemplateRepository.ComponentTemplates[componentTemplateName];
            return (template.RequiredInputTypes ?? new RequiredInput[0][]).SelectMany(g => g).Select(i => i.Type).Distinct().ToList();
        }
    }
}
