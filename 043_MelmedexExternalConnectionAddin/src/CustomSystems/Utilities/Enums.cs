/*
 * Internal enums for instruction events and instruction languages, each ending in Undefined.
 */
namespace Melmedex.ExternalConnectionAddin.CustomSystems.Utilities
{
    internal enum InstructionEvent { Update, Undefined };
    internal enum InstructionType { Python, CSharp, Undefined };
}
