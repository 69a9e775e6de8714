// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>Design points beyond the base one: each keeps its parameters' values; the active one's inputs are in the project.</summary>
    public partial class DesignPointEntity
    {
        [Spec]
        public bool IsActive;

        [Spec]
        public bool Retained;

        [Spec]
        public bool Exported;

        [Spec]
        public string Note;

        [Spec]
        public double UpdateOrder;

        /// <summary>The value of each parameter in this design point (the project's values while it is active).</summary>
        [Spec]
        public Dictionary<DataReference, object> CurrentValues = new Dictionary<DataReference, object>();

        /// <summary>Whether the design point's values are up to date, and each parameter's state in it (017 reads them).</summary>
        [Spec]
        public DesignPointState StateOfParameters;

        [Spec]
        public Dictionary<DataReference, DesignPointState> ParameterStatus = new Dictionary<DataReference, DesignPointState>();

        /// <summary>Why a parameter, or the design point's last update, failed.</summary>
        [Spec]
        public Dictionary<DataReference, string> ParameterErrors = new Dictionary<DataReference, string>();

        [Spec]
        public Dictionary<DataReference, string> ErrorsOnLastUpdate = new Dictionary<DataReference, string>();

        /// <summary>Reads every parameter's value from the project into this design point, each in the point's state (017 reads
        /// a parameter's state with its value: the base design point, found again by a later DOE's point at its inputs, had none).</summary>
        internal void ReadValues(Project project)
        {
            foreach (ParameterEntity parameter in ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>())
            {
                CurrentValues[parameter.GetDataReference()] = ParameterValues.Get(project, parameter);
                ParameterStatus[parameter.GetDataReference()] = StateOfParameters;
            }
        }

        /// <summary>Makes this design point the active one: its input values go into the project.</summary>
        internal void Activate(Project project)
        {
            DesignPointEntity active = Active(project);
            if (active != this)
            {
                if (active.CurrentValues.Count == 0) active.ReadValues(project);
                foreach (DesignPointEntity point in ParameterEntity.Parameters(project).GetDataObjectsByType<DesignPointEntity>())
                    point.IsActive = point == this;
            }
            foreach (ParameterEntity parameter in ParameterEntity.Parameters(project).GetDataObjectsByType<ParameterEntity>().Where(p => !p.IsOutput))
            {
                object value;
                if (CurrentValues.TryGetValue(parameter.GetDataReference(), out value) && value != null)
                    ParameterValues.Set(project, parameter, System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
