using System;
using System.Globalization;
using System.IO;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using KWDyna = LSDynaSolverExtension.KeyWords.Control;
using KWDamping = LSDynaSolverExtension.KeyWords.Damping;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// The *CONTROL cards WriteControlSettings writes. Each card takes the analysis settings the solver
    /// object holds (its groups "Step Controls", "Solver Controls", "Thermal Step Controls", ...); a setting
    /// the solver does not have leaves the card's default value of the solver program.
    /// </summary>
    public partial class WBLSDynaModel
    {
        /// <summary>The text of a setting of one of the solver's groups; null when there is no such setting.</summary>
        private static string SolverSetting(IUserSolver solver, string group, string name)
        {
            var properties = solver == null ? null : solver.Properties.GetByName(group) as ISimPropertyGroup;
            var property = properties == null ? null : properties.Properties.GetByName(name);
            return property == null ? null : property.ValueString;
        }

        /// <summary>A number setting in the solver's unit system (a quantity is converted); the default when absent.</summary>
        private static double SolverNumber(IUserSolver solver, string group, string name, double byDefault)
        {
            var properties = solver == null ? null : solver.Properties.GetByName(group) as ISimPropertyGroup;
            var property = properties == null ? null : properties.Properties.GetByName(name);
            if (property == null || property.Value == null)
                return byDefault;
            var quantity = property.Value as Quantity;
            if (quantity != null)
                return UnitConverter.ConvertToUserUnitSystem(quantity);
            double value;
            return double.TryParse(property.ValueString, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : byDefault;
        }

        /// <summary>
        /// The SOLN of *CONTROL_SOLUTION the solver type asks for: 2 for a coupled structural thermal
        /// analysis, 0 otherwise (program controlled decides from the thermal loads).
        /// </summary>
        protected long GetControlSolutionValue2()
        {
            return SolverSetting(Solver, "Solver Controls", "Solver Type") == ID_CoupledStructuralThermalAnalysis ? 2 : 0;
        }

        /// <summary>Whether the thermal analysis of the solver's thermal settings is transient.</summary>
        protected bool IsTransientThermalAnalysisType()
        {
            return SolverSetting(Solver, "Thermal Solver Controls", "Analysis Type") == ID_TransientAnalysis;
        }

        protected void WriteControlTimeStep(StreamWriter file)
        {
            var control = new KWDyna.ControlTimestep
            {
                tssfac = SolverNumber(Solver, "Step Controls", "Time Step Safety Factor", 0.9)
            };
            // With automatic mass scaling, DT2MS is the time step size kept by adding mass (negative: mass
            // only for the elements whose step is below it).
            if (CanWriteMassScaling() && SolverSetting(Solver, "Step Controls", "Automatic Mass Scaling") == ID_YesPropertyValue)
                control.dt2ms = -Math.Abs(SolverNumber(Solver, "Step Controls", "Time Step Size", 0));
            file.Write(control);
        }

        protected void WriteControlAccuracy(StreamWriter file)
        {
            // Objective stress update and invariant node numbering for shells and solids.
            file.Write(new KWDyna.ControlAccuracy { osu = 1, inn = 4 });
        }

        protected void WriteControlBulkViscosity(StreamWriter file)
        {
            file.Write(new KWDyna.ControlBulkViscosity
            {
                q1 = SolverNumber(Solver, "Solver Controls", "Quadratic Bulk Viscosity", 1.5),
                q2 = SolverNumber(Solver, "Solver Controls", "Linear Bulk Viscosity", 0.06),
                type = 1
            });
        }

        protected void WriteControlSolid(StreamWriter file)
        {
            file.Write(new KWDyna.ControlSolid());
        }

        protected void WriteControlShell(StreamWriter file)
        {
            file.Write(new KWDyna.ControlShell { wrpang = 20, irnxx = -1, theory = 2, bwc = 2, miter = 1, rotascl = 1, cstyp6 = 1 });
        }

        protected void WriteControlOutput(StreamWriter file)
        {
            // No echo of the input in d3hsp, and one line of message per element eroded.
            file.Write(new KWDyna.ControlOutput { npopt = 1, neecho = 3 });
        }

        protected void WriteControlParallel(StreamWriter file)
        {
            file.Write(new KWDyna.ControlParallel { ncpu = NumberOfProcessors, consti = 2 });
        }

        protected void WriteControlSolution(StreamWriter file, IUserSolver solver)
        {
            long soln = SolverSetting(solver, "Solver Controls", "Solver Type") == ID_CoupledStructuralThermalAnalysis ? 2 : 0;
            if (soln == 0 && IsThermalModel)
                soln = 2;
            file.Write(new KWDyna.ControlSolution { soln = soln });
        }

        protected void WriteControlDamping(StreamWriter file)
        {
            // Global mass damping only when the solver asks for it (its controller shows the magnitude then).
            if (SolverSetting(Solver, "Damping Controls", "Global Damping") != ID_YesPropertyValue)
                return;
            double damping = SolverNumber(Solver, "Damping Controls", "Magnitude", 0);
            if (damping > 0)
                file.Write(new KWDamping.DampingGlobal { valdmp = damping });
        }

        protected void WriteControlHourglass(StreamWriter file)
        {
            // The number of the type chosen, which the type's controller keeps in Id (0: program controlled).
            long ihq = (long)SolverNumber(Solver, "Hourglass Controls", "Id", 0);
            file.Write(new KWDyna.ControlHourglass
            {
                ihq = ihq > 0 ? ihq : 1,
                qh = SolverNumber(Solver, "Hourglass Controls", "Hourglass Coefficient", 0.1)
            });
        }

        protected void writeControlALE(StreamWriter file)
        {
            // Only a model with ALE (Euler) parts needs the card.
            if (SolverSetting(Solver, "ALE Factors", "Advection Method") == null && SolverSetting(Solver, "ALE Time Controls", "Start Time") == null)
                return;
            file.Write(new KWDyna.ControlAle
            {
                dct = -1,
                nadv = 1,
                meth = 2,
                afac = -1,
                start = SolverNumber(Solver, "ALE Time Controls", "Start Time", 0),
                end = SolverNumber(Solver, "ALE Time Controls", "End Time", 1e20),
                pref = SolverNumber(Solver, "ALE Factors", "Reference Pressure", 0)
            });
        }

        protected void WriteControlThermalSteps(StreamWriter file)
        {
            file.Write(new KWDyna.ControlThermalTimeStep
            {
                // A variable step unless automatic time stepping is off (its controller's No).
                ts = SolverSetting(Solver, "Thermal Step Controls", "Automatic Time Stepping") == ID_NoPropertyValue ? 0 : 1,
                tip = 0.5,
                its = SolverNumber(Solver, "Thermal Step Controls", "Initial Time Step", 0),
                tmin = SolverNumber(Solver, "Thermal Step Controls", "Minimum Time Step", 0),
                tmax = SolverNumber(Solver, "Thermal Step Controls", "Maximum Time Step", 0),
                dtemp = SolverNumber(Solver, "Thermal Step Controls", "Maximum Temperature Change", 1)
            });
        }

        protected void WriteControlThermalSolver(StreamWriter file)
        {
            file.Write(new KWDyna.ControlThermalSolver
            {
                atype = IsTransientThermalAnalysisType() ? 1 : 0,
                ptype = 1,
                solver = 11,
                cgtol = SolverNumber(Solver, "Thermal Solver Controls", "Convergence Tolerance", 1e-6)
            });
        }

        protected void WriteControlNonlinearThermal(StreamWriter file)
        {
            file.Write(new KWDyna.ControlThermalNonlinear
            {
                refmax = (long)SolverNumber(Solver, "Thermal Nonlinear Controls", "Maximum Reformations", 10),
                tol = SolverNumber(Solver, "Thermal Nonlinear Controls", "Tolerance", 1e-4),
                dcp = 1
            });
        }

        protected void WriteControlDynamicRelaxation(StreamWriter file)
        {
            // Written when the model holds a dynamic relaxation (the termination card records it).
            if (!_containsDynamicRelaxation)
                return;
            file.Write(new KWDyna.ControlDynamicRelaxation { nrcyck = 250, drtol = 0.001, drfctr = 0.995, tssfdr = 0, idrflg = 1 });
        }

        protected void WriteControlRigid(StreamWriter file)
        {
            file.Write(new KWDyna.ControlRigid());
        }
    }
}
