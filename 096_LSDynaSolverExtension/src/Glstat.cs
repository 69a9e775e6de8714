/*
 * Reads a solver run's global energy and velocity history into parallel lists of doubles. The data
 * comes either from the binary binout0000 file, through a reader created by the extension's script
 * engine, or from the ASCII glstat file. Init or Load drives the work in a fixed order: clear
 * empties every list, parse fills the lists from the chosen format, and CalculateDerivedValues
 * adds a reference energy series and an energy error series built from the parsed total energy and
 * external work. GetValues and the typed properties hand out the live lists by option key, and
 * SetProperty fills a property's choices with those keys. WriteGst writes every series whose
 * length matches the time list into a tagged file.gst table. The format is chosen by _isBinout,
 * which only Init sets from the solver's Processing Type, so Init must run before any Load for a
 * binout read to happen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ACT = Melmedex.ACT.Interfaces;
using Mechanical = Melmedex.ACT.Interfaces.Mechanical;
using UserObject = Melmedex.ACT.Interfaces.UserObject;
using Analysis = Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACTLSDYNA.Interfaces;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Holds one parsed set of global statistics. Each series is a separate list filled in file
    /// order, and index i in each list is expected to belong to the i-th time record, though
    /// nothing here forces the lists to have equal lengths.
    /// </summary>
    public class Glstat : IAscii
    {
        /// <summary>
        /// Option keys offered by SetProperty and matched by both GetValues overloads with string
        /// equality. Their text comes from LSDynaSolverExtension, so changing an ID there changes
        /// which option selects which list.
        /// </summary>
        public static readonly string TimeString = LSDynaSolverExtension.ID_TimeString;
        public static readonly string TimeStepString = LSDynaSolverExtension.ID_TimeStepString;
        public static readonly string KineticEnergyString = LSDynaSolverExtension.ID_KineticEnergyString;
        public static readonly string InternalEnergyString = LSDynaSolverExtension.ID_InternalEnergyString;
        public static readonly string SpringandDamperEnergyString = LSDynaSolverExtension.ID_SpringandDamperEnergyString;
        public static readonly string HourglassEnergyString = LSDynaSolverExtension.ID_HourglassEnergyString;
        public static readonly string SystemDampingEnergyString = LSDynaSolverExtension.ID_SystemDampingEnergyString;
        public static readonly string SlidingInterfaceEnergyString = LSDynaSolverExtension.ID_SlidingInterfaceEnergyString;
        public static readonly string ExternalWorkString = LSDynaSolverExtension.ID_ExternalWorkString;
        public static readonly string ErodedKineticEnergyString = LSDynaSolverExtension.ID_ErodedKineticEnergyString;
        public static readonly string ErodedInternalEnergyString = LSDynaSolverExtension.ID_ErodedInternalEnergyString;
        public static readonly string ErodedHourglassEnergyString = LSDynaSolverExtension.ID_ErodedHourglassEnergyString;
        public static readonly string TotalEnergyString = LSDynaSolverExtension.ID_TotalEnergyString;
        public static readonly string TotalEnergyversusInitialEnergyString = LSDynaSolverExtension.ID_TotalEnergyversusInitialEnergyString;
        public static readonly string EnergyratiowithoutErodedEnergyString = LSDynaSolverExtension.ID_EnergyratiowithoutErodedEnergyString;
        public static readonly string GlobalXVelocityString = LSDynaSolverExtension.ID_GlobalXVelocityString;
        public static readonly string GlobalYVelocityString = LSDynaSolverExtension.ID_GlobalYVelocityString;
        public static readonly string GlobalZVelocityString = LSDynaSolverExtension.ID_GlobalZVelocityString;
        public static readonly string TimePerZoneCycleString = LSDynaSolverExtension.ID_TimePerZoneCycleString;
        /// <summary>
        /// Marker searched for in ASCII lines that contain no "..". The integer token after its
        /// last occurrence becomes one entry of _steps.
        /// </summary>
        private const string dtOfCycle = "dt of cycle";
        static readonly string StepString = "timestep";
        /// <summary>
        /// Keys for the two derived series. SetProperty does not offer them, but both GetValues
        /// overloads and the Results list do.
        /// </summary>
        static readonly string ReferenceEnergyString = LSDynaSolverExtension.ID_ReferenceEnergyString;
        static readonly string ErrorEnergyString = LSDynaSolverExtension.ID_ErrorEnergyString;
        /// <summary>
        /// Init keeps _load for GetBinoutReader, which needs it to reach the extension's script
        /// scope. _solver is only stored, by the three-argument Load.
        /// </summary>
        private ACT.UserObject.IUserLoad _load;
        private UserObject.IUserSolver _solver;

        /// <summary>
        /// True after Init found no solver files directory, or after Clear. Load never resets it to
        /// false.
        /// </summary>
        public bool IsNullOrEmpty()
        {
            return _isNullOrEmpty;
        }

        /// <summary>
        /// Starts as "SMP" and is overwritten by the three-argument Load after parsing, so it has
        /// no effect on which file format parse reads.
        /// </summary>
        private string _processingType = "SMP";

        /// <summary>
        /// One list per series, filled by parse in the order values appear in the file. clear
        /// empties them in place, so list references handed out earlier see the next load's data.
        /// The exception is _referenceenergy, which CalculateDerivedValues replaces with a new
        /// list.
        /// </summary>
        private List<double> _times = new List<double>();
        private List<double> _timesteps = new List<double>();
        private List<double> _kinenergs = new List<double>();
        private List<double> _intenergs = new List<double>();
        private List<double> _springs = new List<double>();
        private List<double> _hourenergs = new List<double>();
        private List<double> _damping = new List<double>();
        private List<double> _sliding = new List<double>();
        private List<double> _externalwork = new List<double>();
        private List<double> _erodedkinetic = new List<double>();
        private List<double> _erodedinternal = new List<double>();
        private List<double> _erodedhourglass = new List<double>();
        private List<double> _totalenergy = new List<double>();
        /// <summary>
        /// Derived series, not read from the file. _referenceenergy repeats the first total energy,
        /// and _errorenergy holds total minus (reference plus external work);
        /// CalculateDerivedValues builds both.
        /// </summary>
        private List<double> _referenceenergy = new List<double>();
        private List<double> _errorenergy = new List<double>();
        private List<double> _totalversusinternalenergy = new List<double>();
        private List<double> _energyratio = new List<double>();
        private List<double> _xvelocity = new List<double>();
        private List<double> _yvelocity = new List<double>();
        private List<double> _zvelocity = new List<double>();
        private List<double> _timeperzone = new List<double>();
        /// <summary>
        /// Cycle numbers taken from "dt of cycle" lines. Only the ASCII path fills this list, so
        /// after a binout read it stays empty and WriteGst adds no Timestep column.
        /// </summary>
        private List<long> _steps = new List<long>();

        /// <summary>
        /// These properties return the live lists, not copies, so a caller that adds or removes
        /// items changes what GetValues and WriteGst see later.
        /// </summary>
        public List<double> Times
        {
            get { return _times; }
        }

        public List<double> TimeSteps
        {
            get { return _timesteps; }
        }

        public List<double> KineticEnergy
        {
            get { return _kinenergs; }
        }

        public List<double> InternalEnergy
        {
            get { return _intenergs; }
        }

        public List<double> SpringAndDamperEnergy
        {
            get { return _springs; }
        }

        public List<double> HourglassEnergy
        {
            get { return _hourenergs; }
        }

        public List<double> DampingEnergy
        {
            get { return _damping; }
        }

        public List<double> SlidingEnergy
        {
            get { return _sliding; }
        }

        public List<double> ExternalWork
        {
            get { return _externalwork; }
        }

        public List<double> ErodedKineticEnergy
        {
            get { return _erodedkinetic; }
        }

        public List<double> ErodedinternalEnergy
        {
            get { return _erodedinternal; }
        }

        public List<double> ErodedHourglassEnergy
        {
            get { return _erodedhourglass; }
        }

        public List<double> TotalEnergy
        {
            get { return _totalenergy; }
        }

        public List<long> Steps
        {
            get { return _steps; }
        }

        /// <summary>
        /// Returns whatever list the field holds at the time of the call. CalculateDerivedValues
        /// swaps in a new list, so a reference taken before a Load is not updated by that Load.
        /// </summary>
        public List<double> ReferenceEnergy
        {
            get { return _referenceenergy; }
        }
        public List<double> ErrorEnergy
        {
            get { return _errorenergy; }
        }

        /// <summary>
        /// Builds a binout reader through the extension's script engine. The solver attribute
        /// "binoutreader" names a script variable, and that object is instantiated with the file
        /// path as its only argument. The result is null when Init stored no load, when the load is
        /// not a mechanical load, when the created object is not an IBinoutReader, or when any step
        /// throws; exceptions go to the console and are not rethrown.
        /// </summary>
        protected IBinoutReader GetBinoutReader(string binoutFileName)
        {
            object result = null;
            if (_load != null)
            {
                try
                {
                    Mechanical.IMechanicalUserLoad load = _load as Mechanical.IMechanicalUserLoad;
                    if (load != null)
                    {
                        // The attribute value is looked up as a variable name in the extension's
                        // script scope, so it has to match a name the script defines.
                        string readerName = load.Analysis.Solver.Attributes.GetStringValue("binoutreader");

                        object scriptObject = _load.Extension.ScriptScope.GetVariable(readerName);
                        result = _load.Extension.ScriptEngine.Operations.CreateInstance(scriptObject, binoutFileName);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            return result as IBinoutReader;
        }

        /// <summary>
        /// Entry point from the host. It stores the load, reads the solver files directory through
        /// SimulationDataAccess, picks binout or ASCII parsing from the Processing Type property,
        /// and then loads. A load that is not a mechanical load is only stored: nothing is parsed
        /// and the empty flag is left unchanged.
        /// </summary>
        public void Init(Mechanical.IMechanicalExtAPI main, ACT.UserObject.IUserLoad load, ACT.UserObject.ISimProperty loadProperty)
        {
            _load = load;
            if (load is Mechanical.IMechanicalUserLoad loadU)
            {
                SimulationDataAccess simulationAccess = new SimulationDataAccess(main, loadU.Analysis);
                string strResultPath = simulationAccess.SolverFilesDirectory;
                // _isBinout is set before Load because parse reads it. If the "Memory Management"
                // group is missing, the previous value stays, which is false on a new instance.
                if (loadU.Analysis.Solver.Properties.GetByName("Memory Management") is ACT.UserObject.ISimPropertyGroup mmPropertyGroup)
                {
                    // Only the exact text "MPP" selects binout0000. Any other value, such as
                    // "SMP", selects the ASCII glstat file.
                    _isBinout = mmPropertyGroup.Properties.GetByName("Processing Type").ValueString == "MPP"; ;
                }
                // An empty directory path leaves all lists as they were and marks the object empty
                // instead of reading anything.
                if (!string.IsNullOrEmpty(strResultPath))
                {
                    Load(strResultPath);
                }
                else
                {
                    _isNullOrEmpty = true;
                }
            }
        }
        private bool _isBinout;

        private bool _isNullOrEmpty;

        /// <summary>
        /// Fills the series lists from one of two files in solverFilesDirectory. It appends to
        /// whatever the lists already hold, which is why Load calls clear first. A missing file is
        /// not an error: the lists simply stay empty and the derived values are skipped.
        /// </summary>
        private void parse(string solverFilesDirectory)
        {

            if (_isBinout)
            {
                // The directory is combined with the fixed name binout0000 and passed through
                // Uri.LocalPath. The Uri constructor needs an absolute path, so a relative
                // directory makes it throw.
                string binoutFile = System.IO.Path.Combine(solverFilesDirectory, "binout0000");
                string binSrc_path = new System.Uri(binoutFile).LocalPath;
                if (File.Exists(binSrc_path))
                {
                    // The reader is opened on the local path, and the finally block below closes
                    // it even if reading a component throws.
                    var binoutReader = GetBinoutReader(binSrc_path);
                    try
                    {

                    // All data comes from the "glstat" branch. Its x array becomes Times, and each
                    // recognized component's y array is appended element by element to the
                    // matching list, each value cast to double.
                    binoutReader.SetBranch("glstat");
                    var xArr = binoutReader.GetXArray();
                    foreach (var x in xArr)
                    {
                        double d = (double)x;
                        Times.Add(d);
                    }
                    var components = binoutReader.GetComponent();
                    // Components are matched by substring in a fixed order, and the first matching
                    // branch wins. The "eroded" exclusions keep eroded_kinetic_energy,
                    // eroded_internal_energy and eroded_hourglass_energy out of the plain kinetic,
                    // internal and hourglass lists. Components that match no branch are ignored.
                    foreach (string component in components)
                    {
                        if (component.Contains("time_step"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                TimeSteps.Add(d);
                            }
                        }
                        else if (component.Contains("kinetic_energy") && !component.Contains("eroded"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                KineticEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("internal_energy") && !component.Contains("eroded"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                InternalEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("spring_and_damper_energy"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                SpringAndDamperEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("hourglass_energy") && !component.Contains("eroded"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                HourglassEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("system_damping_energy"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                DampingEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("sliding_interface_energy"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                SlidingEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("external_work"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                ExternalWork.Add(d);
                            }
                        }
                        else if (component.Contains("eroded_kinetic_energy"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                ErodedKineticEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("eroded_internal_energy"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                ErodedinternalEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("eroded_hourglass_energy"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                ErodedHourglassEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("total_energy"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                TotalEnergy.Add(d);
                            }
                        }
                        else if (component.Contains("energy_ratio") && !component.Contains("energy_ratio_wo_eroded"))
                        {
                            // Reached only by energy_ratio components that are not
                            // energy_ratio_wo_eroded. That name also contains "energy_ratio" and
                            // is handled by the next branch, so each ratio component lands in
                            // exactly one of the two ratio lists.
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                _totalversusinternalenergy.Add(d);
                            }
                        }
                        else if (component.Contains("energy_ratio_wo_eroded"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                _energyratio.Add(d);
                            }
                        }
                        else if (component.Contains("global_x_velocity"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                _xvelocity.Add(d);
                            }
                        }
                        else if (component.Contains("global_y_velocity"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                _yvelocity.Add(d);
                            }
                        }
                        else if (component.Contains("global_z_velocity"))
                        {
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                _zvelocity.Add(d);
                            }
                        }
                        else if (component.Contains("nzc"))
                        {
                            // The "nzc" component feeds the time-per-zone-cycle list. It is the
                            // same series the ASCII path reads from "time per zone
                            // cycle.(nanosec)." lines.
                            binoutReader.SetComponent(component);
                            var yArr = binoutReader.GetYArray();
                            foreach (var y in yArr)
                            {
                                double d = (double)y;
                                _timeperzone.Add(d);
                            }
                        }
                    }
                    }
                    finally
                    {
                        // Runs whether or not reading succeeded. An exception from a component
                        // still propagates to the caller of Load after the reader is closed.
                        binoutReader.Close();
                    }

                }
            }
            else
            {
                // Values in the ASCII file are parsed with the invariant culture, so a "." decimal
                // separator is read correctly regardless of the machine's locale.
                CultureInfo cultureInfo = CultureInfo.InvariantCulture;
                string filename = System.IO.Path.Combine(solverFilesDirectory, "glstat");
                string src_path = new System.Uri(filename).LocalPath;
                if (File.Exists(src_path))
                {
                    // FileShare.ReadWrite lets the file be opened even while another process holds
                    // it open for writing.
                    FileStream fs = new FileStream(src_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    try
                    {
                    StreamReader reader = new StreamReader(fs);
                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        if (line != null)
                        {
                            int p = line.LastIndexOf("..");
                            if (p != -1)
                            {
                                string value = line.Substring(p + 2);
                                // The label tests run in order and the first match wins, so each
                                // line adds to at most one list. Labels are matched including
                                // their trailing dot. "time." does not occur in "time step."
                                // lines, which therefore reach the second test, and ".." lines
                                // that match no label are dropped.
                                if (line.Contains("time."))
                                {
                                    Times.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("time step."))
                                {
                                    TimeSteps.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("kinetic energy.") && (!line.Contains("eroded")))
                                {
                                    // Eroded kinetic lines also contain "kinetic energy.", so the
                                    // eroded exclusion sends them on to the eroded branch further
                                    // down. The internal energy test below works the same way.
                                    KineticEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("internal energy.") && (!line.Contains("eroded")))
                                {
                                    InternalEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("spring and damper energy."))
                                {
                                    SpringAndDamperEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("hourglass energy ."))
                                {
                                    // The hourglass label is matched with a space before the dot,
                                    // exactly as written here. "eroded hourglass energy." lacks
                                    // that space, so it falls through to the eroded branch.
                                    HourglassEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("system damping energy."))
                                {
                                    DampingEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("sliding interface energy."))
                                {
                                    SlidingEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("external work."))
                                {
                                    ExternalWork.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("eroded kinetic energy."))
                                {
                                    ErodedKineticEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("eroded internal energy."))
                                {
                                    ErodedinternalEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("eroded hourglass energy."))
                                {
                                    ErodedHourglassEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("total energy."))
                                {
                                    // "total energy / initial energy." does not contain "total
                                    // energy.", so ratio lines pass this test and reach the next
                                    // branch.
                                    TotalEnergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("total energy / initial energy."))
                                {
                                    _totalversusinternalenergy.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("energy ratio w/o eroded energy."))
                                {
                                    _energyratio.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("global x velocity."))
                                {
                                    _xvelocity.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("global y velocity."))
                                {
                                    _yvelocity.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("global z velocity."))
                                {
                                    _zvelocity.Add(Convert.ToDouble(value, cultureInfo));
                                }
                                else if (line.Contains("time per zone cycle.(nanosec)."))
                                {
                                    _timeperzone.Add(Convert.ToDouble(value, cultureInfo));
                                }
                            }
                            else if (line.Contains(dtOfCycle))
                            {
                                // This branch handles lines with no ".." but with "dt of cycle".
                                // The text after the marker's last occurrence is split on spaces,
                                // empty pieces are removed, and the first piece is parsed as the
                                // cycle number. For example, "dt of cycle      250 ..." yields
                                // 250. An empty remainder makes splitlist[0] throw, and a
                                // non-integer token makes Convert.ToInt32 throw.
                                int ind = line.LastIndexOf(dtOfCycle, StringComparison.Ordinal);
                                List<string> splitlist = line.Substring(ind + dtOfCycle.Length).Split(' ').ToList();
                                splitlist.RemoveAll(String.IsNullOrEmpty);
                                int num = Convert.ToInt32(splitlist[0]);
                                _steps.Add(num);
                            }
                        }

                    }
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the current data in three steps: clear, then parse, then
        /// CalculateDerivedValues. The order matters because parse appends, and the derived series
        /// need the freshly parsed total energy and external work.
        /// </summary>
        public void Load(string solverFilesDirectory)
        {
            clear();
            parse(solverFilesDirectory);
            CalculateDerivedValues();
        }

        /// <summary>
        /// Runs the same sequence as the one-argument Load, then records processingType and solver.
        /// The stored processing type is set only after parsing, so the file format still comes
        /// from the _isBinout flag set by Init.
        /// </summary>
        public void Load(string solverFilesDirectory, string processingType, UserObject.IUserSolver solver)
        {
            clear();
            parse(solverFilesDirectory);
            CalculateDerivedValues();
            _processingType = processingType;
            _solver = solver;
        }
        /// <summary>
        /// Reference energy is the first total energy repeated for every record. Error energy is
        /// total minus (reference plus external work) for each record, passed through
        /// RoundToSignificantDigits(4). For totals [100, 104] and external work [0, 3], reference
        /// is [100, 100] and error is [0, 1]. If the series are empty or their counts differ, error
        /// energy is left as it was, which is empty after clear.
        /// </summary>
        public void CalculateDerivedValues()
        {
            if (_totalenergy != null && _totalenergy.Any())
            {
                var firstTotal = _totalenergy[0];
                // Enumerable.Repeat(...).ToList() creates a new list, so the field is replaced
                // rather than the cleared list being refilled.
                _referenceenergy = Enumerable.Repeat(firstTotal, _totalenergy.Count).ToList();
            }
            // Requires equal, non-zero lengths so that index i addresses the same record in all
            // three lists. Whenever total energy has values, reference energy was just built to
            // its length, so in practice this compares external work against total energy.
            if (_totalenergy != null && _externalwork != null && _referenceenergy != null && _totalenergy.Any() && _externalwork.Any() && _referenceenergy.Any() && _totalenergy.Count == _externalwork.Count && _totalenergy.Count == _referenceenergy.Count)
            {
                var valueCount = _totalenergy.Count;
                for (int i = 0; i < valueCount; i++)
                {
                    double errorEnergy = (_totalenergy[i] - (_referenceenergy[i] + _externalwork[i])).RoundToSignificantDigits(4);
                    _errorenergy.Add(errorEnergy);
                }
            }
        }

        /// <summary>
        /// Public reset: empties every series and marks the object empty. Load uses the private
        /// clear instead, so loading never sets this flag.
        /// </summary>
        public void Clear()
        {
            clear();
            _isNullOrEmpty = true;
        }

        /// <summary>
        /// Empties every list in place and keeps the same list objects, except that
        /// CalculateDerivedValues may later replace the reference list.
        /// </summary>
        private void clear()
        {
            _times.Clear();
            _timesteps.Clear();
            _kinenergs.Clear();
            _intenergs.Clear();
            _springs.Clear();
            _hourenergs.Clear();
            _damping.Clear();
            _sliding.Clear();
            _externalwork.Clear();
            _erodedkinetic.Clear();
            _erodedinternal.Clear();
            _erodedhourglass.Clear();
            _totalenergy.Clear();
            _totalversusinternalenergy.Clear();
            _energyratio.Clear();
            _xvelocity.Clear();
            _yvelocity.Clear();
            _zvelocity.Clear();
            _timeperzone.Clear();
            _steps.Clear();
            _referenceenergy.Clear();
            _errorenergy.Clear();
        }

        /// <summary>
        /// Fills a property's choice list with the option keys in a fixed order. Clearing first
        /// keeps repeated calls from adding duplicates. The reference and error energy keys are not
        /// added.
        /// </summary>
        public static void SetProperty(ACT.Mechanical.IMechanicalUserObject load, ACT.UserObject.ISimProperty loadProperty)
        {
            loadProperty.ClearOptions();
            loadProperty.AddOption(TimeString);
            loadProperty.AddOption(TimeStepString);
            loadProperty.AddOption(KineticEnergyString);
            loadProperty.AddOption(InternalEnergyString);
            loadProperty.AddOption(SpringandDamperEnergyString);
            loadProperty.AddOption(HourglassEnergyString);
            loadProperty.AddOption(SystemDampingEnergyString);
            loadProperty.AddOption(SlidingInterfaceEnergyString);
            loadProperty.AddOption(ExternalWorkString);
            loadProperty.AddOption(ErodedKineticEnergyString);
            loadProperty.AddOption(ErodedInternalEnergyString);
            loadProperty.AddOption(ErodedHourglassEnergyString);
            loadProperty.AddOption(TotalEnergyString);
            loadProperty.AddOption(TotalEnergyversusInitialEnergyString);
            loadProperty.AddOption(EnergyratiowithoutErodedEnergyString);
            loadProperty.AddOption(GlobalXVelocityString);
            loadProperty.AddOption(GlobalYVelocityString);
            loadProperty.AddOption(GlobalZVelocityString);
            loadProperty.AddOption(TimePerZoneCycleString);

        }

        /// <summary>
        /// Returns the live Times list. WriteGst uses it both as the first column and as the length
        /// every other series must match.
        /// </summary>
        public List<double> GetTimeValues()
        {
            return _times;
        }

        /// <summary>
        /// Maps the property's selected option to its series by string equality and returns the
        /// live list. A value that matches no key returns a new zero-filled list as long as the
        /// time-step list, so three time steps give [0, 0, 0], or an empty list when there are no
        /// time steps.
        /// </summary>
        public List<double> GetValues(ACT.Mechanical.IMechanicalUserLoad load, ACT.UserObject.ISimProperty loadProperty)
        {
            string x = loadProperty.ValueString;
            if (x == TimeString)
            {
                return _times;
            }
            if (x == TimeStepString)
            {
                return _timesteps;
            }
            if (x == KineticEnergyString)
            {
                return _kinenergs;
            }
            if (x == InternalEnergyString)
            {
                return _intenergs;
            }
            if (x == SpringandDamperEnergyString)
            {
                return _springs;
            }
            if (x == HourglassEnergyString)
            {
                return _hourenergs;
            }
            if (x == SystemDampingEnergyString)
            {
                return _damping;
            }
            if (x == SlidingInterfaceEnergyString)
            {
                return _sliding;
            }
            if (x == ExternalWorkString)
            {
                return _externalwork;
            }
            if (x == ErodedKineticEnergyString)
            {
                return _erodedkinetic;
            }
            if (x == ErodedInternalEnergyString)
            {
                return _erodedinternal;
            }
            if (x == ErodedHourglassEnergyString)
            {
                return _erodedhourglass;
            }
            if (x == TotalEnergyString)
            {
                return _totalenergy;
            }
            if (x == TotalEnergyversusInitialEnergyString)
            {
                return _totalversusinternalenergy;
            }
            if (x == EnergyratiowithoutErodedEnergyString)
            {
                return _energyratio;
            }
            if (x == GlobalXVelocityString)
            {
                return _xvelocity;
            }
            if (x == GlobalYVelocityString)
            {
                return _yvelocity;
            }
            if (x == GlobalZVelocityString)
            {
                return _zvelocity;
            }
            if (x == TimePerZoneCycleString)
            {
                return _timeperzone;
            }
            if (x == ReferenceEnergyString)
            {
                return _referenceenergy;
            }
            if (x == ErrorEnergyString)
            {
                return _errorenergy;
            }
            // new double[n] is zero-filled, so the fallback is a zero series aligned with the time
            // steps. A fresh list is built on every call.
            if (_timesteps.Count == 0) { return new List<double>(); }
            return new double[_timesteps.Count].ToList();
        }

        /// <summary>
        /// The same mapping as the property overload, keyed by a plain string. WriteGst calls it
        /// with each entry of Results.
        /// </summary>
        public List<double> GetValues(string valueString)
        {
            if (valueString == TimeString)
            {
                return _times;
            }
            if (valueString == TimeStepString)
            {
                return _timesteps;
            }
            if (valueString == KineticEnergyString)
            {
                return _kinenergs;
            }
            if (valueString == InternalEnergyString)
            {
                return _intenergs;
            }
            if (valueString == SpringandDamperEnergyString)
            {
                return _springs;
            }
            if (valueString == HourglassEnergyString)
            {
                return _hourenergs;
            }
            if (valueString == SystemDampingEnergyString)
            {
                return _damping;
            }
            if (valueString == SlidingInterfaceEnergyString)
            {
                return _sliding;
            }
            if (valueString == ExternalWorkString)
            {
                return _externalwork;
            }
            if (valueString == ErodedKineticEnergyString)
            {
                return _erodedkinetic;
            }
            if (valueString == ErodedInternalEnergyString)
            {
                return _erodedinternal;
            }
            if (valueString == ErodedHourglassEnergyString)
            {
                return _erodedhourglass;
            }
            if (valueString == TotalEnergyString)
            {
                return _totalenergy;
            }
            if (valueString == TotalEnergyversusInitialEnergyString)
            {
                return _totalversusinternalenergy;
            }
            if (valueString == EnergyratiowithoutErodedEnergyString)
            {
                return _energyratio;
            }
            if (valueString == GlobalXVelocityString)
            {
                return _xvelocity;
            }
            if (valueString == GlobalYVelocityString)
            {
                return _yvelocity;
            }
            if (valueString == GlobalZVelocityString)
            {
                return _zvelocity;
            }
            if (valueString == TimePerZoneCycleString)
            {
                return _timeperzone;
            }
            if (valueString == ReferenceEnergyString)
            {
                return _referenceenergy;
            }
            if (valueString == ErrorEnergyString)
            {
                return _errorenergy;
            }
            if (_timesteps.Count == 0) { return new List<double>(); }
            return new double[_timesteps.Count].ToList();
        }

        /// <summary>
        /// Returns the selected option key as stored, not the label that GetGSTstring would
        /// produce.
        /// </summary>
        public string GetInfo(ACT.UserObject.IUserLoad load, ACT.UserObject.ISimProperty loadProperty)
        {
            return loadProperty.ValueString;
        }

        /// <summary>
        /// No unit is reported for any series, and GetPropertyType below likewise returns an empty
        /// string for every property.
        /// </summary>
        public string GetUnitString(Mechanical.IMechanicalUserLoad load, ACT.UserObject.ISimProperty loadProperty)
        {
            return "";
        }

        public string GetPropertyType(ACT.UserObject.IUserLoad load, ACT.UserObject.ISimProperty loadProperty)
        {
            return "";
        }


        /// <summary>
        /// Turns an option key into the column label written to file.gst. Some labels are renamed
        /// relative to the field names: sliding interface energy becomes "Contact Energy" and
        /// external work becomes "Work Done". The literal "Timestep" is returned unchanged because
        /// WriteGst uses it as the name of the cycle-number column, and any other unknown key gives
        /// an empty label.
        /// </summary>
        public static string GetGSTstring(string actdynastring)
        {
            if (actdynastring == LSDynaSolverExtension.ID_TimeString)
            {
                return "Time";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_TimeStepString)
            {
                return "Time Steps";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_KineticEnergyString)
            {
                return "Kinetic Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_InternalEnergyString)
            {
                return "Internal Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_SpringandDamperEnergyString)
            {
                return "Spring and Damper Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_HourglassEnergyString)
            {
                return "Hourglass Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_SystemDampingEnergyString)
            {
                return "Damping Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_SlidingInterfaceEnergyString)
            {
                return "Contact Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_ExternalWorkString)
            {
                return "Work Done";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_ErodedKineticEnergyString)
            {
                return "Eroded Kinetic Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_ErodedInternalEnergyString)
            {
                return "Eroded Internal Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_ErodedHourglassEnergyString)
            {
                return "Eroded Hourglass Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_TotalEnergyString)
            {
                return "Total Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_TotalEnergyversusInitialEnergyString)
            {
                return "Total Energy Versus Initial Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_EnergyratiowithoutErodedEnergyString)
            {
                return "Energy Ratio Without Eroded Energy ";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_GlobalXVelocityString)
            {
                return "Global X Velocity";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_GlobalYVelocityString)
            {
                return "Global Y Velocity";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_GlobalZVelocityString)
            {
                return "Global Z Velocity";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_TimePerZoneCycleString)
            {
                return "Time Per Zone Cycle";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_ReferenceEnergyString)
            {
                return "Reference Energy";
            }
            else if (actdynastring == LSDynaSolverExtension.ID_ErrorEnergyString)
            {
                return "Energy Error";
            }
            else if (actdynastring == "Timestep")
            {
                return actdynastring;
            }
            else
                return "";
        }


        /// <summary>
        /// Series WriteGst tries to export, in the column order that follows Time. Time is not
        /// listed because it is always written as column 1, and only entries whose list length
        /// equals the time count are written.
        /// </summary>
        private static readonly List<string> _results = new List<string>()
        {
             LSDynaSolverExtension.ID_TimeStepString
            ,LSDynaSolverExtension.ID_TotalEnergyString
            ,LSDynaSolverExtension.ID_ReferenceEnergyString
            ,LSDynaSolverExtension.ID_ExternalWorkString
            ,LSDynaSolverExtension.ID_ErrorEnergyString
            ,LSDynaSolverExtension.ID_KineticEnergyString
            ,LSDynaSolverExtension.ID_InternalEnergyString
            ,LSDynaSolverExtension.ID_HourglassEnergyString
            ,LSDynaSolverExtension.ID_SlidingInterfaceEnergyString
            ,LSDynaSolverExtension.ID_SpringandDamperEnergyString
            ,LSDynaSolverExtension.ID_SystemDampingEnergyString
            ,LSDynaSolverExtension.ID_ErodedKineticEnergyString
            ,LSDynaSolverExtension.ID_ErodedInternalEnergyString
            ,LSDynaSolverExtension.ID_ErodedHourglassEnergyString
            ,LSDynaSolverExtension.ID_TotalEnergyversusInitialEnergyString
            ,LSDynaSolverExtension.ID_EnergyratiowithoutErodedEnergyString
            ,LSDynaSolverExtension.ID_GlobalXVelocityString
            ,LSDynaSolverExtension.ID_GlobalYVelocityString
            ,LSDynaSolverExtension.ID_GlobalZVelocityString
            ,LSDynaSolverExtension.ID_TimePerZoneCycleString
        };



        /// <summary>
        /// Returns the shared static list itself, so a caller that changes it changes every later
        /// export.
        /// </summary>
        public static List<string> Results
        {
            get
            {
                return _results;
            }
        }

        /// <summary>
        /// Writes the table: a header with column 1 "Time" and one numbered column per series in
        /// myList order, then the unit system, then one row per entry in steps. Each cell is
        /// right-aligned in a 16-character field, so with two series the format is
        /// "{0,16}{1,16}{2,16}". Every series in myList needs at least steps.Count values, which
        /// the public WriteGst ensures by keeping only series of exactly that length.
        /// </summary>
        void WriteGst(StreamWriter file, List<double> steps, List<IGstData> myList, string unitsystem)
        {

            file.WriteLine("<SOLUTION>");
            file.WriteLine("<LOADSTEPDATA>");
            file.WriteLine("<HEADER>");
            file.WriteLine("<COLUMN ID=\"        1\">Time</COLUMN>");

            int number = 1;
            foreach (IGstData data in myList)
            {
                // Series IDs start at 2 because ID 1 is the Time column. Each ID is written after
                // eight spaces inside the attribute.
                number = number + 1;
                string name = GetGSTstring(data.Name);
                file.WriteLine("<COLUMN ID=\"        " + number + string.Format("\">{0}", name) + "</COLUMN>");
            }
            file.WriteLine("<UNITS>" + unitsystem + "</UNITS >");
            file.WriteLine("</HEADER>");
            file.WriteLine("<COLDATA>");
            string formatstring = "";
            // max counts the Time column plus every series, so it is both the number of format
            // slots and the length of each row array.
            int max = myList.Count + 1;
            for (int i = 0; i < max; i++)
            {
                formatstring = formatstring + "{" + i + ",16}";
            }
            for (int j = 0; j < steps.Count; j++)
            {
                int count = max;
                object[] items;
                items = new object[count];
                // items[0] is the time value and items[t] is the t-th series at the same index j.
                // string.Format is called without a provider here, so numbers follow the current
                // culture.
                items[0] = steps[j];

                for (int t = 1; t < max; t++)
                {
                    items[t] = myList[t - 1].Datas[j];
                }
                file.WriteLine(string.Format(formatstring, items));

            }
            file.WriteLine("</COLDATA>");
            file.WriteLine("</LOADSTEPDATA>");
            file.WriteLine("</SOLUTION>");



        }

        /// <summary>
        /// Exports the run to file.gst in analysis.WorkingDir. It reloads the data from that
        /// directory, not from the solver files directory Init used. It keeps each Results series
        /// whose length equals the time count, appends the cycle numbers as a "Timestep" column
        /// when they have that length too, and writes the table. Nothing is written when WorkingDir
        /// is empty.
        /// </summary>
        public void WriteGst(ACT.Analysis.IAnalysis analysis, string unitSystem, string processingType)
        {
            List<IGstData> myList = new List<IGstData>();
            if (!string.IsNullOrEmpty(analysis.WorkingDir))
            {
                string ResultPath = analysis.WorkingDir;
                // The writer is created before Load so that the finally block closes it even if
                // parsing throws. Opening it this way overwrites any existing file.gst.
                StreamWriter file = new StreamWriter(System.IO.Path.Combine(ResultPath, "file.gst"));
                try
                {
                // Load runs on WorkingDir, so the file found there decides what is exported. The
                // passed processingType is stored only after parsing.
                Load(ResultPath, processingType, analysis.Solver);
                List<double> steps = GetTimeValues();

                // Every exported series must match this count so that each row has a value in
                // every column. For example, with 50 times a 49-entry series is skipped rather
                // than written short.
                int adjustedOverrideLoadCount = steps.Count;

                foreach (string name in Results)
                {
                    List<double> values = GetValues(name);
                    if (values.Any() && values.Count.Equals(adjustedOverrideLoadCount))//check if existing
                    {
                        MyData data = new MyData(name, values);
                        myList.Add(data);
                    }
                }
                List<long> datasteps = Steps;
                // Cycle numbers are converted to double so they fit the same list as the energy
                // series. They go last, after every Results column, and are labelled through the
                // "Timestep" case of GetGSTstring.
                if (datasteps.Any() && datasteps.Count.Equals(adjustedOverrideLoadCount))
                {
                    List<double> dsteps = datasteps.Select(i => (double)i).ToList();
                    myList.Add(new MyData("Timestep", dsteps));
                }
                WriteGst(file, steps, myList, unitSystem);
                }
                finally
                {
                    file.Close();
                }
            }


        }
    }
}
