// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Framework;

namespace Melmedex.ParameterManager.Data
{
    public partial class ParameterEntity
    {
        private object value;

        [Spec]
        public ParameterUsage Usage
        {
            get { return IsOutput ? ParameterUsage.Output : ParameterUsage.Input; }
            set { IsOutput = value == ParameterUsage.Output; }
        }

        /// <summary>An input parameter's own value; an output parameter shows the value of the property it exposes.</summary>
        [Spec]
        public object Value
        {
            get { return IsOutput && Entity != null ? Session.Current.Project.GetProperty(Entity, Property) : value; }
            set { this.value = value; }
        }
    }
}
