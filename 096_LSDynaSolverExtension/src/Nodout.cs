/*
 * Reads nodal time-history results for one selected node and returns them per component, either
 * from a text results file parsed into memory or from a binary results reader. parseAscii fills
 * _nodouts with rows grouped by output time, and the text branch of GetValues then takes one row
 * per stored time for the requested node id. The binary branch skips _nodouts and asks a reader
 * for one component array. GetValues for a load also writes the minimum and maximum into the
 * load's Results group. GetInfo, GetUnitString and GetPropertyType map the same component
 * identifiers to a category, a unit and a label.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.Core.Units;
using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.ACT.Interfaces.UserObject;
using LSDynaSolverExtension;
using MechanicalTools;
using static LSDynaSolverExtension.LSDynaSolverExtension;


namespace LSDynaSolverExtension
{
    public class Nodout : AsciiBase
    {
        #region DataMembers
        /// <summary>
        /// Maps each output time to the rows read under that time's header. GetAsciiTimeValues and
        /// the text branch of GetValues both enumerate this same dictionary, so their lists pair up
        /// entry for entry as long as it is not changed between the two calls.
        /// </summary>
        private Dictionary<double, List<NodoutValue>> _nodouts = new Dictionary<double, List<NodoutValue>>();
        #endregion DataMembers
        protected override string BranchName => branchName;
        private const string branchName = "nodout";
        #region ResultsParser
        /// <summary>
        /// Header lines are found with a plain Contains, so the spacing inside this marker must
        /// match the file character for character.
        /// </summary>
        private const string NodeOutTimeTag = "n o d a l   p r i n t   o u t   f o r   t i m e  s t e p ";
        private const string NameFile = "nodout";

        /// <summary>
        /// Splits a fixed-width line into one field of idwidth characters followed by fields of
        /// doublewidth characters. Any tail shorter than a full field is dropped. With widths 10
        /// and 12, a 46-character line gives 10+12+12+12, which is 4 tokens. A 45-character line
        /// gives 3 tokens, and its last 11 characters are lost. Tokens keep their padding spaces.
        /// </summary>
        private List<string> GetTokens(string line, int idwidth, int doublewidth)
        {
            List<string> ret = new List<string>();
            int ic = 0;
            int l = 0;
            int lp = 0;
            int len = line.Length;
            // Each pass runs only while at least the next field's width is left.
            while (len >= (ic == 0 ? idwidth : doublewidth))
            {
                l = ic == 0 ? idwidth : doublewidth;
                string sb = line.Substring(lp, l);
                ret.Add(sb);
                // lp is the start offset of the next field and len is what remains after it, so
                // the loop stops at the first field that would run past the end.
                lp += l;
                len -= l;
                ic++;
            }

            return ret;
        }

        /// <summary>
        /// Returns the rows of each block keyed by time. A block is stored only when the next time
        /// header arrives, and the final assignment stores the last one.
        /// </summary>
        private Dictionary<double, List<NodoutValue>> GetValue(string fileName)
        {
            Dictionary<double, List<NodoutValue>> value = new Dictionary<double, List<NodoutValue>>();
            // FileShare.ReadWrite allows the file to be opened even while another process still
            // holds it open for writing.
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            StreamReader streamReader = new StreamReader(fileStream);
            List<NodoutValue> curList = new List<NodoutValue>();
            // Data rows that appear before any time header are stored under time 0.
            double curTime = 0;
            CultureInfo invC = CultureInfo.InvariantCulture;
            try
            {
            while (!streamReader.EndOfStream)
            {
                var line = streamReader.ReadLine();

                if (line != null)
                {
                    if (line.Contains(NodeOutTimeTag))
                    {
                        //  Get value
                        int ind1 = line.IndexOf("(", System.StringComparison.InvariantCulture);
                        int ind2 = line.IndexOf(")", StringComparison.InvariantCulture);
                        if (ind1 != -1 && ind2 != -1)
                        {
                            string tmpTime = line.Substring(ind1 + 1, ind2 - ind1 - 1);
                            string tmpSubtime = tmpTime.Replace("at time", "").Trim();
                            double val = Convert.ToDouble(tmpSubtime, invC);
                            // While curList is empty, a header only sets curTime.
                            if (curList.Count > 0)
                            {
                                // The previous block is stored only once it has rows. A header
                                // followed directly by another header therefore leaves no entry of
                                // its own, because the second header simply overwrites curTime.
                                value[curTime] = curList;
                                curTime = val;
                                // When the new time is already a key, the following rows are
                                // added to the list stored under that time.
                                if (!value.TryGetValue(curTime, out curList))
                                    curList = new List<NodoutValue>();
                            }
                            else
                                curTime = val;
                        }
                    }
                    else
                    {
                        // Blank lines and heading lines containing "ls-dyna" or "nodal point" are
                        // skipped. The matching is case-sensitive, so any other line reaching this
                        // point is parsed as a data row.
                        if (string.IsNullOrEmpty(line.Trim()) || line.Contains("ls-dyna") ||
                            line.Contains("nodal point"))
                            continue;
                        line.Trim();
                        // The node id occupies the first 10 characters and each value after it
                        // occupies 12.
                        List<string> tokens = GetTokens(line, 10, 12);
                        tokens.RemoveAll((string o) => o == "");
                        NodoutValue nodoutValue = new NodoutValue();
                        nodoutValue.Init(tokens);
                        // Each data line becomes one row in the block of the most recent header
                        // time.
                        curList.Add(nodoutValue);
                    }
                }
            }

            }
            finally
            {
                fileStream.Close();
            }
            // Stores the last block, which no later header would flush. This runs after the loop
            // ends without an exception, even when curList is empty.
            value[curTime] = curList;
            return value;
        }


        protected override void parseAscii(string solverFilesDirectory)
        {
            // The combined path is passed through Uri and converted back with LocalPath before the
            // existence check.
            string fileName = new Uri(Path.Combine(solverFilesDirectory, NameFile)).LocalPath;
            if (File.Exists(fileName))
            {
                _nodouts = GetValue(fileName);
                // The flag is set only when the file exists. If it is missing, _nodouts and the
                // flag keep whatever values they already had.
                _isNullOrEmpty = false;
            }
        }
        protected override void clear()
        {
            _nodouts.Clear();
        }

        protected override List<double> GetAsciiTimeValues()
        {
            return _nodouts.Select(bndout => bndout.Key).ToList();
        }

        /// <summary>
        /// Returns values only when the Geometry selection resolves to exactly one node, and an
        /// empty list otherwise. If the Results group is missing, the series is still returned but
        /// the minimum and maximum are not written.
        /// </summary>
        public override List<double> GetValues(IMechanicalUserLoad load, ISimProperty loadProperty)
        {
            ISimProperty geometryProperty = load.Properties.GetByName("Geometry");
            string valueString = loadProperty.ValueString;
            if (geometryProperty != null)
            {
                ISelectionInfo selection = geometryProperty.Value as ISelectionInfo;
                List<int> ids = NodalOutput.GetNodesIds(load, selection).ToList();
                if (ids.Count == 1)
                {
                    List<double> bndouts = GetValues(valueString, ids.First());
                    if (bndouts.Any())
                    {
                        double min = bndouts.Min();
                        double max = bndouts.Max();
                        ISimPropertyGroup resultGroup = load.Properties.GetByName("Results") as ISimPropertyGroup;
                        if (resultGroup != null)
                        {
                            ISimProperty minimum = resultGroup.Properties.GetByName(ID_Minimum);
                            ISimProperty maximum = resultGroup.Properties.GetByName(ID_Maximum);

                            string unitString = GetUnitString(load, loadProperty);
                            // The numbers are concatenated with the double's default string form,
                            // followed by a space and the unit from GetUnitString.
                            minimum.ValueString = min + " " + unitString;
                            maximum.ValueString = max + " " + unitString;
                        }
                    }

                    return bndouts;
                }
            }


            return new List<double>();
        }
        #endregion ResultsParser
        public override List<double> GetChartValues(IResulChartDataObject load, string valueString, IMechanicalExtAPI extensionApi, IAnalysis analysis)
        {
            ISelectionInfo selection = load.GeometrySelection;
            List<int> ids = NodalOutput.GetNodesIds(load, selection, analysis).ToList();
            // The ids come from the parsed text data. If _nodouts holds no rows, this method
            // returns an empty list, even when binary data would be read.
            HashSet<long> nodoutIds = GetNodeIdsInNodout();
            if (nodoutIds.Any() && ids.Any())
            {
                var totalId = ids.First();
                // A series is returned only for a single selected node that appears in at least
                // one parsed row.
                if (ids.Count == 1 && nodoutIds.Contains(totalId))
                {

                    List<double> values = GetValues(valueString, totalId);
                    return values;
                }
            }


            return new List<double>();
        }

        /// <summary>
        /// Collects the node id of every row across all time blocks. A node printed at many times
        /// appears once.
        /// </summary>
        public HashSet<long> GetNodeIdsInNodout()
        {
            HashSet<long> ids = new HashSet<long>();
            foreach (var nodout in _nodouts)
            {
                foreach (var nodoutValue in nodout.Value)
                {
                    ids.Add(nodoutValue.Id);
                }
            }

            return ids;
        }

        public List<double> GetValues(string valueString, long id)
        {
            List<double> ret = new List<double>();
            // The binary path opens a new reader on every call, selects the nodout branch and the
            // node, and maps the component identifier to the reader's component name. The finally
            // block closes the reader even if one of these calls throws.
            if (_isBinout)
            {
                var binout = GetBinoutFilename(_solverFilesDirectory);
                var result = GetBinoutReader(binout);
                try
                {
                result.SetBranch(BranchName);
                // The long id is narrowed to uint for the reader.
                result.SetId((uint)id);
                if (valueString == ID_XDisplacement)
                    result.SetComponent("x_displacement");
                else if (valueString == ID_YDisplacement)
                    result.SetComponent("y_displacement");
                else if (valueString == ID_ZDisplacement)
                    result.SetComponent("z_displacement");
                else if (valueString == ID_XVelocity)
                    result.SetComponent("x_velocity");
                else if (valueString == ID_YVelocity)
                    result.SetComponent("y_velocity");
                else if (valueString == ID_ZVelocity)
                    result.SetComponent("z_velocity");
                else if (valueString == ID_XAcceleration)
                    result.SetComponent("x_acceleration");
                else if (valueString == ID_YAcceleration)
                    result.SetComponent("y_acceleration");
                else if (valueString == ID_ZAcceleration)
                    result.SetComponent("z_acceleration");
                else if (valueString == ID_XPosition)
                    result.SetComponent("x_coordinate");
                else if (valueString == ID_YPosition)
                    result.SetComponent("y_coordinate");
                else if (valueString == ID_ZPosition)
                    result.SetComponent("z_coordinate");
                double[] arr = result.GetYArray();
                ret.AddRange(arr);
                }
                finally
                {
                    result.Close();
                }
            }
            else
            {
                // Yields one value per stored time, taken from the first row in that block with
                // the requested id whose IsRotation flag is not set.
                foreach (var curList in _nodouts.Select(tmp => tmp.Value))
                {
                    var nodout = curList.FirstOrDefault(value => { return value.Id == id && !value.IsRotation; });
                    ret.Add(nodout.GetValue(valueString));
                }
            }

            return ret;
        }


        /// <summary>
        /// Maps the component identifier to its quantity group: displacement, velocity,
        /// acceleration or coordinate. Any other identifier gives an empty string.
        /// </summary>
        public override string GetInfo(IUserLoad load, ISimProperty loadProperty)
        {
            string id = loadProperty.ValueString;
            if (id == ID_XDisplacement || id == ID_YDisplacement || id == ID_ZDisplacement)
                return ID_Displacement;
            if (id == ID_XVelocity || id == ID_YVelocity || id == ID_ZVelocity)
                return ID_Velocity;
            if (id == ID_XAcceleration || id == ID_YAcceleration || id == ID_ZAcceleration)
                return ID_Acceleration;
            if (id == ID_XPosition || id == ID_YPosition || id == ID_ZPosition)
                return ID_Coordinate;
            return "";
        }

        /// <summary>
        /// Reads the solver unit system from the solver files directory of the load's analysis and
        /// returns the unit for that quantity. Displacement and position both use Length. An empty
        /// string is returned if the load's extension is not an Extension, or if the identifier is
        /// not one of those mapped.
        /// </summary>
        public override string GetUnitString(IMechanicalUserLoad load, ISimProperty loadProperty)
        {
            string id = loadProperty.ValueString;
            Extension extension = load.Extension as Extension;
            if (extension != null)
            {
                IMechanicalExtAPI mechanicalExtAPI = extension.ExtensionAPI as IMechanicalExtAPI;
                SimulationDataAccess da = new SimulationDataAccess(mechanicalExtAPI, ((IMechanicalUserObject)load).Analysis);
                string solverFilesDirectory = da.SolverFilesDirectory;
                var output = AsciiExtensionClass.GetSolverUnits(this, solverFilesDirectory);
                if (id == ID_XDisplacement || id == ID_YDisplacement || id == ID_ZDisplacement)
                    return UnitsManager.GetQuantityUnitForUnitSystem(output, "Length");
                if (id == ID_XVelocity || id == ID_YVelocity || id == ID_ZVelocity)
                    return UnitsManager.GetQuantityUnitForUnitSystem(output, "Velocity");
                if (id == ID_XAcceleration || id == ID_YAcceleration || id == ID_ZAcceleration)
                    return UnitsManager.GetQuantityUnitForUnitSystem(output, "Acceleration");
                if (id == ID_XPosition || id == ID_YPosition || id == ID_ZPosition)
                    return UnitsManager.GetQuantityUnitForUnitSystem(output, "Length");
            }

            return "";
        }

        /// <summary>
        /// Gives the display label for each component group, or an empty string for an unknown
        /// identifier.
        /// </summary>
        public override string GetPropertyType(IUserLoad load, ISimProperty loadProperty)
        {
            string id = loadProperty.ValueString;
            if (id == ID_XDisplacement || id == ID_YDisplacement || id == ID_ZDisplacement)
                return "Nodal Displacement";
            if (id == ID_XVelocity || id == ID_YVelocity || id == ID_ZVelocity)
                return "Nodal Velocity";
            if (id == ID_XAcceleration || id == ID_YAcceleration || id == ID_ZAcceleration)
                return "Nodal Acceleration";
            if (id == ID_XPosition || id == ID_YPosition || id == ID_ZPosition)
                return "Nodal Position";
            return "";
        }
    }
}
