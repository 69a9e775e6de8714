/*
 * Describes a named variable of a known CLR type; it reports the Variable category, is always
 * visible and leaves member listing to InstanceDescriptor.
 */
using System;


namespace Melmedex.ACT.Console.Intellisense.SymbolDescriptors
{
    /// <summary>
    /// Describes a variable
    /// </summary>
    public class VariableDescriptor : InstanceDescriptor
    {
        public VariableDescriptor(string name, Type type)
            : base(name, type)
        { }
   
        public override SymbolCategory Category {
            get {
                return SymbolCategory.Variable;
            }
        }


        public override bool IsVisible
        {
            get
            {
                return true;
            }
        }

    }
}
