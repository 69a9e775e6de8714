/*
 * Holds one named, typed value of a builder block. A required property starts unset and becomes
 * set on its first SetValue, while an optional one counts as set from creation; the properties
 * table tints unset values yellow.
 */
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench.Schematic.UI
{
	public class WorkflowProperty
	{
        public string Name { get; private set; }
		public DataSpec Spec { get; private set; }
		public object Value { get; private set; }
		public bool ReadOnly { get; private set; }
		public WorkflowBuilderBlock Owner { get; private set; }
		public bool IsSet { get; private set; }
		public bool Required { get; private set; }
		public WorkflowProperty(WorkflowBuilderBlock block, string name, DataSpec spec, object value, bool readOnly = false, bool required = false)
		{
			Name = name;
			Spec = spec;
			Value = value;
			ReadOnly = readOnly;
			Owner = block;
			Required = required;
			IsSet = !Required;
		}

		public void SetValue(object value)
		{
            Value = value;
            IsSet = true;
		}
    }
}
