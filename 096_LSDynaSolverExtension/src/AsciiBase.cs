/*
 * Reads LS-DYNA result output for a load or solver, either from a binout file (when the solver
 * runs in MPP mode) or from ASCII files parsed by derived classes. Init or one of the Load
 * overloads must run first: they set the solver directory, the mode flag and the load or solver
 * that later calls use. parse then either checks that the binout file exists or calls the derived
 * parseAscii, and after both it runs DoAdditionalParsing. GetTimeValues follows the same split,
 * opening a script-created binout reader on each call or asking the derived class for ASCII times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Interop;
using Melmedex.ACTLSDYNA.Interfaces;
using LSDynaSolverExtension;
using MechanicalTools;
using System.IO;

namespace LSDynaSolverExtension
{
    public abstract class AsciiBase: IAscii
    {
        /// <summary>
        /// Starts true and Clear sets it back to true; in binout mode parse sets it to false once
        /// the binout file is found on disk.
        /// </summary>
        protected bool _isNullOrEmpty = true;
        /// <summary>
        /// Selects the binout path in parse and GetTimeValues; Init sets it from the solver's
        /// Processing Type property.
        /// </summary>
        protected bool _isBinout;
        protected bool _isBinoutAscii;

        protected string _solverFilesDirectory;
        protected string _binoutFileName = "binout0000";
        protected IUserLoad _load;
        protected IUserSolver _solver;
        /// <summary>
        /// Default value, replaced only by the three-argument Load overload.
        /// </summary>
        protected string _processingType = "SMP";

        #region Abstract Methods
        /// <summary>
        /// Branch selected on the binout reader before GetBinoutTimeValues reads its x array, so
        /// each derived class reads its own part of the binout file.
        /// </summary>
        protected abstract string BranchName { get; }

        protected abstract void parseAscii(string solverFilesDirectory);
        protected abstract void clear();
        protected abstract List<double> GetAsciiTimeValues();

        public abstract List<double> GetValues(IMechanicalUserLoad load, ISimProperty loadProperty);
        public abstract List<double> GetChartValues(IResulChartDataObject load, string valueString, IMechanicalExtAPI extensionApi, IAnalysis analysis);
        public abstract string GetInfo(IUserLoad load, ISimProperty loadProperty);
        public abstract string GetUnitString(IMechanicalUserLoad load, ISimProperty loadProperty);
        public abstract string GetPropertyType(IUserLoad load, ISimProperty loadProperty);
        #endregion Abstract Methods

        #region Methods
        public bool IsNullOrEmpty() { return _isNullOrEmpty; }

        /// <summary>
        /// Works only for mechanical loads: any other load is stored in _load but leaves the
        /// directory, mode and empty flag untouched. An empty solver directory marks the object
        /// empty without parsing.
        /// </summary>
        public void Init(IMechanicalExtAPI main, IUserLoad load, ISimProperty loadProperty)
        {
            _load = load;

            var load_ = load as IMechanicalUserLoad;

            if (load_ != null)
            {
                var Access = new SimulationDataAccess(main, load_.Analysis);
                string solverFilesDirectory = Access.SolverFilesDirectory;
                _solverFilesDirectory = solverFilesDirectory;

                var analysis = load_.Analysis;

                var memoryGroup = analysis.Solver.Properties.GetByName("Memory Management") as ISimPropertyGroup;
                if (memoryGroup != null)
                {
                    var memoryMode = memoryGroup.Properties.GetByName("Processing Type");

                    // Only the exact string MPP selects binout. If the Memory Management group is
                    // missing, _isBinout keeps whatever value it already had.
                    if (memoryMode.ValueString == "MPP") _isBinout = true;
                    else _isBinout = false;
                }

                if (!string.IsNullOrEmpty(solverFilesDirectory))
                {
                    Load(solverFilesDirectory);
                }
                else
                {
                    _isNullOrEmpty = true;
                }
            }
        }

        public void Load(string solverFilesDirectory)
        {
            try
            {
                parse(solverFilesDirectory);
            }
            catch (IOException e)
            {
                // do nothing
                // ASCII output file is locked by the solver.
            }
        }

        /// <summary>
        /// Stores the solver so that later binout reads create their reader from its attributes
        /// rather than from _load, then parses with the same locked-file handling as the
        /// one-argument overload.
        /// </summary>
        public void Load(string solverFilesDirectory, string processingType, IUserSolver solver)
        {
            _processingType = processingType;
            _solverFilesDirectory = solverFilesDirectory;
            _solver = solver;

            try
            {
                parse(solverFilesDirectory);
            }
            catch (IOException e)
            {
                // do nothing
                // ASCII output file is locked by the solver.
            }
        }

        /// <summary>
        /// In binout mode the only check here is that the file exists; its contents are read later
        /// by GetBinoutTimeValues. In ASCII mode the derived parseAscii does the reading.
        /// </summary>
        protected virtual void parse(string solverFilesDirectory)
        {
            if (_isBinout)
            {
                string fileName = GetBinoutFilename(solverFilesDirectory);
                string binoutFileName = new Uri(Path.Combine(solverFilesDirectory, fileName)).LocalPath;

                if (File.Exists(binoutFileName))
                {
                    _isNullOrEmpty = false;
                }
            }
            else
            {
                parseAscii(solverFilesDirectory);
            }

            // Runs after both branches, including when the binout file is not found.
            DoAdditionalParsing(solverFilesDirectory);
        }

        /// <summary>
        /// The direct derived classes doesn't overload this method, but allow to axplicit call in
        /// deeper derived classes (e.g. extreme values).
        /// </summary>
        protected virtual void DoAdditionalParsing(string solverFilesDirectory)
        {
        }

        /// <summary>
        /// The derived clear runs first so it can drop its parsed data before the object is marked
        /// empty.
        /// </summary>
        public void Clear()
        {
            clear();

            _isNullOrEmpty = true;
        }

        public List<double> GetTimeValues()
        {
            if (_isBinout)
            {
                return GetBinoutTimeValues();
            }
            else
            {
                return GetAsciiTimeValues();
            }
        }

        /// <summary>
        /// Creates a fresh reader on each call and closes it in the finally block, so the binout
        /// file is never held open between calls.
        /// </summary>
        protected List<double> GetBinoutTimeValues()
        {
            string fileName = GetBinoutFilename(_solverFilesDirectory);
            IBinoutReader reader = null;

            if (_solver != null)
            {
                reader = GetBinoutReader(fileName, _solver);
            }
            else
            {
                reader = GetBinoutReader(fileName);
            }

            try
            {
                reader.SetBranch(BranchName);

                var values = reader.GetXArray().ToList();

                return values;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// The solver attribute binoutreader holds the name of a script variable; that variable is
        /// looked up in the extension's script scope and instantiated with the file name. Any
        /// exception is printed and null is returned, as it is when no load is set, the load is not
        /// mechanical, or the created object is not an IBinoutReader.
        /// </summary>
        protected IBinoutReader GetBinoutReader(string binoutFileName)
        {
            object binoutReader = null;
            if (_load != null)
            {
                try
                {
                    IMechanicalUserLoad load = _load as IMechanicalUserLoad;
                    if (load != null)
                    {
                        var readerCreatorVaribleName = load.Analysis.Solver.Attributes.GetStringValue("binoutreader");
                        var readerCreatorObject = _load.Extension.ScriptScope.GetVariable(readerCreatorVaribleName);
                        binoutReader = _load.Extension.ScriptEngine.Operations.CreateInstance(readerCreatorObject, binoutFileName);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
            return binoutReader as IBinoutReader;
        }
        /// <summary>
        /// Same script-based creation as the overload above, but takes the attribute and script
        /// engine from the given solver instead of from _load.
        /// </summary>
        protected IBinoutReader GetBinoutReader(string binoutFileName, IUserSolver solver)
        {
            object binoutReader = null;
            try
            {
                var readerCreatorVaribleName = solver.Attributes.GetStringValue("binoutreader");
                var readerCreatorObject      = solver.Extension.ScriptScope.GetVariable(readerCreatorVaribleName);
                binoutReader                 = solver.Extension.ScriptEngine.Operations.CreateInstance(readerCreatorObject, binoutFileName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return binoutReader as IBinoutReader;
        }

        /// <summary>
        /// Combines the directory with the fixed binout name and turns it into a local path through
        /// Uri, so a directory C:\run gives C:\run\binout0000.
        /// </summary>
        public string GetBinoutFilename(string solverFilesDirectory)
        {
            string binoutFileName = new Uri(Path.Combine(solverFilesDirectory, _binoutFileName)).LocalPath;
            return binoutFileName;
        }

        #endregion Methods
    }
}
