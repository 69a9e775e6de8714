// Stand-in of the host's turbomachinery setup component (the object the host hands the setup form as both its
// data and its IWorkbenchOperations): the duty point, gas properties and the speedline / mass-flow grid the
// form binds, the operating points it writes to and reads from the parameter manager's design points (one
// design point a grid point, plus the base duty point), and the performance-map results of the fluid-flow
// systems downstream of it, gathered from their output parameters in those design points.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.Host
{
    public class TurboSetup : WorkbenchOperations
    {
        private const int Lines = 15;
        private readonly int[] _speed = new int[Lines];
        private readonly int[] _nflow = new int[Lines];
        private readonly Quantity[] _maxFlow = new Quantity[Lines];
        private readonly Quantity[] _minFlow = new Quantity[Lines];
        private readonly Quantity[,] _flow = new Quantity[Lines, Lines];

        public TurboSetup(Project project, string name) : base(project, name)
        {
            OperatingPts = new List<List<DataReference>>();
            for (int s = 0; s < Lines; s++)
            {
                // A new speedline starts 5 % below the one before it.
                _speed[s] = 100 - 5 * s;
                _maxFlow[s] = new Quantity(0, "kg s^-1");
                _minFlow[s] = new Quantity(0, "kg s^-1");
                OperatingPts.Add(new List<DataReference>());
                for (int m = 0; m < Lines; m++)
                {
                    _flow[s, m] = new Quantity(0, "kg s^-1");
                    OperatingPts[s].Add(null);
                }
            }
        }

        public string TurboSetupTitle { get; set; } = "Turbomachinery Setup";
        public bool SIunits { get; set; } = true;
        public bool ImperialUnits { get; set; }
        public int MaxSpeedlines { get { return Lines; } }
        public int MaxFlowrates { get { return Lines; } }
        public string XField { get; set; } = "";
        public string YField { get; set; } = "";
        public bool IncludeOutOfDate { get; set; }
        public TurboSetupTypes.ComponentConfigType ComponentConfig { get; set; }
        public VistaCommonTypes.ImpellerType TipConfig { get; set; }
        public bool UseTipClearance { get; set; }
        public int RotationalDirection { get; set; }
        public int MeshNodeCount { get; set; } = 250000;
        public Quantity StagTemp { get; set; } = new Quantity(288.15, "K");
        public Quantity StagPressure { get; set; } = new Quantity(101325, "Pa");
        public Quantity Alpha3 { get; set; } = new Quantity(0, "degree");
        public TurboSetupTypes.PreswirlType Preswirl { get; set; }
        public Quantity Omega { get; set; } = new Quantity(30000, "rev min^-1");
        public Quantity MassFlow { get; set; } = new Quantity(1, "kg s^-1");
        public GasPropsTypes.MaterialPropsType MaterialPropsOption { get; set; }
        public GasPropsTypes.MaterialNamesList MaterialNameSelection { get; set; }
        public GasPropsTypes.GasModelType GasModel { get; set; }
        public Quantity MuUser { get; set; } = new Quantity(1.8e-5, "Pa s");
        public Quantity RUser { get; set; } = new Quantity(287.1, "J kg^-1 K^-1");
        public float GammaUser { get; set; } = 1.4f;
        public Quantity CriticalPressure { get; set; } = new Quantity(3786000, "Pa");
        public Quantity CriticalTemp { get; set; } = new Quantity(132.5, "K");
        public Quantity CriticalVol { get; set; } = new Quantity(0.00305, "m^3 kg^-1");
        public float Acentric { get; set; } = 0.035f;
        public float Cp_Amin { get; set; } = 100;
        public float Cp_Amax { get; set; } = 1000;
        public double Cp_A0 { get; set; } = 1005;
        public double Cp_A1 { get; set; }
        public double Cp_A2 { get; set; }
        public double Cp_A3 { get; set; }
        public double Cp_A4 { get; set; }

        /// <summary>The iteration limit of the fluid-flow systems' solves, written into each design point.</summary>
        public int MaxIterations { get; set; } = 100;

        /// <summary>The number of speedlines with flow rates; a larger number turns on the first unused ones, a smaller turns off the last.</summary>
        public int NSpeeds
        {
            get { return Array.FindAll(_nflow, n => n > 0).Length; }
            set
            {
                for (int s = 0; s < Lines && NSpeeds < value; s++)
                    if (_nflow[s] == 0) _nflow[s] = 5;
                for (int s = Lines - 1; s >= 0 && NSpeeds > value; s--)
                    _nflow[s] = 0;
            }
        }

        /// <summary>Each speedline's speed, in % of the duty point's.</summary>
        public List<int> Speeds { get { return new List<int>(_speed); } }

        public List<int> NFlows { get { return new List<int>(_nflow); } }

        /// <summary>The design point of each grid point [speedline][flow rate], null where there is none.</summary>
        public List<List<DataReference>> OperatingPts { get; private set; }

        public DataReference BaseDutyPoint { get; private set; }

        /// <summary>The fluid-flow systems downstream of the setup.</summary>
        public List<DataReference> Systems { get; } = new List<DataReference>();

        public Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>> Results { get; private set; }

        public Dictionary<DataReference, Dictionary<DataReference, Quantity>> BaseDutyResults { get; private set; }

        public DataReference MaxIterParam { get; private set; }

        private static readonly Regex Grid = new Regex(@"^(Omega|NFlow|MaxFlow|MinFlow|Speed)(\d+)(?:MassFlow(\d+))?$");

        /// <summary>The speedline properties: OmegaN, NFlowN, MaxFlowN, MinFlowN and SpeedNMassFlowM, numbered from one.</summary>
        protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
        {
            Match match = Grid.Match(propertyName);
            propertyValue = null;
            if (!match.Success || (match.Groups[1].Value == "Speed") != match.Groups[3].Success)
                return false;
            int s = int.Parse(match.Groups[2].Value) - 1;
            switch (match.Groups[1].Value)
            {
                case "Omega": propertyValue = _speed[s]; break;
                case "NFlow": propertyValue = _nflow[s]; break;
                case "MaxFlow": propertyValue = _maxFlow[s]; break;
                case "MinFlow": propertyValue = _minFlow[s]; break;
                default: propertyValue = _flow[s, int.Parse(match.Groups[3].Value) - 1]; break;
            }
            return true;
        }

        protected override bool DoPropertyChange(string propertyName, object propertyValue)
        {
            Match match = Grid.Match(propertyName);
            if (!match.Success || (match.Groups[1].Value == "Speed") != match.Groups[3].Success)
                return false;
            int s = int.Parse(match.Groups[2].Value) - 1;
            switch (match.Groups[1].Value)
            {
                case "Omega": _speed[s] = Convert.ToInt32(propertyValue); break;
                case "NFlow": _nflow[s] = Convert.ToInt32(propertyValue); break;
                case "MaxFlow": _maxFlow[s] = (Quantity)propertyValue; break;
                case "MinFlow": _minFlow[s] = (Quantity)propertyValue; break;
                default: _flow[s, int.Parse(match.Groups[3].Value) - 1] = (Quantity)propertyValue; break;
            }
            return true;
        }

        /// <summary>The input parameter of one of the setup's properties; the first request creates it.</summary>
        private DataReference InputParameter(IFullContext context, string property, string displayText)
        {
            ParameterEntity found = ParameterEntity.Parameters(context.Project).GetDataObjectsByType<ParameterEntity>()
                .Find(p => !p.IsOutput && GetDataReference().Equals(p.Entity) && p.Property == property);
            return found != null ? found.GetDataReference() : CreateParameterCommand.InvokeAndWait(context, GetDataReference(), property, null, false, null, displayText);
        }

        /// <summary>A parameter's value in a design point, as a quantity; null where the design point has none.</summary>
        private Quantity ValueIn(IFullContext context, DataReference designPoint, DataReference parameter)
        {
            object value = GetParameterValue(context, designPoint, parameter);
            return value == null ? null : value is double ? new Quantity((double)value, "") : new Quantity((string)value);
        }

        private void WritePoint(IFullContext context, DataReference point, Quantity speed, Quantity flow)
        {
            SetParameterInDesignPoint(context, point, InputParameter(context, "Omega", "Rotational Speed"), speed.ToString());
            SetParameterInDesignPoint(context, point, InputParameter(context, "MassFlow", "Mass Flow"), flow.ToString());
            SetParameterInDesignPoint(context, point, InputParameter(context, "MaxIterations", "Maximum Iterations"), MaxIterations.ToString());
        }

        /// <summary>
        /// Writes the duty point into the base duty point and each grid point with a flow rate into its own
        /// design point (speed = the speedline's % of the duty speed); a grid point without one loses its design point.
        /// </summary>
        public override void WriteOperatingPointsToParameterManager(IFullContext context, DataContainerReference Container)
        {
            if (BaseDutyPoint == null)
                BaseDutyPoint = CreateDesignPoint(context, true, true);
            WritePoint(context, BaseDutyPoint, Omega, MassFlow);
            for (int s = 0; s < Lines; s++)
                for (int m = 0; m < Lines; m++)
                {
                    if (_nflow[s] > 0 && _flow[s, m].Value > 0)
                    {
                        if (OperatingPts[s][m] == null)
                            OperatingPts[s][m] = CreateDesignPoint(context, true, true);
                        WritePoint(context, OperatingPts[s][m], new Quantity(Omega.Value * _speed[s] / 100.0, Omega.Unit), _flow[s, m]);
                    }
                    else if (OperatingPts[s][m] != null)
                    {
                        DeleteDesignPoint(context, OperatingPts[s][m]);
                        OperatingPts[s][m] = null;
                    }
                }
        }

        /// <summary>
        /// Takes the duty point from the base duty point, and the grid from the other design points that set the
        /// setup's speed and mass flow: one speedline a speed (in % of the duty speed), in the order first met.
        /// </summary>
        public override void ReadOperatingPointsFromParameterManager(IFullContext context, DataContainerReference Container)
        {
            DataReference omega = InputParameter(context, "Omega", "Rotational Speed");
            DataReference massFlow = InputParameter(context, "MassFlow", "Mass Flow");
            if (BaseDutyPoint != null)
            {
                Omega = ValueIn(context, BaseDutyPoint, omega) ?? Omega;
                MassFlow = ValueIn(context, BaseDutyPoint, massFlow) ?? MassFlow;
            }
            List<int> speeds = new List<int>();
            List<List<KeyValuePair<DataReference, Quantity>>> lines = new List<List<KeyValuePair<DataReference, Quantity>>>();
            foreach (DataReference point in GetAllDesignPoints(context))
            {
                Quantity speed = ValueIn(context, point, omega), flow = ValueIn(context, point, massFlow);
                if (point.Equals(BaseDutyPoint) || speed == null || flow == null)
                    continue;
                int percent = (int)Math.Round(100 * speed.GetConvertedValue(Omega.Unit) / Omega.Value);
                if (!speeds.Contains(percent))
                {
                    speeds.Add(percent);
                    lines.Add(new List<KeyValuePair<DataReference, Quantity>>());
                }
                lines[speeds.IndexOf(percent)].Add(new KeyValuePair<DataReference, Quantity>(point, flow));
            }
            for (int s = 0; s < Lines; s++)
            {
                List<KeyValuePair<DataReference, Quantity>> line = s < lines.Count ? lines[s] : new List<KeyValuePair<DataReference, Quantity>>();
                _nflow[s] = Math.Min(line.Count, Lines);
                if (s < lines.Count)
                    _speed[s] = speeds[s];
                for (int m = 0; m < Lines; m++)
                {
                    OperatingPts[s][m] = m < _nflow[s] ? line[m].Key : null;
                    _flow[s, m] = m < _nflow[s] ? line[m].Value : new Quantity(0, MassFlow.Unit);
                    if (m < _nflow[s] && (m == 0 || line[m].Value.CompareTo(_maxFlow[s]) > 0)) _maxFlow[s] = line[m].Value;
                    if (m < _nflow[s] && (m == 0 || line[m].Value.CompareTo(_minFlow[s]) < 0)) _minFlow[s] = line[m].Value;
                }
            }
        }

        /// <summary>
        /// Gathers each downstream system's output parameter values in the base duty point and each grid point's
        /// design point; returns the systems that have any.
        /// </summary>
        public override List<DataReference> ReadPerformanceMapResults(IFullContext context, DataContainerReference Container)
        {
            MaxIterParam = InputParameter(context, "MaxIterations", "Maximum Iterations");
            Results = new Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>();
            BaseDutyResults = new Dictionary<DataReference, Dictionary<DataReference, Quantity>>();
            List<DataReference> solved = new List<DataReference>();
            foreach (DataReference system in Systems)
            {
                DataReferenceSet outputs = GetResultsParameters(context, GetContainerForSystemComponent(context, system, "Results"));
                bool any = false;
                Func<DataReference, Dictionary<DataReference, Quantity>> values = point =>
                {
                    Dictionary<DataReference, Quantity> found = new Dictionary<DataReference, Quantity>();
                    foreach (DataReference output in outputs)
                    {
                        Quantity value = point == null ? null : ValueIn(context, point, output);
                        if (value != null) found[output] = value;
                    }
                    any |= found.Count > 0;
                    return found;
                };
                Results[system] = OperatingPts.ConvertAll(line => line.ConvertAll(point => values(point)));
                BaseDutyResults[system] = values(BaseDutyPoint);
                if (any) solved.Add(system);
            }
            return solved;
        }
    }
}
