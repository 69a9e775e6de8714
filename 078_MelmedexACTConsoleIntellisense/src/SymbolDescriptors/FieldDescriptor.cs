/*
 * Wraps a reflected field as a member symbol whose type is the field's declared type and whose
 * category is Field.
 */
using System.Reflection;

namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    public class FieldDescriptor : MemberDescriptor
    {
        public FieldDescriptor(FieldInfo fieldInfo)
            : base(fieldInfo, fieldInfo.FieldType)
        { }

        public override SymbolCategory Category
        {
            get { return SymbolCategory.Field; }
        }
    }
}
