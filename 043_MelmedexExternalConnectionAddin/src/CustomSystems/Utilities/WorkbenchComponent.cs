/*
 * Holds one component's names and configuration path, fixed once in the constructor. Its input,
 * output and instruction lists grow only through the Add methods, which keep insertion order and
 * accept duplicates and nulls without checks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Utilities
{
    /// <summary>
    /// One component of a custom system: its names, its configuration file, its inputs (name and
    /// data type, in order; an empty name is an optional input), its output types and its
    /// instructions.
    /// </summary>
    internal class WorkbenchComponent
    {
        /// <summary>
        /// Inputs are stored as name and data type pairs rather than a dictionary, so repeated
        /// names are kept and their order is preserved.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _inputs = new List<KeyValuePair<string, string>>();
        private readonly List<string> _outputs = new List<string>();
        private readonly List<Instruction> _instructions = new List<Instruction>();

        public WorkbenchComponent(string name, string displayText, string imageName, string configurationFilePath)
        {
            Name = name;
            DisplayText = displayText;
            ImageName = imageName;
            ConfigurationFilePath = configurationFilePath;
        }

        public string Name { get; private set; }
        public string DisplayText { get; private set; }
        public string ImageName { get; private set; }
        public string ConfigurationFilePath { get; private set; }

        public ReadOnlyCollection<KeyValuePair<string, string>> Inputs
        {
            // Returns a read-only view over the live list, so inputs added after the call still
            // show through it.
            get { return _inputs.AsReadOnly(); }
        }

        public string[] Outputs
        {
            // Returns a fresh copy on each call, so editing the array never changes the component,
            // and later AddOutput calls do not appear in an array already returned.
            get { return _outputs.ToArray(); }
        }

        public ReadOnlyCollection<Instruction> Instructions
        {
            get { return _instructions.AsReadOnly(); }
        }

        public void AddInput(string name, string dataType)
        {
            _inputs.Add(new KeyValuePair<string, string>(name, dataType));
        }

        public void AddOutput(string type)
        {
            _outputs.Add(type);
        }

        public void AddInstruction(InstructionEvent instructionEvent, InstructionType instructionType, string filePath)
        {
            _instructions.Add(new Instruction { Event = instructionEvent, Type = instructionType, FilePath = filePath });
        }
    }
}
