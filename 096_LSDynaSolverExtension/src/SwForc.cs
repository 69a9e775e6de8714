/*
 * Reads the swforc spot weld force file from the solver files directory into a time-sorted table
 * of SwForcValue rows, and serves one component per time for a single weld. parseAscii replaces
 * _swforcs with the parsed table when the file exists. GetValues takes the weld id from a data
 * object held in the Spotweld property. For a mesh-independent spot weld user object, it takes the
 * id from the ElementId property instead. It then reads the component at every time in ascending
 * order, matching GetAsciiTimeValues.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Main class to read swv files.
    /// </summary>
    public class SwForc : AsciiBase
    {
        #region Parsing
        
        private const string NameFile = "swforc";
        /// <summary>
        /// Time of the group being gathered; GetValue resets it to 0 before each parse.
        /// </summary>
        private double currTime;

        #endregion

        protected override string BranchName => NameFile;

        protected override void parseAscii(string solverFilesDirectory)
        {
            var file = new Uri(Path.Combine(solverFilesDirectory, NameFile)).LocalPath;

            if (!File.Exists(file))
                return;

            _swforcs = GetValue(file);
        }

        /// <summary>
        /// SortedDictionary keeps times ascending, so the time list and each value list come out in
        /// the same increasing order.
        /// </summary>
        private SortedDictionary<double, List<SwForcValue>> _swforcs = new SortedDictionary<double, List<SwForcValue>>();

        /// <summary>
        /// Skips blank lines and lines starting with 'ls-dyna' or 'constraint', and hands each
        /// other line, split on spaces, to SwForcValue.Init. Consecutive rows with the same time
        /// form one group, which is stored when a row with a different time arrives.
        /// </summary>
        private SortedDictionary<double, List<SwForcValue>> GetValue(string nameFile)
        {
            SortedDictionary<double, List<SwForcValue>> result = new SortedDictionary<double, List<SwForcValue>>();
            currTime = 0;
            var fileStream = new FileStream(nameFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            try
            {
            var file = new StreamReader(fileStream);

            var numberFormatInfo = CultureInfo.InvariantCulture;
            var currTimeValues = new List<SwForcValue>();
            while (!file.EndOfStream)
            {
                string line = file.ReadLine();
                if (line == null)
                    continue;

                var lTrim = line.Trim();
                if (string.IsNullOrEmpty(lTrim)
                    || lTrim.StartsWith("ls-dyna")
                    || lTrim.StartsWith("constraint"))
                    continue;

                var strings = lTrim.Split(' ').ToList();
                strings.RemoveAll(strg => strg == "");
                var swfValue = new SwForcValue();
                swfValue.Init(strings);

                // The 1e-20 tolerance acts as an equality test for ordinary times. A time that
                // comes back after another time starts a new group, which then replaces the
                // earlier group in result.
                if (Math.Abs(swfValue._time - currTime) < 1e-20)
                {
                    currTimeValues.Add(swfValue);
                }
                else
                {
                    // The first row differs from the initial time of 0 unless it is exactly 0; no
                    // rows were gathered then, and nothing is stored.
                    if (currTimeValues.Count > 0)
                        result[currTime] = currTimeValues;
                    currTimeValues = new List<SwForcValue> {swfValue};
                    currTime = swfValue._time;
                }
            }
            // The final group is stored unconditionally, so a file with no data rows gives one
            // entry at time 0 with an empty list.
            result[currTime] = currTimeValues;
            }
            finally
            {
                fileStream.Close();
            }
            return result;
        }

        protected override List<double> GetAsciiTimeValues()
        {
            return _swforcs.Select(rcforc => rcforc.Key).ToList();
        }

        /// <summary>
        /// Spot weld forces are read through the spot weld objects (GetValues), not charted: a chart gets
        /// an empty list.
        /// </summary>
        public override List<double> GetChartValues(IResulChartDataObject load, string valueString, IMechanicalExtAPI extensionApi, IAnalysis analysis)
        {
            return new List<double>();
        }

        /// <summary>
        /// Returns one value per stored time for the weld found through the Spotweld property, or
        /// an empty list when no weld id can be found.
        /// </summary>
        public override List<double> GetValues(IMechanicalUserLoad load, ISimProperty loadProperty)
        {
            var valueString = loadProperty.ValueString;
            var spotWeld = load.Properties.GetByName("Spotweld").Value as IDataObject;

            if (spotWeld != null)
            {
                var result = new List<double>();
                // For a data object, the weld id is its own Id, and each time's first row with
                // that Id supplies the value.
                int spotweldId = spotWeld.Id;
                foreach (var forc in _swforcs)
                {
                    var forcValues = forc.Value;
                    var value = forcValues.FirstOrDefault(value1 => value1.Id == spotweldId);
                    result.Add(value.GetValue(valueString));
                }
                return result;
            }

            var spotWeldUserObject = load.Properties.GetByName("Spotweld").Value as IUserLoad;
            // The user object's name must equal this exact string for the element id path to be
            // used.
            if (spotWeldUserObject != null && spotWeldUserObject.Name == "MechanicalMeshIndepedentSpotWeld")
            {
                var loadProp = load.Properties.GetByName("ElementId");
                if (loadProp != null)
                {
                    // An empty ElementId is filled from the first entry of the user object's
                    // ElementIds attribute. The written value stays on the property for later
                    // calls.
                    if (string.IsNullOrEmpty(loadProp.ValueString))
                    {
                        if (spotWeldUserObject.Attributes.Contains("ElementIds"))
                        {
                            var idlist = spotWeldUserObject.Attributes.GetValue("ElementIds") as List<long>;
                            if (idlist != null && idlist.Any())
                                loadProp.ValueString = idlist.First().ToString(CultureInfo.InvariantCulture);
                        }
                        if (string.IsNullOrEmpty(loadProp.ValueString))
                            return new List<double>();
                    }
                    // The id is read again from the property, so a value filled in above is used.
                    // Convert.ToInt32 throws on text that is not an integer.
                    int spotweldId = Convert.ToInt32(load.Properties.GetByName("ElementId").ValueString);
                    var result = new List<double>();
                    foreach (var forc in _swforcs)
                    {
                        var forcValues = forc.Value;
                        var value = forcValues.FirstOrDefault(value1 => value1.Id == spotweldId);
                        result.Add(value.GetValue(valueString));
                    }
                    return result;
                }
            }

            return new List<double>();
        }

        /// <summary>
        /// Returns the current table instance itself: clear() empties it in place, while a later
        /// parse assigns a new table.
        /// </summary>
        public SortedDictionary<double, List<SwForcValue>> Results => _swforcs;

        /// <summary>
        /// Every component gives an empty group id.
        /// </summary>
        public override string GetInfo(IUserLoad load, ISimProperty loadProperty)
        {
            return "";
        }

        /// <summary>
        /// Returns the Force unit for axial and shear force and the Moment unit for resultant
        /// moment and torsion, from the solver unit system of the load's analysis. Any other id, or
        /// a failed cast, gives an empty string.
        /// </summary>
        public override string GetUnitString(IMechanicalUserLoad load, ISimProperty loadProperty)
        {
            string id = loadProperty.ValueString;
            var extension = load.Extension as Extension;
            if (extension != null)
            {
                IMechanicalExtAPI extensionApi = extension.ExtensionAPI as Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI;
                var userObject = load as IMechanicalUserObject;
                if (userObject != null)
                {
                    SimulationDataAccess dataAccess = new SimulationDataAccess(extensionApi, userObject.Analysis);

                    string fileLocation = dataAccess.SolverFilesDirectory;
                    string unitString = AsciiExtensionClass.GetSolverUnits(this, fileLocation);
                    if (id == LSDynaSolverExtension.ID_Axial_Force || id == LSDynaSolverExtension.ID_Shear_Force)
                    {
                        return UnitsManager.GetQuantityUnitForUnitSystem(unitString, "Force");
                    }

                    if (id == LSDynaSolverExtension.ID_Resultant_Moment || id == LSDynaSolverExtension.ID_Torsion)
                    {
                        return UnitsManager.GetQuantityUnitForUnitSystem(unitString, "Moment");
                    }
                }
            }
            return "";
        }

        public override string GetPropertyType(IUserLoad load, ISimProperty loadProperty)
        {
            string id = loadProperty.ValueString;
            if (id == LSDynaSolverExtension.ID_Axial_Force || id == LSDynaSolverExtension.ID_Shear_Force)
            {
                return LSDynaSolverExtension.ID_ForceReaction ;
            }
            if (id == LSDynaSolverExtension.ID_Resultant_Moment || id == LSDynaSolverExtension.ID_Torsion)
            {
                return LSDynaSolverExtension.ID_Moment_Reaction;
            }
            if (id == LSDynaSolverExtension.ID_Failure)
            {
                return LSDynaSolverExtension.ID_Moment_Reaction;
            }
            return "";
        }

        protected override void clear()
        {
            _swforcs.Clear();
        }
    }
}
