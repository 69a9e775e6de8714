// Stand-in of the host framework's units service (see README), written from its callers: a small table of
// quantities, their units (factor and offset to the SI unit) and the unit systems. Enough to convert the
// quantities the example libraries use; a unit not in it converts as a product of powers of units
// (Quantity.Turbo.cs), one it cannot parse is reported as such.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        private class UnitDef
        {
            public string Quantity; public string Name; public double Factor; public double Offset;
        }

        private static readonly List<UnitDef> _units = new List<UnitDef>();
        // unit system -> quantity -> unit
        private static readonly Dictionary<string, Dictionary<string, string>> _systems =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        static UnitsManager()
        {
            Add("Temperature", "K", 1, 0); Add("Temperature", "C", 1, 273.15); Add("Temperature", "F", 5.0 / 9, 459.67 * 5.0 / 9);
            Add("Length", "m", 1, 0); Add("Length", "mm", 1e-3, 0); Add("Length", "cm", 1e-2, 0); Add("Length", "in", 0.0254, 0);
            Add("Mass", "kg", 1, 0); Add("Mass", "g", 1e-3, 0); Add("Mass", "t", 1e3, 0);
            Add("Time", "s", 1, 0);
            Add("Angle", "radian", 1, 0); Add("Angle", "degree", Math.PI / 180, 0);
            Add("Frequency", "Hz", 1, 0);
            Add("Density", "kg m^-3", 1, 0); Add("Density", "g cm^-3", 1e3, 0); Add("Density", "tonne mm^-3", 1e12, 0);
            Add("Stress", "Pa", 1, 0); Add("Stress", "MPa", 1e6, 0); Add("Stress", "GPa", 1e9, 0); Add("Stress", "psi", 6894.757293168, 0);
            Add("Pressure", "Pa", 1, 0); Add("Pressure", "MPa", 1e6, 0); Add("Pressure", "GPa", 1e9, 0); Add("Pressure", "psi", 6894.757293168, 0);
            Add("Stress", "kPa", 1e3, 0); Add("Pressure", "kPa", 1e3, 0);
            Add("Velocity", "m s^-1", 1, 0); Add("Velocity", "mm s^-1", 1e-3, 0);
            Add("Shock Velocity", "s m^-1", 1, 0); Add("Shock Velocity", "s mm^-1", 1e3, 0); Add("Magnetic Field Intensity", "A m^-1", 1, 0); Add("Magnetic Flux Density", "T", 1, 0);
            // 027's Steinberg Guinan dG/dT (Pa K^-1) names no quantity: its variable takes that of its unit (025's Variable.QuantityType).
            Add("Stress Per Temperature", "Pa K^-1", 1, 0);
            // So do its Resistivity, Seebeck Coefficient, Fracture Energy Gf, hyperelastic D1 and Viscoelastic Decay Constant.
            Add("Electrical Resistivity", "ohm m", 1, 0); Add("Seebeck Coefficient", "V C^-1", 1, 0); Add("Fracture Energy", "J m^-2", 1, 0);
            Add("Inverse Stress", "Pa^-1", 1, 0); Add("Decay Constant", "s^-1", 1, 0);
            Add("Strain", "m m^-1", 1, 0);
            Add("InvTemp1", "C^-1", 1, 0); Add("InvTemp1", "K^-1", 1, 0);
            Add("Thermal Conductivity", "W m^-1 C^-1", 1, 0);
            Add("Specific Heat Capacity", "J kg^-1 C^-1", 1, 0);
            Add("Specific Volume", "m^3 kg^-1", 1, 0); Add("Specific Energy", "J kg^-1", 1, 0);
            Add("Stiffness", "N m^-1", 1, 0); Add("Stiffness", "N mm^-1", 1e3, 0);
            Add("Translational Damping", "N s m^-1", 1, 0); Add("Translational Damping", "N s mm^-1", 1e3, 0);
            Add("Force", "N", 1, 0); Add("Force", "kN", 1e3, 0); Add("Moment", "N m", 1, 0); Add("Moment", "N mm", 1e-3, 0);
            System("SI", "Temperature:K", "Length:m", "Mass:kg", "Time:s", "Density:kg m^-3", "Stress:Pa", "Pressure:Pa", "Velocity:m s^-1",
                "Strain:m m^-1", "InvTemp1:K^-1", "Thermal Conductivity:W m^-1 C^-1", "Specific Heat Capacity:J kg^-1 C^-1", "Angle:radian", "Frequency:Hz",
                "Specific Volume:m^3 kg^-1", "Specific Energy:J kg^-1", "Stiffness:N m^-1", "Translational Damping:N s m^-1", "Force:N", "Moment:N m",
                "Shock Velocity:s m^-1", "Magnetic Field Intensity:A m^-1", "Stress Per Temperature:Pa K^-1", "Magnetic Flux Density:T",
                "Electrical Resistivity:ohm m", "Seebeck Coefficient:V C^-1", "Fracture Energy:J m^-2", "Inverse Stress:Pa^-1", "Decay Constant:s^-1");
            System("NMM", "Temperature:C", "Length:mm", "Mass:t", "Time:s", "Density:tonne mm^-3", "Stress:MPa", "Pressure:MPa",
                "Velocity:mm s^-1", "Strain:m m^-1", "InvTemp1:C^-1", "Thermal Conductivity:mW mm^-1 C^-1", "Specific Heat Capacity:mJ t^-1 C^-1",
                "Angle:radian", "Frequency:Hz", "Specific Volume:mm^3 t^-1", "Specific Energy:mJ t^-1", "Stiffness:N mm^-1",
                "Translational Damping:N s mm^-1", "Force:N", "Moment:N mm", "Shock Velocity:s mm^-1", "Stress Per Temperature:MPa C^-1",
                "Magnetic Field Intensity:A mm^-1", "Magnetic Flux Density:T",
                "Electrical Resistivity:ohm mm", "Seebeck Coefficient:V C^-1", "Fracture Energy:mJ mm^-2", "Inverse Stress:MPa^-1", "Decay Constant:s^-1");
            System("CGS", "Temperature:C", "Length:cm", "Mass:g", "Time:s", "Density:g cm^-3", "Stress:dyne cm^-2", "Pressure:dyne cm^-2",
                "Velocity:cm s^-1", "Strain:m m^-1", "InvTemp1:C^-1", "Thermal Conductivity:erg s^-1 cm^-1 C^-1", "Specific Heat Capacity:erg g^-1 C^-1",
                "Angle:radian", "Frequency:Hz", "Specific Volume:cm^3 g^-1", "Specific Energy:erg g^-1", "Stiffness:dyne cm^-1",
                "Translational Damping:dyne s cm^-1", "Force:dyne", "Moment:dyne cm", "Shock Velocity:s cm^-1", "Stress Per Temperature:dyne cm^-2 C^-1",
                "Magnetic Field Intensity:A cm^-1", "Magnetic Flux Density:T",
                "Electrical Resistivity:ohm cm", "Seebeck Coefficient:V C^-1", "Fracture Energy:erg cm^-2", "Inverse Stress:cm^2 dyne^-1", "Decay Constant:s^-1");
            System("UMKS", "Temperature:C", "Length:µm", "Mass:kg", "Time:s", "Density:kg µm^-3", "Stress:MPa", "Pressure:MPa",
                "Velocity:µm s^-1", "Strain:m m^-1", "InvTemp1:C^-1", "Thermal Conductivity:pW µm^-1 C^-1", "Specific Heat Capacity:pJ kg^-1 C^-1",
                "Angle:radian", "Frequency:Hz", "Specific Volume:µm^3 kg^-1", "Specific Energy:pJ kg^-1", "Stiffness:µN µm^-1",
                "Translational Damping:µN s µm^-1", "Force:µN", "Moment:µN µm", "Shock Velocity:s µm^-1", "Stress Per Temperature:MPa C^-1",
                "Magnetic Field Intensity:A µm^-1", "Magnetic Flux Density:T",
                "Electrical Resistivity:ohm µm", "Seebeck Coefficient:V C^-1", "Fracture Energy:pJ µm^-2", "Inverse Stress:MPa^-1", "Decay Constant:s^-1");
            System("BFT", "Temperature:F", "Length:ft", "Mass:slug", "Time:s", "Density:slug ft^-3", "Stress:lbf ft^-2", "Pressure:lbf ft^-2",
                "Velocity:ft s^-1", "Strain:m m^-1", "InvTemp1:F^-1", "Thermal Conductivity:lbf s^-1 F^-1", "Specific Heat Capacity:ft lbf slug^-1 F^-1",
                "Angle:radian", "Frequency:Hz", "Specific Volume:ft^3 slug^-1", "Specific Energy:ft lbf slug^-1", "Stiffness:lbf ft^-1",
                "Translational Damping:lbf s ft^-1", "Force:lbf", "Moment:lbf ft", "Shock Velocity:s ft^-1", "Stress Per Temperature:lbf ft^-2 F^-1",
                "Magnetic Field Intensity:A ft^-1", "Magnetic Flux Density:T",
                "Electrical Resistivity:ohm ft", "Seebeck Coefficient:V F^-1", "Fracture Energy:ft lbf ft^-2", "Inverse Stress:ft^2 lbf^-1", "Decay Constant:s^-1");
            System("BIN", "Temperature:F", "Length:in", "Mass:lbf s^2 in^-1", "Time:s", "Density:lbf s^2 in^-4", "Stress:psi", "Pressure:psi",
                "Velocity:in s^-1", "Strain:m m^-1", "InvTemp1:F^-1", "Thermal Conductivity:lbf s^-1 F^-1", "Specific Heat Capacity:in^2 s^-2 F^-1",
                "Angle:radian", "Frequency:Hz", "Specific Volume:in^4 lbf^-1 s^-2", "Specific Energy:in^2 s^-2", "Stiffness:lbf in^-1",
                "Translational Damping:lbf s in^-1", "Force:lbf", "Moment:lbf in", "Shock Velocity:s in^-1", "Stress Per Temperature:psi F^-1",
                "Magnetic Field Intensity:A in^-1", "Magnetic Flux Density:T",
                "Electrical Resistivity:ohm in", "Seebeck Coefficient:V F^-1", "Fracture Energy:in lbf in^-2", "Inverse Stress:psi^-1", "Decay Constant:s^-1");
            // The named unit system of millimetres, tonnes and seconds that FE Modeler cells default to.
            _systems["NMM_STANDARD"] = new Dictionary<string, string>(_systems["NMM"]);
            // The metric (m, kg, s) solver unit system a project starts in.
            _systems["DS_SOLV_MKS"] = new Dictionary<string, string>(_systems["SI"]);
            // The millimetre (mm, t, s) solver unit system.
            _systems["DS_SOLV_NMM"] = new Dictionary<string, string>(_systems["NMM"]);
            // The other solver unit systems (centimetres, micrometres, feet, inches), as the analysis settings name them.
            foreach (string name in new[] { "CGS", "UMKS", "BFT", "BIN" })
                _systems["DS_SOLV_" + name] = new Dictionary<string, string>(_systems[name]);
        }

        private static void Add(string quantity, string name, double factor, double offset)
        {
            _units.Add(new UnitDef { Quantity = quantity, Name = name, Factor = factor, Offset = offset });
        }

        private static void System(string name, params string[] entries)
        {
            _systems[name] = entries.Select(e => e.Split(':')).ToDictionary(p => p[0], p => p[1]);
        }

        private static UnitDef Find(string unit, string quantity)
        {
            return _units.FirstOrDefault(u => u.Name == unit && (string.IsNullOrEmpty(quantity) || u.Quantity == quantity))
                ?? _units.FirstOrDefault(u => u.Name == unit);
        }

        public static ReadOnlyCollection<string> GetQuantityNames()
        {
            return _units.Select(u => u.Quantity).Distinct().ToList().AsReadOnly();
        }

        public static ReadOnlyCollection<string> GetQuantityNamesForUnit(string unit)
        {
            // The table's quantities of the unit, then those a unit system gives it ("slug ft^-3" for Density).
            return _units.Where(u => u.Name == unit).Select(u => u.Quantity)
                .Concat(_systems.Values.SelectMany(s => s.Where(p => p.Value == unit).Select(p => p.Key))).Distinct().ToList().AsReadOnly();
        }

        public static bool IsValidQuantityName(string quantityName)
        {
            return _units.Any(u => u.Quantity == quantityName);
        }

        public static bool IsValidQuantityUnit(string quantityName, string unit)
        {
            // A unit of the table, or a product of powers of units of the same dimensions ("MPa C^-1", "in s^-1").
            return _units.Any(u => u.Quantity == quantityName && (u.Name == unit || Quantity.SameDimensions(u.Name, unit)));
        }

        public static ReadOnlyCollection<string> GetQuantityUnits(string quantityName)
        {
            return _units.Where(u => u.Quantity == quantityName).Select(u => u.Name).ToList().AsReadOnly();
        }

        public static ReadOnlyCollection<string> GetUnitSystemNames()
        {
            return _systems.Keys.ToList().AsReadOnly();
        }

        public static string GetQuantityUnitForUnitSystem(string unitSystem, string quantityName)
        {
            Dictionary<string, string> system;
            string unit;
            if (_systems.TryGetValue(unitSystem ?? string.Empty, out system) && system.TryGetValue(quantityName ?? string.Empty, out unit))
                return unit;
            throw new ArgumentException(string.Format("No unit for quantity [{0}] in unit system [{1}]", quantityName, unitSystem));
        }

        public static double ConvertUnit(double value, string fromUnit, string toUnit, string quantityType)
        {
            // No unit, whether given as null or empty (a unitless parameter's DX units), is the same unit.
            if (fromUnit == toUnit || string.IsNullOrEmpty(fromUnit) && string.IsNullOrEmpty(toUnit))
                return value;
            UnitDef from = Find(fromUnit, quantityType), to = Find(toUnit, quantityType);
            // A unit not in the table is converted as a product of powers of units ("lbf s^2 in^-4").
            if (from == null || to == null)
                return new Quantity(value, fromUnit).GetCompoundConvertedValue(toUnit);
            if (from.Quantity != to.Quantity)
                throw new ArgumentException(string.Format("Cannot convert from [{0}] to [{1}]", fromUnit, toUnit));
            return (value * from.Factor + from.Offset - to.Offset) / to.Factor;
        }

        public static void AddUnitSystem(string name)
        {
            if (!_systems.ContainsKey(name))
                _systems[name] = new Dictionary<string, string>();
        }

        /// <summary>The unit string as the unit system writes it: the stand-in keeps units as written.</summary>
        public static string ReduceUnitStringForUnitSystem(string units, string quantityName, string unitSystemName)
        {
            return units;
        }
    }
}
