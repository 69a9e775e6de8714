/*
 * Reads the rbdout rigid body motion file and the part.definition id map from the solver files
 * directory, and serves one component per output time for a single rigid body. parseAscii fills
 * the static _rbdouts table, keyed by output time, with one list of RbdoutValue records per time
 * block. It also fills _partIds, which maps a selected geometry id to the rigid body id used in
 * the file. GetValues and GetChartValues turn a single selected id into that body id through
 * _partIds and then read one component from every time block. They walk the blocks in the same
 * enumeration order GetAsciiTimeValues uses for the time axis. GetInfo, GetUnitString and
 * GetPropertyType classify the requested component id into a group, a unit and a label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Core.Units;
using MechanicalTools;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// Main class to read rbdout file.
    /// </summary>
    public class Rbdout : AsciiBase
    {

        #region Parsing
        /// <summary>
        /// A line holding this text starts a new time block, and the time is whatever follows the
        /// last '=' on that line.
        /// </summary>
        private const string RbdOutTimeTag = "r i g i d   b o d y   m o t i o n   a t  cycle=";
        private const string NameFile = "rbdout";
        public const string CoordinatesString = "coordinates:";
        public const string DisplacementsString = "displacements:";
        public const string VelocitiesString = "velocities:";
        public const string AccelerationsString = "accelerations:";
        /// <summary>
        /// Matched anywhere in a line, so any line containing this text sets the current rigid body
        /// id from the rest of that line.
        /// </summary>
        private const string RigidBodyString = "rigid body";

        /// <summary>
        /// Returns a map from time to records, where records read after a header belong to that
        /// header's time. An empty file still yields one entry, time 0 with an empty list, through
        /// the store after the loop.
        /// </summary>
        private static Dictionary<double, List<RbdoutValue>> GetValue(string fileName)
        {
            var values = new Dictionary<double, List<RbdoutValue>>();
            // The stream is opened read-only with shared access and the reader is disposed on every
            // path.
            var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            var file = new StreamReader(fileStream);
            try
            {
            var numberFormatInfo = CultureInfo.InvariantCulture;
            List<RbdoutValue> results = new List<RbdoutValue>();
            // Each block is stored under its own header's time when the next header arrives, and
            // the last block under the last time read.
            double prevtime = 0;
            int times = 0;
            long currid = 0;
            bool global = false;
            List<string> temp = new List<string>();
            while (!file.EndOfStream)
            {
                string line = file.ReadLine();
                if (line != null)
                {
                    if (line.Contains(RbdOutTimeTag))
                    {
                        // The tag itself ends in '=', so a header line always has one. Example: if
                        // the text after the last '=' is ' 2.5E-03', trimming and invariant
                        // parsing give t = 0.0025.
                        int indexEqual = line.LastIndexOf("=", StringComparison.InvariantCulture);
                        double t = 0d;
                        if (indexEqual != -1)
                        {
                            string tag = line.Substring(0, indexEqual + 1);
                            string d = line.Replace(tag, "").Trim();
                            t = Convert.ToDouble(d, numberFormatInfo);
                            times++;
                            if (times == 1)
                            {
                                prevtime = t;
                            }
                        }
                        // A header with no records gathered before it only sets the time of the
                        // block that follows.
                        if (results.Count > 0)
                        {
                            // A time that appears twice keeps only its later block, because the
                            // assignment overwrites the key. A fresh list is started so the stored
                            // list is not appended to afterwards.
                            values[prevtime] = results;
                            prevtime = t;
                            results = new List<RbdoutValue>();
                        }
                        else
                        {
                            prevtime = t;
                        }
                    }
                    if (line.Contains(RigidBodyString))
                    {
                        // The id is the line with that text removed and trimmed, so any other text
                        // left on the line makes the conversion throw. The id applies to every
                        // record until the next such line.
                        string part = line.Replace(RigidBodyString, "").Trim();
                        // Rigid body ids are read into the long currid.
                        currid = Convert.ToInt64(part);
                    }
                    // The frame flag carries over between records: each record takes the state set
                    // by the last 'global' or local line seen before its accelerations line.
                    if (line.Contains("global"))
                    {
                        global = true;
                    }
                    if (line.Contains("principal or user defined local"))
                    {
                        global = false;
                    }
                    if (line.Contains(CoordinatesString) || line.Contains(DisplacementsString) ||
                        line.Contains(VelocitiesString) || line.Contains(AccelerationsString))
                    {
                        // Component lines pile up in temp in file order. The accelerations line
                        // closes a record, so it must come after the coordinates, displacements
                        // and velocities lines of the same body.
                        temp.Add(line);
                        if (line.Contains(AccelerationsString))
                        {
                            RbdoutValue rbdoutValue = new RbdoutValue
                            {
                                Id = currid,
                                Global = global
                            };
                            // temp is cleared right after Init, so each record receives only the
                            // lines gathered since the previous accelerations line.
                            rbdoutValue.Init(temp);
                            results.Add(rbdoutValue);
                            temp.Clear();
                        }
                    }
                }
            }
            // The last block is stored even when it is empty, so a key for the last header's time
            // exists whenever the file has a header.
            values[prevtime] = results;
            }
            finally
            {
                file.Dispose();
            }
            return values;
        }

#endregion

        /// <summary>
        /// The branch name and the file name read by parseAscii come from the same constant.
        /// </summary>
        protected override string BranchName
        {
            get { return NameFile; }
        }

        /// <summary>
        /// A missing file leaves the matching table as it was, so data from an earlier parse stays
        /// in place. The Uri step turns the combined path into a local path string.
        /// </summary>
        protected override void parseAscii(string solverFilesDirectory)
        {
            var file = new Uri(Path.Combine(solverFilesDirectory, NameFile)).LocalPath;
            if (File.Exists(file))
            {
                _rbdouts = GetValue(file);
            }
            var partFile = new Uri(Path.Combine(solverFilesDirectory, "part.definition")).LocalPath;
            if (File.Exists(partFile))
            {
                _partIds = GetPartIds(partFile);
            }
        }

        /// <summary>
        /// Keyed by the last column of part.definition, which is compared with the selected
        /// geometry id. The value is the second-to-last column, which is matched against
        /// RbdoutValue.Id.
        /// </summary>
        private Dictionary<long, long> _partIds = new Dictionary<long, long>();

        /// <summary>
        /// Each line is split on spaces with empty tokens dropped, and lines with fewer than two
        /// tokens are skipped. A later line with the same last-column id replaces an earlier one.
        /// Example: '  5  12' maps 12 to 5. Non-numeric text in those two columns makes
        /// Convert.ToInt64 throw.
        /// </summary>
        private static Dictionary<long,long> GetPartIds(string fileName)

        {

            var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read );

            var file = new StreamReader(fileStream);

            Dictionary<long, long> res = new Dictionary<long, long>();

            try
            {
            while (!file.EndOfStream)

            {

                string line = file.ReadLine();

                if (line != null)

                {

                    string fixedline = line.Trim();

                                        List<string> strings = fixedline.Split(' ').ToList();

                                        strings.RemoveAll(x => x == "");

                                        if (strings.Count >= 2)

                                        {

                                                long newid =Convert.ToInt64(strings[strings.Count - 1]);

                                                long oldid = Convert.ToInt64(strings[strings.Count - 2]);

                                                res[newid] = oldid;

                                        }

                }

            }
            }
            finally
            {
                fileStream.Close();
            }

            return res;

        }

        /// <summary>
        /// Only the time-keyed rbdout data is emptied; _partIds keeps its entries.
        /// </summary>
        protected override void clear()
        {
            _rbdouts.Clear();
        }


        /// <summary>
        /// Times come out in the dictionary's enumeration order, the same order GetValues walks, so
        /// the time list and each value list line up by index.
        /// </summary>
        protected override List<double> GetAsciiTimeValues()
        {
            return _rbdouts.Select(bndout => bndout.Key).ToList();
        }

        /// <summary>
        /// Returns one value per stored time only when the Geometry property holds a selection of
        /// exactly one id found in _partIds; otherwise the result is empty. As a side effect, a
        /// non-empty series writes its minimum and maximum, with the unit string, into the Results
        /// group.
        /// </summary>
        public override List<double> GetValues(IMechanicalUserLoad load, ISimProperty loadProperty)
        {

            ISimProperty geomprop = load.Properties.GetByName("Geometry");

            string valueString = loadProperty.ValueString;

            if (geomprop != null)

            {

                ISelectionInfo values = geomprop.Value as ISelectionInfo;

                if (values != null)

                {

                    // ids.First() is an int and widens to long for the _partIds lookup.
                    List<int> ids = values.Ids.ToList();

                    if (ids.Count == 1 && _partIds.ContainsKey(ids.First()))

                    {

                        long partId = _partIds[ids.First()];

                        List<double> rbdoutValues = GetValues(valueString, partId);

                        if (rbdoutValues.Any())

                        {

                            double min = rbdoutValues.Min();

                            double max = rbdoutValues.Max();

                            //set min max results in the load properties;

                            var group = load.Properties.GetByName("Results") as ISimPropertyGroup;

                            if (group != null)

                            {

                                ISimProperty minprop = group.Properties.GetByName(LSDynaSolverExtension.ID_Minimum);

                                ISimProperty maxprop = group.Properties.GetByName(LSDynaSolverExtension.ID_Maximum);

                                string unitstring = GetUnitString(load, loadProperty);

                                // Example: values 3, -2 and 7 with unit 'mm' write '-2 mm' to the
                                // minimum and '7 mm' to the maximum.
                                minprop.ValueString = min + " " + unitstring;

                                maxprop.ValueString = max + " " + unitstring;

                            }

                        }

                        return rbdoutValues;

                    }

                }

            }

            return new List<double>();

        }

        /// <summary>
        /// Static, so every Rbdout instance reads and replaces the same table.
        /// </summary>
        private static Dictionary<double, List<RbdoutValue>> _rbdouts = new Dictionary<double, List<RbdoutValue>>();


        /// <summary>
        /// Produces one value per stored time. In each block, the first record whose Id equals
        /// partid supplies the requested component through RbdoutValue.GetValue.
        /// </summary>
        private List<double> GetValues(string valueString, long partid)
        {
            var values = new List<double>();
            foreach (var bndout in _rbdouts)
            {
                var rbdoutValues = bndout.Value;
                var value = rbdoutValues.FirstOrDefault(value1 => value1.Id == partid);
                values.Add(value.GetValue(valueString));
            }
            return values;
        }

        /// <summary>
        /// A chart gets the series of a single selected rigid body whose part is in the file; any other
        /// selection gives an empty list.
        /// </summary>
        public override List<double> GetChartValues(IResulChartDataObject load, string valueString, IMechanicalExtAPI extensionApi, Melmedex.ACT.Interfaces.Analysis.IAnalysis analysis)
        {
            ISelectionInfo selection = load.GeometrySelection;
            if (selection != null)
            {
                List<int> ids = selection.Ids.ToList();
                if (ids.Count == 1 && _partIds.ContainsKey(ids.First()))
                    return GetValues(valueString, _partIds[ids.First()]);
            }
            return new List<double>();
        }

        /// <summary>
        /// Maps the x, y and z ids of each quantity to one group id; any unknown id gives an empty
        /// string.
        /// </summary>
        public override string GetInfo(IUserLoad load, ISimProperty loadProperty)
        {
            string id = loadProperty.ValueString;
            if (id == LSDynaSolverExtension.ID_XDisplacement || id == LSDynaSolverExtension.ID_YDisplacement ||
                id == LSDynaSolverExtension.ID_ZDisplacement)
            {
                return LSDynaSolverExtension.ID_Displacement;
            }
            if (id == LSDynaSolverExtension.ID_XVelocity || id == LSDynaSolverExtension.ID_YVelocity ||
                id == LSDynaSolverExtension.ID_ZVelocity)
            {
                return LSDynaSolverExtension.ID_Velocity;
            }
            if (id == LSDynaSolverExtension.ID_XAcceleration || id == LSDynaSolverExtension.ID_YAcceleration ||
                id == LSDynaSolverExtension.ID_ZAcceleration)
            {
                return LSDynaSolverExtension.ID_Acceleration;
            }
            if (id == LSDynaSolverExtension.ID_XPosition || id == LSDynaSolverExtension.ID_YPosition || id == LSDynaSolverExtension.ID_ZPosition)
            {
                return LSDynaSolverExtension.ID_Coordinate;
            }
            return "";
        }

        /// <summary>
        /// Reads the solver unit system from the solver files directory of the load's analysis and
        /// returns the unit for the requested component's quantity. Displacement and position give
        /// Length; velocity and acceleration give their own quantities. The empty string comes back
        /// when either cast fails or the id is not one of the twelve components.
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
                    if (id == LSDynaSolverExtension.ID_XDisplacement || id == LSDynaSolverExtension.ID_YDisplacement ||
                        id == LSDynaSolverExtension.ID_ZDisplacement)
                    {
                        return UnitsManager.GetQuantityUnitForUnitSystem(unitString, "Length");
                    }
                    if (id == LSDynaSolverExtension.ID_XVelocity || id == LSDynaSolverExtension.ID_YVelocity ||
                        id == LSDynaSolverExtension.ID_ZVelocity)
                    {
                        return UnitsManager.GetQuantityUnitForUnitSystem(unitString, "Velocity");
                    }
                    if (id == LSDynaSolverExtension.ID_XAcceleration || id == LSDynaSolverExtension.ID_YAcceleration ||
                        id == LSDynaSolverExtension.ID_ZAcceleration)
                    {
                        return UnitsManager.GetQuantityUnitForUnitSystem(unitString, "Acceleration");
                    }
                    if (id == LSDynaSolverExtension.ID_XPosition || id == LSDynaSolverExtension.ID_YPosition ||
                      id == LSDynaSolverExtension.ID_ZPosition)
                    {
                        return UnitsManager.GetQuantityUnitForUnitSystem(unitString, "Length");
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the display label for the requested component's quantity, or an empty string for
        /// any other id.
        /// </summary>
        public override string GetPropertyType(IUserLoad load, ISimProperty loadProperty)
        {
            string id = loadProperty.ValueString;
            if (id == LSDynaSolverExtension.ID_XDisplacement || id == LSDynaSolverExtension.ID_YDisplacement ||
                id == LSDynaSolverExtension.ID_ZDisplacement)
            {
                return "Rigid Body Displacement";
            }
            if (id == LSDynaSolverExtension.ID_XVelocity || id == LSDynaSolverExtension.ID_YVelocity ||
                id == LSDynaSolverExtension.ID_ZVelocity)
            {
                return "Rigid Body Velocity";
            }
            if (id == LSDynaSolverExtension.ID_XAcceleration || id == LSDynaSolverExtension.ID_YAcceleration ||
                id == LSDynaSolverExtension.ID_ZAcceleration)
            {
                return "Rigid Body Acceleration";
            }
            if (id == LSDynaSolverExtension.ID_XPosition || id == LSDynaSolverExtension.ID_YPosition ||
               id == LSDynaSolverExtension.ID_ZPosition)
            {
                return "Rigid Body Position";
            }
            return "";
        }
    }
}
