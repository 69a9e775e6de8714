// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>An output argument: the command sets it, the caller reads it once the command has run.</summary>
    public partial class Output<T> : IOutput
    {
        private T value;
        private bool isSet;

        public void Set(T newValue) { value = newValue; isSet = true; }

        public T Get()
        {
            if (!isSet) throw new InvalidOperationException("The output has not been set.");
            return value;
        }

        public T Value { get { return value; } }
        public bool IsSet { get { return isSet; } }
        Type IOutput.ValueType { get { return typeof(T); } }
        object IOutput.Value { get { return value; } }
    }
}
