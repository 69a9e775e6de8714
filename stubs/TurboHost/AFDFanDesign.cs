// Stand-in of the axial fan tool's design entity, handed to the host as IWorkbenchOperations like the other
// design tools: the duty and annulus inputs as properties, and UpdateBladeDesign, which sets the rotor's exit
// flow angles for the required pressure rise (free vortex, Euler work at a design efficiency), writes the
// throughflow case in the project's user files, runs the throughflow program and keeps its figures of merit.
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.AFDCore;

namespace Melmedex.TurboSystem.Host
{
    public class AFDFanDesign : WorkbenchOperations
    {
        /// <summary>Rotor efficiency the exit angles are designed for.</summary>
        private const double DesignEfficiency = 0.9;

        public AFDFanDesign(Project project, string name) : base(project, name) { }

        /// <summary>Folder of the throughflow program.</summary>
        public string AppPath { get; set; } = Path.GetDirectoryName(new Uri(typeof(AFDFanDesign).Assembly.CodeBase).LocalPath);

        public double MassFlow { get; set; } = 10;
        public double Omega { get; set; } = 1450;
        public double InletTemperature { get; set; } = 20;
        public double InletPressure { get; set; } = 101325;
        public double DeltaP { get; set; } = 800;
        public double Cp { get; set; } = 1005;
        public double RGas { get; set; } = 287.1;
        public double OuterDiameter { get; set; } = 1.0;
        public double HTRInlet { get; set; } = 0.4;
        public double HTROutlet { get; set; } = 0.45;
        public int VanesRotor { get; set; } = 8;
        public double RatioRotor { get; set; } = 2;
        public double TrimRotor { get; set; } = 1.2;
        public bool IGV { get; set; }
        public int VanesIGV { get; set; } = 11;
        public double RatioIGV { get; set; } = 2;
        public double TrimIGV { get; set; } = 1;
        public bool OGV { get; set; } = true;
        public int VanesOGV { get; set; } = 11;
        public double RatioOGV { get; set; } = 2;
        public double TrimOGV { get; set; } = 1;

        public double Power { get; private set; }
        public double Torque { get; private set; }
        public double PressureRatio { get; private set; }
        public double EtaTT { get; private set; }
        public double EtaTS { get; private set; }
        public double EtaTSPipe { get; private set; }
        public double FlowCoefficient { get; private set; }
        public double Loading { get; private set; }

        public override void UpdateBladeDesign(IFullContext context, DataContainerReference dcref)
        {
            aerodynamics aero = new aerodynamics((float)MassFlow, (float)Omega, (float)InletTemperature, (float)InletPressure, (float)DeltaP, (float)Cp, (float)RGas);
            geometry geom = new geometry((float)OuterDiameter, (float)HTRInlet, (float)HTROutlet, VanesRotor, (float)RatioRotor, (float)TrimRotor,
                IGV, VanesIGV, (float)RatioIGV, (float)TrimIGV, OGV, VanesOGV, (float)RatioOGV, (float)TrimOGV);
            throughflow tf = new throughflow(new control(), AppPath);

            // Rotor exit flow angles over its trailing edge in the outlet annulus: free vortex swirl for the
            // pressure rise, Cw = dP / (rho eta U).
            float[,] rela = new float[3, 5];
            double rHub = OuterDiameter * HTROutlet / 2, rTip = OuterDiameter / 2;
            double cax = MassFlow / (aero.Rho * System.Math.PI * (rTip * rTip - rHub * rHub));
            for (int i = 0; i < 5; i++)
            {
                double u = Omega * 2 * System.Math.PI / 60 * (rHub + (rTip - rHub) * i / 4d);
                double cw = DeltaP / (aero.Rho * DesignEfficiency * u);
                rela[IGV ? 1 : 0, i] = (float)(System.Math.Atan((u - cw) / cax) * 180 / System.Math.PI);
            }
            tf.AirRela = rela;

            string dir = Path.Combine(context.Project.FileManager.GetUserFilesDirectoryPath(), GetDataReference().Name);
            Directory.CreateDirectory(dir);
            string name = "fan";
            tf.WriteGeoFile(Path.Combine(dir, name + ".geo"), geom);
            tf.WriteAirFile(Path.Combine(dir, name + ".air"), aero, geom, false);
            tf.WriteFilFile(Path.Combine(dir, name + ".fil"), name, true);
            tf.RunSC90(dir);
            tf.ReadPltFile(Path.Combine(dir, name + ".plt"), aero, geom);

            Power = tf.PltPower; Torque = tf.PltTorque; PressureRatio = tf.PltPrc;
            EtaTT = tf.PltEtaTT; EtaTS = tf.PltEtaTS; EtaTSPipe = tf.PltEtaTSPipe;
            FlowCoefficient = tf.PltPhiMean; Loading = tf.PltLoad[6, 2];
            base.UpdateBladeDesign(context, dcref);
        }
    }
}
