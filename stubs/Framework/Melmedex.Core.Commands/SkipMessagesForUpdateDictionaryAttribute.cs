// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Marks a command's ExecuteCommand whose messages are not kept for the update's message list.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public partial class SkipMessagesForUpdateDictionaryAttribute : Attribute
    {
    }
}
