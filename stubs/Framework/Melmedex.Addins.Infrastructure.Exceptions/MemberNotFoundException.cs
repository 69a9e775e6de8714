// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Addins.Infrastructure.Exceptions
{
    /// <summary>The type has no member of that name.</summary>
    public partial class MemberNotFoundException : Exception
    {
        public MemberNotFoundException(Type type, string memberName)
            : base("The type " + type.FullName + " has no member " + memberName + ".")
        {
            Type = type;
            MemberName = memberName;
        }

        public Type Type { get; private set; }
        public string MemberName { get; private set; }
    }
}
