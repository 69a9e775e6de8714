// Stand-in of the host's turbo fluid-flow system downstream of a turbomachinery setup (the solver is not
// rebuilt): a system with its caption and its Results component, whose results are exposed as output
// parameters; Solved writes what the solve of one design point gave into those parameters in that design point.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;

namespace Melmedex.TurboSystem.Host
{
    public class FluidFlowSystem : DataObject
    {
        private readonly TurboSetup _setup;
        private readonly Dictionary<string, DataReference> _outputs = new Dictionary<string, DataReference>();

        public FluidFlowSystem(Project project, string displayText, TurboSetup setup) : base(displayText, NewContainer(project, displayText))
        {
            DisplayText = displayText;
            _setup = setup;
            DataObjectContainer results = new DataObjectContainer("Results");
            Components = new Dictionary<string, DataContainerReference> { { "Results", project.AddContainer(results, displayText + " Results", "results") } };
            DataReference values = new FluidFlowResults(results).GetDataReference();
            foreach (KeyValuePair<string, string> output in new Dictionary<string, string> { { "Mass Flow", "MassFlow" }, { "P0 Ratio (t-t)", "PressureRatio" }, { "Isentropic Efficiency (t-t)", "Efficiency" }, { "Current Time Step", "CurrentTimeStep" } })
                _outputs[output.Key] = new ParameterEntity(output.Key, values, output.Value, true, ParameterEntity.Parameters(project)).GetDataReference();
            setup.Systems.Add(GetDataReference());
        }

        private static DataObjectContainer NewContainer(Project project, string name)
        {
            DataObjectContainer container = new DataObjectContainer("FluidFlow");
            project.AddContainer(container, name, "system");
            return container;
        }

        public string DisplayText { get; set; }

        /// <summary>The containers of the system's components, by component name.</summary>
        public Dictionary<string, DataContainerReference> Components { get; }

        /// <summary>Writes the results of the solve of the design point into its output parameters there.</summary>
        public void Solved(IFullContext context, DataReference designPoint, Quantity massFlow, double pressureRatio, double efficiency, int timeSteps)
        {
            _setup.SetParameterInDesignPoint(context, designPoint, _outputs["Mass Flow"], massFlow.ToString());
            _setup.SetParameterInDesignPoint(context, designPoint, _outputs["P0 Ratio (t-t)"], pressureRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));
            _setup.SetParameterInDesignPoint(context, designPoint, _outputs["Isentropic Efficiency (t-t)"], efficiency.ToString(System.Globalization.CultureInfo.InvariantCulture));
            _setup.SetParameterInDesignPoint(context, designPoint, _outputs["Current Time Step"], timeSteps.ToString());
        }

        /// <summary>The system's results in the current design point, which its output parameters expose.</summary>
        private class FluidFlowResults : DataObject
        {
            public FluidFlowResults(DataObjectContainer container) : base("Results", container) { }

            public Quantity MassFlow { get; set; } = new Quantity(0, "kg s^-1");
            public double PressureRatio { get; set; }
            public double Efficiency { get; set; }
            public double CurrentTimeStep { get; set; }
        }
    }
}
