/*
 * Mutable record that pairs an instruction event and type with a file path, each set after
 * parameterless construction.
 */
using System;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Utilities
{
    internal class Instruction
    {
        /// <summary>
        /// Public, so it can be written directly as well as through Event.
        /// </summary>
        public InstructionEvent _event;
        string _filePath;
        InstructionType _type;

        public Instruction()
        { }

        public InstructionEvent Event
        {
            get { return _event; }
            set { _event = value; }
        }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public InstructionType Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
