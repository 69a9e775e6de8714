/*
 * Input item with a Count that can be built from an XML Input element; unlike DataEntity, its
 * reader fills properties through XmlHelpers rather than SimEntity's reader, and equality compares
 * only name and type.
 */
using System;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Xml;

namespace Melmedex.ACT.WorkBench.Schematic
{
    public class Input : IOItem, IEquatable<Input>
    {
        [DataModelAttributeMap("Count")]
        public int Count { get; set; }

        public Input(Extension extension, ACT.Core.XmlDataModel.Input input) : this(extension.SimulationDataManager)
        {
            ReadDataModel(input);
        }

        private void ReadDataModel(ACT.Core.XmlDataModel.Input input)
        {
            XmlHelpers.PopulatePropertiesFromDataModel(this, input);
        }

        public Input(SimDataManager manager) : this(manager, manager.Extension.ApplicationContext.NewId)
        {
        }

        public Input(SimDataManager manager, int id) : base(manager, id)
        {
        }

        /// <summary>
        /// Count, Format and id are ignored, so two inputs named "a" of type "x" are equal even
        /// when their counts differ.
        /// </summary>
        public bool Equals(Input other)
        {
            return other != null && other.Name == Name && other.Type == Type;
        }
    }
}
