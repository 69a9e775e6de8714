/*
 * Collects, under a fixed name, a map from input type to data type and an ordered list of
 * instructions. Callers fill it through the Set and Add methods and read it back through read-only
 * properties.
 */
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Utilities
{
    internal class ComponentTemplateInformation
    {
        string _name;
        Dictionary<string, string> _inputAndDataTypes;
        List<Instruction> _instructions;

        public ComponentTemplateInformation(string name)
        {
            _name = name;
            _inputAndDataTypes = new Dictionary<string, string>();
            _instructions = new List<Instruction>();
        }

        public void SetInputAndDataType(String inputType, String dataType)
        {
            // Assigning through the indexer means a repeated input type replaces its earlier data
            // type instead of throwing.
            _inputAndDataTypes[inputType] = dataType;
        }

        public void AddInstruction(Instruction instruction)
        {
            _instructions.Add(instruction);
        }

        public void AddInstructions(IEnumerable<Instruction> instructions)
        {
            _instructions.AddRange(instructions);
        }

        public string Name
        {
            get { return _name; }
        }

        public Melmedex.Utilities.Collections.ReadOnlyDictionary<string, string> InputAndDataTypes
        {
            get { return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, string>(_inputAndDataTypes); }
        }

        public ReadOnlyCollection<Instruction> Instructions
        {
            // AsReadOnly wraps the live list, so instructions added later also appear in a
            // collection obtained earlier.
            get { return _instructions.AsReadOnly(); }
        }
    }
}
