/*
 * Base for reflected members. The constructor records the MemberInfo and passes its name and
 * return type up. It then copies any extracted XML documentation and an obsolete message into the
 * inherited Documentation object. Visibility combines a publication check for Melmedex members
 * with an enum rule, and subclasses decide what counts as Melmedex through
 * IsDeclaredInMelmedexNamespace.
 */
using System;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.DocumentationExtractor;
using Melmedex.ACT.ReflectionExtension;
using Newtonsoft.Json;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public abstract class MemberDescriptor : InstanceDescriptor
    {
        private readonly MemberInfo _memberInfo;

        [JsonIgnore]
        protected MemberInfo MemberInfo
        {
            get { return _memberInfo; }
        }

        public override bool IsVisible
        {
            get
            {
                bool isVisible = true;

                // Members declared in Melmedex namespaces show only when published, except those
                // reflected from the DSObjectsAuto interop namespace, which skip that check.
                if (IsDeclaredInMelmedexNamespace && _memberInfo.ReflectedType.Namespace !=
                    "Melmedex.Common.Interop.DSObjectsAuto")
                {
                    isVisible &= _memberInfo.IsPublished();
                }

                // On an enum only the value fields are visible, so any non-field member reflected
                // on it is hidden even when published.
                if (_memberInfo.ReflectedType.IsEnum)
                {
                    isVisible &= _memberInfo.MemberType == MemberTypes.Field;
                }

                return isVisible;
            }
        }

        protected MemberDescriptor(MemberInfo memberInfo, Type returnType)
            : base(memberInfo.Name, returnType)
        {
            _memberInfo = memberInfo;

            MemberDocumentation documentation = AssembliesDocumentation.GetDocumentation(memberInfo);

            if (documentation != null)
            {
                // Only the first summary and the first returns entry are kept; FirstOrDefault
                // leaves them null when those lists are empty.
                Documentation.Summary = documentation.Summaries.FirstOrDefault();
                Documentation.Parameters = documentation.Parameters;
                Documentation.Returns = documentation.Returns.FirstOrDefault();
                Documentation.Remarks = documentation.Remarks;
                Documentation.Examples = documentation.Examples;
            }

            // Set outside the null check so an obsolete message still appears for members with no
            // extracted documentation.
            Documentation.ObsoleteMessage = memberInfo.GetObsoleteMessage();
        }
    }
}
