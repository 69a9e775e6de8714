// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Untyped view of an Output&lt;T&gt;, used by the invoker and by the journal runner.</summary>
    public partial interface IOutput
    {
        Type ValueType { get; }
        bool IsSet { get; }
        object Value { get; }
    }
}
