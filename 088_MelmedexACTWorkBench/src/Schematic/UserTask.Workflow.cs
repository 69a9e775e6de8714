using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Workflow;

namespace Melmedex.ACT.WorkBench.Schematic
{
    /// <summary>
    /// The workflow members of a user task that the schematic task does not hold: its input and
    /// output data are InputData/OutputData, and its parameters Parameters (the parameter
    /// manager's), so no workflow inputs, outputs or parameter manager are kept here.
    /// </summary>
    public partial class UserTask
    {
        public IParameterManager ParameterManager
        {
            get { return null; }
        }

        public IEnumerable<ITaskOutput> Outputs
        {
            get { return Enumerable.Empty<ITaskOutput>(); }
        }

        public IEnumerable<ITaskInput> Inputs
        {
            get { return Enumerable.Empty<ITaskInput>(); }
        }
    }
}
