/*
 * Supplies summed reaction force histories for a set of nodes from LS-DYNA single point constraint
 * output. The data is read either from the binout file on demand or from the text spcforc file,
 * which is parsed into _spcforces keyed by time. parseAscii fills that cache and clear empties it;
 * GetValues and GetAsciiTimeValues enumerate the same dictionary, so values and times line up.
 * Only the X, Y and Z force selections map to a unit and property type, and anything else yields
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static global::LSDynaSolverExtension.LSDynaSolverExtension;

namespace LSDynaSolverExtension
{
    public class SpcForc : NodalOutput
    {
        //Examples of lines being parsed
        // time = 3.0110899845E-03
        // spcforc   vector force at node
        // node =       3 force =   0.00000E+00  0.00000E+00  0.00000E+00
	    //             moment =   0.00000E+00  0.00000E+00  0.00000E+00

        const string branchName = "spcforc";
        const string SpcforcTimeTag = "output at time =";
        const string SpcforcNodaltag = "node=";
        const string NameFile = "spcforc";
        /// <summary>
        /// Maps each output time to that step's rows; the text branch of GetValues matches rows by
        /// node id in every step, so row order may differ between steps.
        /// </summary>
        private Dictionary<double, List<SpcForcValue>> _spcforces = new Dictionary<double, List<SpcForcValue>>();
        protected override string BranchName
        {
            get { return branchName; }
        }
        protected override List<double> GetValues(string valueString, IEnumerable<long> ids)
        {
            if (_isBinout == true)
            {
                string binoutFilePath = GetBinoutFilename(_solverFilesDirectory);
                Melmedex.ACTLSDYNA.Interfaces.IBinoutReader reader;
                reader = GetBinoutReader(binoutFilePath);
                try
                {
                reader.SetBranch(BranchName);
                // A selection other than the three axes sets no component here.
                if (valueString == ID_XAxis)
                {
                    reader.SetComponent("x_force");
                }
                else if (valueString == ID_YAxis)
                {
                    reader.SetComponent("y_force");
                }
                else if (valueString == ID_ZAxis)
                {
                    reader.SetComponent("z_force");
                }
                // The named id set is chosen before the first numeric id, and both come before the
                // first GetYArray.
                reader.SetId("force_ids");
                // The first node's series is the accumulator, and later nodes are added element by
                // element, keeping the first series' length; a repeated id is added again, and
                // ElementAt and Count go through ids afresh on each pass.
                reader.SetId((uint)ids.ElementAt(0));
                //Sums all values of all ids
                double[] values = reader.GetYArray();
                for (int i = 1; i < ids.Count(); i++)
                {
                    reader.SetId((uint)ids.ElementAt(i));
                    double[] values2 = reader.GetYArray();
                    for (int j = 0; j < values2.Count(); j++)
                    {
                        values[j] += values2[j];
                    }
                }
                List<double> result = new List<double>();
                foreach (double value in values)
                {
                    double val = value;
                    result.Add(val);
                }
                return result;
                }
                finally
                {
                    reader.Close();
                }
            }
            else
            {
                List<double> spcforcs = new List<double>();
                foreach (var spcforc in _spcforces)
                {
                    List<SpcForcValue> spcforcList = spcforc.Value;
                    // Each time step sums every row whose node is in ids; a row counts once even
                    // if its id repeats, and a node with no row adds nothing. Example: ids {3,7}
                    // with x-forces 2.0 and -0.5 give 1.5 for that step.
                    List<SpcForcValue> result = spcforcList.FindAll(value => ids.Contains(value.Nodeid));
                    //sums all values
                    double value = result.Aggregate(0.0, (current, bndOutValue) => current + bndOutValue.GetValue(valueString));
                    spcforcs.Add(value);
                }
                return spcforcs;
            }
        }
        protected override List<double> GetAsciiTimeValues()
        {
	        return _spcforces.Select(bndout => bndout.Key).ToList();
        }
        public override string GetInfo(Melmedex.ACT.Interfaces.UserObject.IUserLoad load,
                                       Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
        {
            return ID_ForceReaction;
        }
        public override string GetUnitString(Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserLoad load,
                                              Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
        {
            string valueString = loadProperty.ValueString;

            // Returns an empty string when the extension cast fails or the selection is not an
            // axis; otherwise it gives the Force unit of the solver's unit system found in the
            // solver files directory.
            Melmedex.ACT.Core.Extension extension = ((Melmedex.ACT.Interfaces.UserObject.IUserObject)load).Extension as Melmedex.ACT.Core.Extension;
            if (extension != null)
            {

                Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI extensionApi = extension.ExtensionAPI as Melmedex.ACT.Interfaces.Mechanical.IMechanicalExtAPI;
                MechanicalTools.SimulationDataAccess simulationDataAccess =
                    new MechanicalTools.SimulationDataAccess(extensionApi,
                                                             ((Melmedex.ACT.Interfaces.Mechanical.IMechanicalUserObject)load)
                                                                 .Analysis);
                string workingDirPath = simulationDataAccess.SolverFilesDirectory;
                string solverUnitString = AsciiExtensionClass.GetSolverUnits(this, workingDirPath);
                if (valueString == ID_XAxis || valueString == ID_YAxis || valueString == ID_ZAxis)
                {
                    return Melmedex.Core.Units.UnitsManager.GetQuantityUnitForUnitSystem(solverUnitString, "Force");
                }
            }
            return "";
        }
        public override string GetPropertyType(Melmedex.ACT.Interfaces.UserObject.IUserLoad load,
                                                Melmedex.ACT.Interfaces.UserObject.ISimProperty loadProperty)
        {
            string valueString = loadProperty.ValueString;
            if (valueString == ID_XAxis || valueString == ID_YAxis || valueString == ID_ZAxis)
            {
                return ID_ForceReaction;
            }
            return "";
        }
        protected override void clear()
        {
            _spcforces.Clear();
        }
        protected override void parseAscii(string solverFilesDirectory)
        {
            string spcforcPath = new Uri(System.IO.Path.Combine(solverFilesDirectory, NameFile)).LocalPath;
            // A missing spcforc file leaves the cache and _isNullOrEmpty unchanged.
            if (System.IO.File.Exists(spcforcPath))
            {
                _spcforces = GetValue<SpcForcValue>(SpcforcTimeTag, SpcforcNodaltag, spcforcPath);
                _isNullOrEmpty = false;
            }
        }
    }
}
